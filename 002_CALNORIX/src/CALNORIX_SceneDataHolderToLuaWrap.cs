/*
 * Exposes two lookups to Lua as the static table SceneDataHolderToLua. Each takes one string key,
 * passes it to CALNORIX.SceneDataHolderToLua and pushes back one result, an integer or a Vector3.
 * Errors from the argument checks or from the called method reach Lua as Lua errors.
 */
using System;
using LuaInterface;


public class CALNORIX_SceneDataHolderToLuaWrap
{
	public static void Register(LuaState L)
	{
		L.BeginStaticLibs("SceneDataHolderToLua");
		L.RegFunction("GetGameObjectData", new LuaCSFunction(GetGameObjectData));
		L.RegFunction("GetVector3Data", new LuaCSFunction(GetVector3Data));
		L.EndStaticLibs();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetGameObjectData(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			System.String arg0 = ToLua.CheckString(L, 1);
			System.Int32 o = CALNORIX.SceneDataHolderToLua.GetGameObjectData(arg0);
			LuaDLL.lua_pushinteger(L, o);
			// Returning 1 tells Lua that one value was pushed.
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetVector3Data(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			System.String arg0 = ToLua.CheckString(L, 1);
			UnityEngine.Vector3 o = CALNORIX.SceneDataHolderToLua.GetVector3Data(arg0);
			ToLua.Push(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
}
