/*
 * Registers the Lua table UIEmotionLabelToLua with three functions that forward to
 * WelveZo.UIEmotionLabelToLua. Each one checks its exact argument count and reads its Int32 and
 * string arguments from the Lua stack in order. Each pushes at most one result: nothing for
 * ShowEmotionLabel, an integer for AddELabelChild and a Vector3 for GetLastPos.
 */
using System;
using LuaInterface;


public class WelveZo_UIEmotionLabelToLuaWrap
{
	public static void Register(LuaState L)
	{
		L.BeginStaticLibs("UIEmotionLabelToLua");
		L.RegFunction("ShowEmotionLabel", new LuaCSFunction(ShowEmotionLabel));
		L.RegFunction("AddELabelChild", new LuaCSFunction(AddELabelChild));
		L.RegFunction("GetLastPos", new LuaCSFunction(GetLastPos));
		L.EndStaticLibs();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ShowEmotionLabel(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 1);
			WelveZo.UIEmotionLabelToLua.ShowEmotionLabel(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int AddELabelChild(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 3);
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 1);
			System.String arg1 = ToLua.CheckString(L, 2);
			System.Int32 arg2 = (System.Int32)LuaDLL.luaL_checknumber(L, 3);
			System.Int32 o = WelveZo.UIEmotionLabelToLua.AddELabelChild(arg0, arg1, arg2);
			LuaDLL.lua_pushinteger(L, o);
			// The return value is the number of results left on the Lua stack, here the one
			// integer pushed above.
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetLastPos(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 1);
			UnityEngine.Vector3 o = WelveZo.UIEmotionLabelToLua.GetLastPos(arg0);
			ToLua.Push(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
}
