/*
 * Exposes the static methods of CALNORIX.ResourceManagerToLua to Lua as a table named
 * ResourceManagerToLua. Register must run on a LuaState before scripts use the table. After that,
 * each Lua call enters one private wrapper, which checks the exact argument count, reads arguments
 * by stack position, forwards them and returns how many results it pushed. Callback-style loaders
 * take a Lua function and push nothing, while the Sync loaders push their result directly. Any
 * exception raised while checking or loading is turned into a Lua error rather than escaping into
 * native code.
 */
using System;
using LuaInterface;



public class CALNORIX_ResourceManagerToLuaWrap
{
	/// <summary>
	/// Every RegFunction call must sit between BeginStaticLibs and EndStaticLibs so that it lands
	/// in the ResourceManagerToLua table. The string is the name Lua scripts call, so renaming it
	/// breaks scripts even when the C# method is unchanged.
	/// </summary>
	public static void Register(LuaState L)
	{
		L.BeginStaticLibs("ResourceManagerToLua");
		L.RegFunction("LoadLevel", LoadLevel);
		L.RegFunction("LoadObject", LoadObject);
		L.RegFunction("LoadObjectFree", LoadObjectFree);
		L.RegFunction("LoadObjectByAssetBundleName", LoadObjectByAssetBundleName);
		L.RegFunction("LoadObjectByAssetBundleNameFree", LoadObjectByAssetBundleNameFree);
		L.RegFunction("LoadGameObject", LoadGameObject);
		L.RegFunction("LoadGameObjectFree", LoadGameObjectFree);
		L.RegFunction("LoadGameObjectByAssetBundleName", LoadGameObjectByAssetBundleName);
		L.RegFunction("LoadGameObjectByAssetBundleNameFree", LoadGameObjectByAssetBundleNameFree);
		L.RegFunction("LoadMutiGameObject", LoadMutiGameObject);
		L.RegFunction("LoadMutiGameObjectFree", LoadMutiGameObjectFree);
		L.RegFunction("LoadMutiObject", LoadMutiObject);
		L.RegFunction("LoadMutiObjectFree", LoadMutiObjectFree);
		L.RegFunction("LoadGameObjectSync", LoadGameObjectSync);
		L.RegFunction("LoadObjectSync", LoadObjectSync);
		L.RegFunction("LoadObjectSyncByAssetBundleName", LoadObjectSyncByAssetBundleName);
		L.RegFunction("UnloadUnusedAssets", UnloadUnusedAssets);
		L.EndStaticLibs();
	}

