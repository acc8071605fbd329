/*
 * Binds four CurverMoveToLua setters to Lua under the CurverMoveToLua table. Each one takes an
 * integer first argument, converts the remaining Lua values to C# types, forwards them and returns
 * nothing to Lua. Any exception becomes a Lua error.
 */
using System;
using LuaInterface;


public class CALNORIX_CurverMoveToLuaWrap
{
	public static void Register(LuaState L)
	{
		L.BeginStaticLibs("CurverMoveToLua");
		L.RegFunction("SetPos", new LuaCSFunction(SetPos));
		L.RegFunction("SetTime", new LuaCSFunction(SetTime));
		L.RegFunction("SetRandX", new LuaCSFunction(SetRandX));
		L.RegFunction("SetRandY", new LuaCSFunction(SetRandY));
		L.EndStaticLibs();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetPos(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 3);
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 1);
			System.Int32 arg1 = (System.Int32)LuaDLL.luaL_checknumber(L, 2);
			// SetPos takes its function last, after two integers. CheckLuaFunction fails if
			// position 3 holds anything else.
			LuaInterface.LuaFunction arg2 = ToLua.CheckLuaFunction(L, 3);
			CALNORIX.CurverMoveToLua.SetPos(arg0, arg1, arg2);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetTime(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 1);
			// The Lua double is narrowed to Single, so values keep only about seven significant
			// digits.
			System.Single arg1 = (System.Single)LuaDLL.luaL_checknumber(L, 2);
			CALNORIX.CurverMoveToLua.SetTime(arg0, arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetRandX(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 1);
			// SetRandX and SetRandY each read one Vector2 value at position 2, not two separate
			// numbers.
			UnityEngine.Vector2 arg1 = ToLua.ToVector2(L, 2);
			CALNORIX.CurverMoveToLua.SetRandX(arg0, arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetRandY(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 1);
			UnityEngine.Vector2 arg1 = ToLua.ToVector2(L, 2);
			CALNORIX.CurverMoveToLua.SetRandY(arg0, arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
}
