/*
 * Exposes CutsceneHandleToLua to Lua as the CutsceneHandleToLua table. Play, Stop, Pause and Skip
 * take only a leading integer. The Add calls take an integer and a Lua function, then push the
 * CutsceneHandler returned by the static method, so Lua can keep it. Each matching Remove call
 * accepts either such a handler or a Lua function in position 2. The two WaitForFuncActor calls
 * take a WaitForFuncActor object first instead of an integer.
 */
using System;
using LuaInterface;


public class CALNORIX_CutsceneHandleToLuaWrap
{
	public static void Register(LuaState L)
	{
		L.BeginStaticLibs("CutsceneHandleToLua");
		L.RegFunction("Play", new LuaCSFunction(Play));
		L.RegFunction("Stop", new LuaCSFunction(Stop));
		L.RegFunction("Pause", new LuaCSFunction(Pause));
		L.RegFunction("Skip", new LuaCSFunction(Skip));
		L.RegFunction("RefreshAllActors", new LuaCSFunction(RefreshAllActors));
		L.RegFunction("WaitForFuncActor_SetActor", new LuaCSFunction(WaitForFuncActor_SetActor));
		L.RegFunction("WaitForFuncActor_SetError", new LuaCSFunction(WaitForFuncActor_SetError));
		L.RegFunction("AddFinishedEvent", new LuaCSFunction(AddFinishedEvent));
		L.RegFunction("RemoveFinishedEvent", new LuaCSFunction(RemoveFinishedEvent));
		L.RegFunction("AddPauseEvent", new LuaCSFunction(AddPauseEvent));
		L.RegFunction("RemovePauseEvent", new LuaCSFunction(RemovePauseEvent));
		L.RegFunction("AddCustomEventListener", new LuaCSFunction(AddCustomEventListener));
		L.RegFunction("RemoveCustomEventListener", new LuaCSFunction(RemoveCustomEventListener));
		L.EndStaticLibs();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Play(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 1);
			CALNORIX.CutsceneHandleToLua.Play(arg0);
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
			CALNORIX.CutsceneHandleToLua.Stop(arg0);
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
			CALNORIX.CutsceneHandleToLua.Pause(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Skip(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 1);
			CALNORIX.CutsceneHandleToLua.Skip(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int RefreshAllActors(IntPtr L)
	{
		try
		{
			// RefreshAllActors needs two Lua functions, at positions 2 and 3. Both pass the same
			// check, so swapping them in Lua goes undetected here.
			ToLua.CheckArgsCount(L, 3);
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 1);
			LuaInterface.LuaFunction arg1 = ToLua.CheckLuaFunction(L, 2);
			LuaInterface.LuaFunction arg2 = ToLua.CheckLuaFunction(L, 3);
			CALNORIX.CutsceneHandleToLua.RefreshAllActors(arg0, arg1, arg2);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int WaitForFuncActor_SetActor(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			// CheckObject requires position 1 to be a WaitForFuncActor object. A plain integer or
			// table fails the check.
			CALNORIX.CutsceneHandle.WaitForFuncActor arg0 = (CALNORIX.CutsceneHandle.WaitForFuncActor)ToLua.CheckObject(L, 1, typeof(CALNORIX.CutsceneHandle.WaitForFuncActor));
			System.Int32 arg1 = (System.Int32)LuaDLL.luaL_checknumber(L, 2);
			CALNORIX.CutsceneHandleToLua.WaitForFuncActor_SetActor(arg0, arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int WaitForFuncActor_SetError(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			CALNORIX.CutsceneHandle.WaitForFuncActor arg0 = (CALNORIX.CutsceneHandle.WaitForFuncActor)ToLua.CheckObject(L, 1, typeof(CALNORIX.CutsceneHandle.WaitForFuncActor));
			// Here the second argument is a string rather than the integer that SetActor takes.
			System.String arg1 = ToLua.CheckString(L, 2);
			CALNORIX.CutsceneHandleToLua.WaitForFuncActor_SetError(arg0, arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int AddFinishedEvent(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 1);
			LuaInterface.LuaFunction arg1 = ToLua.CheckLuaFunction(L, 2);
			// Pushing the returned handler gives Lua a value it can hold and later pass to
			// RemoveFinishedEvent.
			CinemaDirector.CutsceneHandler o = CALNORIX.CutsceneHandleToLua.AddFinishedEvent(arg0, arg1);
			ToLua.Push(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int RemoveFinishedEvent(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 1);
			CinemaDirector.CutsceneHandler arg1 = null;
			// lua_type inspects position 2 without converting it, so the code can choose between
			// the two accepted forms.
			LuaTypes funcType2 = LuaDLL.lua_type(L, 2);

			if (funcType2 != LuaTypes.LUA_TFUNCTION)
			{
				// A value that is not a function must be a CutsceneHandler object, such as the one
				// AddFinishedEvent pushed. Anything else fails in CheckObject.
				arg1 = (CinemaDirector.CutsceneHandler)ToLua.CheckObject(L, 2, typeof(CinemaDirector.CutsceneHandler));
			}
			else
			{
				// A Lua function is wrapped in a CutsceneHandler delegate built by
				// DelegateFactory. Either way, the static method receives the delegate type.
				LuaFunction func = ToLua.ToLuaFunction(L, 2);
				arg1 = DelegateFactory.CreateDelegate(typeof(CinemaDirector.CutsceneHandler), func) as CinemaDirector.CutsceneHandler;
			}

			CALNORIX.CutsceneHandleToLua.RemoveFinishedEvent(arg0, arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int AddPauseEvent(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 1);
			LuaInterface.LuaFunction arg1 = ToLua.CheckLuaFunction(L, 2);
			// AddPauseEvent returns its handler the same way AddFinishedEvent does.
			CinemaDirector.CutsceneHandler o = CALNORIX.CutsceneHandleToLua.AddPauseEvent(arg0, arg1);
			ToLua.Push(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int RemovePauseEvent(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 1);
			CinemaDirector.CutsceneHandler arg1 = null;
			LuaTypes funcType2 = LuaDLL.lua_type(L, 2);

			// RemovePauseEvent uses the same two-form handling as RemoveFinishedEvent: either a
			// handler object or a Lua function that gets wrapped.
			if (funcType2 != LuaTypes.LUA_TFUNCTION)
			{
				arg1 = (CinemaDirector.CutsceneHandler)ToLua.CheckObject(L, 2, typeof(CinemaDirector.CutsceneHandler));
			}
			else
			{
				LuaFunction func = ToLua.ToLuaFunction(L, 2);
				arg1 = DelegateFactory.CreateDelegate(typeof(CinemaDirector.CutsceneHandler), func) as CinemaDirector.CutsceneHandler;
			}

			CALNORIX.CutsceneHandleToLua.RemovePauseEvent(arg0, arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int AddCustomEventListener(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 1);
			LuaInterface.LuaFunction arg1 = ToLua.CheckLuaFunction(L, 2);
			// The pushed handler is the value RemoveCustomEventListener accepts in its object
			// form.
			CinemaDirector.CutsceneHandler o = CALNORIX.CutsceneHandleToLua.AddCustomEventListener(arg0, arg1);
			ToLua.Push(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int RemoveCustomEventListener(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 1);
			CinemaDirector.CutsceneHandler arg1 = null;
			LuaTypes funcType2 = LuaDLL.lua_type(L, 2);

			// The same function-or-object branch as the other Remove calls.
			if (funcType2 != LuaTypes.LUA_TFUNCTION)
			{
				arg1 = (CinemaDirector.CutsceneHandler)ToLua.CheckObject(L, 2, typeof(CinemaDirector.CutsceneHandler));
			}
			else
			{
				LuaFunction func = ToLua.ToLuaFunction(L, 2);
				arg1 = DelegateFactory.CreateDelegate(typeof(CinemaDirector.CutsceneHandler), func) as CinemaDirector.CutsceneHandler;
			}

			CALNORIX.CutsceneHandleToLua.RemoveCustomEventListener(arg0, arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
}
