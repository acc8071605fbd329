/*
 * Publishes a Lua table PlatformNative with one function, getProductName, which returns
 * Nirvana.PlatformNative.getProductName() to Lua as a string.
 */
using System;
using LuaInterface;

public class Nirvana_PlatformNativeWrap
{
	public static void Register(LuaState L)
	{
		L.BeginStaticLibs("PlatformNative");
		L.RegFunction("getProductName", getProductName);
		L.EndStaticLibs();
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int getProductName(System.IntPtr L)
	{
		try
		{
			// Passing any argument makes the call fail with a Lua error.
			ToLua.CheckArgsCount(L, 0);
			string str = Nirvana.PlatformNative.getProductName();
			LuaDLL.lua_pushstring(L, str);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
}
