/*
 * Exposes three slider operations to Lua as the static table UISliderToLua. Each exported function
 * validates the Lua stack and converts its arguments. It then forwards them with an integer key to
 * the UISliderToLua helper class and pushes any result back.
 */
using System;
using LuaInterface;
using UnityEngine;
using WelveZo;

public class WelveZo_UISliderToLuaWrap
{
	public static void Register(LuaState L)
	{
		L.BeginStaticLibs("UISliderToLua");
		L.RegFunction("GetValue", GetValue);
		L.RegFunction("SetValue", SetValue);
		L.RegFunction("OnChange", OnChange);
		L.EndStaticLibs();
	}
	/// <summary>
	/// Returns one number to Lua; a key of 3.9 is truncated to 3 by the int cast before the lookup.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetValue(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			int key = (int)LuaDLL.luaL_checknumber(L, 1);
			float resultFloat = UISliderToLua.GetValue(key);
			LuaDLL.lua_pushnumber(L, resultFloat);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetValue(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			int key = (int)LuaDLL.luaL_checknumber(L, 1);
			float value = (float)LuaDLL.luaL_checknumber(L, 2);
			UISliderToLua.SetValue(key, value);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
	/// <summary>
	/// Argument 2 must be a Lua function, otherwise CheckLuaFunction raises an error before the
	/// helper is called.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int OnChange(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			int key = (int)LuaDLL.luaL_checknumber(L, 1);
			LuaFunction value = ToLua.CheckLuaFunction(L, 2);
			UISliderToLua.OnChange(key, value);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
}
