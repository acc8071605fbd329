/*
 * Exposes the static methods of ActorObjectToLua to Lua scripts as a static library table named
 * ActorObjectToLua. Register is run once against a LuaState and binds each Lua-visible name to a
 * private callback. After that, each Lua call enters one callback, which checks the argument count
 * and reads the arguments from the Lua stack by their 1-based position. It then forwards them to
 * the matching static method and returns the number of values it pushed back. Every function here
 * takes an integer as its first argument, and any exception raised while reading arguments or
 * inside the forwarded call is turned into a Lua error.
 */
using System;
using LuaInterface;


public class CALNORIX_ActorObjectToLuaWrap
{
	/// <summary>
	/// BeginStaticLibs opens the table and EndStaticLibs closes it, so every RegFunction call must
	/// stay between the two. The string given to RegFunction is the name Lua code uses; only here
	/// is it tied to a C# callback, so renaming either side alone breaks the binding.
	/// </summary>
	public static void Register(LuaState L)
	{
		L.BeginStaticLibs("ActorObjectToLua");
		L.RegFunction("SetDefaultHurtEff", new LuaCSFunction(SetDefaultHurtEff));
		L.RegFunction("PlayHurt", new LuaCSFunction(PlayHurt));
		L.RegFunction("ListenFlyerEvent", new LuaCSFunction(ListenFlyerEvent));
		L.RegFunction("LaunchFlyer", new LuaCSFunction(LaunchFlyer));
		L.RegFunction("SetMoveTargetPosGet", new LuaCSFunction(SetMoveTargetPosGet));
		L.RegFunction("SetMoveEndAction", new LuaCSFunction(SetMoveEndAction));
		L.RegFunction("SetMoveAgent", new LuaCSFunction(SetMoveAgent));
		L.RegFunction("PlayEffect", new LuaCSFunction(PlayEffect));
		L.RegFunction("GetCenterPoint", new LuaCSFunction(GetCenterPoint));
		L.RegFunction("GetTopPoint", new LuaCSFunction(GetTopPoint));
		L.RegFunction("GetRadius", new LuaCSFunction(GetRadius));
		L.RegFunction("SetMainRole", new LuaCSFunction(SetMainRole));
		L.RegFunction("ChangeAction", new LuaCSFunction(ChangeAction));
		L.RegFunction("CombineData", new LuaCSFunction(CombineData));
		L.RegFunction("ClearData", new LuaCSFunction(ClearData));
		L.RegFunction("Init", new LuaCSFunction(Init));
		L.RegFunction("SetEffectShowEnable", new LuaCSFunction(SetEffectShowEnable));
		L.RegFunction("SetIgnoreEffectFilter", new LuaCSFunction(SetIgnoreEffectFilter));
		L.RegFunction("Reset", new LuaCSFunction(Reset));
		L.EndStaticLibs();
	}

