/*
 * Registers the Lua library UIDownUpViewToLua, whose four functions each take an integer owner id
 * as the first argument and forward to the same-named static method on CALNORIX.UIDownUpViewToLua.
 * None of them returns a value to Lua, and exceptions from the C# side surface as Lua errors
 * through toluaL_exception. AddItem and SetMaxNum require exactly two numeric arguments, while
 * Clear and Reposition require exactly one.
 */
using System;
using LuaInterface;

public class CALNORIX_UIDownUpViewToLuaWrap {
	public static void Register(LuaState L) {
		L.BeginStaticLibs("UIDownUpViewToLua");
		L.RegFunction("AddItem", AddItem);
		L.RegFunction("SetMaxNum", SetMaxNum);
		L.RegFunction("Clear", Clear);
		L.RegFunction("Reposition", Reposition);
		L.EndStaticLibs();
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int AddItem(IntPtr L) {
		try {
			// Both arguments are truncated to int, so AddItem(5, 2.5) forwards ownerId 5 and num
			// 2.
			ToLua.CheckArgsCount(L, 2);
			int ownerId = (int)LuaDLL.luaL_checknumber(L, 1);
			int num = (int)LuaDLL.luaL_checknumber(L, 2);
			CALNORIX.UIDownUpViewToLua.AddItem(ownerId, num);
			return 0;
		}
		catch(Exception e) {
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int SetMaxNum(IntPtr L) {
		try {
			ToLua.CheckArgsCount(L, 2);
			int ownerId = (int)LuaDLL.luaL_checknumber(L, 1);
			int num = (int)LuaDLL.luaL_checknumber(L, 2);
			CALNORIX.UIDownUpViewToLua.SetMaxNum(ownerId, num);
			return 0;
		}
		catch(Exception e) {
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int Clear(IntPtr L) {
		try {
			ToLua.CheckArgsCount(L, 1);
			int ownerId = (int)LuaDLL.luaL_checknumber(L, 1);
			CALNORIX.UIDownUpViewToLua.Clear(ownerId);
			return 0;
		}
		catch(Exception e) {
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int Reposition(IntPtr L) {
		try {
			ToLua.CheckArgsCount(L, 1);
			int ownerId = (int)LuaDLL.luaL_checknumber(L, 1);
			CALNORIX.UIDownUpViewToLua.Reposition(ownerId);
			return 0;
		}
		catch(Exception e) {
			return LuaDLL.toluaL_exception(L, e);
		}
	}
}
