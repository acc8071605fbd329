/*
 * Exposes one call to Lua as WidgetsCleanToLua.CleanWidget(id), which needs exactly one numeric
 * id, truncates it to an int, forwards it and returns no values.
 */
using System;
using LuaInterface;
using WelveZo;

public class WelveZo_WidgetsCleanToLuaWrap
{
	public static void Register(LuaState L)
	{
		L.BeginStaticLibs("WidgetsCleanToLua");
		L.RegFunction("CleanWidget", WelveZo_WidgetsCleanToLuaWrap.CleanWidget);
		L.EndStaticLibs();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int CleanWidget(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			int id = (int)LuaDLL.luaL_checknumber(L, 1);
			WidgetsCleanToLua.CleanWidget(id);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

}
