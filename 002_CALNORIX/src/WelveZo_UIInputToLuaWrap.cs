/*
 * Registers the Lua table UIInputToLua with three functions that forward to WelveZo.UIInputToLua.
 * SetText passes an Int32 and a string, GetText pushes back the string it gets, and SetonChange
 * passes an Int32 and a Lua function.
 */
using System;
using LuaInterface;


public class WelveZo_UIInputToLuaWrap
{
	public static void Register(LuaState L)
	{
		L.BeginStaticLibs("UIInputToLua");
		L.RegFunction("SetText", new LuaCSFunction(SetText));
		L.RegFunction("GetText", new LuaCSFunction(GetText));
		L.RegFunction("SetonChange", new LuaCSFunction(SetonChange));
		L.EndStaticLibs();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetText(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 1);
			System.String arg1 = ToLua.CheckString(L, 2);
			WelveZo.UIInputToLua.SetText(arg0, arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetText(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 1);
			System.String o = WelveZo.UIInputToLua.GetText(arg0);
			LuaDLL.lua_pushstring(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetonChange(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 1);
			// CheckLuaFunction wraps the Lua function in a LuaFunction reference, and this wrapper
			// passes it on without disposing it, so whatever SetonChange keeps also keeps the Lua
			// function alive.
			LuaInterface.LuaFunction arg1 = ToLua.CheckLuaFunction(L, 2);
			WelveZo.UIInputToLua.SetonChange(arg0, arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
}
