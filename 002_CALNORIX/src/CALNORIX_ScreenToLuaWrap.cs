/*
 * Gives Lua read access to screen resolution figures through the static table ScreenToLua. Each
 * wrapper checks its argument count, calls the matching CALNORIX.ScreenToLua method and pushes the
 * integer result, so Lua gets exactly one number back or a Lua error.
 */
using System;
using LuaInterface;


public class CALNORIX_ScreenToLuaWrap
{
	public static void Register(LuaState L)
	{
		L.BeginStaticLibs("ScreenToLua");
		L.RegFunction("GetResolutionWidth", new LuaCSFunction(GetResolutionWidth));
		L.RegFunction("GetResolutionHeight", new LuaCSFunction(GetResolutionHeight));
		L.RegFunction("GetResolutionWidthByIndex", new LuaCSFunction(GetResolutionWidthByIndex));
		L.RegFunction("GetResolutionHeightByIndex", new LuaCSFunction(GetResolutionHeightByIndex));
		L.EndStaticLibs();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetResolutionWidth(IntPtr L)
	{
		try
		{
			// Any argument passed from Lua, even an explicit nil, makes this check fail.
			ToLua.CheckArgsCount(L, 0);
			System.Int32 o = CALNORIX.ScreenToLua.GetResolutionWidth();
			LuaDLL.lua_pushinteger(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetResolutionHeight(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 0);
			System.Int32 o = CALNORIX.ScreenToLua.GetResolutionHeight();
			LuaDLL.lua_pushinteger(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetResolutionWidthByIndex(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			// luaL_checknumber yields a double and the cast truncates toward zero, so an index of
			// 1.9 reaches GetResolutionWidthByIndex as 1 and -0.5 reaches it as 0; a non-number
			// argument raises a Lua error instead.
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 1);
			System.Int32 o = CALNORIX.ScreenToLua.GetResolutionWidthByIndex(arg0);
			LuaDLL.lua_pushinteger(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetResolutionHeightByIndex(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 1);
			System.Int32 o = CALNORIX.ScreenToLua.GetResolutionHeightByIndex(arg0);
			LuaDLL.lua_pushinteger(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
}
