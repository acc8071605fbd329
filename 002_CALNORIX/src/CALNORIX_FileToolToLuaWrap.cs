/*
 * Lets Lua scripts reach CALNORIX.FileToolToLua through a table named FileToolToLua. Paths are
 * passed as Lua strings and file contents as System.Byte[] objects. ReadFile hands back a byte
 * array, and IsExitFile returns a real Lua boolean. Any exception thrown by the file methods
 * becomes a Lua error.
 */
using System;
using LuaInterface;


public class CALNORIX_FileToolToLuaWrap
{
	public static void Register(LuaState L)
	{
		L.BeginStaticLibs("FileToolToLua");
		L.RegFunction("WriteFile", new LuaCSFunction(WriteFile));
		L.RegFunction("ReadFile", new LuaCSFunction(ReadFile));
		L.RegFunction("IsExitFile", new LuaCSFunction(IsExitFile));
		L.RegFunction("MoveFile", new LuaCSFunction(MoveFile));
		L.RegFunction("RemoveFile", new LuaCSFunction(RemoveFile));
		L.RegFunction("DeleteFloder", new LuaCSFunction(DeleteFloder));
		L.EndStaticLibs();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int WriteFile(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			System.String arg0 = ToLua.CheckString(L, 1);
			// The data is read through CheckObject as a System.Byte[], not through the string
			// reader used for the path.
			System.Byte[] arg1 = (System.Byte[])ToLua.CheckObject(L, 2, typeof(System.Byte[]));
			CALNORIX.FileToolToLua.WriteFile(arg0, arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ReadFile(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			System.String arg0 = ToLua.CheckString(L, 1);
			System.Byte[] o = CALNORIX.FileToolToLua.ReadFile(arg0);
			// ToLua.Push places the returned array on the stack, and one result is reported to
			// Lua.
			ToLua.Push(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int IsExitFile(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			System.String arg0 = ToLua.CheckString(L, 1);
			System.Boolean o = CALNORIX.FileToolToLua.IsExitFile(arg0);
			// Unlike the integer flags elsewhere in these bindings, this result is pushed as a Lua
			// boolean, so it can be tested directly with if.
			LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int MoveFile(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			System.String arg0 = ToLua.CheckString(L, 1);
			System.String arg1 = ToLua.CheckString(L, 2);
			CALNORIX.FileToolToLua.MoveFile(arg0, arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int RemoveFile(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			System.String arg0 = ToLua.CheckString(L, 1);
			CALNORIX.FileToolToLua.RemoveFile(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int DeleteFloder(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			// DeleteFloder takes one path string, read the same way as in RemoveFile.
			System.String arg0 = ToLua.CheckString(L, 1);
			CALNORIX.FileToolToLua.DeleteFloder(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
}
