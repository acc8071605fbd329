/*
 * Registers the Lua library UIEffectPanelToLua as four getter/setter pairs keyed by an integer
 * owner id: panel object, layer type, render queue offset and add-queue flag. Each getter reads
 * one int from CALNORIX.UIEffectPanelToLua, pushes it as a Lua integer and returns 1. Each setter
 * forwards the owner id and the new value and returns 0. All values cross the boundary as numbers,
 * so the panel object and the flag are plain ints on the Lua side, not references or booleans.
 */
using System;
using LuaInterface;

public class CALNORIX_UIEffectPanelToLuaWrap {
	public static void Register(LuaState L) {
		L.BeginStaticLibs("UIEffectPanelToLua");
		L.RegFunction("GetPanelObj", GetPanelObj);
		L.RegFunction("SetPanelObj", SetPanelObj);
		L.RegFunction("GetLayerType", GetLayerType);
		L.RegFunction("SetLayerType", SetLayerType);
		L.RegFunction("GetRenderQueueOffset", GetRenderQueueOffset);
		L.RegFunction("SetRenderQueueOffset", SetRenderQueueOffset);
		L.RegFunction("GetAddQueueFlag", GetAddQueueFlag);
		L.RegFunction("SetAddQueueFlag", SetAddQueueFlag);
		L.EndStaticLibs();
	}

	/// <summary>
	/// The attribute lets this static method be handed to native Lua as a function pointer on
	/// ahead-of-time compiled platforms, and every callback in these wrappers carries it.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetPanelObj(IntPtr L) {
		try {
			ToLua.CheckArgsCount(L, 1);
			int nOwnerId = (int)LuaDLL.luaL_checknumber(L, 1);
			int o = CALNORIX.UIEffectPanelToLua.GetPanelObj(nOwnerId);
			// Returning 1 tells Lua that exactly one value, the pushed integer, is the result on
			// the stack.
			LuaDLL.lua_pushinteger(L, o);
			return 1;
		}
		catch(Exception e) {
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int SetPanelObj(IntPtr L) {
		try {
			ToLua.CheckArgsCount(L, 2);
			int nOwnerId = (int)LuaDLL.luaL_checknumber(L, 1);
			int nObj = (int)LuaDLL.luaL_checknumber(L, 2);
			CALNORIX.UIEffectPanelToLua.SetPanelObj(nOwnerId, nObj);
			return 0;
		}
		catch(Exception e) {
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetLayerType(IntPtr L) {
		try {
			ToLua.CheckArgsCount(L, 1);
			int nOwnerId = (int)LuaDLL.luaL_checknumber(L, 1);
			int o = CALNORIX.UIEffectPanelToLua.GetLayerType(nOwnerId);
			LuaDLL.lua_pushinteger(L, o);
			return 1;
		}
		catch(Exception e) {
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int SetLayerType(IntPtr L) {
		try {
			ToLua.CheckArgsCount(L, 2);
			int nOwnerId = (int)LuaDLL.luaL_checknumber(L, 1);
			int nType = (int)LuaDLL.luaL_checknumber(L, 2);
			CALNORIX.UIEffectPanelToLua.SetLayerType(nOwnerId, nType);
			return 0;
		}
		catch(Exception e) {
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetRenderQueueOffset(IntPtr L) {
		try {
			ToLua.CheckArgsCount(L, 1);
			int nOwnerId = (int)LuaDLL.luaL_checknumber(L, 1);
			int o = CALNORIX.UIEffectPanelToLua.GetRenderQueueOffset(nOwnerId);
			LuaDLL.lua_pushinteger(L, o);
			return 1;
		}
		catch(Exception e) {
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int SetRenderQueueOffset(IntPtr L) {
		try {
			ToLua.CheckArgsCount(L, 2);
			int nOwnerId = (int)LuaDLL.luaL_checknumber(L, 1);
			// A negative offset passes through unchanged, since the cast only drops the fraction,
			// so -1.9 becomes -1, not -2.
			int nOffset = (int)LuaDLL.luaL_checknumber(L, 2);
			CALNORIX.UIEffectPanelToLua.SetRenderQueueOffset(nOwnerId, nOffset);
			return 0;
		}
		catch(Exception e) {
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetAddQueueFlag(IntPtr L) {
		try {
			ToLua.CheckArgsCount(L, 1);
			int nOwnerId = (int)LuaDLL.luaL_checknumber(L, 1);
			int o = CALNORIX.UIEffectPanelToLua.GetAddQueueFlag(nOwnerId);
			LuaDLL.lua_pushinteger(L, o);
			return 1;
		}
		catch(Exception e) {
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int SetAddQueueFlag(IntPtr L) {
		try {
			ToLua.CheckArgsCount(L, 2);
			int nOwnerId = (int)LuaDLL.luaL_checknumber(L, 1);
			// A Lua boolean fails luaL_checknumber, so scripts must pass the flag as a number.
			int nFlag = (int)LuaDLL.luaL_checknumber(L, 2);
			CALNORIX.UIEffectPanelToLua.SetAddQueueFlag(nOwnerId, nFlag);
			return 0;
		}
		catch(Exception e) {
			return LuaDLL.toluaL_exception(L, e);
		}
	}
}
