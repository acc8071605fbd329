/*
 * Registers the SceneCameraDelegate singleton base for Lua, deriving from MonoBehaviour and named
 * MonoSingleton_CALNORIX_SceneCameraDelegate. Calling Singleton with zero arguments pushes the
 * instance; passing any argument raises a Lua error.
 */
using System;
using LuaInterface;


public class CALNORIX_MonoSingleton_CALNORIX_SceneCameraDelegateWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(CALNORIX.MonoSingleton<CALNORIX.SceneCameraDelegate>), typeof(UnityEngine.MonoBehaviour), "MonoSingleton_CALNORIX_SceneCameraDelegate");
		L.RegFunction("Singleton", new LuaCSFunction(Singleton));
		L.RegFunction("__tostring", new LuaCSFunction(ToLua.op_ToString));
		L.EndClass();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Singleton(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 0);
			CALNORIX.SceneCameraDelegate o = CALNORIX.MonoSingleton<CALNORIX.SceneCameraDelegate>.Singleton();
			ToLua.Push(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
}
