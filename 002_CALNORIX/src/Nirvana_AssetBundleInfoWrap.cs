/*
 * Exposes AssetBundleInfo to Lua scripts. Register declares the class with a no-argument
 * constructor and four read-only properties. Each callback reads its target from the Lua stack,
 * uses the C# member and pushes the value back. Register must run against a LuaState before
 * scripts can use these names.
 */
using System;
using Nirvana;
using LuaInterface;

public class Nirvana_AssetBundleInfoWrap
{
	public Nirvana_AssetBundleInfoWrap()
	{
	}

	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(AssetBundleInfo), typeof(object), null);
		L.RegFunction("New", _CreateNirvana_AssetBundleInfo);
		L.RegFunction("__tostring", ToLua.op_ToString);
		// Passing null as the setter makes each of these four properties read-only from Lua.
		L.RegVar("CachedBundles", get_CachedBundles, null);
		L.RegVar("UnCachedBundles", get_UnCachedBundles, null);
		L.RegVar("DownloadingBundles", get_DownloadingBundles, null);
		L.RegVar("IsCached", get_IsCached, null);
		L.EndClass();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int _CreateNirvana_AssetBundleInfo(IntPtr L)
	{
		int result;
		try
		{
			// Any argument at all, even nil, raises the stack top, so New(x) is rejected instead
			// of ignored.
			int count = LuaDLL.lua_gettop(L);
			if (count == 0)
			{
				AssetBundleInfo obj = new AssetBundleInfo();
				ToLua.PushObject(L, obj);
				// The return value tells Lua how many values were pushed, here the single new
				// object.
				result = 1;
			}
			else
			{
				result = LuaDLL.luaL_throw(L, "invalid arguments to ctor method: Nirvana.AssetBundleInfo.New");
			}
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_CachedBundles(IntPtr L)
	{
		object o = null;
		int result;
		try
		{
			// Index 1 is the object the property was read from. A nil there leaves o null,
			// the cast yields null and the property access throws, which selects the nil-value
			// message below.
			o = ToLua.ToObject(L, 1);
			AssetBundleInfo assetBundleInfo = (AssetBundleInfo)o;
			string[] cachedBundles = assetBundleInfo.CachedBundles;
			ToLua.Push(L, (Array)cachedBundles);
			result = 1;
		}
		catch (Exception e)
		{
			// A non-null object of the wrong type fails the cast and reports the exception's own
			// message instead.
			result = LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index CachedBundles on a nil value" : e.Message);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_UnCachedBundles(IntPtr L)
	{
		object o = null;
		int result;
		try
		{
			o = ToLua.ToObject(L, 1);
			AssetBundleInfo assetBundleInfo = (AssetBundleInfo)o;
			string[] unCachedBundles = assetBundleInfo.UnCachedBundles;
			ToLua.Push(L, (Array)unCachedBundles);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index UnCachedBundles on a nil value" : e.Message);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_DownloadingBundles(IntPtr L)
	{
		object o = null;
		int result;
		try
		{
			o = ToLua.ToObject(L, 1);
			AssetBundleInfo assetBundleInfo = (AssetBundleInfo)o;
			string[] downloadingBundles = assetBundleInfo.DownloadingBundles;
			ToLua.Push(L, (Array)downloadingBundles);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index DownloadingBundles on a nil value" : e.Message);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_IsCached(IntPtr L)
	{
		object o = null;
		int result;
		try
		{
			o = ToLua.ToObject(L, 1);
			AssetBundleInfo assetBundleInfo = (AssetBundleInfo)o;
			bool isCached = assetBundleInfo.IsCached;
			// IsCached goes back as a Lua boolean, while the other three getters push string
			// arrays.
			LuaDLL.lua_pushboolean(L, isCached);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index IsCached on a nil value" : e.Message);
		}
		return result;
	}
}
