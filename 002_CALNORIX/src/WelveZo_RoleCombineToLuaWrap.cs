/*
 * Exposes the static methods of WelveZo.RoleCombineToLua to Lua as a library named
 * RoleCombineToLua. Each callback enforces an exact argument count, reads integer arguments plus a
 * string for Attach and CombineSkinnedMesh, forwards them, and returns no values to Lua.
 * Exceptions become Lua errors.
 */
using System;
using LuaInterface;


public class WelveZo_RoleCombineToLuaWrap
{
	/// <summary>
	/// Must run on the LuaState before scripts use RoleCombineToLua, and all seven names go into
	/// that one table.
	/// </summary>
	public static void Register(LuaState L)
	{
		L.BeginStaticLibs("RoleCombineToLua");
		L.RegFunction("ChangeBody", new LuaCSFunction(ChangeBody));
		L.RegFunction("ChangeWing", new LuaCSFunction(ChangeWing));
		L.RegFunction("ChangeWeapon", new LuaCSFunction(ChangeWeapon));
		L.RegFunction("ChangeRider", new LuaCSFunction(ChangeRider));
		L.RegFunction("Attach", new LuaCSFunction(Attach));
		L.RegFunction("CombineSkinnedMesh", new LuaCSFunction(CombineSkinnedMesh));
		L.RegFunction("Clear", new LuaCSFunction(Clear));
		L.EndStaticLibs();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ChangeBody(IntPtr L)
	{
		try
		{
			// The Change callbacks each need exactly two numbers. Both are truncated to Int32
			// before forwarding.
			ToLua.CheckArgsCount(L, 2);
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 1);
			System.Int32 arg1 = (System.Int32)LuaDLL.luaL_checknumber(L, 2);
			WelveZo.RoleCombineToLua.ChangeBody(arg0, arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ChangeWing(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 1);
			System.Int32 arg1 = (System.Int32)LuaDLL.luaL_checknumber(L, 2);
			WelveZo.RoleCombineToLua.ChangeWing(arg0, arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ChangeWeapon(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 1);
			System.Int32 arg1 = (System.Int32)LuaDLL.luaL_checknumber(L, 2);
			WelveZo.RoleCombineToLua.ChangeWeapon(arg0, arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ChangeRider(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 1);
			System.Int32 arg1 = (System.Int32)LuaDLL.luaL_checknumber(L, 2);
			WelveZo.RoleCombineToLua.ChangeRider(arg0, arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Attach(IntPtr L)
	{
		try
		{
			// Attach takes three arguments with the string in the middle, in the order integer,
			// string, integer.
			ToLua.CheckArgsCount(L, 3);
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 1);
			// CheckString reads the second stack slot as the string passed to Attach.
			System.String arg1 = ToLua.CheckString(L, 2);
			System.Int32 arg2 = (System.Int32)LuaDLL.luaL_checknumber(L, 3);
			WelveZo.RoleCombineToLua.Attach(arg0, arg1, arg2);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int CombineSkinnedMesh(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 3);
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 1);
			System.String arg1 = ToLua.CheckString(L, 2);
			// The third argument is truncated to Int32 like the first, so 2.5 is forwarded as 2.
			System.Int32 arg2 = (System.Int32)LuaDLL.luaL_checknumber(L, 3);
			WelveZo.RoleCombineToLua.CombineSkinnedMesh(arg0, arg1, arg2);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Clear(IntPtr L)
	{
		try
		{
			// Clear needs only the integer key and returns nothing to Lua.
			ToLua.CheckArgsCount(L, 1);
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 1);
			WelveZo.RoleCombineToLua.Clear(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
}
