/*
 * Exposes one Lua call, CameraRTCaptureToLua.Capture. It takes an integer, forwards it to the
 * static Capture method and pushes the resulting Texture as its single result; errors become Lua
 * errors.
 */
using System;
using LuaInterface;


public class CALNORIX_CameraRTCaptureToLuaWrap
{
	public static void Register(LuaState L)
	{
		L.BeginStaticLibs("CameraRTCaptureToLua");
		L.RegFunction("Capture", new LuaCSFunction(Capture));
		L.EndStaticLibs();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Capture(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 1);
			UnityEngine.Texture o = CALNORIX.CameraRTCaptureToLua.Capture(arg0);
			ToLua.Push(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
}
