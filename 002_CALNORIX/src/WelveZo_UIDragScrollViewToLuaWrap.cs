/*
 * Exposes WelveZo.UIDragScrollViewToLua.SetScrollView to Lua under the same name; it takes two
 * numbers cast to Int32 and returns nothing.
 */
using System;
using LuaInterface;


public class WelveZo_UIDragScrollViewToLuaWrap
{
	public static void Register(LuaState L)
	{
		L.BeginStaticLibs("UIDragScrollViewToLua");
		L.RegFunction("SetScrollView", new LuaCSFunction(SetScrollView));
		L.EndStaticLibs();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetScrollView(IntPtr L)
	{
		try
		{
			// Any count other than two raises a Lua error before either argument is read.
			ToLua.CheckArgsCount(L, 2);
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 1);
			System.Int32 arg1 = (System.Int32)LuaDLL.luaL_checknumber(L, 2);
			WelveZo.UIDragScrollViewToLua.SetScrollView(arg0, arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
}
