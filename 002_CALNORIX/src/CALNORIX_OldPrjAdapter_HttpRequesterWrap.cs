/*
 * Exposes an HTTP requester type to Lua scripts through ToLua: Register opens a Lua class for the
 * type, binds five functions plus __tostring and then closes the class. Each binding reads its
 * arguments from the Lua stack by position and forwards them to the C# method of the same name.
 * For instance calls the requester object sits at index 1, and each binding pushes at most one
 * result back. create is the only binding here that produces an instance rather than needing one.
 */
using System;
using LuaInterface;


public class CALNORIX_OldPrjAdapter_HttpRequesterWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(CALNORIX.OldPrjAdapter.HttpRequester), typeof(System.Object));
		L.RegFunction("setCallback", new LuaCSFunction(setCallback));
		L.RegFunction("addPostRequest", new LuaCSFunction(addPostRequest));
		L.RegFunction("addRequest", new LuaCSFunction(addRequest));
		L.RegFunction("release", new LuaCSFunction(release));
		L.RegFunction("create", new LuaCSFunction(create));
		L.RegFunction("__tostring", new LuaCSFunction(ToLua.op_ToString));
		L.EndClass();
	}

	/// <summary>
	/// The attribute lets the Lua runtime call this static method from native code on ahead-of-time
	/// compiled builds; every binding in these wrappers carries it.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int setCallback(IntPtr L)
	{
		try
		{
			// Exactly two stack slots are accepted, the requester and a Lua function; any other
			// count raises a Lua error before the C# method runs.
			ToLua.CheckArgsCount(L, 2);
			CALNORIX.OldPrjAdapter.HttpRequester obj = (CALNORIX.OldPrjAdapter.HttpRequester)ToLua.CheckObject(L, 1, typeof(CALNORIX.OldPrjAdapter.HttpRequester));
			LuaFunction arg0 = ToLua.CheckLuaFunction(L, 2);
			bool o = obj.setCallback(arg0);
			// The boolean from setCallback is the single value handed back, which is why the
			// function returns 1.
			LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch (Exception e)
		{
			// A C# exception is turned into a Lua error here instead of unwinding through the
			// native caller.
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int addPostRequest(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 5);
			CALNORIX.OldPrjAdapter.HttpRequester obj = (CALNORIX.OldPrjAdapter.HttpRequester)ToLua.CheckObject(L, 1, typeof(CALNORIX.OldPrjAdapter.HttpRequester));
			System.String arg0 = ToLua.CheckString(L, 2);
			System.String arg1 = ToLua.CheckString(L, 3);
			// luaL_checknumber yields a double; the cast truncates toward zero, so 30.9 from Lua
			// arrives as 30.
			System.Int32 arg2 = (System.Int32)LuaDLL.luaL_checknumber(L, 4);
			UnityEngine.WWWForm arg3 = (UnityEngine.WWWForm)ToLua.CheckObject(L, 5, typeof(UnityEngine.WWWForm));
			System.Int32 o = obj.addPostRequest(arg0, arg1, arg2, arg3);
			LuaDLL.lua_pushinteger(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int addRequest(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 4);
			CALNORIX.OldPrjAdapter.HttpRequester obj = (CALNORIX.OldPrjAdapter.HttpRequester)ToLua.CheckObject(L, 1, typeof(CALNORIX.OldPrjAdapter.HttpRequester));
			System.String arg0 = ToLua.CheckString(L, 2);
			System.String arg1 = ToLua.CheckString(L, 3);
			System.Int32 arg2 = (System.Int32)LuaDLL.luaL_checknumber(L, 4);
			System.Int32 o = obj.addRequest(arg0, arg1, arg2);
			LuaDLL.lua_pushinteger(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int release(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			CALNORIX.OldPrjAdapter.HttpRequester obj = (CALNORIX.OldPrjAdapter.HttpRequester)ToLua.CheckObject(L, 1, typeof(CALNORIX.OldPrjAdapter.HttpRequester));
			obj.release();
			// release gives nothing back to Lua, so zero results are reported.
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int create(IntPtr L)
	{
		try
		{
			// With zero arguments allowed, Lua must call it as create(); a colon call would pass
			// an extra self and fail this count check.
			ToLua.CheckArgsCount(L, 0);
			CALNORIX.OldPrjAdapter.HttpRequester o = CALNORIX.OldPrjAdapter.HttpRequester.create();
			ToLua.PushObject(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
}
