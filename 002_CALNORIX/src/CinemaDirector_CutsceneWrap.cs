/// <summary>
/// Exposes CinemaDirector.Cutscene to Lua through ToLua. Register binds Lua names, metamethods and
/// properties to the static callbacks below. Each callback reads its arguments from the Lua stack
/// at L, with the cutscene at index 1. It then calls the matching Cutscene member, pushes any
/// result and returns how many values it pushed. Exceptions are caught and handed to
/// toluaL_exception, so they surface as Lua errors instead of escaping into native code. Each of
/// the three events is a property: its getter pushes a named EventObject, and its setter takes an
/// EventObject carrying Add or Sub to attach or detach a Lua function.
/// </summary>
public class CinemaDirector_CutsceneWrap
{
	/// <summary>
	/// BeginClass opens the type entry for Cutscene with UnityEngine.MonoBehaviour as its base;
	/// every RegFunction and RegVar call after it adds to that entry until EndClass closes it, so
	/// new bindings must be added between those two calls.
	/// </summary>
	public static void Register(LuaInterface.LuaState L)
	{
		L.BeginClass(typeof(CinemaDirector.Cutscene), typeof(UnityEngine.MonoBehaviour), null);
		// Each RegFunction maps a Lua-visible name to a callback with the LuaCSFunction signature;
		// the Lua name and the C# method name match here but only the string is what scripts see.
		L.RegFunction("Optimize", (LuaInterface.LuaCSFunction)CinemaDirector_CutsceneWrap.Optimize);
		L.RegFunction("Play", (LuaInterface.LuaCSFunction)CinemaDirector_CutsceneWrap.Play);
		L.RegFunction("Pause", (LuaInterface.LuaCSFunction)CinemaDirector_CutsceneWrap.Pause);
		L.RegFunction("Skip", (LuaInterface.LuaCSFunction)CinemaDirector_CutsceneWrap.Skip);
		L.RegFunction("Stop", (LuaInterface.LuaCSFunction)CinemaDirector_CutsceneWrap.Stop);
		L.RegFunction("FireEvent", (LuaInterface.LuaCSFunction)CinemaDirector_CutsceneWrap.FireEvent);
		L.RegFunction("UpdateCutscene", (LuaInterface.LuaCSFunction)CinemaDirector_CutsceneWrap.UpdateCutscene);
		L.RegFunction("PreviewPlay", (LuaInterface.LuaCSFunction)CinemaDirector_CutsceneWrap.PreviewPlay);
		L.RegFunction("ScrubToTime", (LuaInterface.LuaCSFunction)CinemaDirector_CutsceneWrap.ScrubToTime);
		L.RegFunction("SetRunningTime", (LuaInterface.LuaCSFunction)CinemaDirector_CutsceneWrap.SetRunningTime);
		L.RegFunction("EnterPreviewMode", (LuaInterface.LuaCSFunction)CinemaDirector_CutsceneWrap.EnterPreviewMode);
		L.RegFunction("ExitPreviewMode", (LuaInterface.LuaCSFunction)CinemaDirector_CutsceneWrap.ExitPreviewMode);
		L.RegFunction("Refresh", (LuaInterface.LuaCSFunction)CinemaDirector_CutsceneWrap.Refresh);
		L.RegFunction("GetTrackGroups", (LuaInterface.LuaCSFunction)CinemaDirector_CutsceneWrap.GetTrackGroups);
		// Binding __eq makes Lua's == on two cutscene values run op_Equality instead of comparing
		// the userdata references.
		L.RegFunction("__eq", (LuaInterface.LuaCSFunction)CinemaDirector_CutsceneWrap.op_Equality);
		// __tostring reuses ToLua's shared op_ToString rather than a Cutscene-specific formatter.
		L.RegFunction("__tostring", (LuaInterface.LuaCSFunction)LuaInterface.ToLua.op_ToString);
		// RegVar takes a getter and a setter; passing null as the setter, as for State,
		// TrackGroups and DirectorGroup, registers no write callback for that name.
		L.RegVar("Duration", (LuaInterface.LuaCSFunction)CinemaDirector_CutsceneWrap.get_Duration, (LuaInterface.LuaCSFunction)CinemaDirector_CutsceneWrap.set_Duration);
		L.RegVar("State", (LuaInterface.LuaCSFunction)CinemaDirector_CutsceneWrap.get_State, null);
		L.RegVar("RunningTime", (LuaInterface.LuaCSFunction)CinemaDirector_CutsceneWrap.get_RunningTime, (LuaInterface.LuaCSFunction)CinemaDirector_CutsceneWrap.set_RunningTime);
		L.RegVar("TrackGroups", (LuaInterface.LuaCSFunction)CinemaDirector_CutsceneWrap.get_TrackGroups, null);
		L.RegVar("DirectorGroup", (LuaInterface.LuaCSFunction)CinemaDirector_CutsceneWrap.get_DirectorGroup, null);
		L.RegVar("CanOptimize", (LuaInterface.LuaCSFunction)CinemaDirector_CutsceneWrap.get_CanOptimize, (LuaInterface.LuaCSFunction)CinemaDirector_CutsceneWrap.set_CanOptimize);
		L.RegVar("IsSkippable", (LuaInterface.LuaCSFunction)CinemaDirector_CutsceneWrap.get_IsSkippable, (LuaInterface.LuaCSFunction)CinemaDirector_CutsceneWrap.set_IsSkippable);
		L.RegVar("IsLooping", (LuaInterface.LuaCSFunction)CinemaDirector_CutsceneWrap.get_IsLooping, (LuaInterface.LuaCSFunction)CinemaDirector_CutsceneWrap.set_IsLooping);
		// The three events are registered with both a getter and a setter so that Lua's "x.Event =
		// x.Event + f" pattern reads an EventObject and writes it back through the setter, which
		// performs the actual subscribe or unsubscribe.
		L.RegVar("CutsceneFinished", (LuaInterface.LuaCSFunction)CinemaDirector_CutsceneWrap.get_CutsceneFinished, (LuaInterface.LuaCSFunction)CinemaDirector_CutsceneWrap.set_CutsceneFinished);
		L.RegVar("CutscenePaused", (LuaInterface.LuaCSFunction)CinemaDirector_CutsceneWrap.get_CutscenePaused, (LuaInterface.LuaCSFunction)CinemaDirector_CutsceneWrap.set_CutscenePaused);
		L.RegVar("CutsceneCustom", (LuaInterface.LuaCSFunction)CinemaDirector_CutsceneWrap.get_CutsceneCustom, (LuaInterface.LuaCSFunction)CinemaDirector_CutsceneWrap.set_CutsceneCustom);
		L.EndClass();
	}

