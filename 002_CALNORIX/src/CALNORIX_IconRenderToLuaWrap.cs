/*
 * Publishes a one-function Lua library, IconRenderToLua.SetIcon, which takes a number truncated to
 * Int32 and a Unity Texture checked with CheckUnityObject. It forwards both and returns nothing to
 * Lua.
 */
using System;
using LuaInterface;


public class CALNORIX_IconRenderToLuaWrap
{
	public static void Register(LuaState L)
	{
		L.BeginStaticLibs("IconRenderToLua");
		L.RegFunction("SetIcon", new LuaCSFunction(SetIcon));
		L.EndStaticLibs();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetIcon(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 1);
			UnityEngine.Texture arg1 = (UnityEngine.Texture)ToLua.CheckUnityObject(L, 2, typeof(UnityEngine.Texture));
			CALNORIX.IconRenderToLua.SetIcon(arg0, arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
}
