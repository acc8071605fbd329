/*
 * Publishes a Lua table StreamingAssets with five functions and a read-only FileByteOffset value.
 * Each function takes exactly one string argument, passes it to the matching
 * Nirvana.StreamingAssets method and pushes its single result back. A wrong argument count, a
 * wrong argument type or an exception from the underlying method each surfaces as a Lua error.
 */
using System;
using LuaInterface;

public class Nirvana_StreamingAssetsWrap
{
	public static void Register(LuaState L)
	{
		L.BeginStaticLibs("StreamingAssets");
		L.RegFunction("ReadAllText", ReadAllText);
		L.RegFunction("ReadAllBytes", ReadAllBytes);
		L.RegFunction("Existed", Existed);
		L.RegFunction("GetPhysicPath", GetPhysicPath);
		L.RegFunction("FindFileStartWith", FindFileStartWith);
		// Registered as a variable, so Lua reads StreamingAssets.FileByteOffset without calling
		// it; the null setter leaves it without a C# setter.
		L.RegVar("FileByteOffset", get_FileByteOffset, null);
		L.EndStaticLibs();
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int ReadAllText(System.IntPtr L)
	{
		try
		{
			// Exactly one argument means the function must be called with a dot, as in
			// StreamingAssets.ReadAllText(path); a colon call passes the table as an extra
			// argument and fails.
			ToLua.CheckArgsCount(L, 1);
			string arg0 = ToLua.CheckString(L, 1);
			string str = Nirvana.StreamingAssets.ReadAllText(arg0);
			LuaDLL.lua_pushstring(L, str);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int ReadAllBytes(System.IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			string arg0 = ToLua.CheckString(L, 1);
			byte[] array = Nirvana.StreamingAssets.ReadAllBytes(arg0);
			// The byte array goes through ToLua.Push, not lua_pushstring as in the text variant
			// above.
			ToLua.Push(L, array);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int Existed(System.IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			string arg0 = ToLua.CheckString(L, 1);
			bool flag = Nirvana.StreamingAssets.Existed(arg0);
			// The result is a boolean, so Lua can test it directly.
			LuaDLL.lua_pushboolean(L, flag);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int GetPhysicPath(System.IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			string arg0 = ToLua.CheckString(L, 1);
			string str = Nirvana.StreamingAssets.GetPhysicPath(arg0);
			LuaDLL.lua_pushstring(L, str);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int FindFileStartWith(System.IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			string arg0 = ToLua.CheckString(L, 1);
			string str = Nirvana.StreamingAssets.FindFileStartWith(arg0);
			LuaDLL.lua_pushstring(L, str);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int get_FileByteOffset(System.IntPtr L)
	{
		try
		{
			// Reads the static value on every access and checks no arguments on the stack.
			LuaDLL.lua_pushinteger(L, Nirvana.StreamingAssets.FileByteOffset);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
}
