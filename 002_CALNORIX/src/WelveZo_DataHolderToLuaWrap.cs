/*
 * Exposes a static Lua table named DataHolderToLua whose four readers each take a number truncated
 * to Int32 and a string key, call WelveZo.DataHolderToLua, and push exactly one result. GetInt and
 * GetChild return their Int32 to Lua as a number, GetFloat widens a Single to a Lua number, and
 * GetStr pushes a string. Argument-count or type mismatches and C# exceptions all surface as Lua
 * errors.
 */
using System;
using LuaInterface;


public class WelveZo_DataHolderToLuaWrap
{
	public static void Register(LuaState L)
	{
		L.BeginStaticLibs("DataHolderToLua");
		L.RegFunction("GetInt", new LuaCSFunction(GetInt));
		L.RegFunction("GetFloat", new LuaCSFunction(GetFloat));
		L.RegFunction("GetStr", new LuaCSFunction(GetStr));
		L.RegFunction("GetChild", new LuaCSFunction(GetChild));
		L.EndStaticLibs();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetInt(IntPtr L)
	{
		try
		{
			// Both arguments are required, in the order number then string, and a third value is
			// rejected by CheckArgsCount.
			ToLua.CheckArgsCount(L, 2);
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 1);
			System.String arg1 = ToLua.CheckString(L, 2);
			System.Int32 o = WelveZo.DataHolderToLua.GetInt(arg0, arg1);
			LuaDLL.lua_pushinteger(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetFloat(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 1);
			System.String arg1 = ToLua.CheckString(L, 2);
			System.Single o = WelveZo.DataHolderToLua.GetFloat(arg0, arg1);
			// The Single is widened to a Lua number, so 0.1f comes back as 0.100000001490116
			// rather than exactly 0.1.
			LuaDLL.lua_pushnumber(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetStr(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 1);
			System.String arg1 = ToLua.CheckString(L, 2);
			System.String o = WelveZo.DataHolderToLua.GetStr(arg0, arg1);
			// The C# string is pushed as one Lua string result.
			LuaDLL.lua_pushstring(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetChild(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 1);
			System.String arg1 = ToLua.CheckString(L, 2);
			// GetChild shares the (Int32, string) argument shape of the other readers and returns
			// its Int32 to Lua as a number.
			System.Int32 o = WelveZo.DataHolderToLua.GetChild(arg0, arg1);
			LuaDLL.lua_pushinteger(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
}
