/*
 * Registers the Lua table UIGameObjectToLua, ten functions that each forward to the static method
 * of the same name on WelveZo.UIGameObjectToLua. The six SetButtonEnabled variants share one
 * shape: exactly two Lua numbers, both truncated to Int32, and no result. GetTouchPoint,
 * GetScreenWigth and GetScreenHeight take no arguments and each push one value, a Vector2 or a
 * number. ResetLabelBoxColliderSize takes one Int32 and returns nothing. Any exception thrown on
 * the C# side becomes a Lua error instead of going back into native code.
 */
using System;
using LuaInterface;


public class WelveZo_UIGameObjectToLuaWrap
{
	/// <summary>
	/// Scripts reach these functions by the exact strings given here, including GetScreenWigth, so
	/// a renamed string breaks every script that calls the old name.
	/// </summary>
	public static void Register(LuaState L)
	{
		L.BeginStaticLibs("UIGameObjectToLua");
		L.RegFunction("SetButtonEnabled", new LuaCSFunction(SetButtonEnabled));
		L.RegFunction("SetButtonEnabledNoGray", new LuaCSFunction(SetButtonEnabledNoGray));
		L.RegFunction("SetButtonEnabledAllGray", new LuaCSFunction(SetButtonEnabledAllGray));
		L.RegFunction("SetButtonEnabledSimple", new LuaCSFunction(SetButtonEnabledSimple));
		L.RegFunction("SetButtonEnabledLaAndSp", new LuaCSFunction(SetButtonEnabledLaAndSp));
		L.RegFunction("SetButtonEnabledSpOnly", new LuaCSFunction(SetButtonEnabledSpOnly));
		L.RegFunction("GetTouchPoint", new LuaCSFunction(GetTouchPoint));
		L.RegFunction("GetScreenWigth", new LuaCSFunction(GetScreenWigth));
		L.RegFunction("GetScreenHeight", new LuaCSFunction(GetScreenHeight));
		L.RegFunction("ResetLabelBoxColliderSize", new LuaCSFunction(ResetLabelBoxColliderSize));
		L.EndStaticLibs();
	}

	/// <summary>
	/// MonoPInvokeCallback marks the method as a native callback, which AOT builds such as IL2CPP
	/// need before a static method can be handed to the Lua C library.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetButtonEnabled(IntPtr L)
	{
		try
		{
			// CheckArgsCount raises a Lua error unless exactly two arguments were passed, so a
			// left-out or extra argument fails here.
			ToLua.CheckArgsCount(L, 2);
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 1);
			// Both arguments are truncated toward zero: a Lua 1.5 arrives as 1, and 0.9 arrives as
			// 0.
			System.Int32 arg1 = (System.Int32)LuaDLL.luaL_checknumber(L, 2);
			WelveZo.UIGameObjectToLua.SetButtonEnabled(arg0, arg1);
			return 0;
		}
		catch (Exception e)
		{
			// toluaL_exception raises a Lua error that carries the exception's message.
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetButtonEnabledNoGray(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 1);
			System.Int32 arg1 = (System.Int32)LuaDLL.luaL_checknumber(L, 2);
			WelveZo.UIGameObjectToLua.SetButtonEnabledNoGray(arg0, arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetButtonEnabledAllGray(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 1);
			System.Int32 arg1 = (System.Int32)LuaDLL.luaL_checknumber(L, 2);
			WelveZo.UIGameObjectToLua.SetButtonEnabledAllGray(arg0, arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetButtonEnabledSimple(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 1);
			System.Int32 arg1 = (System.Int32)LuaDLL.luaL_checknumber(L, 2);
			WelveZo.UIGameObjectToLua.SetButtonEnabledSimple(arg0, arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetButtonEnabledLaAndSp(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 1);
			System.Int32 arg1 = (System.Int32)LuaDLL.luaL_checknumber(L, 2);
			WelveZo.UIGameObjectToLua.SetButtonEnabledLaAndSp(arg0, arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetButtonEnabledSpOnly(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 1);
			System.Int32 arg1 = (System.Int32)LuaDLL.luaL_checknumber(L, 2);
			WelveZo.UIGameObjectToLua.SetButtonEnabledSpOnly(arg0, arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetTouchPoint(IntPtr L)
	{
		try
		{
			// No arguments are allowed; a call with any argument raises a Lua error.
			ToLua.CheckArgsCount(L, 0);
			UnityEngine.Vector2 o = WelveZo.UIGameObjectToLua.GetTouchPoint();
			ToLua.Push(L, o);
			// One result, the Vector2, is left on the stack for the caller.
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetScreenWigth(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 0);
			System.Single o = WelveZo.UIGameObjectToLua.GetScreenWigth();
			// The float is widened to a double, the Lua number type, when it is pushed.
			LuaDLL.lua_pushnumber(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetScreenHeight(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 0);
			System.Single o = WelveZo.UIGameObjectToLua.GetScreenHeight();
			LuaDLL.lua_pushnumber(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ResetLabelBoxColliderSize(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 1);
			WelveZo.UIGameObjectToLua.ResetLabelBoxColliderSize(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
}
