/*
 * Exposes static methods of WelveZo.NavMeshAgentToLua to Lua as a library table named
 * NavMeshAgentToLua, with three float values that Lua reads and writes as fields. Register binds
 * each Lua name to a callback. Each callback checks the argument count, reads its arguments from
 * the Lua stack by position, converts numbers to Int32 or Single, forwards them to the C# method
 * and pushes any result back. Most calls take an integer first argument that is passed through
 * unchanged. Exceptions from conversion or from the forwarded call become Lua errors instead of
 * escaping into native code.
 */
using System;
using LuaInterface;


public class WelveZo_NavMeshAgentToLuaWrap
{
	/// <summary>
	/// Register must run on a LuaState before scripts use NavMeshAgentToLua. BeginStaticLibs and
	/// EndStaticLibs bracket the registrations, so every RegFunction and RegVar between them lands
	/// in that one table.
	/// </summary>
	public static void Register(LuaState L)
	{
		L.BeginStaticLibs("NavMeshAgentToLua");
		L.RegFunction("SetDestination", new LuaCSFunction(SetDestination));
		L.RegFunction("SetDestinationAuto", new LuaCSFunction(SetDestinationAuto));
		L.RegFunction("SetPosition", new LuaCSFunction(SetPosition));
		L.RegFunction("SetNotAgentPos", new LuaCSFunction(SetNotAgentPos));
		L.RegFunction("StopMove", new LuaCSFunction(StopMove));
		L.RegFunction("IsMoving", new LuaCSFunction(IsMoving));
		L.RegFunction("Init", new LuaCSFunction(Init));
		L.RegFunction("SetSpeed", new LuaCSFunction(SetSpeed));
		L.RegFunction("SetRadius", new LuaCSFunction(SetRadius));
		L.RegFunction("SetAngularSpeed", new LuaCSFunction(SetAngularSpeed));
		L.RegFunction("SetAcceleration", new LuaCSFunction(SetAcceleration));
		L.RegFunction("SetStoppingDistance", new LuaCSFunction(SetStoppingDistance));
		L.RegFunction("SetautoBraking", new LuaCSFunction(SetautoBraking));
		L.RegFunction("SetHeight", new LuaCSFunction(SetHeight));
		L.RegFunction("CalculatePath", new LuaCSFunction(CalculatePath));
		L.RegFunction("CalculatePathStartToTarget", new LuaCSFunction(CalculatePathStartToTarget));
		// RegVar pairs a getter with a setter, so Lua reads and assigns
		// NavMeshAgentToLua.SampleRange like a plain field while each access runs the get_ or set_
		// callback below.
		L.RegVar("SampleRange", new LuaCSFunction(get_SampleRange), new LuaCSFunction(set_SampleRange));
		L.RegVar("WarpEdgePrecision", new LuaCSFunction(get_WarpEdgePrecision), new LuaCSFunction(set_WarpEdgePrecision));
		L.RegVar("WarpPosOffset", new LuaCSFunction(get_WarpPosOffset), new LuaCSFunction(set_WarpPosOffset));
		L.EndStaticLibs();
	}

