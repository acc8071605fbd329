/*
 * Exposes Nirvana.PayRequest to Lua through ToLua: Register binds a constructor, ToString,
 * __tostring and nine read-write properties to C# callbacks. Each callback reads its arguments off
 * the Lua stack and returns how many results it pushed. Getters take the object from slot 1 and
 * push one value. Setters take the object from slot 1 and the new value from slot 2, assign it and
 * push nothing. Every callback turns a C# exception into a Lua error, and the property callbacks
 * reword the error for a nil receiver into an indexing message.
 */
using System;
using LuaInterface;

public class Nirvana_PayRequestWrap
{
	/// <summary>
	/// Each RegFunction and RegVar lands in the class table opened by BeginClass, so any new member
	/// must be added before EndClass.
	/// </summary>
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(Nirvana.PayRequest), typeof(object), null);
		L.RegFunction("ToString", ToString);
		L.RegFunction("New", _CreateNirvana_PayRequest);
		// __tostring lets Lua's tostring(req) work through ToLua's generic handler, alongside the
		// explicit req:ToString() bound above.
		L.RegFunction("__tostring", LuaInterface.ToLua.op_ToString);
		// Each RegVar pairs a getter with a setter, so all nine fields are both readable and
		// assignable from Lua, e.g. req.Count = 3.
		L.RegVar("Type", get_Type, set_Type);
		L.RegVar("OrderId", get_OrderId, set_OrderId);
		L.RegVar("ProductId", get_ProductId, set_ProductId);
		L.RegVar("Count", get_Count, set_Count);
		L.RegVar("MoneyAmount", get_MoneyAmount, set_MoneyAmount);
		L.RegVar("CurrencyAmount", get_CurrencyAmount, set_CurrencyAmount);
		L.RegVar("ProductName", get_ProductName, set_ProductName);
		L.RegVar("ProductDescription", get_ProductDescription, set_ProductDescription);
		L.RegVar("CurrencyName", get_CurrencyName, set_CurrencyName);
		L.EndClass();
	}

	/// <summary>
	/// The attribute lets the static method be handed to native Lua as a callback under
	/// ahead-of-time compilation; every callback in these wrappers carries it.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int _CreateNirvana_PayRequest(System.IntPtr L)
	{
		try
		{
			// Only a call with no arguments is accepted: PayRequest.New() pushes one new object
			// and returns 1, while PayRequest:New() passes the table as an argument and falls
			// through to the Lua error below.
			int num = LuaDLL.lua_gettop(L);
			if (num == 0)
			{
				Nirvana.PayRequest obj = new Nirvana.PayRequest();
				ToLua.PushObject(L, obj);
				return 1;
			}
			return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: Nirvana.PayRequest.New");
		}
		catch (Exception e)
		{
			// Any exception thrown inside the try becomes a Lua error raised in the calling
			// script.
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int ToString(System.IntPtr L)
	{
		try
		{
			// Exactly one argument, the receiver, is allowed, and CheckObject also verifies its
			// type, which the property callbacks below do not do.
			ToLua.CheckArgsCount(L, 1);
			Nirvana.PayRequest obj = (Nirvana.PayRequest)ToLua.CheckObject(L, 1, typeof(Nirvana.PayRequest));
			string str = obj.ToString();
			LuaDLL.lua_pushstring(L, str);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int get_Type(System.IntPtr L)
	{
		// obj is declared outside the try so the catch can tell a nil receiver apart from other
		// failures.
		object obj = null;

		try
		{
			// ToObject does no type check. A nil receiver yields null, the cast still succeeds,
			// and reading obj2.Type throws, which the catch reports as 'attempt to index Type on a
			// nil value'. A receiver of another type fails the cast instead, and that message
			// passes through unchanged.
			obj = ToLua.ToObject(L, 1);
			Nirvana.PayRequest obj2 = (Nirvana.PayRequest)obj;
			Nirvana.PayType ret = obj2.Type;
			// The enum is pushed with ToLua.Push, unlike the string and integer fields below,
			// which use the raw LuaDLL pushes.
			ToLua.Push(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj == null ? "attempt to index Type on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int get_OrderId(System.IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			Nirvana.PayRequest obj2 = (Nirvana.PayRequest)obj;
			// String fields come back as Lua strings; ProductId, ProductName, ProductDescription
			// and CurrencyName follow the same pattern.
			string ret = obj2.OrderId;
			LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj == null ? "attempt to index OrderId on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int get_ProductId(System.IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			Nirvana.PayRequest obj2 = (Nirvana.PayRequest)obj;
			string ret = obj2.ProductId;
			LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj == null ? "attempt to index ProductId on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int get_Count(System.IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			Nirvana.PayRequest obj2 = (Nirvana.PayRequest)obj;
			// Count, MoneyAmount and CurrencyAmount come back to Lua as integers.
			int ret = obj2.Count;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj == null ? "attempt to index Count on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int get_MoneyAmount(System.IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			Nirvana.PayRequest obj2 = (Nirvana.PayRequest)obj;
			int ret = obj2.MoneyAmount;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj == null ? "attempt to index MoneyAmount on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int get_CurrencyAmount(System.IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			Nirvana.PayRequest obj2 = (Nirvana.PayRequest)obj;
			int ret = obj2.CurrencyAmount;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj == null ? "attempt to index CurrencyAmount on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int get_ProductName(System.IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			Nirvana.PayRequest obj2 = (Nirvana.PayRequest)obj;
			string ret = obj2.ProductName;
			LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj == null ? "attempt to index ProductName on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int get_ProductDescription(System.IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			Nirvana.PayRequest obj2 = (Nirvana.PayRequest)obj;
			string ret = obj2.ProductDescription;
			LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj == null ? "attempt to index ProductDescription on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int get_CurrencyName(System.IntPtr L)
	{
		object obj = null;

		try
		{
			// Like every getter here, this returns 1 because exactly one value was pushed.
			obj = ToLua.ToObject(L, 1);
			Nirvana.PayRequest obj2 = (Nirvana.PayRequest)obj;
			string ret = obj2.CurrencyName;
			LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj == null ? "attempt to index CurrencyName on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int set_Type(System.IntPtr L)
	{
		object obj = null;

		try
		{
			// Setters share the getters' receiver handling, so assigning to a nil request reports
			// 'attempt to index Type on a nil value'.
			obj = ToLua.ToObject(L, 1);
			Nirvana.PayRequest obj2 = (Nirvana.PayRequest)obj;
			// CheckObject reads the value in slot 2 as a PayType, and the cast unboxes it to the
			// enum.
			Nirvana.PayType arg0 = (Nirvana.PayType)ToLua.CheckObject(L, 2, typeof(Nirvana.PayType));
			obj2.Type = arg0;
			// Returns 0 because a setter leaves no results on the stack.
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj == null ? "attempt to index Type on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int set_OrderId(System.IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			Nirvana.PayRequest obj2 = (Nirvana.PayRequest)obj;
			// The new value is read from slot 2 with CheckString; the other string setters have
			// the same shape.
			string arg0 = ToLua.CheckString(L, 2);
			obj2.OrderId = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj == null ? "attempt to index OrderId on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int set_ProductId(System.IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			Nirvana.PayRequest obj2 = (Nirvana.PayRequest)obj;
			string arg0 = ToLua.CheckString(L, 2);
			obj2.ProductId = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj == null ? "attempt to index ProductId on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int set_Count(System.IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			Nirvana.PayRequest obj2 = (Nirvana.PayRequest)obj;
			// luaL_checknumber returns a double, and the cast truncates toward zero. So req.Count
			// = 2.9 stores 2, and -1.5 stores -1. A value Lua cannot read as a number raises a Lua
			// error.
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj2.Count = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj == null ? "attempt to index Count on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int set_MoneyAmount(System.IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			Nirvana.PayRequest obj2 = (Nirvana.PayRequest)obj;
			// Same truncation as Count: 99.99 stores 99.
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj2.MoneyAmount = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj == null ? "attempt to index MoneyAmount on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int set_CurrencyAmount(System.IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			Nirvana.PayRequest obj2 = (Nirvana.PayRequest)obj;
			// Same numeric conversion as Count and MoneyAmount.
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj2.CurrencyAmount = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj == null ? "attempt to index CurrencyAmount on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int set_ProductName(System.IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			Nirvana.PayRequest obj2 = (Nirvana.PayRequest)obj;
			string arg0 = ToLua.CheckString(L, 2);
			obj2.ProductName = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj == null ? "attempt to index ProductName on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int set_ProductDescription(System.IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			Nirvana.PayRequest obj2 = (Nirvana.PayRequest)obj;
			string arg0 = ToLua.CheckString(L, 2);
			obj2.ProductDescription = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj == null ? "attempt to index ProductDescription on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int set_CurrencyName(System.IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			Nirvana.PayRequest obj2 = (Nirvana.PayRequest)obj;
			// Last setter; it matches the other string setters.
			string arg0 = ToLua.CheckString(L, 2);
			obj2.CurrencyName = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj == null ? "attempt to index CurrencyName on a nil value" : e.Message);
		}
	}
}
