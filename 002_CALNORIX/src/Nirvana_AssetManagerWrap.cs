/*
 * Exposes the static Nirvana.AssetManager API to Lua as a library named AssetManager. Register
 * adds each callback and property accessor, and each callback reads its arguments off the Lua
 * stack, calls the matching AssetManager member, pushes any result and returns how many values it
 * pushed. Overloaded members are chosen first by argument count and then by
 * TypeChecker.CheckTypes, and luaL_throw raises an error when no shape matches. Callback
 * parameters accept either a Lua function, which DelegateFactory wraps, or an object that already
 * holds a delegate. C# exceptions become Lua errors through toluaL_exception, and the two events
 * change only through EventObject values that carry += or -=.
 */
using System;
using LuaInterface;

/// <summary>
/// Holds no state. Every member is static and reaches only Nirvana.AssetManager's static members,
/// so the class just groups the callbacks that Register hands to a LuaState.
/// </summary>
public class Nirvana_AssetManagerWrap 
{
	public Nirvana_AssetManagerWrap()
	{
	}
	/// <summary>
	/// Must be called with the LuaState that the Lua scripts use. Every RegFunction and RegVar call
	/// has to stay between BeginStaticLibs and EndStaticLibs, because those two calls open and
	/// close the "AssetManager" library that the entries are added to.
	/// </summary>
	public static void Register(LuaInterface.LuaState L)
	{
		L.BeginStaticLibs("AssetManager");
		L.RegFunction("GetABItemDetails", GetABItemDetails);
		L.RegFunction("ClearCache", ClearCache);
		L.RegFunction("Dispose", Dispose);
		L.RegFunction("LoadVersion", LoadVersion);
		L.RegFunction("CalculateVersion", CalculateVersion);
		L.RegFunction("AddResidentBundlePrefix", AddResidentBundlePrefix);
		L.RegFunction("SaveVersion", SaveVersion);
		L.RegFunction("LoadLocalManifest", LoadLocalManifest);
		L.RegFunction("LoadRemoteManifest", LoadRemoteManifest);
		L.RegFunction("LoadBundleFileInfo", LoadBundleFileInfo);
		L.RegFunction("LoadLocalBundleFileInfo", LoadLocalBundleFileInfo);
		L.RegFunction("IsVersionCached", IsVersionCached);
		L.RegFunction("UpdateBundle", UpdateBundle);
		L.RegFunction("LoadBundleSync", LoadBundleSync);
		L.RegFunction("LoadObjectSync", LoadObjectSync);
		L.RegFunction("LoadObject", LoadObject);
		L.RegFunction("LoadLevel", LoadLevel);
		L.RegFunction("GetBundleInfo", GetBundleInfo);
		L.RegFunction("GetBundleSize", GetBundleSize);
		L.RegFunction("GetBundleMd5", GetBundleMd5);
		L.RegFunction("UnloadAsseBundle", UnloadAsseBundle);
		L.RegFunction("UnloadAsseBundleImmediate", UnloadAsseBundleImmediate);
		// RegVar takes a getter and a setter. A null setter, as for CachePath, ABCount, Manifest
		// and HasManifest, leaves the value readable but not assignable from Lua through this
		// library.
		L.RegVar("CachePath", get_CachePath, null);
		L.RegVar("ABCount", get_ABCount, null);
		L.RegVar("DownloadingURL", get_DownloadingURL, set_DownloadingURL);
		L.RegVar("UnusedBundleAutoReleaseTime", get_UnusedBundleAutoReleaseTime, set_UnusedBundleAutoReleaseTime);
		L.RegVar("ReleaseDependenciesBundle", get_ReleaseDependenciesBundle, set_ReleaseDependenciesBundle);
		L.RegVar("DownloadWorkerCount", get_DownloadWorkerCount, set_DownloadWorkerCount);
		// DefualtUrlVariant has a setter but a null getter, so Lua can assign it through this
		// library but has no accessor here to read it back.
		L.RegVar("DefualtUrlVariant", null, set_DefualtUrlVariant);
		L.RegVar("IgnoreHashCheck", get_IgnoreHashCheck, set_IgnoreHashCheck);
		L.RegVar("ActiveVariants", get_ActiveVariants, set_ActiveVariants);
		L.RegVar("Manifest", get_Manifest, null);
		L.RegVar("HasManifest", get_HasManifest, null);
		// Both events are exposed as variables whose getter returns an EventObject and whose
		// setter accepts the result of += or -=. See set_DownloadStartEvent for how those results
		// are applied.
		L.RegVar("DownloadStartEvent", get_DownloadStartEvent, set_DownloadStartEvent);
		L.RegVar("DownloadFinishEvent", get_DownloadFinishEvent, set_DownloadFinishEvent);
		// Registered as a function rather than a variable. Calling AssetManager.UpdateDelegate
		// from Lua builds a Nirvana.AssetManager.UpdateDelegate from a Lua function, and that
		// value can then be passed to UpdateBundle.
		L.RegFunction("UpdateDelegate", Nirvana_AssetManager_UpdateDelegate);
		L.EndStaticLibs();
	}
	
