/*
 * Exposes a static Lua table named BoxColliderToLua whose eight entries forward to
 * WelveZo.BoxColliderToLua, each taking a Lua number truncated to Int32 as its first argument. The
 * setters return no values, while GetEnable, GetSize and GetCenter each push one result. The
 * enabled state crosses as an Int32 in both directions rather than as a Lua boolean. C# exceptions
 * are turned into Lua errors.
 */
using System;
using LuaInterface;


public class WelveZo_BoxColliderToLuaWrap
{
	/// <summary>
	/// Register must run before Lua uses BoxColliderToLua, and the RegFunction calls have to stay
	/// between BeginStaticLibs and EndStaticLibs.
	/// </summary>
	public static void Register(LuaState L)
	{
		L.BeginStaticLibs("BoxColliderToLua");
		L.RegFunction("SetEnable", new LuaCSFunction(SetEnable));
		L.RegFunction("GetEnable", new LuaCSFunction(GetEnable));
		L.RegFunction("SetWidhAndHeight", new LuaCSFunction(SetWidhAndHeight));
		L.RegFunction("SetCenterPosition", new LuaCSFunction(SetCenterPosition));
		L.RegFunction("GetSize", new LuaCSFunction(GetSize));
		L.RegFunction("SetSize", new LuaCSFunction(SetSize));
		L.RegFunction("GetCenter", new LuaCSFunction(GetCenter));
		L.RegFunction("SetCenter", new LuaCSFunction(SetCenter));
		L.EndStaticLibs();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetEnable(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 1);
			// The enable flag is read as a number and truncated like the first argument, so a Lua
			// boolean here raises an error from luaL_checknumber.
			System.Int32 arg1 = (System.Int32)LuaDLL.luaL_checknumber(L, 2);
			WelveZo.BoxColliderToLua.SetEnable(arg0, arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetEnable(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 1);
			System.Int32 o = WelveZo.BoxColliderToLua.GetEnable(arg0);
			// The Int32 goes back to Lua as a number, so Lua sees a number rather than true or
			// false and must compare it itself.
			LuaDLL.lua_pushinteger(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetWidhAndHeight(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 1);
			// SetWidhAndHeight is the only entry in this table that reads a Vector2, while the
			// other setters read a Vector3 with ToVector3.
			UnityEngine.Vector2 arg1 = ToLua.ToVector2(L, 2);
			WelveZo.BoxColliderToLua.SetWidhAndHeight(arg0, arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetCenterPosition(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 1);
			UnityEngine.Vector3 arg1 = ToLua.ToVector3(L, 2);
			WelveZo.BoxColliderToLua.SetCenterPosition(arg0, arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetSize(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 1);
			UnityEngine.Vector3 o = WelveZo.BoxColliderToLua.GetSize(arg0);
			// The Vector3 is pushed as a single Lua value, so GetSize returns one result rather
			// than three separate numbers.
			ToLua.Push(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetSize(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 1);
			// SetSize and SetCenter take the same (Int32, Vector3) argument shape as
			// SetCenterPosition and likewise push nothing back.
			UnityEngine.Vector3 arg1 = ToLua.ToVector3(L, 2);
			WelveZo.BoxColliderToLua.SetSize(arg0, arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetCenter(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 1);
			UnityEngine.Vector3 o = WelveZo.BoxColliderToLua.GetCenter(arg0);
			// GetCenter mirrors GetSize: one Int32 in, one Vector3 value out.
			ToLua.Push(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetCenter(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 1);
			UnityEngine.Vector3 arg1 = ToLua.ToVector3(L, 2);
			WelveZo.BoxColliderToLua.SetCenter(arg0, arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
}
