/*
 * Exposes WelveZo.TweenAlphaTolua to Lua as a static library named TweenAlphaTolua. Each callback
 * checks its exact argument count, truncates its first argument from a Lua number to an integer
 * and forwards to the static method of the same name. None of them return values. A wrong count, a
 * wrong type or a C# exception becomes a Lua error.
 */
using System;
using LuaInterface;


public class WelveZo_TweenAlphaToluaWrap
{
	public static void Register(LuaState L)
	{
		L.BeginStaticLibs("TweenAlphaTolua");
		L.RegFunction("SetFromAndToAndTime", new LuaCSFunction(SetFromAndToAndTime));
		L.RegFunction("OnFinished", new LuaCSFunction(OnFinished));
		L.RegFunction("PlayForward", new LuaCSFunction(PlayForward));
		L.RegFunction("PlayForwardReset", new LuaCSFunction(PlayForwardReset));
		L.RegFunction("PlayReverse", new LuaCSFunction(PlayReverse));
		L.EndStaticLibs();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetFromAndToAndTime(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 1);
			// The Vector3 is passed to the C# method as a single value, and that method decides
			// what its three components mean.
			UnityEngine.Vector3 arg1 = ToLua.ToVector3(L, 2);
			WelveZo.TweenAlphaTolua.SetFromAndToAndTime(arg0,arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int OnFinished(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 1);
			// CheckLuaFunction raises a Lua error if the second argument is not a function, and
			// the resulting LuaFunction reference is passed to the C# method.
			LuaFunction arg1 = ToLua.CheckLuaFunction(L, 2);
			WelveZo.TweenAlphaTolua.OnFinished(arg0,arg1);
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
			WelveZo.TweenAlphaTolua.PlayForward(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int PlayForwardReset(IntPtr L)
	{
		try
		{
			// PlayForwardReset and PlayReverse take only the integer argument, in the same way as
			// PlayForward.
			ToLua.CheckArgsCount(L, 1);
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 1);
			WelveZo.TweenAlphaTolua.PlayForwardReset(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int PlayReverse(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 1);
			WelveZo.TweenAlphaTolua.PlayReverse(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
}
