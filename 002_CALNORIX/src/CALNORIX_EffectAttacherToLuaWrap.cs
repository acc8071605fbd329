/*
 * Gives Lua a table named EffectAttacherToLua, whose four functions forward integer and string
 * arguments to CALNORIX.EffectAttacherToLua and return no values. Every call leads with an
 * integer, and three of the four add a string read with ToLua.CheckString.
 */
using System;
using LuaInterface;


public class CALNORIX_EffectAttacherToLuaWrap
{
	public static void Register(LuaState L)
	{
		L.BeginStaticLibs("EffectAttacherToLua");
		L.RegFunction("CombineData", new LuaCSFunction(CombineData));
		L.RegFunction("CleanData", new LuaCSFunction(CleanData));
		L.RegFunction("SetAllVisible", new LuaCSFunction(SetAllVisible));
		L.RegFunction("SetVisible", new LuaCSFunction(SetVisible));
		L.EndStaticLibs();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int CombineData(IntPtr L)
	{
		try
		{
			// Five arguments come in this order: number, string, number, number, number. Only
			// argument 2 is read as a string; the rest are truncated to Int32.
			ToLua.CheckArgsCount(L, 5);
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 1);
			System.String arg1 = ToLua.CheckString(L, 2);
			System.Int32 arg2 = (System.Int32)LuaDLL.luaL_checknumber(L, 3);
			System.Int32 arg3 = (System.Int32)LuaDLL.luaL_checknumber(L, 4);
			System.Int32 arg4 = (System.Int32)LuaDLL.luaL_checknumber(L, 5);
			CALNORIX.EffectAttacherToLua.CombineData(arg0, arg1, arg2, arg3, arg4);
			return 0;
		}
		catch (Exception e)
		{
			// Any exception from CombineData reaches Lua as an error.
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int CleanData(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 1);
			// ToLua.CheckString raises a Lua error when argument 2 cannot be read as a string.
			System.String arg1 = ToLua.CheckString(L, 2);
			CALNORIX.EffectAttacherToLua.CleanData(arg0, arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetAllVisible(IntPtr L)
	{
		try
		{
			// SetAllVisible takes no string, unlike SetVisible, which puts one between its two
			// numbers.
			ToLua.CheckArgsCount(L, 2);
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 1);
			System.Int32 arg1 = (System.Int32)LuaDLL.luaL_checknumber(L, 2);
			CALNORIX.EffectAttacherToLua.SetAllVisible(arg0, arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetVisible(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 3);
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 1);
			System.String arg1 = ToLua.CheckString(L, 2);
			System.Int32 arg2 = (System.Int32)LuaDLL.luaL_checknumber(L, 3);
			CALNORIX.EffectAttacherToLua.SetVisible(arg0, arg1, arg2);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
}
