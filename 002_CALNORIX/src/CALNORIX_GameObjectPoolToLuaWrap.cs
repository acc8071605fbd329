/*
 * Publishes CALNORIX.GameObjectPoolToLua to Lua as the table GameObjectPoolToLua. Pools are
 * addressed in four ways, each with its own family of functions: a path string, a pair of strings
 * for the asset bundle forms, a Nirvana.AssetID object, or an integer for the GameObject forms.
 * The Register, Unregister and SetPoolStrategy variants push nothing. The plain Get and WithParent
 * variants push one Int32, while the Smart variants take a Lua function instead and push nothing.
 * Release takes one integer, and LoadResident takes no arguments at all.
 */
using System;
using LuaInterface;


public class CALNORIX_GameObjectPoolToLuaWrap
{
	public static void Register(LuaState L)
	{
		// Twenty-five functions are registered, and the Lua name of each matches the callback it
		// binds.
		L.BeginStaticLibs("GameObjectPoolToLua");
		L.RegFunction("LoadResident", new LuaCSFunction(LoadResident));
		L.RegFunction("RegisterPoolByPath", new LuaCSFunction(RegisterPoolByPath));
		L.RegFunction("RegisterPoolByAssetBundleName", new LuaCSFunction(RegisterPoolByAssetBundleName));
		L.RegFunction("RegisterPoolByAssetId", new LuaCSFunction(RegisterPoolByAssetId));
		L.RegFunction("GetByPathSmart", new LuaCSFunction(GetByPathSmart));
		L.RegFunction("GetByAssetBundleNameSmart", new LuaCSFunction(GetByAssetBundleNameSmart));
		L.RegFunction("GetByAssetIdSmart", new LuaCSFunction(GetByAssetIdSmart));
		L.RegFunction("RegisterPoolByGameObject", new LuaCSFunction(RegisterPoolByGameObject));
		L.RegFunction("UnregisterPoolByPath", new LuaCSFunction(UnregisterPoolByPath));
		L.RegFunction("UnregisterPoolByAssetBundleName", new LuaCSFunction(UnregisterPoolByAssetBundleName));
		L.RegFunction("UnregisterPoolByAssetId", new LuaCSFunction(UnregisterPoolByAssetId));
		L.RegFunction("UnregisterPoolByGameObject", new LuaCSFunction(UnregisterPoolByGameObject));
		L.RegFunction("SetPoolStrategyByPath", new LuaCSFunction(SetPoolStrategyByPath));
		L.RegFunction("SetPoolStrategyByAssetBundleName", new LuaCSFunction(SetPoolStrategyByAssetBundleName));
		L.RegFunction("SetPoolStrategyByAssetId", new LuaCSFunction(SetPoolStrategyByAssetId));
		L.RegFunction("SetPoolStrategyByGameObject", new LuaCSFunction(SetPoolStrategyByGameObject));
		L.RegFunction("GetByPath", new LuaCSFunction(GetByPath));
		L.RegFunction("GetByAssetBundleName", new LuaCSFunction(GetByAssetBundleName));
		L.RegFunction("GetByAssetId", new LuaCSFunction(GetByAssetId));
		L.RegFunction("GetByGameObject", new LuaCSFunction(GetByGameObject));
		L.RegFunction("GetByPathWithParent", new LuaCSFunction(GetByPathWithParent));
		L.RegFunction("GetByAssetBundleNameWithParent", new LuaCSFunction(GetByAssetBundleNameWithParent));
		L.RegFunction("GetByAssetIdWithParent", new LuaCSFunction(GetByAssetIdWithParent));
		L.RegFunction("GetByGameObjectWithParent", new LuaCSFunction(GetByGameObjectWithParent));
		L.RegFunction("Release", new LuaCSFunction(Release));
		L.EndStaticLibs();
	}

