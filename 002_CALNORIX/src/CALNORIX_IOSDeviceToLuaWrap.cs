/*
 * Publishes a static Lua library named IOSDeviceToLua whose functions forward straight to the
 * matching static methods. Each getter demands zero arguments and pushes one string, integer or
 * boolean; the two flag functions take one string and push nothing. Every wrapper catches C#
 * exceptions and reports them through toluaL_exception as Lua errors, so they do not escape the
 * callback.
 */
using System;
using LuaInterface;


public class CALNORIX_IOSDeviceToLuaWrap
{
	/// <summary>
	/// Register must run before Lua code indexes IOSDeviceToLua; the string given to
	/// BeginStaticLibs is the table name Lua uses, and each RegFunction string is the key inside
	/// it.
	/// </summary>
	public static void Register(LuaState L)
	{
		L.BeginStaticLibs("IOSDeviceToLua");
		L.RegFunction("GetAdvertisingIdentifier", new LuaCSFunction(GetAdvertisingIdentifier));
		L.RegFunction("GetGeneration", new LuaCSFunction(GetGeneration));
		L.RegFunction("GetSystemVersion", new LuaCSFunction(GetSystemVersion));
		L.RegFunction("GetVendorIdentifier", new LuaCSFunction(GetVendorIdentifier));
		L.RegFunction("GetAdvertisingTrackingEnabled", new LuaCSFunction(GetAdvertisingTrackingEnabled));
		L.RegFunction("ResetNoBackupFlag", new LuaCSFunction(ResetNoBackupFlag));
		L.RegFunction("SetNoBackupFlag", new LuaCSFunction(SetNoBackupFlag));
		L.EndStaticLibs();
	}

	/// <summary>
	/// The attribute lets this static method be handed to the Lua runtime as a native callback in
	/// ahead-of-time builds.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetAdvertisingIdentifier(IntPtr L)
	{
		try
		{
			// CheckArgsCount raises a Lua error if any argument is passed, so a call with stray
			// values fails instead of ignoring them.
			ToLua.CheckArgsCount(L, 0);
			System.String o = CALNORIX.IOSDeviceToLua.GetAdvertisingIdentifier();
			LuaDLL.lua_pushstring(L, o);
			// The returned count tells Lua how many values on the stack are results; here exactly
			// one string.
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetGeneration(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 0);
			System.Int32 o = CALNORIX.IOSDeviceToLua.GetGeneration();
			LuaDLL.lua_pushinteger(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetSystemVersion(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 0);
			System.String o = CALNORIX.IOSDeviceToLua.GetSystemVersion();
			LuaDLL.lua_pushstring(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetVendorIdentifier(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 0);
			System.String o = CALNORIX.IOSDeviceToLua.GetVendorIdentifier();
			LuaDLL.lua_pushstring(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetAdvertisingTrackingEnabled(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 0);
			System.Boolean o = CALNORIX.IOSDeviceToLua.GetAdvertisingTrackingEnabled();
			// Pushed as a real Lua boolean, so Lua code tests it directly rather than comparing
			// with 0 or 1.
			LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ResetNoBackupFlag(IntPtr L)
	{
		try
		{
			// Exactly one argument is required, and it is read as a string before being forwarded.
			ToLua.CheckArgsCount(L, 1);
			System.String arg0 = ToLua.CheckString(L, 1);
			CALNORIX.IOSDeviceToLua.ResetNoBackupFlag(arg0);
			// Returns 0 because nothing is pushed, so the Lua call yields no values.
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetNoBackupFlag(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			System.String arg0 = ToLua.CheckString(L, 1);
			CALNORIX.IOSDeviceToLua.SetNoBackupFlag(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
}
