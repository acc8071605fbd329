/*
 * Exposes five static functions to Lua under the library name TopLightProjectorToLua, and each
 * forwards its single numeric argument to the same-named static method of
 * CALNORIX.TopLightProjectorToLua. Register must run against a LuaState before scripts call these
 * names. Each callback reads its argument, forwards it, pushes nothing and returns 0. Any C#
 * exception becomes a Lua error instead of escaping across the native boundary.
 */
using System;
using LuaInterface;

public class CALNORIX_TopLightProjectorToLuaWrap {
	public static void Register(LuaState L) {
		L.BeginStaticLibs("TopLightProjectorToLua");
		L.RegFunction("SetPosTracking", SetPosTracking);
		L.RegFunction("SetEnable", SetEnable);
		L.RegFunction("SetRange", SetRange);
		L.RegFunction("SetIntensity", SetIntensity);
		L.RegFunction("SetPower", SetPower);
		L.EndStaticLibs();
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int SetPosTracking(IntPtr L) {
		try {
			ToLua.CheckArgsCount(L, 1);
			// luaL_checknumber yields a double, and the int cast truncates toward zero, so an id
			// of 3.7 arrives as 3.
			int id = (int)LuaDLL.luaL_checknumber(L, 1);
			CALNORIX.TopLightProjectorToLua.SetPosTracking(id);
			return 0;
		}
		catch(Exception e) {
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int SetEnable(IntPtr L) {
		try {
			ToLua.CheckArgsCount(L, 1);
			int enable = (int)LuaDLL.luaL_checknumber(L, 1);
			CALNORIX.TopLightProjectorToLua.SetEnable(enable);
			return 0;
		}
		catch(Exception e) {
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int SetRange(IntPtr L) {
		try {
			ToLua.CheckArgsCount(L, 1);
			// Range, intensity and power stay fractional because the double is only narrowed to
			// float, not truncated.
			float range = (float)LuaDLL.luaL_checknumber(L, 1);
			CALNORIX.TopLightProjectorToLua.SetRange(range);
			return 0;
		}
		catch(Exception e) {
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int SetIntensity(IntPtr L) {
		try {
			ToLua.CheckArgsCount(L, 1);
			float intensity = (float)LuaDLL.luaL_checknumber(L, 1);
			CALNORIX.TopLightProjectorToLua.SetIntensity(intensity);
			return 0;
		}
		catch(Exception e) {
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int SetPower(IntPtr L) {
		try {
			ToLua.CheckArgsCount(L, 1);
			float power = (float)LuaDLL.luaL_checknumber(L, 1);
			CALNORIX.TopLightProjectorToLua.SetPower(power);
			return 0;
		}
		catch(Exception e) {
			return LuaDLL.toluaL_exception(L, e);
		}
	}
}
