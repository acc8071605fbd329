/*
 * Registers a Lua table named RecordToolToLua whose five functions forward to
 * CALNORIX.RecordToolToLua, so scripts can configure, start and stop recording and start or stop
 * playback. Each callback checks for an exact argument count, reads its arguments off the Lua
 * stack, calls the matching static method and returns how many values it pushed; any exception
 * becomes a Lua error instead of escaping into native code.
 */
using System;
using LuaInterface;

public class CALNORIX_RecordToolToLuaWrap
{
	public static void Register(LuaState L)
	{
		// Every RegFunction call has to sit between BeginStaticLibs and EndStaticLibs so that it
		// lands in this table.
		L.BeginStaticLibs("RecordToolToLua");
		L.RegFunction("SetRecord", new LuaCSFunction(CALNORIX_RecordToolToLuaWrap.SetRecord));
		L.RegFunction("StartRecord", new LuaCSFunction(CALNORIX_RecordToolToLuaWrap.StartRecord));
		L.RegFunction("StopRecord", new LuaCSFunction(CALNORIX_RecordToolToLuaWrap.StopRecord));
		L.RegFunction("PlayRecord", new LuaCSFunction(CALNORIX_RecordToolToLuaWrap.PlayRecord));
		L.RegFunction("StopPlayRecord", new LuaCSFunction(CALNORIX_RecordToolToLuaWrap.StopPlayRecord));
		L.EndStaticLibs();
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int SetRecord(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 2);
			// luaL_checknumber raises a Lua error for a non-number, and the cast to int drops any
			// fraction, so 2.9 arrives as 2.
			int samplingRate = (int)LuaDLL.luaL_checknumber(L, 1);
			int recordSize = (int)LuaDLL.luaL_checknumber(L, 2);
			CALNORIX.RecordToolToLua.SetRecord(samplingRate, recordSize);
			// Zero tells Lua that nothing was pushed, so the call returns no values.
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int StartRecord(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 0);
			CALNORIX.RecordToolToLua.StartRecord();
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int StopRecord(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 0);
			string obj = CALNORIX.RecordToolToLua.StopRecord();
			// The string from StopRecord is the one value pushed, which is why the count is 1.
			LuaDLL.lua_pushstring(L, obj);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int PlayRecord(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 1);
			string path = ToLua.CheckString(L, 1);
			bool b = CALNORIX.RecordToolToLua.PlayRecord(path);
			LuaDLL.lua_pushboolean(L, b);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int StopPlayRecord(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 0);
			CALNORIX.RecordToolToLua.StopPlayRecord();
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}
}
