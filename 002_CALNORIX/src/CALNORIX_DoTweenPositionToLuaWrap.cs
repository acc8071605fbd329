/*
 * Publishes the static methods of CALNORIX.DoTweenPositionToLua to Lua as a table named
 * DoTweenPositionToLua. Register fills the table once. After that, each callback reads its
 * arguments from the Lua stack, converts them to C# types, forwards them to the method of the same
 * name and returns how many results it pushed. Every function takes a number as its first
 * argument, so Lua names the target of each call by that integer. Each callback's catch block
 * turns a C# exception into a Lua error instead of returning a value.
 */
using System;
using LuaInterface;


public class CALNORIX_DoTweenPositionToLuaWrap
{
	public static void Register(LuaState L)
	{
		// Opens the Lua table, and each RegFunction up to EndStaticLibs adds one entry to it. Lua
		// scripts call the string given here, not the C# method name, so renaming a method does
		// not change the Lua side.
		L.BeginStaticLibs("DoTweenPositionToLua");
		L.RegFunction("SetTime", new LuaCSFunction(SetTime));
		L.RegFunction("Play", new LuaCSFunction(Play));
		L.RegFunction("ReStart", new LuaCSFunction(ReStart));
		L.RegFunction("SetIsAutoKill", new LuaCSFunction(SetIsAutoKill));
		L.RegFunction("SetCompleteCallBack", new LuaCSFunction(SetCompleteCallBack));
		L.RegFunction("PlayForward", new LuaCSFunction(PlayForward));
		L.RegFunction("SetPause", new LuaCSFunction(SetPause));
		L.RegFunction("Kill", new LuaCSFunction(Kill));
		L.EndStaticLibs();
	}

	/// <summary>
	/// Marks the callback so it can be passed to native Lua as a function pointer on ahead-of-time
	/// compiled platforms; the same attribute sits on every callback below.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetTime(IntPtr L)
	{
		try
		{
			// Exactly two arguments are required; any other count raises a Lua error before a
			// value is read.
			ToLua.CheckArgsCount(L, 2);
			// A non-number raises a Lua error, and the Int32 cast drops the fraction toward zero,
			// so 4.9 gives 4 and -4.9 gives -4.
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 1);
			System.Single arg1 = (System.Single)LuaDLL.luaL_checknumber(L, 2);
			CALNORIX.DoTweenPositionToLua.SetTime(arg0, arg1);
			// Zero results are pushed, so the Lua call evaluates to nothing.
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Play(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 1);
			CALNORIX.DoTweenPositionToLua.Play(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ReStart(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 1);
			CALNORIX.DoTweenPositionToLua.ReStart(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetIsAutoKill(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 1);
			// The flag is read as a number, so passing true or false from Lua fails
			// luaL_checknumber.
			System.Int32 arg1 = (System.Int32)LuaDLL.luaL_checknumber(L, 2);
			CALNORIX.DoTweenPositionToLua.SetIsAutoKill(arg0, arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetCompleteCallBack(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 1);
			// Argument 2 must be a Lua function, and its LuaFunction reference is handed to the C#
			// method as is.
			LuaInterface.LuaFunction arg1 = ToLua.CheckLuaFunction(L, 2);
			CALNORIX.DoTweenPositionToLua.SetCompleteCallBack(arg0, arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int PlayForward(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 1);
			CALNORIX.DoTweenPositionToLua.PlayForward(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetPause(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 1);
			System.Int32 arg1 = (System.Int32)LuaDLL.luaL_checknumber(L, 2);
			CALNORIX.DoTweenPositionToLua.SetPause(arg0, arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Kill(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 1);
			System.Int32 arg1 = (System.Int32)LuaDLL.luaL_checknumber(L, 2);
			CALNORIX.DoTweenPositionToLua.Kill(arg0, arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
}