	/// <summary>
	/// Every callback carries this attribute and the LuaCSFunction signature. It takes the raw Lua
	/// state pointer and returns how many results it left on the Lua stack, which here is one
	/// string.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int GetABItemDetails(System.IntPtr L)
	{
		try
		{
			// CheckArgsCount rejects a call that has any arguments, so
			// AssetManager.GetABItemDetails(x) raises a Lua error instead of quietly ignoring x.
			LuaInterface.ToLua.CheckArgsCount(L, 0);
			System.String o = Nirvana.AssetManager.GetABItemDetails();
			LuaInterface.LuaDLL.lua_pushstring(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			// Every callback wraps its body this way so a C# exception is turned into a Lua error
			// by toluaL_exception. The return value of toluaL_exception is passed straight back as
			// the callback's result count.
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int ClearCache(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 0);
			Nirvana.AssetManager.ClearCache();
			// Returns 0 because ClearCache has no result, so the Lua call returns nothing.
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int Dispose(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 0);
			// The IEnumerator result is pushed to Lua as an object, and what happens to it is left
			// to the Lua caller. This callback does not advance it.
			System.Collections.IEnumerator o = Nirvana.AssetManager.Dispose();
			LuaInterface.ToLua.Push(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int LoadVersion(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 0);
			// Has the same zero-argument, one-string-result shape as GetABItemDetails. The string
			// is pushed exactly as AssetManager returns it.
			System.String o = Nirvana.AssetManager.LoadVersion();
			LuaInterface.LuaDLL.lua_pushstring(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int CalculateVersion(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 0);
			System.String o = Nirvana.AssetManager.CalculateVersion();
			LuaInterface.LuaDLL.lua_pushstring(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int AddResidentBundlePrefix(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			// CheckString validates argument 1 as a string before AddResidentBundlePrefix is
			// called. A bad value becomes a Lua error raised from the check, so the prefix is
			// never added.
			System.String str = LuaInterface.ToLua.CheckString(L, 1);
			Nirvana.AssetManager.AddResidentBundlePrefix(str);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int SaveVersion(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			// SaveVersion takes exactly one string. Nothing is pushed back, so the Lua call
			// returns no value.
			System.String str = LuaInterface.ToLua.CheckString(L, 1);
			Nirvana.AssetManager.SaveVersion(str);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int LoadLocalManifest(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			System.String str = LuaInterface.ToLua.CheckString(L, 1);
			// The IEnumerator that AssetManager returns for the path string is handed to Lua as
			// this callback's single result.
			System.Collections.IEnumerator o = Nirvana.AssetManager.LoadLocalManifest(str);
			LuaInterface.ToLua.Push(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int LoadRemoteManifest(System.IntPtr L)
	{
		try
		{
			// lua_gettop gives the number of arguments Lua passed. The overload is chosen from
			// this count first and then from the argument types.
			int count = LuaInterface.LuaDLL.lua_gettop(L);
			
			// One string argument selects the overload that returns an IEnumerator. With two
			// arguments the callback overload is used instead, and nothing is returned.
			if (count == 1 && TypeChecker.CheckTypes(L, 1, typeof(string)))
			{
				System.String str = LuaInterface.ToLua.ToString(L, 1);
				System.Collections.IEnumerator o = Nirvana.AssetManager.LoadRemoteManifest(str);
				LuaInterface.ToLua.Push(L, o);
				return 1;
			}
			else if (count == 2 && TypeChecker.CheckTypes(L, 1, typeof(string), typeof(System.Action<string>)))
			{
				System.String str = LuaInterface.ToLua.ToString(L, 1);
				System.Action<System.String> a1 = null;
				LuaInterface.LuaTypes funcType2 = LuaInterface.LuaDLL.lua_type(L, 2);
				
				// A value at position 2 that is not a function is treated as an object that
				// already holds an Action<string>, and it is cast directly. An object of another
				// type throws during the cast, and the catch below turns that into a Lua error.
				if (funcType2 != LuaInterface.LuaTypes.LUA_TFUNCTION)
				{
					 a1 = (System.Action<System.String>)LuaInterface.ToLua.ToObject(L, 2);
				}
				else
				{
					// A Lua function is wrapped by DelegateFactory into an Action<string>, which
					// calls back into Lua whenever it is invoked.
					LuaInterface.LuaFunction func = LuaInterface.ToLua.ToLuaFunction(L, 2);
					a1 = DelegateFactory.CreateDelegate(typeof(System.Action<System.String>), func) as System.Action<System.String>;
				}
				
				// This overload returns nothing here, so the callback pushes nothing and returns
				// 0.
				Nirvana.AssetManager.LoadRemoteManifest(str, a1);
				return 0;
			}
			
			// Reached when the count or the types match none of the overloads, for example a
			// number as the first argument or three arguments. luaL_throw raises the message as a
			// Lua error.
			return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to method: Nirvana.AssetManager.LoadRemoteManifest");
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int LoadBundleFileInfo(System.IntPtr L)
	{
		try
		{
			// With zero arguments, a WaitLoadBundleFileInfo object is returned. With one function
			// or delegate argument, the callback overload is called and nothing is returned.
			int count = LuaInterface.LuaDLL.lua_gettop(L);
			
			if (count == 0)
			{
				Nirvana.WaitLoadBundleFileInfo o = Nirvana.AssetManager.LoadBundleFileInfo();
				LuaInterface.ToLua.Push(L, o);
				return 1;
			}
			else if (count == 1 && TypeChecker.CheckTypes(L, 1, typeof(System.Action<string>)))
			{
				System.Action<System.String> a1 = null;
				// The delegate is read from position 1 here, because the callback overload of
				// LoadBundleFileInfo has no leading string.
				LuaInterface.LuaTypes funcType2 = LuaInterface.LuaDLL.lua_type(L, 1);
				
				if (funcType2 != LuaInterface.LuaTypes.LUA_TFUNCTION)
				{
					 a1 = (System.Action<System.String>)LuaInterface.ToLua.ToObject(L, 1);
				}
				else
				{
					LuaInterface.LuaFunction func = LuaInterface.ToLua.ToLuaFunction(L, 1);
					a1 = DelegateFactory.CreateDelegate(typeof(System.Action<System.String>), func) as System.Action<System.String>;
				}
				
				Nirvana.AssetManager.LoadBundleFileInfo(a1);
				return 0;
			}
			
			return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to method: Nirvana.AssetManager.LoadBundleFileInfo");
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int LoadLocalBundleFileInfo(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 0);
			// LoadLocalBundleFileInfo is called only for its effect. It takes no arguments and
			// pushes nothing.
			Nirvana.AssetManager.LoadLocalBundleFileInfo();
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int IsVersionCached(System.IntPtr L)
	{
		try
		{
			int count = LuaInterface.LuaDLL.lua_gettop(L);
			
			// IsVersionCached takes one or two strings. Either way it pushes a single boolean, so
			// the Lua caller gets true or false whichever overload runs.
			if (count == 1 && TypeChecker.CheckTypes(L, 1, typeof(string)))
			{
				System.String str = LuaInterface.ToLua.ToString(L, 1);
				System.Boolean o = Nirvana.AssetManager.IsVersionCached(str);
				LuaInterface.LuaDLL.lua_pushboolean(L, o);
				return 1;
			}
			else if (count == 2 && TypeChecker.CheckTypes(L, 1, typeof(string), typeof(string)))
			{
				System.String str = LuaInterface.ToLua.ToString(L, 1);
				System.String str2 = LuaInterface.ToLua.ToString(L, 2);
				// The second string goes to the two-parameter overload as given. This wrapper adds
				// no default and no check beyond the type check.
				System.Boolean o = Nirvana.AssetManager.IsVersionCached(str, str2);
				LuaInterface.LuaDLL.lua_pushboolean(L, o);
				return 1;
			}
			
			return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to method: Nirvana.AssetManager.IsVersionCached");
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int UpdateBundle(System.IntPtr L)
	{
		try
		{
			// UpdateBundle has four shapes, and the count alone tells them apart. One or two
			// strings return a WaitUpdateAssetBundle, while three or four arguments end with an
			// UpdateDelegate and an Action<string> and return nothing.
			int count = LuaInterface.LuaDLL.lua_gettop(L);
			
			if (count == 1 && TypeChecker.CheckTypes(L, 1, typeof(string)))
			{
				System.String str = LuaInterface.ToLua.ToString(L, 1);
				Nirvana.WaitUpdateAssetBundle o = Nirvana.AssetManager.UpdateBundle(str);
				LuaInterface.ToLua.Push(L, o);
				return 1;
			}
			else if (count == 2 && TypeChecker.CheckTypes(L, 1, typeof(string), typeof(string)))
			{
				System.String str = LuaInterface.ToLua.ToString(L, 1);
				System.String str2 = LuaInterface.ToLua.ToString(L, 2);
				Nirvana.WaitUpdateAssetBundle o = Nirvana.AssetManager.UpdateBundle(str, str2);
				LuaInterface.ToLua.Push(L, o);
				return 1;
			}
			else if (count == 3 && TypeChecker.CheckTypes(L, 1, typeof(string), typeof(Nirvana.AssetManager.UpdateDelegate), typeof(System.Action<string>)))
			{
				System.String str = LuaInterface.ToLua.ToString(L, 1);
				Nirvana.AssetManager.UpdateDelegate a2 = null;
				// Each delegate argument is converted separately, so the UpdateDelegate at
				// position 2 and the Action<string> at position 3 can each be either a Lua
				// function or an existing delegate object.
				LuaInterface.LuaTypes funcType3 = LuaInterface.LuaDLL.lua_type(L, 2);
				
				if (funcType3 != LuaInterface.LuaTypes.LUA_TFUNCTION)
				{
					 a2 = (Nirvana.AssetManager.UpdateDelegate)LuaInterface.ToLua.ToObject(L, 2);
				}
				else
				{
					LuaInterface.LuaFunction func = LuaInterface.ToLua.ToLuaFunction(L, 2);
					// For UpdateDelegate, DelegateFactory builds the delegate type itself. A value
					// created earlier through AssetManager.UpdateDelegate is pushed as an object,
					// so it arrives here through the cast branch above instead.
					a2 = DelegateFactory.CreateDelegate(typeof(Nirvana.AssetManager.UpdateDelegate), func) as Nirvana.AssetManager.UpdateDelegate;
				}
				
				System.Action<System.String> a1 = null;
				LuaInterface.LuaTypes funcType4 = LuaInterface.LuaDLL.lua_type(L, 3);
				
				if (funcType4 != LuaInterface.LuaTypes.LUA_TFUNCTION)
				{
					 a1 = (System.Action<System.String>)LuaInterface.ToLua.ToObject(L, 3);
				}
				else
				{
					LuaInterface.LuaFunction func = LuaInterface.ToLua.ToLuaFunction(L, 3);
					a1 = DelegateFactory.CreateDelegate(typeof(System.Action<System.String>), func) as System.Action<System.String>;
				}
				
				Nirvana.AssetManager.UpdateBundle(str, a2, a1);
				return 0;
			}
			else if (count == 4 && TypeChecker.CheckTypes(L, 1, typeof(string), typeof(string), typeof(Nirvana.AssetManager.UpdateDelegate), typeof(System.Action<string>)))
			{
				System.String str = LuaInterface.ToLua.ToString(L, 1);
				System.String str2 = LuaInterface.ToLua.ToString(L, 2);
				Nirvana.AssetManager.UpdateDelegate a3 = null;
				LuaInterface.LuaTypes funcType4 = LuaInterface.LuaDLL.lua_type(L, 3);
				
				if (funcType4 != LuaInterface.LuaTypes.LUA_TFUNCTION)
				{
					 a3 = (Nirvana.AssetManager.UpdateDelegate)LuaInterface.ToLua.ToObject(L, 3);
				}
				else
				{
					LuaInterface.LuaFunction func = LuaInterface.ToLua.ToLuaFunction(L, 3);
					a3 = DelegateFactory.CreateDelegate(typeof(Nirvana.AssetManager.UpdateDelegate), func) as Nirvana.AssetManager.UpdateDelegate;
				}
				
				System.Action<System.String> a1 = null;
				LuaInterface.LuaTypes funcType5 = LuaInterface.LuaDLL.lua_type(L, 4);
				
				if (funcType5 != LuaInterface.LuaTypes.LUA_TFUNCTION)
				{
					 a1 = (System.Action<System.String>)LuaInterface.ToLua.ToObject(L, 4);
				}
				else
				{
					LuaInterface.LuaFunction func = LuaInterface.ToLua.ToLuaFunction(L, 4);
					a1 = DelegateFactory.CreateDelegate(typeof(System.Action<System.String>), func) as System.Action<System.String>;
				}
				
				// a3 from position 3 and a1 from position 4 are passed to UpdateBundle in stack
				// order, after the two strings.
				Nirvana.AssetManager.UpdateBundle(str, str2, a3, a1);
				return 0;
			}
			
			return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to method: Nirvana.AssetManager.UpdateBundle");
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int LoadBundleSync(System.IntPtr L)
	{
		try
		{
			// Exactly one argument is required. The returned UnityEngine.AssetBundle is pushed to
			// Lua through ToLua.Push.
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			System.String str = LuaInterface.ToLua.CheckString(L, 1);
			UnityEngine.AssetBundle o = Nirvana.AssetManager.LoadBundleSync(str);
			LuaInterface.ToLua.Push(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int LoadObjectSync(System.IntPtr L)
	{
		try
		{
			// The LoadObjectSync overload is picked by count. Two arguments mean an AssetID plus a
			// Type, and three mean two strings plus a Type.
			int count = LuaInterface.LuaDLL.lua_gettop(L);
			
			if (count == 2 && TypeChecker.CheckTypes(L, 1, typeof(Nirvana.AssetID), typeof(System.Type)))
			{
				// The AssetID is cast from the stack object. CheckTypes above has already accepted
				// position 1 as an AssetID, so the cast matches the checked type.
				Nirvana.AssetID assetID = (Nirvana.AssetID)LuaInterface.ToLua.ToObject(L, 1);
				System.Type o = (System.Type)LuaInterface.ToLua.ToObject(L, 2);
				UnityEngine.Object o2 = Nirvana.AssetManager.LoadObjectSync(assetID, o);
				LuaInterface.ToLua.Push(L, o2);
				return 1;
			}
			else if (count == 3 && TypeChecker.CheckTypes(L, 1, typeof(string), typeof(string), typeof(System.Type)))
			{
				System.String str = LuaInterface.ToLua.ToString(L, 1);
				System.String str2 = LuaInterface.ToLua.ToString(L, 2);
				System.Type o = (System.Type)LuaInterface.ToLua.ToObject(L, 3);
				UnityEngine.Object o2 = Nirvana.AssetManager.LoadObjectSync(str, str2, o);
				LuaInterface.ToLua.Push(L, o2);
				return 1;
			}
			
			return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to method: Nirvana.AssetManager.LoadObjectSync");
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int LoadObject(System.IntPtr L)
	{
		try
		{
			// LoadObject has two shapes that take three arguments, so the count alone is not
			// enough. The branches are tried in order, and CheckTypes decides between the AssetID
			// form and the two-string form.
			int count = LuaInterface.LuaDLL.lua_gettop(L);
			
			if (count == 2 && TypeChecker.CheckTypes(L, 1, typeof(Nirvana.AssetID), typeof(System.Type)))
			{
				Nirvana.AssetID assetID = (Nirvana.AssetID)LuaInterface.ToLua.ToObject(L, 1);
				System.Type o = (System.Type)LuaInterface.ToLua.ToObject(L, 2);
				// Without a callback, LoadObject hands back a WaitLoadObject, which Lua receives
				// as its single result.
				Nirvana.WaitLoadObject o2 = Nirvana.AssetManager.LoadObject(assetID, o);
				LuaInterface.ToLua.Push(L, o2);
				return 1;
			}
			else if (count == 3 && TypeChecker.CheckTypes(L, 1, typeof(Nirvana.AssetID), typeof(System.Type), typeof(System.Action<UnityEngine.Object, string>)))
			{
				Nirvana.AssetID assetID = (Nirvana.AssetID)LuaInterface.ToLua.ToObject(L, 1);
				System.Type o = (System.Type)LuaInterface.ToLua.ToObject(L, 2);
				System.Action<UnityEngine.Object,System.String> a1 = null;
				LuaInterface.LuaTypes funcType4 = LuaInterface.LuaDLL.lua_type(L, 3);
				
				if (funcType4 != LuaInterface.LuaTypes.LUA_TFUNCTION)
				{
					 a1 = (System.Action<UnityEngine.Object,System.String>)LuaInterface.ToLua.ToObject(L, 3);
				}
				else
				{
					LuaInterface.LuaFunction func = LuaInterface.ToLua.ToLuaFunction(L, 3);
					a1 = DelegateFactory.CreateDelegate(typeof(System.Action<UnityEngine.Object,System.String>), func) as System.Action<UnityEngine.Object,System.String>;
				}
				
				// With a callback, this shape pushes nothing, so the Lua call returns no value.
				Nirvana.AssetManager.LoadObject(assetID, o, a1);
				return 0;
			}
			else if (count == 3 && TypeChecker.CheckTypes(L, 1, typeof(string), typeof(string), typeof(System.Type)))
			{
				System.String str = LuaInterface.ToLua.ToString(L, 1);
				System.String str2 = LuaInterface.ToLua.ToString(L, 2);
				System.Type o = (System.Type)LuaInterface.ToLua.ToObject(L, 3);
				Nirvana.WaitLoadObject o2 = Nirvana.AssetManager.LoadObject(str, str2, o);
				LuaInterface.ToLua.Push(L, o2);
				return 1;
			}
			else if (count == 4 && TypeChecker.CheckTypes(L, 1, typeof(string), typeof(string), typeof(System.Type), typeof(System.Action<UnityEngine.Object, string>)))
			{
				System.String str = LuaInterface.ToLua.ToString(L, 1);
				System.String str2 = LuaInterface.ToLua.ToString(L, 2);
				System.Type o = (System.Type)LuaInterface.ToLua.ToObject(L, 3);
				System.Action<UnityEngine.Object,System.String> a1 = null;
				// The same conversion as the three-argument callback shape, but read from position
				// 4.
				LuaInterface.LuaTypes funcType5 = LuaInterface.LuaDLL.lua_type(L, 4);
				
				if (funcType5 != LuaInterface.LuaTypes.LUA_TFUNCTION)
				{
					 a1 = (System.Action<UnityEngine.Object,System.String>)LuaInterface.ToLua.ToObject(L, 4);
				}
				else
				{
					LuaInterface.LuaFunction func = LuaInterface.ToLua.ToLuaFunction(L, 4);
					a1 = DelegateFactory.CreateDelegate(typeof(System.Action<UnityEngine.Object,System.String>), func) as System.Action<UnityEngine.Object,System.String>;
				}
				
				Nirvana.AssetManager.LoadObject(str, str2, o, a1);
				return 0;
			}
			
			return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to method: Nirvana.AssetManager.LoadObject");
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int LoadLevel(System.IntPtr L)
	{
		try
		{
			// LoadLevel also has two shapes that take four arguments. CheckTypes separates
			// (AssetID, mode, bool, Action<string>) from (string, string, mode, bool).
			int count = LuaInterface.LuaDLL.lua_gettop(L);
			
			if (count == 3 && TypeChecker.CheckTypes(L, 1, typeof(Nirvana.AssetID), typeof(UnityEngine.SceneManagement.LoadSceneMode), typeof(System.Boolean)))
			{
				Nirvana.AssetID assetID = (Nirvana.AssetID)LuaInterface.ToLua.ToObject(L, 1);
				// The LoadSceneMode arrives from Lua as an object and is unboxed by the cast to
				// the enum type.
				UnityEngine.SceneManagement.LoadSceneMode loadSceneMode = (UnityEngine.SceneManagement.LoadSceneMode)LuaInterface.ToLua.ToObject(L, 2);
				// lua_toboolean maps nil and false to false and every other value to true, and the
				// result goes to LoadLevel as the third parameter.
				System.Boolean boolean = LuaInterface.LuaDLL.lua_toboolean(L, 3);
				Nirvana.WaitLoadLevel o = Nirvana.AssetManager.LoadLevel(assetID, loadSceneMode, boolean);
				LuaInterface.ToLua.Push(L, o);
				return 1;
			}
			else if (count == 4 && TypeChecker.CheckTypes(L, 1, typeof(Nirvana.AssetID), typeof(UnityEngine.SceneManagement.LoadSceneMode), typeof(System.Boolean), typeof(System.Action<string>)))
			{
				Nirvana.AssetID assetID = (Nirvana.AssetID)LuaInterface.ToLua.ToObject(L, 1);
				UnityEngine.SceneManagement.LoadSceneMode loadSceneMode = (UnityEngine.SceneManagement.LoadSceneMode)LuaInterface.ToLua.ToObject(L, 2);
				System.Boolean boolean = LuaInterface.LuaDLL.lua_toboolean(L, 3);
				System.Action<System.String> a1 = null;
				LuaInterface.LuaTypes funcType5 = LuaInterface.LuaDLL.lua_type(L, 4);
				
				if (funcType5 != LuaInterface.LuaTypes.LUA_TFUNCTION)
				{
					 a1 = (System.Action<System.String>)LuaInterface.ToLua.ToObject(L, 4);
				}
				else
				{
					LuaInterface.LuaFunction func = LuaInterface.ToLua.ToLuaFunction(L, 4);
					a1 = DelegateFactory.CreateDelegate(typeof(System.Action<System.String>), func) as System.Action<System.String>;
				}
				
				Nirvana.AssetManager.LoadLevel(assetID, loadSceneMode, boolean, a1);
				return 0;
			}
			else if (count == 4 && TypeChecker.CheckTypes(L, 1, typeof(string), typeof(string), typeof(UnityEngine.SceneManagement.LoadSceneMode), typeof(System.Boolean)))
			{
				System.String str = LuaInterface.ToLua.ToString(L, 1);
				System.String str2 = LuaInterface.ToLua.ToString(L, 2);
				UnityEngine.SceneManagement.LoadSceneMode loadSceneMode = (UnityEngine.SceneManagement.LoadSceneMode)LuaInterface.ToLua.ToObject(L, 3);
				System.Boolean boolean = LuaInterface.LuaDLL.lua_toboolean(L, 4);
				Nirvana.WaitLoadLevel o = Nirvana.AssetManager.LoadLevel(str, str2, loadSceneMode, boolean);
				LuaInterface.ToLua.Push(L, o);
				return 1;
			}
			else if (count == 5 && TypeChecker.CheckTypes(L, 1, typeof(string), typeof(string), typeof(UnityEngine.SceneManagement.LoadSceneMode), typeof(System.Boolean), typeof(System.Action<string>)))
			{
				System.String str = LuaInterface.ToLua.ToString(L, 1);
				System.String str2 = LuaInterface.ToLua.ToString(L, 2);
				UnityEngine.SceneManagement.LoadSceneMode loadSceneMode = (UnityEngine.SceneManagement.LoadSceneMode)LuaInterface.ToLua.ToObject(L, 3);
				System.Boolean boolean = LuaInterface.LuaDLL.lua_toboolean(L, 4);
				System.Action<System.String> a1 = null;
				LuaInterface.LuaTypes funcType6 = LuaInterface.LuaDLL.lua_type(L, 5);
				
				if (funcType6 != LuaInterface.LuaTypes.LUA_TFUNCTION)
				{
					 a1 = (System.Action<System.String>)LuaInterface.ToLua.ToObject(L, 5);
				}
				else
				{
					LuaInterface.LuaFunction func = LuaInterface.ToLua.ToLuaFunction(L, 5);
					a1 = DelegateFactory.CreateDelegate(typeof(System.Action<System.String>), func) as System.Action<System.String>;
				}
				
				// When a callback is passed, LoadLevel returns nothing here, so Lua gets no
				// WaitLoadLevel object from this shape.
				Nirvana.AssetManager.LoadLevel(str, str2, loadSceneMode, boolean, a1);
				return 0;
			}
			
			return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to method: Nirvana.AssetManager.LoadLevel");
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int GetBundleInfo(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			System.String str = LuaInterface.ToLua.CheckString(L, 1);
			Nirvana.AssetBundleInfo o = Nirvana.AssetManager.GetBundleInfo(str);
			LuaInterface.ToLua.PushObject(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int GetBundleSize(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			System.String str = LuaInterface.ToLua.CheckString(L, 1);
			System.Int32 o = Nirvana.AssetManager.GetBundleSize(str);
			// The Int32 size is pushed with lua_pushinteger, so the Lua caller reads it as a plain
			// number.
			LuaInterface.LuaDLL.lua_pushinteger(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int GetBundleMd5(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			System.String str = LuaInterface.ToLua.CheckString(L, 1);
			System.String o = Nirvana.AssetManager.GetBundleMd5(str);
			LuaInterface.LuaDLL.lua_pushstring(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int UnloadAsseBundle(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			System.String str = LuaInterface.ToLua.CheckString(L, 1);
			// UnloadAsseBundle and UnloadAsseBundleImmediate each take one bundle string and push
			// back the boolean that AssetManager returns.
			System.Boolean o = Nirvana.AssetManager.UnloadAsseBundle(str);
			LuaInterface.LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int UnloadAsseBundleImmediate(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			System.String str = LuaInterface.ToLua.CheckString(L, 1);
			System.Boolean o = Nirvana.AssetManager.UnloadAsseBundleImmediate(str);
			LuaInterface.LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	
	/// <summary>
	/// The property getters read no arguments. Each one reads the static member on every call and
	/// pushes one value, so Lua sees the current C# value rather than one captured when Register
	/// ran.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_CachePath(System.IntPtr L)
	{
		try
		{
			LuaInterface.LuaDLL.lua_pushstring(L, Nirvana.AssetManager.CachePath);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_ABCount(System.IntPtr L)
	{
		try
		{
			LuaInterface.LuaDLL.lua_pushinteger(L, Nirvana.AssetManager.ABCount);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_DownloadingURL(System.IntPtr L)
	{
		try
		{
			LuaInterface.LuaDLL.lua_pushstring(L, Nirvana.AssetManager.DownloadingURL);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_UnusedBundleAutoReleaseTime(System.IntPtr L)
	{
		try
		{
			// UnusedBundleAutoReleaseTime is pushed as a Lua number. The setter below performs the
			// reverse conversion to float.
			LuaInterface.LuaDLL.lua_pushnumber(L, Nirvana.AssetManager.UnusedBundleAutoReleaseTime);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_ReleaseDependenciesBundle(System.IntPtr L)
	{
		try
		{
			LuaInterface.LuaDLL.lua_pushboolean(L, Nirvana.AssetManager.ReleaseDependenciesBundle);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_DownloadWorkerCount(System.IntPtr L)
	{
		try
		{
			LuaInterface.LuaDLL.lua_pushinteger(L, Nirvana.AssetManager.DownloadWorkerCount);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_IgnoreHashCheck(System.IntPtr L)
	{
		try
		{
			LuaInterface.LuaDLL.lua_pushboolean(L, Nirvana.AssetManager.IgnoreHashCheck);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_ActiveVariants(System.IntPtr L)
	{
		try
		{
			// ActiveVariants is pushed with ToLua.Push. The setter below assigns a whole string
			// array, so this getter returns whatever array AssetManager holds at the moment of the
			// call.
			LuaInterface.ToLua.Push(L, Nirvana.AssetManager.ActiveVariants);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_Manifest(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.Push(L, Nirvana.AssetManager.Manifest);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_HasManifest(System.IntPtr L)
	{
		try
		{
			LuaInterface.LuaDLL.lua_pushboolean(L, Nirvana.AssetManager.HasManifest);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	
	/// <summary>
	/// Unlike the other accessors, the event getters have no try block and never read AssetManager.
	/// They only push a new EventObject that names the event, which Lua combines with + or - and
	/// assigns back so that the setter is reached.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_DownloadStartEvent(System.IntPtr L)
	{
		LuaInterface.ToLua.Push(L, new LuaInterface.EventObject("Nirvana.AssetManager.DownloadStartEvent"));
		return 1;
	}
	
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_DownloadFinishEvent(System.IntPtr L)
	{
		LuaInterface.ToLua.Push(L, new LuaInterface.EventObject("Nirvana.AssetManager.DownloadFinishEvent"));
		return 1;
	}
	
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_DownloadingURL(System.IntPtr L)
	{
		try
		{
			// Setters read the assigned value from stack index 2 and return 0. CheckString raises
			// a Lua error when that value is not accepted as a string.
			System.String str = LuaInterface.ToLua.CheckString(L, 2);
			Nirvana.AssetManager.DownloadingURL = str;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_UnusedBundleAutoReleaseTime(System.IntPtr L)
	{
		try
		{
			// luaL_checknumber yields a double that is narrowed to float, so a value such as 0.1
			// is stored with float precision.
			System.Single f = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			Nirvana.AssetManager.UnusedBundleAutoReleaseTime = f;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_ReleaseDependenciesBundle(System.IntPtr L)
	{
		try
		{
			// luaL_checkboolean validates position 2 as a boolean before the flag is stored in
			// AssetManager.
			System.Boolean b = LuaInterface.LuaDLL.luaL_checkboolean(L, 2);
			Nirvana.AssetManager.ReleaseDependenciesBundle = b;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_DownloadWorkerCount(System.IntPtr L)
	{
		try
		{
			// The cast truncates toward zero, so 3.9 from Lua sets DownloadWorkerCount to 3 and
			// -0.5 sets it to 0. No range check is applied here.
			System.Int32 f = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			Nirvana.AssetManager.DownloadWorkerCount = f;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_DefualtUrlVariant(System.IntPtr L)
	{
		try
		{
			// This is the only path that writes DefualtUrlVariant, since Register gives it no
			// getter.
			System.String str = LuaInterface.ToLua.CheckString(L, 2);
			Nirvana.AssetManager.DefualtUrlVariant = str;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_IgnoreHashCheck(System.IntPtr L)
	{
		try
		{
			System.Boolean b = LuaInterface.LuaDLL.luaL_checkboolean(L, 2);
			Nirvana.AssetManager.IgnoreHashCheck = b;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_ActiveVariants(System.IntPtr L)
	{
		try
		{
			// CheckStringArray reads the Lua value at position 2 as a System.String[], which
			// replaces ActiveVariants as a whole. Single entries cannot be added or removed
			// through this setter.
			System.String[] a = LuaInterface.ToLua.CheckStringArray(L, 2);
			Nirvana.AssetManager.ActiveVariants = a;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_DownloadStartEvent(System.IntPtr L)
	{
		try
		{
			LuaInterface.EventObject eventObject = null;
			
			// The value must be userdata, which is the form the getter's EventObject takes.
			// Assigning a plain function or table makes luaL_throw raise the message below
			// instead.
			if (LuaInterface.LuaDLL.lua_isuserdata(L, 2) != 0)
			{
				eventObject = (LuaInterface.EventObject)LuaInterface.ToLua.ToObject(L, 2);
			}
			else
			{
				return LuaInterface.LuaDLL.luaL_throw(L, "The event 'Nirvana.AssetManager.DownloadStartEvent' can only appear on the left hand side of += or -= when used outside of the type 'Nirvana.AssetManager'");
			}

			// Add wraps eventObject.func in a new Action<string> through DelegateFactory and
			// subscribes it. Each Add appends another delegate, so adding the same Lua function
			// twice subscribes it twice.
			if (eventObject.op == LuaInterface.EventOp.Add)
			{
				System.Action<System.String> dele = (System.Action<System.String>)DelegateFactory.CreateDelegate(typeof(System.Action<System.String>), eventObject.func);
				Nirvana.AssetManager.DownloadStartEvent += dele;
			}
			else if (eventObject.op == LuaInterface.EventOp.Sub)
			{
				// GetEventHandler fetches the event's current multicast delegate. The loop then
				// walks its invocation list to find the entry whose LuaDelegate target holds the
				// same func as the event object.
				System.Action<System.String> dele = (System.Action<System.String>)LuaInterface.LuaMisc.GetEventHandler(null, typeof(Nirvana.AssetManager), "DownloadStartEvent");
				System.Delegate[] ds = dele.GetInvocationList();
			 	LuaInterface.LuaState l = LuaInterface.LuaState.Get(L);
				
				for (int ii = 0; ii < ds.Length; ii++)
				{
					dele = (System.Action<System.String>)ds[ii];          
					// Entries whose target is not a LuaDelegate give null and are skipped, so only
					// handlers backed by a Lua function can match.
					LuaInterface.LuaDelegate ld = dele.Target as LuaInterface.LuaDelegate;
					
					if (ld != null && ld.func == eventObject.func)
					{
						Nirvana.AssetManager.DownloadStartEvent -= dele;
						l.DelayDispose(ld.func);
						// The break removes only the first match, so a function added twice needs
						// two -= operations to be fully removed. The matched func is handed to
						// DelayDispose rather than being disposed at once.
						break;
					}
				}

				// eventObject.func is disposed after the search whether or not a handler matched.
				// The removed handler's own func was already handed to DelayDispose above.
				eventObject.func.Dispose();
			}
		
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_DownloadFinishEvent(System.IntPtr L)
	{
		try
		{
			// Applies the same += and -= handling as set_DownloadStartEvent, but to
			// DownloadFinishEvent.
			LuaInterface.EventObject eventObject = null;
			
			if (LuaInterface.LuaDLL.lua_isuserdata(L, 2) != 0)
			{
				eventObject = (LuaInterface.EventObject)LuaInterface.ToLua.ToObject(L, 2);
			}
			else
			{
				return LuaInterface.LuaDLL.luaL_throw(L, "The event 'Nirvana.AssetManager.DownloadFinishEvent' can only appear on the left hand side of += or -= when used outside of the type 'Nirvana.AssetManager'");
			}

			if (eventObject.op == LuaInterface.EventOp.Add)
			{
				System.Action<System.String> dele = (System.Action<System.String>)DelegateFactory.CreateDelegate(typeof(System.Action<System.String>), eventObject.func);
				Nirvana.AssetManager.DownloadFinishEvent += dele;
			}
			else if (eventObject.op == LuaInterface.EventOp.Sub)
			{
				System.Action<System.String> dele = (System.Action<System.String>)LuaInterface.LuaMisc.GetEventHandler(null, typeof(Nirvana.AssetManager), "DownloadFinishEvent");
				System.Delegate[] ds = dele.GetInvocationList();
			 	LuaInterface.LuaState l = LuaInterface.LuaState.Get(L);
				
				for (int ii = 0; ii < ds.Length; ii++)
				{
					dele = (System.Action<System.String>)ds[ii];          
					LuaInterface.LuaDelegate ld = dele.Target as LuaInterface.LuaDelegate;
					
					// The stored LuaDelegate's func is compared with the func from the event
					// object, so removal targets the handler that was created when that function
					// was added.
					if (ld != null && ld.func == eventObject.func)
					{
						Nirvana.AssetManager.DownloadFinishEvent -= dele;
						l.DelayDispose(ld.func);
						break;
					}
				}

				eventObject.func.Dispose();
			}
		
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int Nirvana_AssetManager_UpdateDelegate(System.IntPtr L)
	{
		try
		{
			// Lua calls AssetManager.UpdateDelegate(func) or AssetManager.UpdateDelegate(func,
			// tbl). The function is checked first, so a call with no function raises an error
			// before the count is examined.
			int count = LuaInterface.LuaDLL.lua_gettop(L);
			LuaInterface.LuaFunction arg0 = LuaInterface.ToLua.CheckLuaFunction(L, 1);
			
			if (count == 1)
			{
				System.Delegate o = DelegateFactory.CreateDelegate(typeof(Nirvana.AssetManager.UpdateDelegate), arg0);
				LuaInterface.ToLua.Push(L, o);
			}
			else
			{
				// Any count other than 1 reads position 2 as a table, so a second argument that is
				// not a table raises an error from CheckLuaTable. The table is passed to
				// DelegateFactory together with the function.
				LuaInterface.LuaTable arg1 = LuaInterface.ToLua.CheckLuaTable(L, 2);
				System.Delegate o = DelegateFactory.CreateDelegate(typeof(Nirvana.AssetManager.UpdateDelegate), arg0, arg1);
				LuaInterface.ToLua.Push(L, o);
			}
			
			// Both branches push exactly one delegate. Lua can keep it and later pass it to
			// UpdateBundle as the UpdateDelegate argument.
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
}
