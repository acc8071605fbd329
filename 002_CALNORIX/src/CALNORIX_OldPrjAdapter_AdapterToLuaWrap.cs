/*
 * Exposes the legacy adapter to Lua as a class: a getInstance accessor, instance methods
 * getDataCache and setDataCache, and static helpers for JSON calls, UTF-8 measuring and
 * truncation, 32-bit bitwise operations, Base64, platform and device queries and app lifecycle.
 * Every wrapper checks the exact argument count first, truncates numbers to Int32, forwards to the
 * same-named method and pushes at most one result. Instance methods need colon syntax in Lua,
 * while the static ones are called with a dot. Exceptions become Lua errors through
 * toluaL_exception.
 */
using System;
using LuaInterface;


public class CALNORIX_OldPrjAdapter_AdapterToLuaWrap
{
	/// <summary>
	/// Each string below is the key Lua uses; the delegate beside it decides which wrapper runs, so
	/// the two must stay paired.
	/// </summary>
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(CALNORIX.OldPrjAdapter.AdapterToLua), typeof(System.Object));
		L.RegFunction("getInstance", new LuaCSFunction(getInstance));
		L.RegFunction("getDataCache", new LuaCSFunction(getDataCache));
		L.RegFunction("setDataCache", new LuaCSFunction(setDataCache));
		L.RegFunction("setJsonCallback", new LuaCSFunction(setJsonCallback));
		L.RegFunction("jsonCall", new LuaCSFunction(jsonCall));
		L.RegFunction("utf8CharCount", new LuaCSFunction(utf8CharCount));
		L.RegFunction("utf8FontCount", new LuaCSFunction(utf8FontCount));
		// and, or and not are Lua reserved words, so the leading underscore keeps these usable as
		// field names with dot syntax.
		L.RegFunction("_and", new LuaCSFunction(_and));
		L.RegFunction("_or", new LuaCSFunction(_or));
		L.RegFunction("_not", new LuaCSFunction(_not));
		L.RegFunction("_xor", new LuaCSFunction(_xor));
		L.RegFunction("_rshift", new LuaCSFunction(_rshift));
		L.RegFunction("_lshift", new LuaCSFunction(_lshift));
		L.RegFunction("getTargetPlatform", new LuaCSFunction(getTargetPlatform));
		L.RegFunction("makeGray", new LuaCSFunction(makeGray));
		L.RegFunction("utf8TruncateByByteCount", new LuaCSFunction(utf8TruncateByByteCount));
		L.RegFunction("GetStringByData", new LuaCSFunction(GetStringByData));
		L.RegFunction("restart", new LuaCSFunction(restart));
		L.RegFunction("endGame", new LuaCSFunction(endGame));
		L.RegFunction("GetCachePath", new LuaCSFunction(GetCachePath));
		L.RegFunction("GetFileKey", new LuaCSFunction(GetFileKey));
		L.RegFunction("GetBatteryLevel", new LuaCSFunction(GetBatteryLevel));
		L.RegFunction("InitBugly", new LuaCSFunction(InitBugly));
		L.RegFunction("ChangeToBase64", new LuaCSFunction(ChangeToBase64));
		L.RegFunction("B64ToString", new LuaCSFunction(B64ToString));
		L.RegFunction("UniqueIdentifier", new LuaCSFunction(UniqueIdentifier));
		L.RegFunction("GetDeviceId", new LuaCSFunction(GetDeviceId));
		L.RegFunction("GetDeviceModel", new LuaCSFunction(GetDeviceModel));
		L.RegFunction("GetLocalIPAddress", new LuaCSFunction(GetLocalIPAddress));
		L.EndClass();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int getInstance(IntPtr L)
	{
		try
		{
			// Pushes the adapter instance that getDataCache and setDataCache expect in slot 1.
			ToLua.CheckArgsCount(L, 0);
			CALNORIX.OldPrjAdapter.AdapterToLua o = CALNORIX.OldPrjAdapter.AdapterToLua.getInstance();
			ToLua.Push(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int getDataCache(IntPtr L)
	{
		try
		{
			// Two stack values, the adapter in slot 1 and a string in slot 2, so Lua calls
			// adapter:getDataCache(s); a dot call without the adapter fails the count check.
			ToLua.CheckArgsCount(L, 2);
			CALNORIX.OldPrjAdapter.AdapterToLua obj = (CALNORIX.OldPrjAdapter.AdapterToLua)ToLua.CheckObject(L, 1, typeof(CALNORIX.OldPrjAdapter.AdapterToLua));
			System.String arg0 = ToLua.CheckString(L, 2);
			System.String o = obj.getDataCache(arg0);
			// One string is pushed back as the result.
			LuaDLL.lua_pushstring(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int setDataCache(IntPtr L)
	{
		try
		{
			// Three values, the adapter and two strings; since nothing is pushed, the call yields
			// no results in Lua.
			ToLua.CheckArgsCount(L, 3);
			CALNORIX.OldPrjAdapter.AdapterToLua obj = (CALNORIX.OldPrjAdapter.AdapterToLua)ToLua.CheckObject(L, 1, typeof(CALNORIX.OldPrjAdapter.AdapterToLua));
			System.String arg0 = ToLua.CheckString(L, 2);
			System.String arg1 = ToLua.CheckString(L, 3);
			obj.setDataCache(arg0, arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int setJsonCallback(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			// Only a Lua function is accepted here; unlike onRecvMsg on NetworkManager, an
			// existing delegate object is not an option.
			LuaInterface.LuaFunction arg0 = ToLua.CheckLuaFunction(L, 1);
			CALNORIX.OldPrjAdapter.AdapterToLua.setJsonCallback(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int jsonCall(IntPtr L)
	{
		try
		{
			// All three arguments must be strings, and the static call's single string is pushed
			// as the only result.
			ToLua.CheckArgsCount(L, 3);
			System.String arg0 = ToLua.CheckString(L, 1);
			System.String arg1 = ToLua.CheckString(L, 2);
			System.String arg2 = ToLua.CheckString(L, 3);
			System.String o = CALNORIX.OldPrjAdapter.AdapterToLua.jsonCall(arg0, arg1, arg2);
			LuaDLL.lua_pushstring(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int utf8CharCount(IntPtr L)
	{
		try
		{
			// One string in, one Int32 out, pushed with lua_pushinteger; utf8FontCount below uses
			// the same marshalling.
			ToLua.CheckArgsCount(L, 1);
			System.String arg0 = ToLua.CheckString(L, 1);
			System.Int32 o = CALNORIX.OldPrjAdapter.AdapterToLua.utf8CharCount(arg0);
			LuaDLL.lua_pushinteger(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int utf8FontCount(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			System.String arg0 = ToLua.CheckString(L, 1);
			System.Int32 o = CALNORIX.OldPrjAdapter.AdapterToLua.utf8FontCount(arg0);
			LuaDLL.lua_pushinteger(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _and(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			// Both operands arrive as Lua numbers and are truncated toward zero, so 5.7 and 3
			// reach _and as 5 and 3. The result of this cast for a number outside the Int32 range
			// is unspecified in C#.
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 1);
			System.Int32 arg1 = (System.Int32)LuaDLL.luaL_checknumber(L, 2);
			System.Int32 o = CALNORIX.OldPrjAdapter.AdapterToLua._and(arg0, arg1);
			LuaDLL.lua_pushinteger(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _or(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			// Same two-operand marshalling as _and: slot 1 becomes the first parameter and slot 2
			// the second.
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 1);
			System.Int32 arg1 = (System.Int32)LuaDLL.luaL_checknumber(L, 2);
			System.Int32 o = CALNORIX.OldPrjAdapter.AdapterToLua._or(arg0, arg1);
			LuaDLL.lua_pushinteger(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _not(IntPtr L)
	{
		try
		{
			// The only bitwise wrapper with one operand, so exactly one argument passes the count
			// check.
			ToLua.CheckArgsCount(L, 1);
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 1);
			System.Int32 o = CALNORIX.OldPrjAdapter.AdapterToLua._not(arg0);
			LuaDLL.lua_pushinteger(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _xor(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			// Operands are truncated to Int32 like the others; the Int32 result goes back through
			// lua_pushinteger.
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 1);
			System.Int32 arg1 = (System.Int32)LuaDLL.luaL_checknumber(L, 2);
			System.Int32 o = CALNORIX.OldPrjAdapter.AdapterToLua._xor(arg0, arg1);
			LuaDLL.lua_pushinteger(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _rshift(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			// Stack order maps directly to parameter order, so _rshift(x, n) passes x first and n
			// second, both truncated to Int32.
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 1);
			System.Int32 arg1 = (System.Int32)LuaDLL.luaL_checknumber(L, 2);
			System.Int32 o = CALNORIX.OldPrjAdapter.AdapterToLua._rshift(arg0, arg1);
			LuaDLL.lua_pushinteger(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _lshift(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			// Same marshalling as _rshift, with slot 1 forwarded as the first parameter and slot 2
			// as the second.
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 1);
			System.Int32 arg1 = (System.Int32)LuaDLL.luaL_checknumber(L, 2);
			System.Int32 o = CALNORIX.OldPrjAdapter.AdapterToLua._lshift(arg0, arg1);
			LuaDLL.lua_pushinteger(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int getTargetPlatform(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 0);
			// The nested Platform enum value is pushed through ToLua.Push as the single result.
			CALNORIX.OldPrjAdapter.PlatformAdapter.Platform o = CALNORIX.OldPrjAdapter.AdapterToLua.getTargetPlatform();
			ToLua.Push(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int makeGray(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			// Slot 1 is truncated to Int32 and slot 2 is read with luaL_checkboolean; nothing is
			// pushed back.
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 1);
			System.Boolean arg1 = LuaDLL.luaL_checkboolean(L, 2);
			CALNORIX.OldPrjAdapter.AdapterToLua.makeGray(arg0, arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int utf8TruncateByByteCount(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			System.String arg0 = ToLua.CheckString(L, 1);
			// The string comes first and the byte count second; the count is truncated to Int32,
			// as with 10.9 becoming 10.
			System.Int32 arg1 = (System.Int32)LuaDLL.luaL_checknumber(L, 2);
			System.String o = CALNORIX.OldPrjAdapter.AdapterToLua.utf8TruncateByByteCount(arg0, arg1);
			LuaDLL.lua_pushstring(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetStringByData(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			// Slot 1 is read with CheckObject as a Byte[] object rather than with CheckString.
			System.Byte[] arg0 = (System.Byte[])ToLua.CheckObject(L, 1, typeof(System.Byte[]));
			System.String o = CALNORIX.OldPrjAdapter.AdapterToLua.GetStringByData(arg0);
			LuaDLL.lua_pushstring(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int restart(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 0);
			// restart, endGame and InitBugly each take no arguments and return 0, so Lua gets no
			// results.
			CALNORIX.OldPrjAdapter.AdapterToLua.restart();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int endGame(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 0);
			CALNORIX.OldPrjAdapter.AdapterToLua.endGame();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetCachePath(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 0);
			System.String o = CALNORIX.OldPrjAdapter.AdapterToLua.GetCachePath();
			LuaDLL.lua_pushstring(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetFileKey(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			System.String arg0 = ToLua.CheckString(L, 1);
			// Maps one string to an Int32, pushed as an integer.
			System.Int32 o = CALNORIX.OldPrjAdapter.AdapterToLua.GetFileKey(arg0);
			LuaDLL.lua_pushinteger(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetBatteryLevel(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 0);
			// The Int32 from the static call is pushed unchanged.
			System.Int32 o = CALNORIX.OldPrjAdapter.AdapterToLua.GetBatteryLevel();
			LuaDLL.lua_pushinteger(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int InitBugly(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 0);
			CALNORIX.OldPrjAdapter.AdapterToLua.InitBugly();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ChangeToBase64(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			System.String arg0 = ToLua.CheckString(L, 1);
			// ChangeToBase64 and B64ToString share the same marshalling: one string checked in,
			// one string pushed out.
			System.String o = CALNORIX.OldPrjAdapter.AdapterToLua.ChangeToBase64(arg0);
			LuaDLL.lua_pushstring(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int B64ToString(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			System.String arg0 = ToLua.CheckString(L, 1);
			System.String o = CALNORIX.OldPrjAdapter.AdapterToLua.B64ToString(arg0);
			LuaDLL.lua_pushstring(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int UniqueIdentifier(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 0);
			// The device queries from here down each take no arguments and push one string.
			System.String o = CALNORIX.OldPrjAdapter.AdapterToLua.UniqueIdentifier();
			LuaDLL.lua_pushstring(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetDeviceId(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 0);
			System.String o = CALNORIX.OldPrjAdapter.AdapterToLua.GetDeviceId();
			LuaDLL.lua_pushstring(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetDeviceModel(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 0);
			System.String o = CALNORIX.OldPrjAdapter.AdapterToLua.GetDeviceModel();
			LuaDLL.lua_pushstring(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetLocalIPAddress(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 0);
			System.String o = CALNORIX.OldPrjAdapter.AdapterToLua.GetLocalIPAddress();
			LuaDLL.lua_pushstring(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
}
