/*
 * Exposes CALNORIX.EffectControlToLua to Lua as the table EffectControlToLua, where every function
 * takes an integer first. Query callbacks push exactly one value and return 1: floats become Lua
 * numbers, and the Is-style flags become Lua integers. Command callbacks push nothing and return
 * 0. The event pairs work together. AddFadeoutEvent and AddFinishEvent take a Lua function and
 * hand back a System.Action object. The matching Remove callbacks accept either such an Action
 * object or a plain Lua function, and they turn a Lua function into a new delegate before
 * forwarding it.
 */
using System;
using LuaInterface;


public class CALNORIX_EffectControlToLuaWrap
{
	public static void Register(LuaState L)
	{
		// Twenty-two names are registered, and each string is bound to the callback of the same
		// name in this class.
		L.BeginStaticLibs("EffectControlToLua");
		L.RegFunction("GetDuration", new LuaCSFunction(GetDuration));
		L.RegFunction("GetFadeout", new LuaCSFunction(GetFadeout));
		L.RegFunction("GetIsLooping", new LuaCSFunction(GetIsLooping));
		L.RegFunction("SetIsLooping", new LuaCSFunction(SetIsLooping));
		L.RegFunction("GetIsPaused", new LuaCSFunction(GetIsPaused));
		L.RegFunction("GetIsStopped", new LuaCSFunction(GetIsStopped));
		L.RegFunction("GetPlaybackSpeed", new LuaCSFunction(GetPlaybackSpeed));
		L.RegFunction("SetPlaybackSpeed", new LuaCSFunction(SetPlaybackSpeed));
		L.RegFunction("EstimateDuration", new LuaCSFunction(EstimateDuration));
		L.RegFunction("Pause", new LuaCSFunction(Pause));
		L.RegFunction("Play", new LuaCSFunction(Play));
		L.RegFunction("Reset", new LuaCSFunction(Reset));
		L.RegFunction("Resume", new LuaCSFunction(Resume));
		L.RegFunction("Simulate", new LuaCSFunction(Simulate));
		L.RegFunction("SimulateDelta", new LuaCSFunction(SimulateDelta));
		L.RegFunction("SimulateInit", new LuaCSFunction(SimulateInit));
		L.RegFunction("SimulateStart", new LuaCSFunction(SimulateStart));
		L.RegFunction("Stop", new LuaCSFunction(Stop));
		L.RegFunction("AddFadeoutEvent", new LuaCSFunction(AddFadeoutEvent));
		L.RegFunction("RemoveFadeoutEvent", new LuaCSFunction(RemoveFadeoutEvent));
		L.RegFunction("AddFinishEvent", new LuaCSFunction(AddFinishEvent));
		L.RegFunction("RemoveFinishEvent", new LuaCSFunction(RemoveFinishEvent));
		L.EndStaticLibs();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetDuration(IntPtr L)
	{
		try
		{
			// Only one argument is allowed. Colon syntax, as in EffectControlToLua:GetDuration(x),
			// passes the table as an extra first argument and fails this check.
			ToLua.CheckArgsCount(L, 1);
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 1);
			System.Single o = CALNORIX.EffectControlToLua.GetDuration(arg0);
			// The float is widened to a Lua number, and returning 1 tells Lua that one result sits
			// on the stack.
			LuaDLL.lua_pushnumber(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetFadeout(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 1);
			System.Single o = CALNORIX.EffectControlToLua.GetFadeout(arg0);
			LuaDLL.lua_pushnumber(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetIsLooping(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 1);
			// The flag comes back as an Int32 rather than a bool.
			System.Int32 o = CALNORIX.EffectControlToLua.GetIsLooping(arg0);
			// The flag is pushed as a Lua integer, and 0 is truthy in Lua, so scripts must compare
			// the value rather than test it with if.
			LuaDLL.lua_pushinteger(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetIsLooping(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 1);
			// The new looping flag is read as a number, so a Lua boolean fails luaL_checknumber.
			System.Int32 arg1 = (System.Int32)LuaDLL.luaL_checknumber(L, 2);
			CALNORIX.EffectControlToLua.SetIsLooping(arg0, arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetIsPaused(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 1);
			System.Int32 o = CALNORIX.EffectControlToLua.GetIsPaused(arg0);
			LuaDLL.lua_pushinteger(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetIsStopped(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 1);
			System.Int32 o = CALNORIX.EffectControlToLua.GetIsStopped(arg0);
			LuaDLL.lua_pushinteger(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetPlaybackSpeed(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 1);
			System.Single o = CALNORIX.EffectControlToLua.GetPlaybackSpeed(arg0);
			LuaDLL.lua_pushnumber(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetPlaybackSpeed(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 1);
			// Speed keeps its fraction, narrowed from double to float; only the first argument is
			// truncated.
			System.Single arg1 = (System.Single)LuaDLL.luaL_checknumber(L, 2);
			CALNORIX.EffectControlToLua.SetPlaybackSpeed(arg0, arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int EstimateDuration(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 1);
			// The callback pushes no result and returns 0, even though the name reads like a
			// query.
			CALNORIX.EffectControlToLua.EstimateDuration(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Pause(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 1);
			CALNORIX.EffectControlToLua.Pause(arg0);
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
			CALNORIX.EffectControlToLua.Play(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Reset(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 1);
			CALNORIX.EffectControlToLua.Reset(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Resume(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 1);
			CALNORIX.EffectControlToLua.Resume(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Simulate(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 1);
			// Simulate takes one float after the integer, and that value keeps its fraction,
			// unlike argument 1.
			System.Single arg1 = (System.Single)LuaDLL.luaL_checknumber(L, 2);
			CALNORIX.EffectControlToLua.Simulate(arg0, arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SimulateDelta(IntPtr L)
	{
		try
		{
			// Three arguments are read in order: the integer, then two floats.
			ToLua.CheckArgsCount(L, 3);
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 1);
			System.Single arg1 = (System.Single)LuaDLL.luaL_checknumber(L, 2);
			System.Single arg2 = (System.Single)LuaDLL.luaL_checknumber(L, 3);
			CALNORIX.EffectControlToLua.SimulateDelta(arg0, arg1, arg2);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SimulateInit(IntPtr L)
	{
		try
		{
			// SimulateInit and SimulateStart take only the integer, and this binding enforces no
			// order among the Simulate functions.
			ToLua.CheckArgsCount(L, 1);
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 1);
			CALNORIX.EffectControlToLua.SimulateInit(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SimulateStart(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 1);
			CALNORIX.EffectControlToLua.SimulateStart(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Stop(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 1);
			CALNORIX.EffectControlToLua.Stop(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int AddFadeoutEvent(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 1);
			// Argument 2 must be a Lua function, and it is passed on as a LuaFunction reference
			// rather than wrapped in a delegate here.
			LuaInterface.LuaFunction arg1 = ToLua.CheckLuaFunction(L, 2);
			// The returned System.Action is pushed to Lua as an object. Keeping it lets the script
			// pass the same object to RemoveFadeoutEvent later.
			System.Action o = CALNORIX.EffectControlToLua.AddFadeoutEvent(arg0, arg1);
			ToLua.Push(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int RemoveFadeoutEvent(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 1);
			// This starts as null and is set by one of the two branches below, depending on the
			// Lua type of argument 2.
			System.Action arg1 = null;
			// lua_type reads the type tag of slot 2 without converting the value.
			LuaTypes funcType2 = LuaDLL.lua_type(L, 2);

			// Anything other than a Lua function goes through CheckObject, including the Action
			// returned by AddFadeoutEvent. CheckObject checks the value against the System.Action
			// type.
			if (funcType2 != LuaTypes.LUA_TFUNCTION)
			{
				arg1 = (System.Action)ToLua.CheckObject(L, 2, typeof(System.Action));
			}
			else
			{
				// A raw Lua function is wrapped into a fresh System.Action by DelegateFactory.
				// This delegate is created on this call, not looked up from an earlier Add.
				LuaFunction func = ToLua.ToLuaFunction(L, 2);
				arg1 = DelegateFactory.CreateDelegate(typeof(System.Action), func) as System.Action;
			}

			CALNORIX.EffectControlToLua.RemoveFadeoutEvent(arg0, arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int AddFinishEvent(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 1);
			LuaInterface.LuaFunction arg1 = ToLua.CheckLuaFunction(L, 2);
			// This has the same shape as AddFadeoutEvent: a LuaFunction goes in and a
			// System.Action comes back to Lua as one result.
			System.Action o = CALNORIX.EffectControlToLua.AddFinishEvent(arg0, arg1);
			ToLua.Push(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int RemoveFinishEvent(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 1);
			System.Action arg1 = null;
			LuaTypes funcType2 = LuaDLL.lua_type(L, 2);

			// This uses the same two-way conversion as RemoveFadeoutEvent: an Action object is
			// checked by type, and a Lua function is wrapped through DelegateFactory.
			if (funcType2 != LuaTypes.LUA_TFUNCTION)
			{
				arg1 = (System.Action)ToLua.CheckObject(L, 2, typeof(System.Action));
			}
			else
			{
				LuaFunction func = ToLua.ToLuaFunction(L, 2);
				arg1 = DelegateFactory.CreateDelegate(typeof(System.Action), func) as System.Action;
			}

			// Both branches leave arg1 typed as System.Action, so RemoveFinishEvent sees one
			// parameter type whatever Lua passed.
			CALNORIX.EffectControlToLua.RemoveFinishEvent(arg0, arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
}
