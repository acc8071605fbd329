/*
 * Publishes CALNORIX.RunTimeDetails to Lua as the RunTimeDetails table, with one zero-argument
 * function returning a boolean and two boolean fields.
 */
using System;
using LuaInterface;



public class CALNORIX_RunTimeDetailsWrap
{
	public static void Register(LuaState L)
	{
		L.BeginStaticLibs("RunTimeDetails");
		L.RegFunction("FullResPlayer", FullResPlayer);
		// Passing null as the setter makes IsEditor and SimulateAssetBundle read-only from Lua,
		// and each read calls the getter below to push the current value.
		L.RegVar("IsEditor", get_IsEditor, null);
		L.RegVar("SimulateAssetBundle", get_SimulateAssetBundle, null);
		L.EndStaticLibs();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int FullResPlayer(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 0);
			bool res = CALNORIX.RunTimeDetails.FullResPlayer();
			LuaDLL.lua_pushboolean(L, res);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_IsEditor(IntPtr L)
	{
		try
		{
			// The getters skip the argument-count check that FullResPlayer performs.
			LuaDLL.lua_pushboolean(L, CALNORIX.RunTimeDetails.IsEditor);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_SimulateAssetBundle(IntPtr L)
	{
		try
		{
			LuaDLL.lua_pushboolean(L, CALNORIX.RunTimeDetails.SimulateAssetBundle);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
}
