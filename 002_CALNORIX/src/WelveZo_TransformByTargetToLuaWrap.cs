/*
 * Exposes the static methods of WelveZo.TransformByTargetToLua to Lua as a static library named
 * TransformByTargetToLua. Register must run against a LuaState before any script can call these
 * names. Each registered callback checks the Lua stack, converts the arguments to C# types,
 * forwards them to the static method with the same name and pushes any result back. Every call's
 * first argument is an integer read from a Lua number by truncation. Argument errors and C#
 * exceptions reach the calling script as Lua errors.
 */
using System;
using LuaInterface;


public class WelveZo_TransformByTargetToLuaWrap
{
	public static void Register(LuaState L)
	{
		// BeginStaticLibs and EndStaticLibs bracket the registrations, so each RegFunction call
		// must sit between them to be added to the TransformByTargetToLua table.
		L.BeginStaticLibs("TransformByTargetToLua");
		// Each Lua-visible string matches its C# method name one to one, so changing a string here
		// renames the function for Lua scripts without touching C#.
		L.RegFunction("SetSyncPosition", new LuaCSFunction(SetSyncPosition));
		L.RegFunction("GetSyncPosition", new LuaCSFunction(GetSyncPosition));
		L.RegFunction("SetSyncPositionX", new LuaCSFunction(SetSyncPositionX));
		L.RegFunction("GetSyncPositionX", new LuaCSFunction(GetSyncPositionX));
		L.RegFunction("SetSyncPositionY", new LuaCSFunction(SetSyncPositionY));
		L.RegFunction("GetSyncPositionY", new LuaCSFunction(GetSyncPositionY));
		L.RegFunction("SetSyncPositionZ", new LuaCSFunction(SetSyncPositionZ));
		L.RegFunction("GetSyncPositionZ", new LuaCSFunction(GetSyncPositionZ));
		L.RegFunction("SetSyncPositionPrecision", new LuaCSFunction(SetSyncPositionPrecision));
		L.RegFunction("GetSyncPositionPrecision", new LuaCSFunction(GetSyncPositionPrecision));
		L.RegFunction("SetSyncRotation", new LuaCSFunction(SetSyncRotation));
		L.RegFunction("GetSyncRotation", new LuaCSFunction(GetSyncRotation));
		L.RegFunction("SetSyncScale", new LuaCSFunction(SetSyncScale));
		L.RegFunction("GetSyncScale", new LuaCSFunction(GetSyncScale));
		L.RegFunction("SetTarget", new LuaCSFunction(SetTarget));
		L.RegFunction("SetPositionOffset", new LuaCSFunction(SetPositionOffset));
		L.EndStaticLibs();
	}

