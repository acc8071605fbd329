/*
 * Registers the Lua table UIGridToLua, eight functions that forward to static methods of the same
 * name on WelveZo.UIGridToLua. Every function takes an Int32 first argument. The setters and
 * RemoveChild add a second Int32 and return nothing, the two getters return a float as a Lua
 * number, and Reposition takes only the first argument. Each function checks the exact argument
 * count before it reads anything, so a script that passes three values to a two-argument setter
 * fails before any C# call.
 */
using System;
using LuaInterface;


public class WelveZo_UIGridToLuaWrap
{
	public static void Register(LuaState L)
	{
		L.BeginStaticLibs("UIGridToLua");
		L.RegFunction("Reposition", new LuaCSFunction(Reposition));
		L.RegFunction("SetCellWidth", new LuaCSFunction(SetCellWidth));
		L.RegFunction("GetCellWidth", new LuaCSFunction(GetCellWidth));
		L.RegFunction("SetCellHeight", new LuaCSFunction(SetCellHeight));
		L.RegFunction("GetCellHeight", new LuaCSFunction(GetCellHeight));
		L.RegFunction("SetColumnLimit", new LuaCSFunction(SetColumnLimit));
		L.RegFunction("SetArrangement", new LuaCSFunction(SetArrangement));
		L.RegFunction("RemoveChild", new LuaCSFunction(RemoveChild));
		L.EndStaticLibs();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Reposition(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			// A first argument that is not a number raises a Lua error in luaL_checknumber; a
			// fractional one is truncated, so 4.8 becomes 4.
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 1);
			WelveZo.UIGridToLua.Reposition(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetCellWidth(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 1);
			// The cell width goes on as an Int32, so 72.5 from Lua arrives as 72, although
			// GetCellWidth returns a float.
			System.Int32 arg1 = (System.Int32)LuaDLL.luaL_checknumber(L, 2);
			WelveZo.UIGridToLua.SetCellWidth(arg0, arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetCellWidth(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 1);
			// The float result is widened to a double when pushed, so Lua gets the same value as a
			// number.
			System.Single o = WelveZo.UIGridToLua.GetCellWidth(arg0);
			LuaDLL.lua_pushnumber(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetCellHeight(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 1);
			System.Int32 arg1 = (System.Int32)LuaDLL.luaL_checknumber(L, 2);
			WelveZo.UIGridToLua.SetCellHeight(arg0, arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetCellHeight(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 1);
			System.Single o = WelveZo.UIGridToLua.GetCellHeight(arg0);
			LuaDLL.lua_pushnumber(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetColumnLimit(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 1);
			System.Int32 arg1 = (System.Int32)LuaDLL.luaL_checknumber(L, 2);
			WelveZo.UIGridToLua.SetColumnLimit(arg0, arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetArrangement(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 1);
			// luaL_checknumber converts a numeric string such as "2" to its number, but a
			// non-numeric string raises a Lua error here.
			System.Int32 arg1 = (System.Int32)LuaDLL.luaL_checknumber(L, 2);
			WelveZo.UIGridToLua.SetArrangement(arg0, arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int RemoveChild(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 1);
			System.Int32 arg1 = (System.Int32)LuaDLL.luaL_checknumber(L, 2);
			WelveZo.UIGridToLua.RemoveChild(arg0, arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
}
