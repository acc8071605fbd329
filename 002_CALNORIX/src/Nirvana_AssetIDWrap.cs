/*
 * Exposes Nirvana.AssetID to Lua as a class with no Lua base class. New builds one from two
 * strings, and BundleName, AssetName and IsEmpty are registered as read-only fields. Each getter
 * takes the instance from stack slot 1, casts it and pushes one result. Any exception, including
 * one caused by a nil receiver, is turned into a Lua error rather than thrown back through the
 * native call.
 */
using System;
using LuaInterface;


public class Nirvana_AssetIDWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(Nirvana.AssetID), null);
		L.RegFunction("New", new LuaCSFunction(_CreateNirvana_AssetID));
		L.RegFunction("__tostring", new LuaCSFunction(ToLua.op_ToString));
		L.RegVar("BundleName", new LuaCSFunction(get_BundleName), null);
		L.RegVar("AssetName", new LuaCSFunction(get_AssetName), null);
		// Each field has a getter and a null setter, so Lua has no way to assign these fields.
		L.RegVar("IsEmpty", new LuaCSFunction(get_IsEmpty), null);
		L.EndClass();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateNirvana_AssetID(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			// Exactly two arguments are accepted, the bundle name first and then the asset name;
			// any other count raises a Lua error.
			if (count == 2)
			{
				string arg0 = ToLua.CheckString(L, 1);
				string arg1 = ToLua.CheckString(L, 2);
				Nirvana.AssetID obj = new Nirvana.AssetID(arg0, arg1);
				ToLua.PushValue(L, obj);
				return 1;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: Nirvana.AssetID.New");
			}
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_BundleName(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Nirvana.AssetID obj = (Nirvana.AssetID)o;
			string ret = obj.BundleName;
			LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			// The custom message replaces the exception's own only when slot 1 held nothing; for a
			// value of the wrong type, the cast's message is kept.
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index BundleName on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_AssetName(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Nirvana.AssetID obj = (Nirvana.AssetID)o;
			string ret = obj.AssetName;
			LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index AssetName on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_IsEmpty(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Nirvana.AssetID obj = (Nirvana.AssetID)o;
			bool ret = obj.IsEmpty;
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index IsEmpty on a nil value" : e.Message);
		}
	}
}
