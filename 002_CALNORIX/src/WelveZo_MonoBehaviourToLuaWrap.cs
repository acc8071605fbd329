/*
 * Exposes a Lua table named MonoBehaviourToLua whose functions enable, query or destroy a
 * component given by a numeric instance id. Each function forwards to WelveZo.MonoBehaviourToLua,
 * and exceptions become Lua errors.
 */
using System;
using LuaInterface;

public class WelveZo_MonoBehaviourToLuaWrap
{
	public static void Register(LuaState L)
	{
		L.BeginStaticLibs("MonoBehaviourToLua");
		L.RegFunction("SetEnable", new LuaCSFunction(WelveZo_MonoBehaviourToLuaWrap.SetEnable));
		L.RegFunction("GetEnable", new LuaCSFunction(WelveZo_MonoBehaviourToLuaWrap.GetEnable));
		L.RegFunction("DestroyCom", new LuaCSFunction(WelveZo_MonoBehaviourToLuaWrap.DestroyCom));
		L.EndStaticLibs();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int SetEnable(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 2);
			int instId = (int)LuaDLL.luaL_checknumber(L, 1);
			// The enable flag is read as a number, not a Lua boolean, so passing true fails the
			// number check.
			int enable = (int)LuaDLL.luaL_checknumber(L, 2);
			WelveZo.MonoBehaviourToLua.SetEnable(instId, enable);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int GetEnable(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 1);
			int instId = (int)LuaDLL.luaL_checknumber(L, 1);
			int enable = WelveZo.MonoBehaviourToLua.GetEnable(instId);
			// The state is returned as an integer. In Lua, 0 counts as true in a condition, so
			// scripts must compare the result with a number rather than test it directly.
			LuaDLL.lua_pushinteger(L, enable);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int DestroyCom(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 1);
			int instId = (int)LuaDLL.luaL_checknumber(L, 1);
			WelveZo.MonoBehaviourToLua.DestroyCom(instId);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}
}
