/*
 * Gives Lua the PanelManager singleton base, a MonoBehaviour subclass registered under a flat name
 * without generic brackets. Singleton accepts no arguments and pushes the one PanelManager
 * instance it returns.
 */
using System;
using LuaInterface;


public class CALNORIX_MonoSingleton_CALNORIX_PanelManagerWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(CALNORIX.MonoSingleton<CALNORIX.PanelManager>), typeof(UnityEngine.MonoBehaviour), "MonoSingleton_CALNORIX_PanelManager");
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
			CALNORIX.PanelManager o = CALNORIX.MonoSingleton<CALNORIX.PanelManager>.Singleton();
			ToLua.Push(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
}
