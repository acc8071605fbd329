/*
 * Exposes CALNORIX.SceneTouchDelegate to Lua as the static table SceneTouchDelegate. One call
 * takes no arguments and returns an integer; the other hands three Lua functions on to
 * RegisterLuaEvent.
 */
using System;
using LuaInterface;


public class CALNORIX_SceneTouchDelegateWrap
{
	public static void Register(LuaState L)
	{
		L.BeginStaticLibs("SceneTouchDelegate");
		L.RegFunction("GetTouchObjectToLua", new LuaCSFunction(GetTouchObjectToLua));
		L.RegFunction("RegisterLuaEvent", new LuaCSFunction(RegisterLuaEvent));
		L.EndStaticLibs();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetTouchObjectToLua(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 0);
			System.Int32 o = CALNORIX.SceneTouchDelegate.GetTouchObjectToLua();
			LuaDLL.lua_pushinteger(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int RegisterLuaEvent(IntPtr L)
	{
		try
		{
			// Exactly three arguments are required and each must be a Lua function, so a missing
			// callback fails here before RegisterLuaEvent runs.
			ToLua.CheckArgsCount(L, 3);
			LuaInterface.LuaFunction arg0 = ToLua.CheckLuaFunction(L, 1);
			LuaInterface.LuaFunction arg1 = ToLua.CheckLuaFunction(L, 2);
			LuaInterface.LuaFunction arg2 = ToLua.CheckLuaFunction(L, 3);
			CALNORIX.SceneTouchDelegate.RegisterLuaEvent(arg0, arg1, arg2);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
}
