/*
 * Exposes a static Lua table named AnimatorToLua whose nine entries forward to
 * WelveZo.AnimatorToLua. Each entry follows the same path: check the Lua argument count, convert
 * stack slots 1 to n into C# values, call the C# method, push any result, and return how many
 * values it left on the Lua stack. The first argument of every entry is a Lua number truncated to
 * Int32 and passed on unchanged. ListenEvent and UnlistenEvent form a pair, since the delegate
 * ListenEvent returns can be kept in Lua and handed back to UnlistenEvent. Any C# exception is
 * turned into a Lua error so it does not cross the native boundary.
 */
using System;
using LuaInterface;


public class WelveZo_AnimatorToLuaWrap
{
	/// <summary>
	/// Register must run against the state before any Lua script touches AnimatorToLua, and every
	/// RegFunction call has to sit between BeginStaticLibs and EndStaticLibs so the function lands
	/// in that table.
	/// </summary>
	public static void Register(LuaState L)
	{
		L.BeginStaticLibs("AnimatorToLua");
		L.RegFunction("SetTrigger", new LuaCSFunction(SetTrigger));
		L.RegFunction("ResetTrigger", new LuaCSFunction(ResetTrigger));
		L.RegFunction("ListenEvent", new LuaCSFunction(ListenEvent));
		L.RegFunction("UnlistenEvent", new LuaCSFunction(UnlistenEvent));
		L.RegFunction("SetInt", new LuaCSFunction(SetInt));
		L.RegFunction("SetState", new LuaCSFunction(SetState));
		L.RegFunction("SetBool", new LuaCSFunction(SetBool));
		L.RegFunction("WaitEvent", new LuaCSFunction(WaitEvent));
		L.RegFunction("SetController", new LuaCSFunction(SetController));
		L.EndStaticLibs();
	}

	/// <summary>
	/// The attribute lets ahead-of-time compiled builds hand this static method to native Lua as a
	/// callback. The int result is the count of values pushed, which is zero here because
	/// SetTrigger gives nothing back to Lua.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetTrigger(IntPtr L)
	{
		try
		{
			// CheckArgsCount raises a Lua error unless exactly two values were passed, so an extra
			// trailing argument, even nil, is rejected rather than ignored.
			ToLua.CheckArgsCount(L, 2);
			// The cast truncates toward zero, so 3.9 from Lua becomes 3 and -3.9 becomes -3.
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 1);
			System.String arg1 = ToLua.CheckString(L, 2);
			WelveZo.AnimatorToLua.SetTrigger(arg0, arg1);
			return 0;
		}
		catch (Exception e)
		{
			// toluaL_exception reports e to Lua as an error, and its return value is handed back
			// as this callback's result.
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ResetTrigger(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 1);
			System.String arg1 = ToLua.CheckString(L, 2);
			WelveZo.AnimatorToLua.ResetTrigger(arg0, arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ListenEvent(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 3);
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 1);
			System.String arg1 = ToLua.CheckString(L, 2);
			// The third argument must be a Lua function, and CheckLuaFunction raises a Lua error
			// for any other type.
			LuaInterface.LuaFunction arg2 = ToLua.CheckLuaFunction(L, 3);
			System.Action<System.String, UnityEngine.AnimatorStateInfo> o = WelveZo.AnimatorToLua.ListenEvent(arg0, arg1, arg2);
			ToLua.Push(L, o);
			// Returning 1 leaves the delegate as the single result, which Lua can hold and later
			// pass to UnlistenEvent.
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int UnlistenEvent(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 3);
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 1);
			System.String arg1 = ToLua.CheckString(L, 2);
			System.Action<System.String, UnityEngine.AnimatorStateInfo> arg2 = null;
			// The type of slot 3 is read rather than checked, because two shapes are accepted
			// there.
			LuaTypes funcType3 = LuaDLL.lua_type(L, 3);

			if (funcType3 != LuaTypes.LUA_TFUNCTION)
			{
				// A value that is not a function must already be a C# Action<String,
				// AnimatorStateInfo>, such as the one ListenEvent returned, and CheckObject raises
				// a Lua error for anything else.
				arg2 = (System.Action<System.String, UnityEngine.AnimatorStateInfo>)ToLua.CheckObject(L, 3, typeof(System.Action<System.String, UnityEngine.AnimatorStateInfo>));
			}
			else
			{
				// A raw Lua function is wrapped in a new delegate built by DelegateFactory. The
				// as-cast yields null if the factory returns a delegate of another type.
				LuaFunction func = ToLua.ToLuaFunction(L, 3);
				arg2 = DelegateFactory.CreateDelegate(typeof(System.Action<System.String, UnityEngine.AnimatorStateInfo>), func) as System.Action<System.String, UnityEngine.AnimatorStateInfo>;
			}

			WelveZo.AnimatorToLua.UnlistenEvent(arg0, arg1, arg2);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetInt(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 3);
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 1);
			System.String arg1 = ToLua.CheckString(L, 2);
			System.Int32 arg2 = (System.Int32)LuaDLL.luaL_checknumber(L, 3);
			WelveZo.AnimatorToLua.SetInt(arg0, arg1, arg2);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetState(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 1);
			// Both arguments are numbers truncated to Int32, so the pair (5, 2.5) reaches SetState
			// as (5, 2).
			System.Int32 arg1 = (System.Int32)LuaDLL.luaL_checknumber(L, 2);
			WelveZo.AnimatorToLua.SetState(arg0, arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetBool(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 3);
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 1);
			System.String arg1 = ToLua.CheckString(L, 2);
			// SetBool is the only entry in this table that reads a Lua boolean, while SetInt and
			// SetState read numbers.
			System.Boolean arg2 = LuaDLL.luaL_checkboolean(L, 3);
			WelveZo.AnimatorToLua.SetBool(arg0, arg1, arg2);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int WaitEvent(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 3);
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 1);
			System.String arg1 = ToLua.CheckString(L, 2);
			LuaInterface.LuaFunction arg2 = ToLua.CheckLuaFunction(L, 3);
			// WaitEvent takes the same three arguments as ListenEvent but returns nothing, so Lua
			// gets no delegate back to pass to UnlistenEvent.
			WelveZo.AnimatorToLua.WaitEvent(arg0, arg1, arg2);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetController(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 1);
			// Slot 2 must hold a RuntimeAnimatorController object, and any other Lua type raises
			// an error before SetController is reached.
			UnityEngine.RuntimeAnimatorController arg1 = (UnityEngine.RuntimeAnimatorController)ToLua.CheckUnityObject(L, 2, typeof(UnityEngine.RuntimeAnimatorController));
			WelveZo.AnimatorToLua.SetController(arg0, arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
}
