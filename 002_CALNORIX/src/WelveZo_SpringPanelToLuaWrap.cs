/*
 * Exposes WelveZo.SpringPanelToLua.BeginMove to Lua as SpringPanelToLua.BeginMove; it takes
 * exactly three arguments and returns nothing.
 */
using System;
using LuaInterface;


public class WelveZo_SpringPanelToLuaWrap
{
	public static void Register(LuaState L)
	{
		L.BeginStaticLibs("SpringPanelToLua");
		L.RegFunction("BeginMove", new LuaCSFunction(BeginMove));
		L.EndStaticLibs();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int BeginMove(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 3);
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 1);
			// The Vector3 is read with ToVector3 and no Check call, unlike the two numbers around
			// it.
			UnityEngine.Vector3 arg1 = ToLua.ToVector3(L, 2);
			System.Int32 arg2 = (System.Int32)LuaDLL.luaL_checknumber(L, 3);
			WelveZo.SpringPanelToLua.BeginMove(arg0, arg1, arg2);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
}
