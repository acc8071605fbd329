/*
 * Publishes CALNORIX.EffectManagerToLua to Lua as EffectManagerToLua. The four GetEffect variants
 * take an integer and a Lua function and push nothing, so whatever they produce is not a return
 * value of the Lua call. The filter-level and widget functions are setter and getter pairs that
 * each move a single Int32. The zero-argument getters reject any argument, including the table
 * that colon syntax passes. RecycleEffect takes one integer and returns nothing.
 */
using System;
using LuaInterface;


public class CALNORIX_EffectManagerToLuaWrap
{
	public static void Register(LuaState L)
	{
		// Twelve functions make up this table, and each RegFunction string is the name Lua uses.
		L.BeginStaticLibs("EffectManagerToLua");
		L.RegFunction("GetEffect", new LuaCSFunction(GetEffect));
		L.RegFunction("GetEffectFree", new LuaCSFunction(GetEffectFree));
		L.RegFunction("ForceGetEffect", new LuaCSFunction(ForceGetEffect));
		L.RegFunction("ForceGetEffectFree", new LuaCSFunction(ForceGetEffectFree));
		L.RegFunction("CanPlay", new LuaCSFunction(CanPlay));
		L.RegFunction("SetFilterLevel", new LuaCSFunction(SetFilterLevel));
		L.RegFunction("GetFilterLevel", new LuaCSFunction(GetFilterLevel));
		L.RegFunction("RefreshAllLevelFilters", new LuaCSFunction(RefreshAllLevelFilters));
		L.RegFunction("SetWidget", new LuaCSFunction(SetWidget));
		L.RegFunction("GetWidget", new LuaCSFunction(GetWidget));
		L.RegFunction("GetMaxWidget", new LuaCSFunction(GetMaxWidget));
		L.RegFunction("RecycleEffect", new LuaCSFunction(RecycleEffect));
		L.EndStaticLibs();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetEffect(IntPtr L)
	{
		try
		{
			// Two arguments are read: a number cast to Int32, then a Lua function.
			ToLua.CheckArgsCount(L, 2);
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 1);
			LuaInterface.LuaFunction arg1 = ToLua.CheckLuaFunction(L, 2);
			// Nothing is pushed afterwards; besides the integer, the C# method receives only the
			// Lua function reference.
			CALNORIX.EffectManagerToLua.GetEffect(arg0, arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetEffectFree(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 1);
			LuaInterface.LuaFunction arg1 = ToLua.CheckLuaFunction(L, 2);
			CALNORIX.EffectManagerToLua.GetEffectFree(arg0, arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ForceGetEffect(IntPtr L)
	{
		try
		{
			// ForceGetEffect has the same argument shape as GetEffect, and nothing in this binding
			// distinguishes the two.
			ToLua.CheckArgsCount(L, 2);
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 1);
			LuaInterface.LuaFunction arg1 = ToLua.CheckLuaFunction(L, 2);
			CALNORIX.EffectManagerToLua.ForceGetEffect(arg0, arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ForceGetEffectFree(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 1);
			LuaInterface.LuaFunction arg1 = ToLua.CheckLuaFunction(L, 2);
			CALNORIX.EffectManagerToLua.ForceGetEffectFree(arg0, arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int CanPlay(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 1);
			// CanPlay returns an Int32 that reaches Lua as an integer. A result of 0 is still
			// truthy in Lua, so test it by comparison.
			System.Int32 o = CALNORIX.EffectManagerToLua.CanPlay(arg0);
			LuaDLL.lua_pushinteger(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetFilterLevel(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 1);
			CALNORIX.EffectManagerToLua.SetFilterLevel(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetFilterLevel(IntPtr L)
	{
		try
		{
			// Zero arguments are allowed, so GetFilterLevel() works but
			// EffectManagerToLua:GetFilterLevel() supplies the table as argument 1 and raises a
			// Lua error.
			ToLua.CheckArgsCount(L, 0);
			System.Int32 o = CALNORIX.EffectManagerToLua.GetFilterLevel();
			LuaDLL.lua_pushinteger(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int RefreshAllLevelFilters(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 0);
			CALNORIX.EffectManagerToLua.RefreshAllLevelFilters();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetWidget(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 1);
			CALNORIX.EffectManagerToLua.SetWidget(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetWidget(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 0);
			System.Int32 o = CALNORIX.EffectManagerToLua.GetWidget();
			LuaDLL.lua_pushinteger(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetMaxWidget(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 0);
			// Like GetWidget, this takes no arguments and returns the maximum as one Lua integer.
			System.Int32 o = CALNORIX.EffectManagerToLua.GetMaxWidget();
			LuaDLL.lua_pushinteger(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int RecycleEffect(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			// The number is truncated to Int32 before RecycleEffect sees it, so 7.5 is passed as
			// 7.
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 1);
			CALNORIX.EffectManagerToLua.RecycleEffect(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
}