	/// <summary>
	/// MonoPInvokeCallback lets ahead-of-time compiled builds call this static method from native
	/// Lua code, and every callback in this class carries it.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetSyncPosition(IntPtr L)
	{
		try
		{
			// CheckArgsCount raises a Lua error unless exactly two values are on the stack, so a
			// missing or extra argument fails before any conversion.
			ToLua.CheckArgsCount(L, 2);
			// luaL_checknumber raises a Lua error for a non-number, and the cast to Int32 then
			// truncates toward zero, so 2.9 becomes 2 and -2.9 becomes -2.
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 1);
			System.Int32 arg1 = (System.Int32)LuaDLL.luaL_checknumber(L, 2);
			WelveZo.TransformByTargetToLua.SetSyncPosition(arg0,arg1);
			// Returning 0 tells Lua the call left no results.
			return 0;
		}
		catch (Exception e)
		{
			// toluaL_exception turns the managed exception into a Lua error, so the failure
			// surfaces in the calling script rather than unwinding through the native caller.
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetSyncPosition(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 1);
			System.Int32 o = WelveZo.TransformByTargetToLua.GetSyncPosition(arg0);
			// The result is pushed as a Lua integer, and returning 1 tells Lua to take that one
			// value from the top of the stack.
			LuaDLL.lua_pushinteger(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// The X, Y and Z setters and getters below use the same stack pattern as SetSyncPosition and
	/// GetSyncPosition and differ only in the C# method they forward to.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetSyncPositionX(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 1);
			System.Int32 arg1 = (System.Int32)LuaDLL.luaL_checknumber(L, 2);
			WelveZo.TransformByTargetToLua.SetSyncPositionX(arg0,arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetSyncPositionX(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 1);
			System.Int32 o = WelveZo.TransformByTargetToLua.GetSyncPositionX(arg0);
			LuaDLL.lua_pushinteger(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetSyncPositionY(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 1);
			System.Int32 arg1 = (System.Int32)LuaDLL.luaL_checknumber(L, 2);
			WelveZo.TransformByTargetToLua.SetSyncPositionY(arg0,arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetSyncPositionY(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 1);
			System.Int32 o = WelveZo.TransformByTargetToLua.GetSyncPositionY(arg0);
			LuaDLL.lua_pushinteger(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetSyncPositionZ(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 1);
			System.Int32 arg1 = (System.Int32)LuaDLL.luaL_checknumber(L, 2);
			WelveZo.TransformByTargetToLua.SetSyncPositionZ(arg0,arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetSyncPositionZ(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 1);
			System.Int32 o = WelveZo.TransformByTargetToLua.GetSyncPositionZ(arg0);
			LuaDLL.lua_pushinteger(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetSyncPositionPrecision(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 1);
			// Unlike the integer setters, this second argument keeps its fraction: the Lua double
			// is narrowed to float, so 0.1 becomes the nearest float instead of being truncated to
			// 0.
			System.Single arg1 = (float)LuaDLL.luaL_checknumber(L, 2);
			WelveZo.TransformByTargetToLua.SetSyncPositionPrecision(arg0,arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetSyncPositionPrecision(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 1);
			System.Single o = WelveZo.TransformByTargetToLua.GetSyncPositionPrecision(arg0);
			// lua_pushnumber, not lua_pushinteger, is used here so the fractional part of the
			// float result survives the return to Lua.
			LuaDLL.lua_pushnumber(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// The rotation and scale accessors read and return integers exactly as the position ones do.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetSyncRotation(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 1);
			System.Int32 arg1 = (System.Int32)LuaDLL.luaL_checknumber(L, 2);
			WelveZo.TransformByTargetToLua.SetSyncRotation(arg0,arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetSyncRotation(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 1);
			System.Int32 o = WelveZo.TransformByTargetToLua.GetSyncRotation(arg0);
			LuaDLL.lua_pushinteger(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetSyncScale(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 1);
			System.Int32 arg1 = (System.Int32)LuaDLL.luaL_checknumber(L, 2);
			WelveZo.TransformByTargetToLua.SetSyncScale(arg0,arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetSyncScale(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 1);
			System.Int32 o = WelveZo.TransformByTargetToLua.GetSyncScale(arg0);
			LuaDLL.lua_pushinteger(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// SetTarget reads both of its arguments as integers, each truncated from a Lua number like the
	/// other setters.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetTarget(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 1);
			System.Int32 arg1 = (System.Int32)LuaDLL.luaL_checknumber(L, 2);
			WelveZo.TransformByTargetToLua.SetTarget(arg0,arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetPositionOffset(IntPtr L)
	{
		try
		{
			// SetPositionOffset has two C# overloads, so this callback dispatches on the argument
			// count and types rather than calling CheckArgsCount.
			int count = LuaDLL.lua_gettop(L);

			// A single integer argument selects the overload that returns a Vector3, which is
			// pushed back as one Lua value.
			if (count == 1 && TypeChecker.CheckTypes(L, 1, typeof(System.Int32)))
			{
				// CheckTypes has already confirmed the type, so the non-raising lua_tonumber is
				// enough here.
				System.Int32 arg0 = (System.Int32)LuaDLL.lua_tonumber(L, 1);
				UnityEngine.Vector3 o = WelveZo.TransformByTargetToLua.SetPositionOffset(arg0);
				ToLua.Push(L, o);
				return 1;
			}
			else if (count == 2 && TypeChecker.CheckTypes(L, 1, typeof(System.Int32), typeof(UnityEngine.Vector3)))
			{
				// An integer followed by a Vector3 selects the overload with no return value, so
				// this branch reports 0 results.
				System.Int32 arg0 = (System.Int32)LuaDLL.lua_tonumber(L, 1);
				// ToVector3 reads the value at stack index 2, which CheckTypes has already matched
				// to Vector3.
				UnityEngine.Vector3 arg1 = ToLua.ToVector3(L, 2);
				WelveZo.TransformByTargetToLua.SetPositionOffset(arg0,arg1);
				return 0;
			}
			// Any other shape, such as three arguments or a string as the first argument, falls
			// through to a Lua error that names the C# method.
			return LuaDLL.luaL_throw(L, "invalid arguments to method: WelveZo.TransformByTargetToLua.SetPositionOffset");
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
}
