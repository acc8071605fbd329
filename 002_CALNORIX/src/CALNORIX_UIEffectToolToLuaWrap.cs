/*
 * Registers the Lua library UIEffectToolToLua, which forwards effect calls identified by an owner
 * id and a string key to CALNORIX.UIEffectToolToLua. PlayEffect is the only function that returns
 * a value: it pushes the string returned by the C# side back to Lua. PlayEffect and ListenEvent
 * both hand a Lua function to C# as a LuaFunction reference, while the other three forward only
 * ids and keys.
 */
using System;
using LuaInterface;

public class CALNORIX_UIEffectToolToLuaWrap {
	public static void Register(LuaState L) {
		L.BeginStaticLibs("UIEffectToolToLua");
		L.RegFunction("PlayEffect", PlayEffect);
		L.RegFunction("StopEffect", StopEffect);
		L.RegFunction("ListenEvent", ListenEvent);
		L.RegFunction("ShowBeginEffect", ShowBeginEffect);
		L.RegFunction("UnShowBeginEffect", UnShowBeginEffect);
		L.EndStaticLibs();
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int PlayEffect(IntPtr L) {
		try {
			// Exactly seven arguments are required, in this order: owner id, key string, object
			// id, panel id, a callback function, an enable number and a root id.
			ToLua.CheckArgsCount(L, 7);
			int nOwnerId = (int)LuaDLL.luaL_checknumber(L, 1);
			string sKey = ToLua.CheckString(L, 2);
			int nObj = (int)LuaDLL.luaL_checknumber(L, 3);
			int nPanel = (int)LuaDLL.luaL_checknumber(L, 4);
			LuaFunction oFun = ToLua.CheckLuaFunction(L, 5);
			int bEnable = (int)LuaDLL.luaL_checknumber(L, 6);
			int nRoot = (int)LuaDLL.luaL_checknumber(L, 7);
			string o = CALNORIX.UIEffectToolToLua.PlayEffect(nOwnerId, sKey, nObj, nPanel, oFun, bEnable, nRoot);
			// Pushing the C# string and returning 1 gives the Lua caller that string as
			// PlayEffect's single result.
			LuaDLL.lua_pushstring(L, o);
			return 1;
		}
		catch(Exception e) {
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int StopEffect(IntPtr L) {
		try {
			ToLua.CheckArgsCount(L, 2);
			int nOwnerId = (int)LuaDLL.luaL_checknumber(L, 1);
			string sKey = ToLua.CheckString(L, 2);
			CALNORIX.UIEffectToolToLua.StopEffect(nOwnerId, sKey);
			return 0;
		}
		catch(Exception e) {
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int ListenEvent(IntPtr L) {
		try {
			ToLua.CheckArgsCount(L, 3);
			int nOwnerId = (int)LuaDLL.luaL_checknumber(L, 1);
			string sKey = ToLua.CheckString(L, 2);
			// The Lua function is wrapped as a LuaFunction object and passed on, and this wrapper
			// does not release that reference itself.
			LuaFunction oFun = ToLua.CheckLuaFunction(L, 3);
			CALNORIX.UIEffectToolToLua.ListenEvent(nOwnerId, sKey, oFun);
			return 0;
		}
		catch(Exception e) {
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int ShowBeginEffect(IntPtr L) {
		try {
			ToLua.CheckArgsCount(L, 1);
			int nOwnerId = (int)LuaDLL.luaL_checknumber(L, 1);
			CALNORIX.UIEffectToolToLua.ShowBeginEffect(nOwnerId);
			return 0;
		}
		catch(Exception e) {
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int UnShowBeginEffect(IntPtr L) {
		try {
			ToLua.CheckArgsCount(L, 1);
			int nOwnerId = (int)LuaDLL.luaL_checknumber(L, 1);
			CALNORIX.UIEffectToolToLua.UnShowBeginEffect(nOwnerId);
			return 0;
		}
		catch(Exception e) {
			return LuaDLL.toluaL_exception(L, e);
		}
	}
}
