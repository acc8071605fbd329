/*
 * Exposes grid setup, a move callback and an offset setter to Lua as the static table
 * WrapGridToLua. Each call takes an integer grid id first, checks its exact argument count and
 * returns no values.
 */
using System;
using LuaInterface;
using WelveZo;

public class WelveZo_WrapGridToLuaWrap
{
	public static void Register(LuaState L)
	{
		L.BeginStaticLibs("WrapGridToLua");
		L.RegFunction("InitGrid", WelveZo_WrapGridToLuaWrap.InitGrid);
		L.RegFunction("MoveEvent", WelveZo_WrapGridToLuaWrap.MoveEvent);
		L.RegFunction("SetOffet", WelveZo_WrapGridToLuaWrap.SetOffet);
		L.EndStaticLibs();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int InitGrid(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			int id = (int)LuaDLL.luaL_checknumber(L, 1);
			WrapGridToLua.InitGrid(id);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int MoveEvent(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			int id = (int)LuaDLL.luaL_checknumber(L, 1);
			// CheckLuaFunction raises a Lua error unless slot 2 is a function, and the resulting
			// LuaFunction reference is handed to WrapGridToLua as is.
			LuaFunction func = ToLua.CheckLuaFunction(L, 2);
			WrapGridToLua.MoveEvent(id, func);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetOffet(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			int id = (int)LuaDLL.luaL_checknumber(L, 1);
			// The offset keeps its fraction as a float, unlike the truncated id.
			float offset = (float)LuaDLL.luaL_checknumber(L, 2);
			WrapGridToLua.SetOffet(id, offset);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

}
