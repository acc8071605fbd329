/*
 * Registers the Lua library UINameBindToLua, which forwards queries made by an integer owner id
 * and a string to CALNORIX.UINameBindToLua. Find and FindForce each return a single integer.
 * Search returns an array of Nirvana.UINameBind.BindPair, GetAllKeys returns a string array and
 * GetAllHandle returns an int array, and ToLua.Push pushes each array as one Lua value. Sort
 * returns nothing.
 */
using System;
using LuaInterface;
using Nirvana;

public class CALNORIX_UINameBindToLuaWrap {
	public static void Register(LuaState L) {
		L.BeginStaticLibs("UINameBindToLua");
		L.RegFunction("Find", Find);
		L.RegFunction("FindForce", FindForce);
		L.RegFunction("Search", Search);
		L.RegFunction("GetAllKeys", GetAllKeys);
		L.RegFunction("GetAllHandle", GetAllHandle);
		L.RegFunction("Sort", Sort);
		L.EndStaticLibs();
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int Find(IntPtr L) {
		try {
			ToLua.CheckArgsCount(L, 2);
			int nOwnerId = (int)LuaDLL.luaL_checknumber(L, 1);
			// Find and FindForce share an identical signature and the same marshalling, and differ
			// only in which C# method they call.
			string strName = ToLua.CheckString(L, 2);
			int o = CALNORIX.UINameBindToLua.Find(nOwnerId, strName);
			LuaDLL.lua_pushinteger(L, o);
			return 1;
		}
		catch(Exception e) {
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int FindForce(IntPtr L) {
		try {
			ToLua.CheckArgsCount(L, 2);
			int nOwnerId = (int)LuaDLL.luaL_checknumber(L, 1);
			string strName = ToLua.CheckString(L, 2);
			int o = CALNORIX.UINameBindToLua.FindForce(nOwnerId, strName);
			LuaDLL.lua_pushinteger(L, o);
			return 1;
		}
		catch(Exception e) {
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int Search(IntPtr L) {
		try {
			ToLua.CheckArgsCount(L, 2);
			int nOwnerId = (int)LuaDLL.luaL_checknumber(L, 1);
			string sValue = ToLua.CheckString(L, 2);
			Nirvana.UINameBind.BindPair[] arrayS = CALNORIX.UINameBindToLua.Search(nOwnerId, sValue);
			// The BindPair array goes back as one pushed value, so the function returns 1 no
			// matter how many pairs were found.
			ToLua.Push(L, arrayS);
			return 1;
		}
		catch(Exception e) {
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetAllKeys(IntPtr L) {
		try {
			ToLua.CheckArgsCount(L, 1);
			int nOwnerId = (int)LuaDLL.luaL_checknumber(L, 1);
			string[] arrayS = CALNORIX.UINameBindToLua.GetAllKeys(nOwnerId);
			ToLua.Push(L, arrayS);
			return 1;
		}
		catch(Exception e) {
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetAllHandle(IntPtr L) {
		try {
			// Unlike GetAllKeys, GetAllHandle also requires a string, so it takes exactly two
			// arguments.
			ToLua.CheckArgsCount(L, 2);
			int nOwnerId = (int)LuaDLL.luaL_checknumber(L, 1);
			string sValue = ToLua.CheckString(L, 2);
			int[] arrayN = CALNORIX.UINameBindToLua.GetAllHandle(nOwnerId, sValue);
			ToLua.Push(L, arrayN);
			return 1;
		}
		catch(Exception e) {
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int Sort(IntPtr L) {
		try {
			ToLua.CheckArgsCount(L, 1);
			int nOwnerId = (int)LuaDLL.luaL_checknumber(L, 1);
			// Sort is forwarded for its side effect only, so nothing is pushed and the function
			// returns 0.
			CALNORIX.UINameBindToLua.Sort(nOwnerId);
			return 0;
		}
		catch(Exception e) {
			return LuaDLL.toluaL_exception(L, e);
		}
	}
}
