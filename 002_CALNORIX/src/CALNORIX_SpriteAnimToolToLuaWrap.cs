/*
 * Exposes one setter to Lua as SpriteAnimToolToLua.SetSpriteNameAndNum. It takes an integer, a
 * string and an integer in that order and returns nothing; the numeric arguments are truncated to
 * Int32, so 3.7 becomes 3.
 */
using System;
using LuaInterface;


public class CALNORIX_SpriteAnimToolToLuaWrap
{
	public static void Register(LuaState L)
	{
		L.BeginStaticLibs("SpriteAnimToolToLua");
		L.RegFunction("SetSpriteNameAndNum", new LuaCSFunction(SetSpriteNameAndNum));
		L.EndStaticLibs();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetSpriteNameAndNum(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 3);
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 1);
			System.String arg1 = ToLua.CheckString(L, 2);
			System.Int32 arg2 = (System.Int32)LuaDLL.luaL_checknumber(L, 3);
			CALNORIX.SpriteAnimToolToLua.SetSpriteNameAndNum(arg0, arg1, arg2);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
}
