/*
 * Registers a static Lua library, PanelManagerToLua, with one function that takes a single number,
 * truncates it to Int32, passes it to CacheFontCharactersFromLabel and returns nothing to Lua.
 */
using System;
using LuaInterface;


public class CALNORIX_PanelManagerToLuaWrap
{
	public static void Register(LuaState L)
	{
		L.BeginStaticLibs("PanelManagerToLua");
		L.RegFunction("CacheFontCharactersFromLabel", new LuaCSFunction(CacheFontCharactersFromLabel));
		L.EndStaticLibs();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int CacheFontCharactersFromLabel(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 1);
			CALNORIX.PanelManagerToLua.CacheFontCharactersFromLabel(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
}
