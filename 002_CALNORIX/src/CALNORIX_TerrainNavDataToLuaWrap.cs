/*
 * Exposes CALNORIX.TerrainNavDataToLua.GetHeight to Lua as TerrainNavDataToLua.GetHeight. An
 * integer followed by two floats goes in, and one float comes out.
 */
using System;
using LuaInterface;


public class CALNORIX_TerrainNavDataToLuaWrap
{
	public static void Register(LuaState L)
	{
		L.BeginStaticLibs("TerrainNavDataToLua");
		L.RegFunction("GetHeight", new LuaCSFunction(GetHeight));
		L.EndStaticLibs();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetHeight(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 3);
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 1);
			// The double from Lua is narrowed to a float, so precision beyond about seven
			// significant digits is lost before the lookup.
			System.Single arg1 = (System.Single)LuaDLL.luaL_checknumber(L, 2);
			System.Single arg2 = (System.Single)LuaDLL.luaL_checknumber(L, 3);
			System.Single o = CALNORIX.TerrainNavDataToLua.GetHeight(arg0, arg1, arg2);
			LuaDLL.lua_pushnumber(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
}
