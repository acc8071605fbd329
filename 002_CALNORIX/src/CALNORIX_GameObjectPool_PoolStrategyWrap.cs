/*
 * Exposes the pool strategy type to Lua as a class whose New constructor takes exactly three
 * numbers and pushes the new object. Any other argument count raises a Lua error.
 */
using System;
using LuaInterface;


public class CALNORIX_GameObjectPool_PoolStrategyWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(CALNORIX.GameObjectPool.PoolStrategy), typeof(System.Object));
		L.RegFunction("New", new LuaCSFunction(_CreateCALNORIX_GameObjectPool_PoolStrategy));
		L.RegFunction("__tostring", new LuaCSFunction(ToLua.op_ToString));
		L.EndClass();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateCALNORIX_GameObjectPool_PoolStrategy(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			if (count == 3)
			{
				// luaL_checknumber raises a Lua error on a non-number, and the cast truncates
				// toward zero, so 2.9 becomes 2 and -2.9 becomes -2.
				System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 1);
				System.Int32 arg1 = (System.Int32)LuaDLL.luaL_checknumber(L, 2);
				System.Int32 arg2 = (System.Int32)LuaDLL.luaL_checknumber(L, 3);
				CALNORIX.GameObjectPool.PoolStrategy obj = new CALNORIX.GameObjectPool.PoolStrategy(arg0, arg1, arg2);
				ToLua.PushObject(L, obj);
				return 1;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: CALNORIX.GameObjectPool.PoolStrategy.New");
			}
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
}