	/// <summary>
	/// The attribute lets native Lua call this static method under ahead-of-time compilation, and
	/// every wrapper below carries it for the same reason.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int LoadLevel(IntPtr L)
	{
		try
		{
			// Exactly two arguments are accepted: Lua index 1 is the level name string and index 2
			// is the handler function. An extra or missing argument raises a Lua error before
			// anything is forwarded.
			ToLua.CheckArgsCount(L, 2);
			string levelName = ToLua.CheckString(L, 1);
			LuaFunction handler = ToLua.CheckLuaFunction(L, 2);
			CALNORIX.ResourceManagerToLua.LoadLevel(levelName, handler);
			// Returning 0 tells Lua that no results were pushed, so the call itself yields
			// nothing.
			return 0;
		}
		catch (Exception e)
		{
			// toluaL_exception converts the exception into a Lua error raised in the calling
			// script, and the same pattern closes every wrapper here.
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int LoadObject(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			string objName = ToLua.CheckString(L, 1);
			LuaFunction handler = ToLua.CheckLuaFunction(L, 2);
			CALNORIX.ResourceManagerToLua.LoadObject(objName, handler);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int LoadObjectFree(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			string objName = ToLua.CheckString(L, 1);
			LuaFunction handler = ToLua.CheckLuaFunction(L, 2);
			CALNORIX.ResourceManagerToLua.LoadObjectFree(objName, handler);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int LoadObjectByAssetBundleName(IntPtr L)
	{
		try
		{
			// The bundle name comes first and the object name second, matching the argument order
			// of the forwarded call.
			ToLua.CheckArgsCount(L, 3);
			string assetbundlename = ToLua.CheckString(L, 1);
			string objName = ToLua.CheckString(L, 2);
			LuaFunction handler = ToLua.CheckLuaFunction(L, 3);
			CALNORIX.ResourceManagerToLua.LoadObjectByAssetBundleName(assetbundlename, objName, handler);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int LoadObjectByAssetBundleNameFree(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 3);
			string assetbundlename = ToLua.CheckString(L, 1);
			string objName = ToLua.CheckString(L, 2);
			LuaFunction handler = ToLua.CheckLuaFunction(L, 3);
			CALNORIX.ResourceManagerToLua.LoadObjectByAssetBundleNameFree(assetbundlename, objName, handler);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int LoadGameObject(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 3);
			string objName = ToLua.CheckString(L, 1);
			LuaFunction handler = ToLua.CheckLuaFunction(L, 2);
			// The cast truncates the Lua number toward zero, so 1.9 becomes 1 and -0.5 becomes 0.
			// A non-number third argument raises a Lua error.
			int instantiate = (int)LuaDLL.luaL_checknumber(L, 3);
			CALNORIX.ResourceManagerToLua.LoadGameObject(objName, handler, instantiate);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int LoadGameObjectFree(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 3);
			string objName = ToLua.CheckString(L, 1);
			LuaFunction handler = ToLua.CheckLuaFunction(L, 2);
			int instantiate = (int)LuaDLL.luaL_checknumber(L, 3);
			CALNORIX.ResourceManagerToLua.LoadGameObjectFree(objName, handler, instantiate);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int LoadGameObjectByAssetBundleName(IntPtr L)
	{
		try
		{
			// Four arguments are read: bundle name, object name, handler, then the instantiate
			// number, which is truncated to int as in LoadGameObject.
			ToLua.CheckArgsCount(L, 4);
			string assetbundlename = ToLua.CheckString(L, 1);
			string objName = ToLua.CheckString(L, 2);
			LuaFunction handler = ToLua.CheckLuaFunction(L, 3);
			int instantiate = (int)LuaDLL.luaL_checknumber(L, 4);
			CALNORIX.ResourceManagerToLua.LoadGameObjectByAssetBundleName(assetbundlename, objName, handler, instantiate);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int LoadGameObjectByAssetBundleNameFree(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 4);
			string assetbundlename = ToLua.CheckString(L, 1);
			string objName = ToLua.CheckString(L, 2);
			LuaFunction handler = ToLua.CheckLuaFunction(L, 3);
			int instantiate = (int)LuaDLL.luaL_checknumber(L, 4);
			CALNORIX.ResourceManagerToLua.LoadGameObjectByAssetBundleNameFree(assetbundlename, objName, handler, instantiate);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int LoadMutiGameObject(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 3);
			// CheckStringArray reads argument 1 as an array of strings, so a Lua table of names is
			// forwarded together with one shared handler.
			string[] objNames = ToLua.CheckStringArray(L, 1);
			LuaFunction handler = ToLua.CheckLuaFunction(L, 2);
			int instantiate = (int)LuaDLL.luaL_checknumber(L, 3);
			CALNORIX.ResourceManagerToLua.LoadMutiGameObject(objNames, handler, instantiate);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int LoadMutiGameObjectFree(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 3);
			string[] objNames = ToLua.CheckStringArray(L, 1);
			LuaFunction handler = ToLua.CheckLuaFunction(L, 2);
			int instantiate = (int)LuaDLL.luaL_checknumber(L, 3);
			CALNORIX.ResourceManagerToLua.LoadMutiGameObjectFree(objNames, handler, instantiate);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int LoadMutiObject(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			string[] objNames = ToLua.CheckStringArray(L, 1);
			LuaFunction handler = ToLua.CheckLuaFunction(L, 2);
			CALNORIX.ResourceManagerToLua.LoadMutiObject(objNames, handler);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int LoadMutiObjectFree(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			string[] objNames = ToLua.CheckStringArray(L, 1);
			LuaFunction handler = ToLua.CheckLuaFunction(L, 2);
			CALNORIX.ResourceManagerToLua.LoadMutiObjectFree(objNames, handler);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int LoadGameObjectSync(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			string objName = ToLua.CheckString(L, 1);
			int instantiate = (int)LuaDLL.luaL_checknumber(L, 2);
			int res = CALNORIX.ResourceManagerToLua.LoadGameObjectSync(objName, instantiate);
			// The int result is pushed as a Lua integer, and the 1 returned below tells Lua that
			// exactly one value is on the stack for the caller.
			LuaDLL.lua_pushinteger(L, res);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int LoadObjectSync(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			string objName = ToLua.CheckString(L, 1);
			UnityEngine.Object res = CALNORIX.ResourceManagerToLua.LoadObjectSync(objName);
			// Unlike the callback loaders, the object is handed back as the call's single return
			// value, so Lua receives it directly from this call.
			ToLua.Push(L, res);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int LoadObjectSyncByAssetBundleName(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			string assetbundlename = ToLua.CheckString(L, 1);
			string objName = ToLua.CheckString(L, 2);
			// Works like LoadObjectSync, except that the lookup also uses the bundle name taken
			// from argument 1.
			UnityEngine.Object res = CALNORIX.ResourceManagerToLua.LoadObjectSyncByAssetBundleName(assetbundlename, objName);
			ToLua.Push(L, res);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int UnloadUnusedAssets(IntPtr L)
	{
		try
		{
			// Any argument passed from Lua, even a single one, makes this call fail before
			// unloading is forwarded.
			ToLua.CheckArgsCount(L, 0);
			CALNORIX.ResourceManagerToLua.UnloadUnusedAssets();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
}
