/*
 * Publishes two table operations to Lua under the static table UITableToLua. Each takes an integer
 * key that is forwarded to the UITableToLua helper, and exceptions thrown there come back to Lua
 * as Lua errors.
 */
using System;
using LuaInterface;
using UnityEngine;
using WelveZo;
public class WelveZo_UITableToLuaWrap
{
	public static void Register(LuaState L)
	{
		L.BeginStaticLibs("UITableToLua");
		L.RegFunction("Reposition", Reposition);
		L.RegFunction("GetHeight", GetHeight);
		L.EndStaticLibs();
	}

	/// <summary>
	/// Pushes nothing and returns 0, so a Lua caller receives no return values.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Reposition(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			int key = (int)LuaDLL.luaL_checknumber(L, 1);
			UITableToLua.Reposition(key);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetHeight(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			int key = (int)LuaDLL.luaL_checknumber(L, 1);
			float resultFloat = UITableToLua.GetHeight(key);
			LuaDLL.lua_pushnumber(L, resultFloat);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
}
