/*
 * Exposes four toggle operations to Lua through the static table UIToggleToLua, forwarding each
 * call with an integer key to the UIToggleToLua helper. Toggle state crosses the boundary as
 * integers in both directions, not as booleans.
 */
using System;
using LuaInterface;
using UnityEngine;
using WelveZo;
public class WelveZo_UIToggleToLuaWrap
{
	public static void Register(LuaState L)
    {
		L.BeginStaticLibs("UIToggleToLua");
		L.RegFunction("GetValue", GetValue);
		L.RegFunction("SetValue", SetValue);
		L.RegFunction("SetStartActive", SetStartActive);
		L.RegFunction("SetEnabled", SetEnabled);
		L.EndStaticLibs();
    }

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetValue(IntPtr L)
    {
		try
		{
			ToLua.CheckArgsCount(L, 1);
			int key = (int)LuaDLL.luaL_checknumber(L, 1);
			int select = UIToggleToLua.GetValue(key);
			// lua_pushinteger hands the int to Lua as a number. Scripts must compare it explicitly
			// rather than test it for truth, since 0 is truthy in Lua.
			LuaDLL.lua_pushinteger(L, select);
			return 1;
		}
		catch (Exception ex)
		{
			return LuaDLL.toluaL_exception(L, ex);
		}
    }

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetValue(IntPtr L)
    {
		try
		{
			ToLua.CheckArgsCount(L, 2);
			int key = (int)LuaDLL.luaL_checknumber(L, 1);
			// select must be a Lua number; passing true or false makes luaL_checknumber raise an
			// error.
			int select = (int)LuaDLL.luaL_checknumber(L, 2);
			UIToggleToLua.SetValue(key, select);
			return 0;
		}
		catch (Exception ex)
		{
			return LuaDLL.toluaL_exception(L, ex);
		}
    }
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetStartActive(IntPtr L)
    {
		try
		{
			// Only the key is accepted; any extra argument fails CheckArgsCount.
			ToLua.CheckArgsCount(L, 1);
			int key = (int)LuaDLL.luaL_checknumber(L, 1);
			UIToggleToLua.SetStartActive(key);
			return 0;
		}
		catch (Exception ex)
		{
			return LuaDLL.toluaL_exception(L, ex);
		}
    }

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetEnabled(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			int key = (int)LuaDLL.luaL_checknumber(L, 1);
			int enable = (int)LuaDLL.luaL_checknumber(L, 2);
			UIToggleToLua.SetEnabled(key, enable);
			return 0;
		}
		catch (Exception ex)
		{
			return LuaDLL.toluaL_exception(L, ex);
		}
	}
}
