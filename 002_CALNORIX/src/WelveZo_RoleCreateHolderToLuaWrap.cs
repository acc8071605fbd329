/*
 * Exposes one static C# call to Lua as RoleCreateHolderToLua.GetSceneObject, which takes a string
 * and pushes the Int32 it returns as a Lua integer.
 */
using System;
using LuaInterface;


public class WelveZo_RoleCreateHolderToLuaWrap
{
	public static void Register(LuaState L)
	{
		L.BeginStaticLibs("RoleCreateHolderToLua");
		L.RegFunction("GetSceneObject", new LuaCSFunction(GetSceneObject));
		L.EndStaticLibs();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetSceneObject(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			System.String arg0 = ToLua.CheckString(L, 1);
			System.Int32 o = WelveZo.RoleCreateHolderToLua.GetSceneObject(arg0);
			LuaDLL.lua_pushinteger(L, o);
			return 1;
		}
		catch (Exception e)
		{
			// Any exception from the C# call becomes a Lua error.
			return LuaDLL.toluaL_exception(L, e);
		}
	}
}
