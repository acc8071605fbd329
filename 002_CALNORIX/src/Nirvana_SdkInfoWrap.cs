/*
 * Exposes Nirvana.SdkInfo to Lua as a read-only class. Register binds __tostring and six property
 * getters and registers no New, so this wrapper gives Lua no way to create an instance. Each
 * getter takes the object from stack slot 1, reads one field and pushes it: integers for the four
 * ...Show fields, a string for ZoneId and a boolean for IsReady.
 */
using System;
using LuaInterface;

public class Nirvana_SdkInfoWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(Nirvana.SdkInfo), typeof(object), null);
		L.RegFunction("__tostring", LuaInterface.ToLua.op_ToString);
		// Passing null as the setter leaves the field without a C# setter, so an assignment such
		// as info.ZoneId = 'x' reaches no code in this wrapper.
		L.RegVar("FacebookShow", get_FacebookShow, null);
		L.RegVar("MorePayShow", get_MorePayShow, null);
		L.RegVar("FacebookEffectShow", get_FacebookEffectShow, null);
		L.RegVar("EvalShow", get_EvalShow, null);
		L.RegVar("ZoneId", get_ZoneId, null);
		L.RegVar("IsReady", get_IsReady, null);
		L.EndClass();
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int get_FacebookShow(System.IntPtr L)
	{
		object o = null;

		try
		{
			// As in the other wrappers, a nil receiver makes the field read throw, and the catch
			// reports 'attempt to index FacebookShow on a nil value'.
			o = ToLua.ToObject(L, 1);
			Nirvana.SdkInfo obj = (Nirvana.SdkInfo)o;
			int ret = obj.FacebookShow;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index FacebookShow on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int get_MorePayShow(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Nirvana.SdkInfo obj = (Nirvana.SdkInfo)o;
			int ret = obj.MorePayShow;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index MorePayShow on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int get_FacebookEffectShow(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Nirvana.SdkInfo obj = (Nirvana.SdkInfo)o;
			int ret = obj.FacebookEffectShow;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index FacebookEffectShow on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int get_EvalShow(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Nirvana.SdkInfo obj = (Nirvana.SdkInfo)o;
			int ret = obj.EvalShow;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index EvalShow on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int get_ZoneId(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Nirvana.SdkInfo obj = (Nirvana.SdkInfo)o;
			// ZoneId is the only string field.
			string ret = obj.ZoneId;
			LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index ZoneId on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int get_IsReady(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Nirvana.SdkInfo obj = (Nirvana.SdkInfo)o;
			// IsReady is pushed with lua_pushboolean, so Lua sees true or false rather than 1 or
			// 0.
			bool ret = obj.IsReady;
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index IsReady on a nil value" : e.Message);
		}
	}
}
