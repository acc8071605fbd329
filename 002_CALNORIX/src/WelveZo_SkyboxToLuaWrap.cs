/*
 * Registers the Lua table SkyboxToLua with two functions that forward to WelveZo.SkyboxToLua.
 * SetMaterial passes an Int32 and a Material and returns nothing. GetMaterial passes an Int32 and
 * pushes the Material it gets back.
 */
using System;
using LuaInterface;


public class WelveZo_SkyboxToLuaWrap
{
	public static void Register(LuaState L)
	{
		L.BeginStaticLibs("SkyboxToLua");
		L.RegFunction("SetMaterial", new LuaCSFunction(SetMaterial));
		L.RegFunction("GetMaterial", new LuaCSFunction(GetMaterial));
		L.EndStaticLibs();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetMaterial(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			// luaL_checknumber gives a double, and the cast truncates it toward zero, so 3.9
			// becomes 3 and -3.9 becomes -3.
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 1);
			UnityEngine.Material arg1 = (UnityEngine.Material)ToLua.CheckUnityObject(L, 2, typeof(UnityEngine.Material));
			WelveZo.SkyboxToLua.SetMaterial(arg0, arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetMaterial(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 1);
			UnityEngine.Material o = WelveZo.SkyboxToLua.GetMaterial(arg0);
			ToLua.Push(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
}