	/// <summary>
	/// The attribute lets ahead-of-time compiled builds such as IL2CPP call this static method
	/// through a native function pointer; every callback in this class carries it for that reason.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetDefaultHurtEff(IntPtr L)
	{
		try
		{
			// CheckArgsCount raises a Lua error when the caller passes any other number of
			// arguments, so calling with 1 or 3 values fails before anything is read. Trailing
			// optional arguments are not supported.
			ToLua.CheckArgsCount(L, 2);
			// luaL_checknumber raises a Lua error for a non-numeric value, including a boolean.
			// The double it returns is cast to Int32, which truncates toward zero, so 3.9 becomes
			// 3 and -2.5 becomes -2.
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 1);
			System.Int32 arg1 = (System.Int32)LuaDLL.luaL_checknumber(L, 2);
			CALNORIX.ActorObjectToLua.SetDefaultHurtEff(arg0, arg1);
			// Returning 0 tells Lua that no results were pushed, so the call evaluates to nothing
			// on the Lua side.
			return 0;
		}
		catch (Exception e)
		{
			// toluaL_exception raises the caught exception as a Lua error on this state. Its
			// return value is passed straight back, so the exception never crosses into native
			// code.
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int PlayHurt(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 3);
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 1);
			// The arguments are read in stack order: an integer at 1, a string at 2, and a vector
			// at 3. Swapping them in Lua makes one of the checks fail.
			System.String arg1 = ToLua.CheckString(L, 2);
			// Position 3 is read with ToVector3 rather than a Check helper, so it is the one
			// argument in this call not validated by a Check call.
			UnityEngine.Vector3 arg2 = ToLua.ToVector3(L, 3);
			CALNORIX.ActorObjectToLua.PlayHurt(arg0, arg1, arg2);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ListenFlyerEvent(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 1);
			// CheckLuaFunction requires a function at position 2 and wraps it in a LuaFunction
			// object. The static method therefore receives a C# reference rather than a stack
			// slot, and that reference stays usable after this callback returns.
			LuaInterface.LuaFunction arg1 = ToLua.CheckLuaFunction(L, 2);
			CALNORIX.ActorObjectToLua.ListenFlyerEvent(arg0, arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int LaunchFlyer(IntPtr L)
	{
		try
		{
			// LaunchFlyer takes the most arguments of any function here: three integers at
			// positions 1 to 3, then a function at 4, in that fixed order.
			ToLua.CheckArgsCount(L, 4);
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 1);
			System.Int32 arg1 = (System.Int32)LuaDLL.luaL_checknumber(L, 2);
			System.Int32 arg2 = (System.Int32)LuaDLL.luaL_checknumber(L, 3);
			LuaInterface.LuaFunction arg3 = ToLua.CheckLuaFunction(L, 4);
			CALNORIX.ActorObjectToLua.LaunchFlyer(arg0, arg1, arg2, arg3);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetMoveTargetPosGet(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 1);
			LuaInterface.LuaFunction arg1 = ToLua.CheckLuaFunction(L, 2);
			CALNORIX.ActorObjectToLua.SetMoveTargetPosGet(arg0, arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetMoveEndAction(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 1);
			LuaInterface.LuaFunction arg1 = ToLua.CheckLuaFunction(L, 2);
			CALNORIX.ActorObjectToLua.SetMoveEndAction(arg0, arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetMoveAgent(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 1);
			// Both values are truncated integers; a Lua value of 2.0 arrives as 2.
			System.Int32 arg1 = (System.Int32)LuaDLL.luaL_checknumber(L, 2);
			CALNORIX.ActorObjectToLua.SetMoveAgent(arg0, arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int PlayEffect(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 3);
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 1);
			System.Int32 arg1 = (System.Int32)LuaDLL.luaL_checknumber(L, 2);
			UnityEngine.Vector3 arg2 = ToLua.ToVector3(L, 3);
			CALNORIX.ActorObjectToLua.PlayEffect(arg0, arg1, arg2);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetCenterPoint(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 1);
			// GetCenterPoint yields an Int32, not a vector. It is pushed with lua_pushinteger, and
			// returning 1 makes it the single result the Lua call sees.
			System.Int32 o = CALNORIX.ActorObjectToLua.GetCenterPoint(arg0);
			LuaDLL.lua_pushinteger(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetTopPoint(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 1);
			// GetTopPoint follows the same single-integer return path as GetCenterPoint.
			System.Int32 o = CALNORIX.ActorObjectToLua.GetTopPoint(arg0);
			LuaDLL.lua_pushinteger(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetRadius(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 1);
			// GetRadius is the only query here that returns a float. lua_pushnumber hands it to
			// Lua as a number, widened to double.
			System.Single o = CALNORIX.ActorObjectToLua.GetRadius(arg0);
			LuaDLL.lua_pushnumber(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetMainRole(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 1);
			System.Int32 arg1 = (System.Int32)LuaDLL.luaL_checknumber(L, 2);
			CALNORIX.ActorObjectToLua.SetMainRole(arg0, arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ChangeAction(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 1);
			System.Int32 arg1 = (System.Int32)LuaDLL.luaL_checknumber(L, 2);
			// The second integer is forwarded as-is; this wrapper applies no range check to it.
			CALNORIX.ActorObjectToLua.ChangeAction(arg0, arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int CombineData(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 3);
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 1);
			System.String arg1 = ToLua.CheckString(L, 2);
			// CombineData takes an integer, a string, then another integer. ClearData below takes
			// the same first two arguments without the trailing integer.
			System.Int32 arg2 = (System.Int32)LuaDLL.luaL_checknumber(L, 3);
			CALNORIX.ActorObjectToLua.CombineData(arg0, arg1, arg2);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ClearData(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 1);
			System.String arg1 = ToLua.CheckString(L, 2);
			CALNORIX.ActorObjectToLua.ClearData(arg0, arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Init(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 1);
			// Init and Reset take only the leading integer and push nothing back.
			CALNORIX.ActorObjectToLua.Init(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetEffectShowEnable(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 1);
			// This setting travels as an Int32, so a Lua true or false fails luaL_checknumber;
			// scripts must pass a number.
			System.Int32 arg1 = (System.Int32)LuaDLL.luaL_checknumber(L, 2);
			CALNORIX.ActorObjectToLua.SetEffectShowEnable(arg0, arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetIgnoreEffectFilter(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 1);
			// As with SetEffectShowEnable, the second argument must be numeric and is truncated to
			// an integer.
			System.Int32 arg1 = (System.Int32)LuaDLL.luaL_checknumber(L, 2);
			CALNORIX.ActorObjectToLua.SetIgnoreEffectFilter(arg0, arg1);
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
			CALNORIX.ActorObjectToLua.Reset(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
}
