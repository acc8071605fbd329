/*
 * Exposes Nirvana.LoginData to Lua as a read-only object derived from System.Object. It has six
 * fields, each with a getter and no setter, and no constructor, so Lua can only read instances
 * that C# pushes to it. Five getters push strings and DynamicParams pushes a string array. Each
 * getter takes the receiver from stack slot 1 and reports a nil receiver as an index on a nil
 * value.
 */
using System;
using LuaInterface;


public class Nirvana_LoginDataWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(Nirvana.LoginData), typeof(System.Object));
		L.RegFunction("__tostring", new LuaCSFunction(ToLua.op_ToString));
		// A null setter registers no way to assign the field from Lua; this holds for all six
		// fields here.
		L.RegVar("AccountId", new LuaCSFunction(get_AccountId), null);
		L.RegVar("Token", new LuaCSFunction(get_Token), null);
		L.RegVar("UserName", new LuaCSFunction(get_UserName), null);
		L.RegVar("Error", new LuaCSFunction(get_Error), null);
		L.RegVar("TimeStamp", new LuaCSFunction(get_TimeStamp), null);
		L.RegVar("DynamicParams", new LuaCSFunction(get_DynamicParams), null);
		L.EndClass();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_AccountId(IntPtr L)
	{
		object o = null;

		try
		{
			// ToObject reads slot 1 with no type check; the cast on the next line is what rejects
			// other types.
			o = ToLua.ToObject(L, 1);
			Nirvana.LoginData obj = (Nirvana.LoginData)o;
			System.String ret = obj.AccountId;
			LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			// o stays null only when slot 1 was nil, so only that case gets the nil-index text,
			// and every other failure keeps the exception's message.
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index AccountId on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_Token(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Nirvana.LoginData obj = (Nirvana.LoginData)o;
			System.String ret = obj.Token;
			LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index Token on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_UserName(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Nirvana.LoginData obj = (Nirvana.LoginData)o;
			System.String ret = obj.UserName;
			LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index UserName on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_Error(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Nirvana.LoginData obj = (Nirvana.LoginData)o;
			System.String ret = obj.Error;
			LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index Error on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_TimeStamp(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Nirvana.LoginData obj = (Nirvana.LoginData)o;
			// TimeStamp is a string on the C# side, so it reaches Lua as a string, not a number.
			System.String ret = obj.TimeStamp;
			LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index TimeStamp on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_DynamicParams(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Nirvana.LoginData obj = (Nirvana.LoginData)o;
			System.String[] ret = obj.DynamicParams;
			// The array goes through the generic ToLua.Push as one value, instead of through
			// lua_pushstring like the other getters.
			ToLua.Push(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index DynamicParams on a nil value" : e.Message);
		}
	}
}
