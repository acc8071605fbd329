/*
 * Exposes the static methods of DoTweenAlphaToLua to Lua as the DoTweenAlphaToLua table. Each
 * function takes an integer first argument, checks the argument count, converts any further
 * argument and forwards the call, returning nothing to Lua. A function argument is passed on as a
 * LuaFunction reference, so the static method can call it later. Any exception raised during
 * reading or in the forwarded call becomes a Lua error.
 */
using System;
using LuaInterface;


public class CALNORIX_DoTweenAlphaToLuaWrap
{
	public static void Register(LuaState L)
	{
		L.BeginStaticLibs("DoTweenAlphaToLua");
		L.RegFunction("SetTime", new LuaCSFunction(SetTime));
		L.RegFunction("Play", new LuaCSFunction(Play));
		L.RegFunction("ReStart", new LuaCSFunction(ReStart));
		L.RegFunction("SetIsAutoKill", new LuaCSFunction(SetIsAutoKill));
		L.RegFunction("SetComleteCallBack", new LuaCSFunction(SetComleteCallBack));
		L.RegFunction("Kill", new LuaCSFunction(Kill));
		L.RegFunction("PlayForward", new LuaCSFunction(PlayForward));
		L.EndStaticLibs();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetTime(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 1);
			// The duration is narrowed from the Lua double to Single before it is forwarded.
			System.Single arg1 = (System.Single)LuaDLL.luaL_checknumber(L, 2);
			CALNORIX.DoTweenAlphaToLua.SetTime(arg0, arg1);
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
			CALNORIX.DoTweenAlphaToLua.Play(arg0);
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
			CALNORIX.DoTweenAlphaToLua.ReStart(arg0);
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
			// The auto-kill setting is an Int32, not a boolean. A Lua true or false fails
			// luaL_checknumber, so scripts must pass a number such as 0 or 1.
			System.Int32 arg1 = (System.Int32)LuaDLL.luaL_checknumber(L, 2);
			CALNORIX.DoTweenAlphaToLua.SetIsAutoKill(arg0, arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetComleteCallBack(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 1);
			// CheckLuaFunction rejects anything but a function at position 2, so nil cannot be
			// passed here to clear a callback.
			LuaInterface.LuaFunction arg1 = ToLua.CheckLuaFunction(L, 2);
			CALNORIX.DoTweenAlphaToLua.SetComleteCallBack(arg0, arg1);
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
			// Kill takes a second integer as well. Both values are truncated toward zero, so 1.8
			// becomes 1.
			System.Int32 arg1 = (System.Int32)LuaDLL.luaL_checknumber(L, 2);
			CALNORIX.DoTweenAlphaToLua.Kill(arg0, arg1);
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
			// PlayForward, like Play and ReStart, takes only the leading integer.
			CALNORIX.DoTweenAlphaToLua.PlayForward(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
}
