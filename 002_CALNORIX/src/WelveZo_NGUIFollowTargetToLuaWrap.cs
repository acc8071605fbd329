/*
 * Publishes a Lua table named NGUIFollowTargetToLua that lets scripts control a follow behaviour
 * on an object given by a numeric instance id. Scripts can sync the object to a world position,
 * set its target by another id, and read or write an offset. Each function checks its argument
 * count, converts the arguments and forwards them to WelveZo.NGUIFollowTargetToLua. Exceptions
 * become Lua errors.
 */
using System;
using LuaInterface;
using UnityEngine;

public class WelveZo_NGUIFollowTargetToLuaWrap
{
	public static void Register(LuaState L)
	{
		L.BeginStaticLibs("NGUIFollowTargetToLua");
		L.RegFunction("SyncPosition", new LuaCSFunction(WelveZo_NGUIFollowTargetToLuaWrap.SyncPosition));
		L.RegFunction("SetTarget", new LuaCSFunction(WelveZo_NGUIFollowTargetToLuaWrap.SetTarget));
		L.RegFunction("GetOffset", new LuaCSFunction(WelveZo_NGUIFollowTargetToLuaWrap.GetOffset));
		L.RegFunction("SetOffset", new LuaCSFunction(WelveZo_NGUIFollowTargetToLuaWrap.SetOffset));
		L.EndStaticLibs();
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int SyncPosition(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 2);
			int instId = (int)LuaDLL.luaL_checknumber(L, 1);
			Vector3 targetWorldPos = ToLua.ToVector3(L, 2);
			WelveZo.NGUIFollowTargetToLua.SyncPosition(instId, targetWorldPos);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int SetTarget(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 2);
			int instId = (int)LuaDLL.luaL_checknumber(L, 1);
			// The target is given by its own numeric instance id, not by an object, and is
			// truncated to int like the first id.
			int targetInstId = (int)LuaDLL.luaL_checknumber(L, 2);
			WelveZo.NGUIFollowTargetToLua.SetTarget(instId, targetInstId);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int GetOffset(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 1);
			int instId = (int)LuaDLL.luaL_checknumber(L, 1);
			Vector3 vec = WelveZo.NGUIFollowTargetToLua.GetOffset(instId);
			// Push turns the Vector3 into a Lua Vector3 value, and returning 1 tells Lua that one
			// result is on the stack.
			ToLua.Push(L, vec);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int SetOffset(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 2);
			int instId = (int)LuaDLL.luaL_checknumber(L, 1);
			// The offset read here has the same Vector3 shape that GetOffset hands to Lua, so a
			// value read there can be changed and written back.
			Vector3 vec = ToLua.ToVector3(L, 2);
			WelveZo.NGUIFollowTargetToLua.SetOffset(instId, vec);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}
}
