/*
 * Registers a Lua static library named TransformLockerToLua with a single function,
 * SetEulerAngles, which passes an integer and a Vector3 to the matching C# static method and turns
 * bad arguments or exceptions into Lua errors.
 */
using System;
using LuaInterface;


public class WelveZo_TransformLockerToLuaWrap
{
	public static void Register(LuaState L)
	{
		L.BeginStaticLibs("TransformLockerToLua");
		L.RegFunction("SetEulerAngles", new LuaCSFunction(SetEulerAngles));
		L.EndStaticLibs();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetEulerAngles(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 1);
			UnityEngine.Vector3 arg1 = ToLua.ToVector3(L, 2);
			WelveZo.TransformLockerToLua.SetEulerAngles(arg0,arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
}