	/// <summary>
	/// MonoPInvokeCallback lets native Lua code call this static method under ahead-of-time
	/// compilation. The int it returns is the number of values left on the Lua stack for the
	/// caller.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetDestination(IntPtr L)
	{
		try
		{
			// Raises a Lua error unless exactly two arguments are given, so an extra or missing
			// argument fails before anything is forwarded.
			ToLua.CheckArgsCount(L, 2);
			// luaL_checknumber returns a double, and the cast truncates toward zero: 3.9 becomes 3
			// and -1.5 becomes -1.
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 1);
			UnityEngine.Vector3 arg1 = ToLua.ToVector3(L, 2);
			UnityEngine.Vector3 o = WelveZo.NavMeshAgentToLua.SetDestination(arg0, arg1);
			// The Vector3 returned by the forwarded call is pushed as the single result, matching
			// the return 1 below.
			ToLua.Push(L, o);
			return 1;
		}
		catch (Exception e)
		{
			// toluaL_exception turns the C# exception into a Lua error, and its return value is
			// handed back as the callback's result.
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetDestinationAuto(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 1);
			UnityEngine.Vector3 arg1 = ToLua.ToVector3(L, 2);
			UnityEngine.Vector3 o = WelveZo.NavMeshAgentToLua.SetDestinationAuto(arg0, arg1);
			ToLua.Push(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetPosition(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 1);
			UnityEngine.Vector3 arg1 = ToLua.ToVector3(L, 2);
			WelveZo.NavMeshAgentToLua.SetPosition(arg0, arg1);
			// Nothing is pushed, so the Lua call yields no values.
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetNotAgentPos(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 1);
			UnityEngine.Vector3 arg1 = ToLua.ToVector3(L, 2);
			WelveZo.NavMeshAgentToLua.SetNotAgentPos(arg0, arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int StopMove(IntPtr L)
	{
		try
		{
			// StopMove takes only the integer key and no position.
			ToLua.CheckArgsCount(L, 1);
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 1);
			WelveZo.NavMeshAgentToLua.StopMove(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int IsMoving(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 1);
			System.Int32 o = WelveZo.NavMeshAgentToLua.IsMoving(arg0);
			// The result goes to Lua as an integer, not a boolean. In Lua 0 counts as true, so
			// callers must compare it with a number rather than test it directly.
			LuaDLL.lua_pushinteger(L, o);
			return 1;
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
			WelveZo.NavMeshAgentToLua.Init(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetSpeed(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 1);
			// The Lua double is narrowed to Single, so digits beyond about seven significant
			// places are lost.
			System.Single arg1 = (System.Single)LuaDLL.luaL_checknumber(L, 2);
			WelveZo.NavMeshAgentToLua.SetSpeed(arg0, arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetRadius(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 1);
			System.Single arg1 = (System.Single)LuaDLL.luaL_checknumber(L, 2);
			WelveZo.NavMeshAgentToLua.SetRadius(arg0, arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetAngularSpeed(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 1);
			System.Single arg1 = (System.Single)LuaDLL.luaL_checknumber(L, 2);
			WelveZo.NavMeshAgentToLua.SetAngularSpeed(arg0, arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetAcceleration(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 1);
			System.Single arg1 = (System.Single)LuaDLL.luaL_checknumber(L, 2);
			WelveZo.NavMeshAgentToLua.SetAcceleration(arg0, arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetStoppingDistance(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 1);
			System.Single arg1 = (System.Single)LuaDLL.luaL_checknumber(L, 2);
			WelveZo.NavMeshAgentToLua.SetStoppingDistance(arg0, arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetautoBraking(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 1);
			// The braking flag also arrives as Int32, so Lua must pass a number here. A Lua
			// boolean makes luaL_checknumber raise an error.
			System.Int32 arg1 = (System.Int32)LuaDLL.luaL_checknumber(L, 2);
			WelveZo.NavMeshAgentToLua.SetautoBraking(arg0, arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetHeight(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 1);
			System.Single arg1 = (System.Single)LuaDLL.luaL_checknumber(L, 2);
			WelveZo.NavMeshAgentToLua.SetHeight(arg0, arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int CalculatePath(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 1);
			UnityEngine.Vector3 arg1 = ToLua.ToVector3(L, 2);
			UnityEngine.Vector3[] o = WelveZo.NavMeshAgentToLua.CalculatePath(arg0, arg1);
			// The Vector3 array from CalculatePath is pushed back to Lua as one value.
			ToLua.Push(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int CalculatePathStartToTarget(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			// Unlike CalculatePath, both arguments here are positions, and no integer key is read.
			UnityEngine.Vector3 arg0 = ToLua.ToVector3(L, 1);
			UnityEngine.Vector3 arg1 = ToLua.ToVector3(L, 2);
			UnityEngine.Vector3[] o = WelveZo.NavMeshAgentToLua.CalculatePathStartToTarget(arg0, arg1);
			ToLua.Push(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_SampleRange(IntPtr L)
	{
		try
		{
			// lua_pushnumber hands the value to Lua as a double.
			LuaDLL.lua_pushnumber(L, WelveZo.NavMeshAgentToLua.SampleRange);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_WarpEdgePrecision(IntPtr L)
	{
		try
		{
			LuaDLL.lua_pushnumber(L, WelveZo.NavMeshAgentToLua.WarpEdgePrecision);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_WarpPosOffset(IntPtr L)
	{
		try
		{
			LuaDLL.lua_pushnumber(L, WelveZo.NavMeshAgentToLua.WarpPosOffset);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_SampleRange(IntPtr L)
	{
		try
		{
			// The assigned value is read from stack slot 2, and slot 1 is not read. The value is
			// narrowed to Single before it is stored.
			System.Single arg0 = (System.Single)LuaDLL.luaL_checknumber(L, 2);
			WelveZo.NavMeshAgentToLua.SampleRange = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_WarpEdgePrecision(IntPtr L)
	{
		try
		{
			System.Single arg0 = (System.Single)LuaDLL.luaL_checknumber(L, 2);
			WelveZo.NavMeshAgentToLua.WarpEdgePrecision = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_WarpPosOffset(IntPtr L)
	{
		try
		{
			// Same pattern as the other setters: the Lua number in slot 2 is truncated to Single
			// precision and written to the static field.
			System.Single arg0 = (System.Single)LuaDLL.luaL_checknumber(L, 2);
			WelveZo.NavMeshAgentToLua.WarpPosOffset = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
}
