/*
 * Exposes a static Lua table named BuglyAgentToLua with three entries that forward to
 * WelveZo.BuglyAgentToLua. None of them returns a value to Lua, and each one converts a C#
 * exception into a Lua error.
 */
using System;
using LuaInterface;


public class WelveZo_BuglyAgentToLuaWrap
{
	/// <summary>
	/// The three RegFunction calls must stay between BeginStaticLibs and EndStaticLibs so that they
	/// become fields of that table.
	/// </summary>
	public static void Register(LuaState L)
	{
		L.BeginStaticLibs("BuglyAgentToLua");
		L.RegFunction("SetUserId", new LuaCSFunction(SetUserId));
		L.RegFunction("ConfigDefault", new LuaCSFunction(ConfigDefault));
		L.RegFunction("ConfigAutoQuitApplication", new LuaCSFunction(ConfigAutoQuitApplication));
		L.EndStaticLibs();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetUserId(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			System.String arg0 = ToLua.CheckString(L, 1);
			WelveZo.BuglyAgentToLua.SetUserId(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ConfigDefault(IntPtr L)
	{
		try
		{
			// Exactly four arguments are required, three strings followed by a number truncated to
			// Int32, so 2.9 is passed on as 2.
			ToLua.CheckArgsCount(L, 4);
			System.String arg0 = ToLua.CheckString(L, 1);
			System.String arg1 = ToLua.CheckString(L, 2);
			System.String arg2 = ToLua.CheckString(L, 3);
			System.Int32 arg3 = (System.Int32)LuaDLL.luaL_checknumber(L, 4);
			WelveZo.BuglyAgentToLua.ConfigDefault(arg0, arg1, arg2, arg3);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ConfigAutoQuitApplication(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			// The single argument is a Lua number truncated to Int32, and nothing is pushed back.
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 1);
			WelveZo.BuglyAgentToLua.ConfigAutoQuitApplication(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
}