	/// <summary>
	/// MonoPInvokeCallback marks the method as callable from native code, which ahead-of-time
	/// compiled runtimes need before a static method can be handed to Lua as a C function.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int Optimize(System.IntPtr L)
	{
		int result;
		try
		{
			// CheckArgsCount requires exactly one stack value, the cutscene itself; a call with
			// extra or missing arguments raises a Lua error before anything runs.
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			// CheckObject verifies that index 1 holds a Cutscene and raises a Lua error otherwise,
			// so the cast after it cannot fail on a wrong type.
			CinemaDirector.Cutscene cutscene = (CinemaDirector.Cutscene)LuaInterface.ToLua.CheckObject(L, 1, typeof(CinemaDirector.Cutscene));
			cutscene.Optimize();
			// Zero means no values are returned to Lua; the call is used only for its effect on
			// the cutscene.
			result = 0;
		}
		catch (System.Exception e)
		{
			// The null third argument lets toluaL_exception report the exception's own message.
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int Play(System.IntPtr L)
	{
		int result;
		try
		{
			// Play, Pause, Skip and Stop follow the same pattern as Optimize: one argument, a
			// checked receiver, one call and no return values.
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			CinemaDirector.Cutscene cutscene = (CinemaDirector.Cutscene)LuaInterface.ToLua.CheckObject(L, 1, typeof(CinemaDirector.Cutscene));
			cutscene.Play();
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int Pause(System.IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			CinemaDirector.Cutscene cutscene = (CinemaDirector.Cutscene)LuaInterface.ToLua.CheckObject(L, 1, typeof(CinemaDirector.Cutscene));
			cutscene.Pause();
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int Skip(System.IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			CinemaDirector.Cutscene cutscene = (CinemaDirector.Cutscene)LuaInterface.ToLua.CheckObject(L, 1, typeof(CinemaDirector.Cutscene));
			cutscene.Skip();
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int Stop(System.IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			CinemaDirector.Cutscene cutscene = (CinemaDirector.Cutscene)LuaInterface.ToLua.CheckObject(L, 1, typeof(CinemaDirector.Cutscene));
			cutscene.Stop();
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int FireEvent(System.IntPtr L)
	{
		int result;
		try
		{
			// FireEvent takes two arguments, the cutscene at index 1 and a CutsceneEventArgs at
			// index 2, and type-checks both before calling.
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			CinemaDirector.Cutscene cutscene = (CinemaDirector.Cutscene)LuaInterface.ToLua.CheckObject(L, 1, typeof(CinemaDirector.Cutscene));
			CinemaDirector.CutsceneEventArgs args = (CinemaDirector.CutsceneEventArgs)LuaInterface.ToLua.CheckObject(L, 2, typeof(CinemaDirector.CutsceneEventArgs));
			cutscene.FireEvent(args);
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int UpdateCutscene(System.IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			CinemaDirector.Cutscene cutscene = (CinemaDirector.Cutscene)LuaInterface.ToLua.CheckObject(L, 1, typeof(CinemaDirector.Cutscene));
			// luaL_checknumber raises a Lua error if index 2 is not a number and returns a double,
			// which is narrowed to float; for example 0.1 becomes the nearest float, about
			// 0.100000001.
			float deltaTime = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			cutscene.UpdateCutscene(deltaTime);
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int PreviewPlay(System.IntPtr L)
	{
		int result;
		try
		{
			// PreviewPlay takes only the cutscene, like Play, and returns nothing.
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			CinemaDirector.Cutscene cutscene = (CinemaDirector.Cutscene)LuaInterface.ToLua.CheckObject(L, 1, typeof(CinemaDirector.Cutscene));
			cutscene.PreviewPlay();
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int ScrubToTime(System.IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			CinemaDirector.Cutscene cutscene = (CinemaDirector.Cutscene)LuaInterface.ToLua.CheckObject(L, 1, typeof(CinemaDirector.Cutscene));
			// The requested time goes through the same double-to-float narrowing as
			// UpdateCutscene's delta.
			float time = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			cutscene.ScrubToTime(time);
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int SetRunningTime(System.IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			CinemaDirector.Cutscene cutscene = (CinemaDirector.Cutscene)LuaInterface.ToLua.CheckObject(L, 1, typeof(CinemaDirector.Cutscene));
			// SetRunningTime is a method call here, separate from the RunningTime property setter
			// registered in Register, though both take a float at index 2.
			float time = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			cutscene.SetRunningTime(time);
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int EnterPreviewMode(System.IntPtr L)
	{
		int result;
		try
		{
			// EnterPreviewMode, ExitPreviewMode and Refresh each take only the cutscene and return
			// no values.
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			CinemaDirector.Cutscene cutscene = (CinemaDirector.Cutscene)LuaInterface.ToLua.CheckObject(L, 1, typeof(CinemaDirector.Cutscene));
			cutscene.EnterPreviewMode();
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int ExitPreviewMode(System.IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			CinemaDirector.Cutscene cutscene = (CinemaDirector.Cutscene)LuaInterface.ToLua.CheckObject(L, 1, typeof(CinemaDirector.Cutscene));
			cutscene.ExitPreviewMode();
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int Refresh(System.IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			CinemaDirector.Cutscene cutscene = (CinemaDirector.Cutscene)LuaInterface.ToLua.CheckObject(L, 1, typeof(CinemaDirector.Cutscene));
			cutscene.Refresh();
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int GetTrackGroups(System.IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			CinemaDirector.Cutscene cutscene = (CinemaDirector.Cutscene)LuaInterface.ToLua.CheckObject(L, 1, typeof(CinemaDirector.Cutscene));
			CinemaDirector.TrackGroup[] trackGroups = cutscene.GetTrackGroups();
			// ToLua.Push converts the TrackGroup array into a Lua value, and returning 1 tells Lua
			// one result is on the stack.
			LuaInterface.ToLua.Push(L, trackGroups);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int op_Equality(System.IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			// ToObject does no type check, so either side may be nil, which becomes null; a value
			// that is not a UnityEngine.Object makes the cast throw, and the catch turns that into
			// a Lua error.
			UnityEngine.Object x = (UnityEngine.Object)LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.Object y = (UnityEngine.Object)LuaInterface.ToLua.ToObject(L, 2);
			// This uses UnityEngine.Object's overloaded ==, so a destroyed Unity object compares
			// equal to null as well as to another reference to the same object.
			bool b = x == y;
			// The comparison result is pushed as a Lua boolean and counted as the single return
			// value.
			LuaInterface.LuaDLL.lua_pushboolean(L, b);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_Duration(System.IntPtr L)
	{
		// o is declared outside the try so the catch can tell a nil receiver from other failures:
		// when o is null the message becomes "attempt to index Duration on a nil value", otherwise
		// the exception's own message is used.
		object o = null;
		int result;
		try
		{
			// Property getters read the receiver with ToObject instead of CheckObject, so a wrong
			// type surfaces as an InvalidCastException whose message is passed on, and a nil
			// receiver fails only when the property is read.
			o = LuaInterface.ToLua.ToObject(L, 1);
			CinemaDirector.Cutscene cutscene = (CinemaDirector.Cutscene)o;
			float duration = cutscene.Duration;
			// The float is widened to a Lua number on push, so the value Lua sees is exactly the
			// float value, not a rounded decimal.
			LuaInterface.LuaDLL.lua_pushnumber(L, duration);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, (o != null) ? e.Message : "attempt to index Duration on a nil value");
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_State(System.IntPtr L)
	{
		object o = null;
		int result;
		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			CinemaDirector.Cutscene cutscene = (CinemaDirector.Cutscene)o;
			CinemaDirector.Cutscene.CutsceneState state = cutscene.State;
			// State is a CutsceneState enum value and goes through ToLua.Push rather than
			// lua_pushnumber.
			LuaInterface.ToLua.Push(L, state);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, (o != null) ? e.Message : "attempt to index State on a nil value");
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_RunningTime(System.IntPtr L)
	{
		object o = null;
		int result;
		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			CinemaDirector.Cutscene cutscene = (CinemaDirector.Cutscene)o;
			float runningTime = cutscene.RunningTime;
			LuaInterface.LuaDLL.lua_pushnumber(L, runningTime);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, (o != null) ? e.Message : "attempt to index RunningTime on a nil value");
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_TrackGroups(System.IntPtr L)
	{
		object o = null;
		int result;
		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			CinemaDirector.Cutscene cutscene = (CinemaDirector.Cutscene)o;
			CinemaDirector.TrackGroup[] trackGroups = cutscene.TrackGroups;
			// As with GetTrackGroups, the array is pushed as a single Lua value.
			LuaInterface.ToLua.Push(L, trackGroups);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, (o != null) ? e.Message : "attempt to index TrackGroups on a nil value");
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_DirectorGroup(System.IntPtr L)
	{
		object o = null;
		int result;
		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			CinemaDirector.Cutscene cutscene = (CinemaDirector.Cutscene)o;
			CinemaDirector.DirectorGroup directorGroup = cutscene.DirectorGroup;
			// DirectorGroup is pushed as an object reference; the property has no setter, so Lua
			// cannot replace it.
			LuaInterface.ToLua.Push(L, directorGroup);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, (o != null) ? e.Message : "attempt to index DirectorGroup on a nil value");
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_CanOptimize(System.IntPtr L)
	{
		object o = null;
		int result;
		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			CinemaDirector.Cutscene cutscene = (CinemaDirector.Cutscene)o;
			bool canOptimize = cutscene.CanOptimize;
			// CanOptimize, IsSkippable and IsLooping are read the same way and pushed as Lua
			// booleans.
			LuaInterface.LuaDLL.lua_pushboolean(L, canOptimize);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, (o != null) ? e.Message : "attempt to index CanOptimize on a nil value");
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_IsSkippable(System.IntPtr L)
	{
		object o = null;
		int result;
		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			CinemaDirector.Cutscene cutscene = (CinemaDirector.Cutscene)o;
			bool isSkippable = cutscene.IsSkippable;
			LuaInterface.LuaDLL.lua_pushboolean(L, isSkippable);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, (o != null) ? e.Message : "attempt to index IsSkippable on a nil value");
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_IsLooping(System.IntPtr L)
	{
		object o = null;
		int result;
		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			CinemaDirector.Cutscene cutscene = (CinemaDirector.Cutscene)o;
			bool isLooping = cutscene.IsLooping;
			LuaInterface.LuaDLL.lua_pushboolean(L, isLooping);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, (o != null) ? e.Message : "attempt to index IsLooping on a nil value");
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_CutsceneFinished(System.IntPtr L)
	{
		// The event getters ignore their arguments and push a new EventObject on each read, named
		// by the event's full name; they have no try block and do not touch the cutscene.
		LuaInterface.ToLua.Push(L, new LuaInterface.EventObject("CinemaDirector.Cutscene.CutsceneFinished"));
		return 1;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_CutscenePaused(System.IntPtr L)
	{
		// Same as the CutsceneFinished getter, only with the CutscenePaused name.
		LuaInterface.ToLua.Push(L, new LuaInterface.EventObject("CinemaDirector.Cutscene.CutscenePaused"));
		return 1;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_CutsceneCustom(System.IntPtr L)
	{
		// Same again for CutsceneCustom.
		LuaInterface.ToLua.Push(L, new LuaInterface.EventObject("CinemaDirector.Cutscene.CutsceneCustom"));
		return 1;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int set_Duration(System.IntPtr L)
	{
		object o = null;
		int result;
		try
		{
			// Property setters read the receiver from index 1 and the new value from index 2, with
			// the same nil-value message handling as the getters.
			o = LuaInterface.ToLua.ToObject(L, 1);
			CinemaDirector.Cutscene cutscene = (CinemaDirector.Cutscene)o;
			// A non-number at index 2 raises a Lua error before Duration is changed, so a failed
			// assignment leaves the old duration in place.
			float duration = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			cutscene.Duration = duration;
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, (o != null) ? e.Message : "attempt to index Duration on a nil value");
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int set_RunningTime(System.IntPtr L)
	{
		object o = null;
		int result;
		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			CinemaDirector.Cutscene cutscene = (CinemaDirector.Cutscene)o;
			// RunningTime is assigned directly as a property; the float narrowing is the same as
			// in the SetRunningTime method.
			float runningTime = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			cutscene.RunningTime = runningTime;
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, (o != null) ? e.Message : "attempt to index RunningTime on a nil value");
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int set_CanOptimize(System.IntPtr L)
	{
		object o = null;
		int result;
		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			CinemaDirector.Cutscene cutscene = (CinemaDirector.Cutscene)o;
			// The new value is read from index 2 with luaL_checkboolean before it is stored in
			// CanOptimize.
			bool canOptimize = LuaInterface.LuaDLL.luaL_checkboolean(L, 2);
			cutscene.CanOptimize = canOptimize;
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, (o != null) ? e.Message : "attempt to index CanOptimize on a nil value");
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int set_IsSkippable(System.IntPtr L)
	{
		object o = null;
		int result;
		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			CinemaDirector.Cutscene cutscene = (CinemaDirector.Cutscene)o;
			bool isSkippable = LuaInterface.LuaDLL.luaL_checkboolean(L, 2);
			// IsSkippable is written in the same way as CanOptimize.
			cutscene.IsSkippable = isSkippable;
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, (o != null) ? e.Message : "attempt to index IsSkippable on a nil value");
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int set_IsLooping(System.IntPtr L)
	{
		object o = null;
		int result;
		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			CinemaDirector.Cutscene cutscene = (CinemaDirector.Cutscene)o;
			bool isLooping = LuaInterface.LuaDLL.luaL_checkboolean(L, 2);
			// IsLooping is written in the same way as CanOptimize.
			cutscene.IsLooping = isLooping;
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, (o != null) ? e.Message : "attempt to index IsLooping on a nil value");
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int set_CutsceneFinished(System.IntPtr L)
	{
		int result;
		try
		{
			// Unlike the property setters, the event setters type-check the receiver with
			// CheckObject, so a nil or non-Cutscene value fails here with a Lua error.
			CinemaDirector.Cutscene cutscene = (CinemaDirector.Cutscene)LuaInterface.ToLua.CheckObject(L, 1, typeof(CinemaDirector.Cutscene));
			LuaInterface.EventObject eventObject = null;
			// Only userdata passes this test, so assigning a plain function or nil directly to the
			// event reaches the else branch and raises the error below.
			if (LuaInterface.LuaDLL.lua_isuserdata(L, 2) != 0)
			{
				// A userdata that is not an EventObject makes this cast throw, which the catch
				// reports as a Lua error.
				eventObject = (LuaInterface.EventObject)LuaInterface.ToLua.ToObject(L, 2);
			}
			else
			{
				// luaL_throw raises the Lua error, and its result is returned at once so the event
				// is left untouched.
				result = LuaInterface.LuaDLL.luaL_throw(L, "The event 'CinemaDirector.Cutscene.CutsceneFinished' can only appear on the left hand side of += or -= when used outside of the type 'CinemaDirector.Cutscene'");
				return result;
			}
			// op records whether Lua built this EventObject with + or -; any other value falls
			// through both branches and leaves the event unchanged.
			if (eventObject.op == LuaInterface.EventOp.Add)
			{
				// DelegateFactory wraps the Lua function in a CutsceneHandler so the cutscene can
				// invoke it like any C# handler.
				CinemaDirector.CutsceneHandler value = (CinemaDirector.CutsceneHandler)DelegateFactory.CreateDelegate(typeof(CinemaDirector.CutsceneHandler), eventObject.func);
				cutscene.CutsceneFinished += value;
			}
			else if (eventObject.op == LuaInterface.EventOp.Sub)
			{
				// Lua cannot hold the exact delegate that was added, so removal fetches the
				// event's current multicast delegate by name and searches it for a wrapper around
				// the same Lua function.
				CinemaDirector.CutsceneHandler cutsceneHandler = (CinemaDirector.CutsceneHandler)LuaInterface.LuaMisc.GetEventHandler(cutscene, typeof(CinemaDirector.Cutscene), "CutsceneFinished");
				System.Delegate[] invocationList = cutsceneHandler.GetInvocationList();
				LuaInterface.LuaState luaState = LuaInterface.LuaState.Get(L);
				// Only the first match is removed before the loop breaks. For example, with
				// handlers wrapping functions f, g and f in that order, one -= f removes the first
				// entry and leaves g and the second f.
				for (int i = 0; i < invocationList.Length; i++)
				{
					cutsceneHandler = (CinemaDirector.CutsceneHandler)invocationList[i];
					// Handlers not created from Lua have no LuaDelegate target, so the null check
					// makes the loop skip them.
					LuaInterface.LuaDelegate luaDelegate = cutsceneHandler.Target as LuaInterface.LuaDelegate;
					if (luaDelegate != null && luaDelegate.func == eventObject.func)
					{
						cutscene.CutsceneFinished -= cutsceneHandler;
						// The matched wrapper's function reference is queued for disposal through
						// the LuaState instead of being released at this point.
						luaState.DelayDispose(luaDelegate.func);
						break;
					}
				}
				// The EventObject's own function reference was only used for comparison, and it is
				// disposed whether or not a match was found.
				eventObject.func.Dispose();
			}
			result = 0;
		}
		catch (System.Exception e)
		{
			// Failures anywhere in the setter, including the casts and the delegate lookup, are
			// reported with the exception's own message.
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int set_CutscenePaused(System.IntPtr L)
	{
		int result;
		try
		{
			// CutscenePaused uses the same add and remove logic as CutsceneFinished; only the
			// event and the name strings differ.
			CinemaDirector.Cutscene cutscene = (CinemaDirector.Cutscene)LuaInterface.ToLua.CheckObject(L, 1, typeof(CinemaDirector.Cutscene));
			LuaInterface.EventObject eventObject = null;
			if (LuaInterface.LuaDLL.lua_isuserdata(L, 2) != 0)
			{
				eventObject = (LuaInterface.EventObject)LuaInterface.ToLua.ToObject(L, 2);
			}
			else
			{
				result = LuaInterface.LuaDLL.luaL_throw(L, "The event 'CinemaDirector.Cutscene.CutscenePaused' can only appear on the left hand side of += or -= when used outside of the type 'CinemaDirector.Cutscene'");
				return result;
			}
			if (eventObject.op == LuaInterface.EventOp.Add)
			{
				CinemaDirector.CutsceneHandler value = (CinemaDirector.CutsceneHandler)DelegateFactory.CreateDelegate(typeof(CinemaDirector.CutsceneHandler), eventObject.func);
				cutscene.CutscenePaused += value;
			}
			else if (eventObject.op == LuaInterface.EventOp.Sub)
			{
				// This string must name the same event as the += and -= lines in this method,
				// because GetEventHandler looks the event up by that name.
				CinemaDirector.CutsceneHandler cutsceneHandler = (CinemaDirector.CutsceneHandler)LuaInterface.LuaMisc.GetEventHandler(cutscene, typeof(CinemaDirector.Cutscene), "CutscenePaused");
				System.Delegate[] invocationList = cutsceneHandler.GetInvocationList();
				LuaInterface.LuaState luaState = LuaInterface.LuaState.Get(L);
				for (int i = 0; i < invocationList.Length; i++)
				{
					cutsceneHandler = (CinemaDirector.CutsceneHandler)invocationList[i];
					LuaInterface.LuaDelegate luaDelegate = cutsceneHandler.Target as LuaInterface.LuaDelegate;
					if (luaDelegate != null && luaDelegate.func == eventObject.func)
					{
						// The same first-match rule applies: one -= removes one wrapper for the
						// Lua function.
						cutscene.CutscenePaused -= cutsceneHandler;
						luaState.DelayDispose(luaDelegate.func);
						break;
					}
				}
				eventObject.func.Dispose();
			}
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int set_CutsceneCustom(System.IntPtr L)
	{
		int result;
		try
		{
			// CutsceneCustom repeats the same pattern; a change to the shared logic has to be made
			// in all three event setters.
			CinemaDirector.Cutscene cutscene = (CinemaDirector.Cutscene)LuaInterface.ToLua.CheckObject(L, 1, typeof(CinemaDirector.Cutscene));
			LuaInterface.EventObject eventObject = null;
			if (LuaInterface.LuaDLL.lua_isuserdata(L, 2) != 0)
			{
				eventObject = (LuaInterface.EventObject)LuaInterface.ToLua.ToObject(L, 2);
			}
			else
			{
				result = LuaInterface.LuaDLL.luaL_throw(L, "The event 'CinemaDirector.Cutscene.CutsceneCustom' can only appear on the left hand side of += or -= when used outside of the type 'CinemaDirector.Cutscene'");
				return result;
			}
			if (eventObject.op == LuaInterface.EventOp.Add)
			{
				CinemaDirector.CutsceneHandler value = (CinemaDirector.CutsceneHandler)DelegateFactory.CreateDelegate(typeof(CinemaDirector.CutsceneHandler), eventObject.func);
				cutscene.CutsceneCustom += value;
			}
			else if (eventObject.op == LuaInterface.EventOp.Sub)
			{
				// As with the other two setters, the name passed here and the event used with +=
				// and -= must agree.
				CinemaDirector.CutsceneHandler cutsceneHandler = (CinemaDirector.CutsceneHandler)LuaInterface.LuaMisc.GetEventHandler(cutscene, typeof(CinemaDirector.Cutscene), "CutsceneCustom");
				System.Delegate[] invocationList = cutsceneHandler.GetInvocationList();
				LuaInterface.LuaState luaState = LuaInterface.LuaState.Get(L);
				for (int i = 0; i < invocationList.Length; i++)
				{
					cutsceneHandler = (CinemaDirector.CutsceneHandler)invocationList[i];
					LuaInterface.LuaDelegate luaDelegate = cutsceneHandler.Target as LuaInterface.LuaDelegate;
					if (luaDelegate != null && luaDelegate.func == eventObject.func)
					{
						cutscene.CutsceneCustom -= cutsceneHandler;
						luaState.DelayDispose(luaDelegate.func);
						break;
					}
				}
				// As in the other setters, the incoming function reference is disposed after the
				// search.
				eventObject.func.Dispose();
			}
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}
}
