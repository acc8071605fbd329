/*
 * Exposes one function, Refresh, in a Lua table named FullTextureAdaptationToLua. It takes a
 * single number, truncates it to Int32, forwards it to CALNORIX.FullTextureAdaptationToLua.Refresh
 * and returns no value.
 */
using System;
using LuaInterface;


public class CALNORIX_FullTextureAdaptationToLuaWrap
{
	public static void Register(LuaState L)
	{
		L.BeginStaticLibs("FullTextureAdaptationToLua");
		L.RegFunction("Refresh", new LuaCSFunction(Refresh));
		L.EndStaticLibs();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Refresh(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 1);
			CALNORIX.FullTextureAdaptationToLua.Refresh(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
}