	/// <summary>
	/// Every callback in this class carries this attribute so it can be handed to native Lua as a
	/// function pointer on ahead-of-time compiled platforms.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int LoadResident(IntPtr L)
	{
		try
		{
			// No arguments are allowed, so a colon-syntax call passes the table itself and is
			// rejected.
			ToLua.CheckArgsCount(L, 0);
			CALNORIX.GameObjectPoolToLua.LoadResident();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int RegisterPoolByPath(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			System.String arg0 = ToLua.CheckString(L, 1);
			// Argument 2 must be a Lua function. Its reference is passed on, and this call returns
			// nothing to Lua.
			LuaInterface.LuaFunction arg1 = ToLua.CheckLuaFunction(L, 2);
			CALNORIX.GameObjectPoolToLua.RegisterPoolByPath(arg0, arg1);
			return 0;
		}
		catch (Exception e)
		{
			// toluaL_exception passes the exception to Lua as an error, so any failure in the C#
			// method stops the Lua caller.
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int RegisterPoolByAssetBundleName(IntPtr L)
	{
		try
		{
			// The asset bundle forms take two strings before any other argument; here a Lua
			// function follows in slot 3.
			ToLua.CheckArgsCount(L, 3);
			System.String arg0 = ToLua.CheckString(L, 1);
			System.String arg1 = ToLua.CheckString(L, 2);
			LuaInterface.LuaFunction arg2 = ToLua.CheckLuaFunction(L, 3);
			CALNORIX.GameObjectPoolToLua.RegisterPoolByAssetBundleName(arg0, arg1, arg2);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int RegisterPoolByAssetId(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			// Slot 1 is read with CheckObject and checked against the Nirvana.AssetID type, not
			// read as a number or string.
			Nirvana.AssetID arg0 = (Nirvana.AssetID)ToLua.CheckObject(L, 1, typeof(Nirvana.AssetID));
			LuaInterface.LuaFunction arg1 = ToLua.CheckLuaFunction(L, 2);
			CALNORIX.GameObjectPoolToLua.RegisterPoolByAssetId(arg0, arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetByPathSmart(IntPtr L)
	{
		try
		{
			// The Smart form takes a Lua function where GetByPath returns an integer. It pushes
			// nothing, so Lua gets no direct value from this call.
			ToLua.CheckArgsCount(L, 2);
			System.String arg0 = ToLua.CheckString(L, 1);
			LuaInterface.LuaFunction arg1 = ToLua.CheckLuaFunction(L, 2);
			CALNORIX.GameObjectPoolToLua.GetByPathSmart(arg0, arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetByAssetBundleNameSmart(IntPtr L)
	{
		try
		{
			// Two strings come first, then a Lua function, mirroring the argument order of
			// RegisterPoolByAssetBundleName.
			ToLua.CheckArgsCount(L, 3);
			System.String arg0 = ToLua.CheckString(L, 1);
			System.String arg1 = ToLua.CheckString(L, 2);
			LuaInterface.LuaFunction arg2 = ToLua.CheckLuaFunction(L, 3);
			CALNORIX.GameObjectPoolToLua.GetByAssetBundleNameSmart(arg0, arg1, arg2);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetByAssetIdSmart(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			// The AssetID is read the same way as in the register form, and the Smart form adds a
			// Lua function in slot 2.
			Nirvana.AssetID arg0 = (Nirvana.AssetID)ToLua.CheckObject(L, 1, typeof(Nirvana.AssetID));
			LuaInterface.LuaFunction arg1 = ToLua.CheckLuaFunction(L, 2);
			CALNORIX.GameObjectPoolToLua.GetByAssetIdSmart(arg0, arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int RegisterPoolByGameObject(IntPtr L)
	{
		try
		{
			// The GameObject form takes only the integer, with no Lua function, unlike the path,
			// bundle and AssetID register forms.
			ToLua.CheckArgsCount(L, 1);
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 1);
			CALNORIX.GameObjectPoolToLua.RegisterPoolByGameObject(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int UnregisterPoolByPath(IntPtr L)
	{
		try
		{
			// This takes only the path string, without the Lua function that RegisterPoolByPath
			// requires.
			ToLua.CheckArgsCount(L, 1);
			System.String arg0 = ToLua.CheckString(L, 1);
			CALNORIX.GameObjectPoolToLua.UnregisterPoolByPath(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int UnregisterPoolByAssetBundleName(IntPtr L)
	{
		try
		{
			// Both strings are required, matching the pair the asset bundle register form takes.
			ToLua.CheckArgsCount(L, 2);
			System.String arg0 = ToLua.CheckString(L, 1);
			System.String arg1 = ToLua.CheckString(L, 2);
			CALNORIX.GameObjectPoolToLua.UnregisterPoolByAssetBundleName(arg0, arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int UnregisterPoolByAssetId(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			// Only the AssetID object is read; no function or strategy is needed here.
			Nirvana.AssetID arg0 = (Nirvana.AssetID)ToLua.CheckObject(L, 1, typeof(Nirvana.AssetID));
			CALNORIX.GameObjectPoolToLua.UnregisterPoolByAssetId(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int UnregisterPoolByGameObject(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			// This takes the same single integer as RegisterPoolByGameObject.
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 1);
			CALNORIX.GameObjectPoolToLua.UnregisterPoolByGameObject(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetPoolStrategyByPath(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			System.String arg0 = ToLua.CheckString(L, 1);
			// The strategy is read with CheckObject as a boxed PoolStrategy, not with
			// luaL_checknumber like the integer arguments.
			CALNORIX.GameObjectPool.PoolStrategy arg1 = (CALNORIX.GameObjectPool.PoolStrategy)ToLua.CheckObject(L, 2, typeof(CALNORIX.GameObjectPool.PoolStrategy));
			CALNORIX.GameObjectPoolToLua.SetPoolStrategyByPath(arg0, arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetPoolStrategyByAssetBundleName(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 3);
			System.String arg0 = ToLua.CheckString(L, 1);
			System.String arg1 = ToLua.CheckString(L, 2);
			// In the asset bundle form the strategy moves to slot 3, after both strings.
			CALNORIX.GameObjectPool.PoolStrategy arg2 = (CALNORIX.GameObjectPool.PoolStrategy)ToLua.CheckObject(L, 3, typeof(CALNORIX.GameObjectPool.PoolStrategy));
			CALNORIX.GameObjectPoolToLua.SetPoolStrategyByAssetBundleName(arg0, arg1, arg2);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetPoolStrategyByAssetId(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			// Two object arguments are read: the AssetID in slot 1 and the PoolStrategy in slot 2,
			// each checked against its type by CheckObject.
			Nirvana.AssetID arg0 = (Nirvana.AssetID)ToLua.CheckObject(L, 1, typeof(Nirvana.AssetID));
			CALNORIX.GameObjectPool.PoolStrategy arg1 = (CALNORIX.GameObjectPool.PoolStrategy)ToLua.CheckObject(L, 2, typeof(CALNORIX.GameObjectPool.PoolStrategy));
			CALNORIX.GameObjectPoolToLua.SetPoolStrategyByAssetId(arg0, arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetPoolStrategyByGameObject(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 1);
			// The GameObject form reads its key as a number truncated to Int32 and the strategy as
			// an object.
			CALNORIX.GameObjectPool.PoolStrategy arg1 = (CALNORIX.GameObjectPool.PoolStrategy)ToLua.CheckObject(L, 2, typeof(CALNORIX.GameObjectPool.PoolStrategy));
			CALNORIX.GameObjectPoolToLua.SetPoolStrategyByGameObject(arg0, arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetByPath(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			System.String arg0 = ToLua.CheckString(L, 1);
			// The result is an Int32 pushed as a Lua integer, and returning 1 reports that single
			// result.
			System.Int32 o = CALNORIX.GameObjectPoolToLua.GetByPath(arg0);
			LuaDLL.lua_pushinteger(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetByAssetBundleName(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			System.String arg0 = ToLua.CheckString(L, 1);
			System.String arg1 = ToLua.CheckString(L, 2);
			// Two strings identify the pool, and the returned integer is pushed unchanged.
			System.Int32 o = CALNORIX.GameObjectPoolToLua.GetByAssetBundleName(arg0, arg1);
			LuaDLL.lua_pushinteger(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetByAssetId(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			Nirvana.AssetID arg0 = (Nirvana.AssetID)ToLua.CheckObject(L, 1, typeof(Nirvana.AssetID));
			System.Int32 o = CALNORIX.GameObjectPoolToLua.GetByAssetId(arg0);
			LuaDLL.lua_pushinteger(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetByGameObject(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 1);
			// Integer in, integer out: both the key and the result cross as Int32.
			System.Int32 o = CALNORIX.GameObjectPoolToLua.GetByGameObject(arg0);
			LuaDLL.lua_pushinteger(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetByPathWithParent(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			System.String arg0 = ToLua.CheckString(L, 1);
			// The WithParent forms add one trailing number, truncated to Int32, after the key
			// arguments.
			System.Int32 arg1 = (System.Int32)LuaDLL.luaL_checknumber(L, 2);
			System.Int32 o = CALNORIX.GameObjectPoolToLua.GetByPathWithParent(arg0, arg1);
			LuaDLL.lua_pushinteger(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetByAssetBundleNameWithParent(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 3);
			System.String arg0 = ToLua.CheckString(L, 1);
			System.String arg1 = ToLua.CheckString(L, 2);
			// For the asset bundle form, the extra number is argument 3, after both strings.
			System.Int32 arg2 = (System.Int32)LuaDLL.luaL_checknumber(L, 3);
			System.Int32 o = CALNORIX.GameObjectPoolToLua.GetByAssetBundleNameWithParent(arg0, arg1, arg2);
			LuaDLL.lua_pushinteger(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetByAssetIdWithParent(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			Nirvana.AssetID arg0 = (Nirvana.AssetID)ToLua.CheckObject(L, 1, typeof(Nirvana.AssetID));
			// Slot 1 holds the AssetID object and slot 2 the extra number.
			System.Int32 arg1 = (System.Int32)LuaDLL.luaL_checknumber(L, 2);
			System.Int32 o = CALNORIX.GameObjectPoolToLua.GetByAssetIdWithParent(arg0, arg1);
			LuaDLL.lua_pushinteger(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetByGameObjectWithParent(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 1);
			// Both arguments are numbers here, truncated to Int32 in slot order.
			System.Int32 arg1 = (System.Int32)LuaDLL.luaL_checknumber(L, 2);
			System.Int32 o = CALNORIX.GameObjectPoolToLua.GetByGameObjectWithParent(arg0, arg1);
			LuaDLL.lua_pushinteger(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Release(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 1);
			// Release takes one integer and pushes nothing back to Lua.
			CALNORIX.GameObjectPoolToLua.Release(arg0);
			return 0;
		}
		catch (Exception e)
		{
			// Any exception from Release reaches Lua as an error raised through toluaL_exception.
			return LuaDLL.toluaL_exception(L, e);
		}
	}
}
