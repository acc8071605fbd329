/*
 * Exposes scroll-view operations to Lua as the static table UIScrollViewToLua, forwarding each
 * call with its integer component handle to the same-named static method on
 * WelveZo.UIScrollViewToLua. Every callback checks the exact argument count, converts its
 * arguments and returns zero, because none pushes a result. C# exceptions are turned into Lua
 * errors.
 */
using System;
using DG.Tweening;
using LuaInterface;
using UnityEngine;
using Object = UnityEngine.Object;

public class WelveZo_UIScrollViewToLuaWrap
{
	public static void Register(LuaState L)
	{
		L.BeginStaticLibs("UIScrollViewToLua");
		L.RegFunction("SetMovement", SetMovement);
		L.RegFunction("ResetPosition", ResetPosition);
		L.RegFunction("DisableSpring", DisableSpring);
		L.RegFunction("SetOnDragStarted", SetOnDragStarted);
		L.RegFunction("SetOnDragFinished", SetOnDragFinished);
		L.RegFunction("SetDragEffect", SetDragEffect);
		L.EndStaticLibs();
	}
	[MonoPInvokeCallbackAttribute(typeof (LuaCSFunction))]
	private static int SetMovement(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			int comHandle = (int)LuaDLL.luaL_checknumber(L, 1);
			// The movement mode is passed as a plain integer truncated from the Lua number; no
			// range check happens here.
			int movement = (int)LuaDLL.luaL_checknumber(L, 2);
			WelveZo.UIScrollViewToLua.SetMovement(comHandle, movement);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
	[MonoPInvokeCallbackAttribute(typeof (LuaCSFunction))]
	private static int ResetPosition(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			int comHandle = (int)LuaDLL.luaL_checknumber(L, 1);
			// ResetPosition and DisableSpring take only the handle, and a call with any extra
			// argument is rejected by the count check.
			WelveZo.UIScrollViewToLua.ResetPosition(comHandle);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
	[MonoPInvokeCallbackAttribute(typeof (LuaCSFunction))]
	private static int DisableSpring(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			int comHandle = (int)LuaDLL.luaL_checknumber(L, 1);
			WelveZo.UIScrollViewToLua.DisableSpring(comHandle);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
	[MonoPInvokeCallbackAttribute(typeof (LuaCSFunction))]
	private static int SetOnDragStarted(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			int comHandle = (int)LuaDLL.luaL_checknumber(L, 1);
			// CheckLuaFunction raises a Lua error unless slot 2 holds a function. The wrapper
			// passes the resulting LuaFunction on without disposing it, so the reference stays
			// with the callee.
			LuaFunction onFunction = ToLua.CheckLuaFunction(L, 2);
			WelveZo.UIScrollViewToLua.SetOnDragStarted(comHandle, onFunction);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
	[MonoPInvokeCallbackAttribute(typeof (LuaCSFunction))]
	private static int SetOnDragFinished(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			int comHandle = (int)LuaDLL.luaL_checknumber(L, 1);
			LuaFunction onFunction = ToLua.CheckLuaFunction(L, 2);
			WelveZo.UIScrollViewToLua.SetOnDragFinished(comHandle, onFunction);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
	[MonoPInvokeCallbackAttribute(typeof (LuaCSFunction))]
	private static int SetDragEffect(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			int comHandle = (int)LuaDLL.luaL_checknumber(L, 1);
			// Like the movement mode, the effect type reaches C# as an integer with no validation
			// at this layer.
			int effectType = (int)LuaDLL.luaL_checknumber(L, 2);
			WelveZo.UIScrollViewToLua.SetDragEffect(comHandle, effectType);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
}
