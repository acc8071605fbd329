/*
 * Exposes the Nirvana.PayData class to Lua scripts through the tolua binding layer. Register
 * declares the class and maps a ToString method plus twelve fields, each to its own getter and
 * setter callback, between BeginClass and EndClass. Each callback reads the PayData instance from
 * Lua stack slot 1, converts values between Lua and C#, and returns the number of results it
 * pushed. Exceptions are caught inside each callback and handed to tolua, so they surface as Lua
 * errors instead of crossing the native boundary.
 */
using System;
using LuaInterface;
/// <summary>
/// Holds only static callbacks; it keeps no fields, and its constructor does nothing.
/// </summary>
public class Nirvana_PayDataWrap
{
	public Nirvana_PayDataWrap ()
	{
	}

	/// <summary>
	/// Must be called with the LuaState while bindings are being set up, before Lua code touches
	/// PayData. It builds the class entries that later Lua lookups of these member names resolve
	/// through.
	/// </summary>
	public static void Register (LuaState L)
	{
		// PayData is registered with object as its base type; members must be added after this
		// call and before EndClass.
		L.BeginClass (typeof(global::Nirvana.PayData), typeof(object), null);
		L.RegFunction ("ToString", ToString);
		// __tostring is the Lua metamethod used by tostring() and print. It is routed to tolua's
		// generic conversion, not to the wrapper ToString registered just above.
		L.RegFunction ("__tostring", ToLua.op_ToString);
		// Each RegVar pairs a Lua field name with a getter and a setter. Reading obj.SessionId in
		// Lua calls get_SessionId, and assigning it calls set_SessionId. The name string is what
		// Lua code must use, whatever the callbacks are called.
		L.RegVar ("SessionId", get_SessionId, set_SessionId);
		L.RegVar ("TimeStamp", get_TimeStamp, set_TimeStamp);
		L.RegVar ("Error", get_Error, set_Error);
		L.RegVar ("Request", get_Request, set_Request);
		L.RegVar ("UserData", get_UserData, set_UserData);
		L.RegVar ("Receipt", get_Receipt, set_Receipt);
		L.RegVar ("OrderID", get_OrderID, set_OrderID);
		L.RegVar ("MoneyAmount", get_MoneyAmount, set_MoneyAmount);
		L.RegVar ("Price", get_Price, set_Price);
		L.RegVar ("CurrencyCode", get_CurrencyCode, set_CurrencyCode);
		L.RegVar ("ProductId", get_ProductId, set_ProductId);
		L.RegVar ("PayType", get_PayType, set_PayType);
		// Closes the class opened by BeginClass, so every member registration has to come before
		// this line.
		L.EndClass ();
	}

	/// <summary>
	/// The attribute lets ahead-of-time builds such as IL2CPP give this static method a native
	/// entry point the Lua runtime can call through a function pointer. Each callback below carries
	/// it for the same reason.
	/// </summary>
	[MonoPInvokeCallbackAttribute (typeof(LuaCSFunction))]
	private static int ToString (IntPtr L)
	{
		try {
			// Requires exactly one argument, the instance, so a call like data:ToString(extra)
			// fails here before anything is pushed.
			ToLua.CheckArgsCount (L, 1);
			// CheckObject verifies the argument is a PayData, so a wrong type becomes a Lua error
			// here rather than a bad cast later.
			global::Nirvana.PayData obj = (global::Nirvana.PayData)ToLua.CheckObject (L, 1, typeof(global::Nirvana.PayData));
			string o = obj.ToString ();
			LuaDLL.lua_pushstring (L, o);
			// One string was pushed, so one result is reported back to Lua.
			return 1;
		} catch (Exception e) {
			// Unlike the field callbacks, no custom message is supplied here.
			return LuaDLL.toluaL_exception (L, e, null);
		}
	}

	[MonoPInvokeCallbackAttribute (typeof(LuaCSFunction))]
	private static int get_SessionId (IntPtr L)
	{
		// Declared outside the try so the catch can tell a nil receiver apart from other failures.
		object obj = null;

		try {
			// ToObject reads slot 1 without a type check. For a nil receiver it yields null, the
			// cast below still succeeds, and the property read then throws; the catch reports that
			// as indexing a nil value.
			obj = ToLua.ToObject (L, 1);
			global::Nirvana.PayData target = (global::Nirvana.PayData)obj;
			string ret = target.SessionId;
			LuaDLL.lua_pushstring (L, ret);
			return 1;
		} catch (Exception e) {
			// If the receiver was nil, obj stays null and Lua gets "attempt to index SessionId on
			// a nil value". A non-PayData object makes the cast throw with obj already set, so the
			// exception's own message is used instead. Every other field callback repeats this
			// pattern with its own field name.
			return LuaDLL.toluaL_exception (L, e, obj == null ? "attempt to index SessionId on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute (typeof(LuaCSFunction))]
	private static int get_TimeStamp (IntPtr L)
	{
		object obj = null;

		try {
			obj = ToLua.ToObject (L, 1);
			global::Nirvana.PayData target = (global::Nirvana.PayData)obj;
			string ret = target.TimeStamp;
			LuaDLL.lua_pushstring (L, ret);
			return 1;
		} catch (Exception e) {
			return LuaDLL.toluaL_exception (L, e, obj == null ? "attempt to index TimeStamp on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute (typeof(LuaCSFunction))]
	private static int get_Error (IntPtr L)
	{
		object obj = null;

		try {
			obj = ToLua.ToObject (L, 1);
			global::Nirvana.PayData target = (global::Nirvana.PayData)obj;
			string ret = target.Error;
			LuaDLL.lua_pushstring (L, ret);
			return 1;
		} catch (Exception e) {
			return LuaDLL.toluaL_exception (L, e, obj == null ? "attempt to index Error on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute (typeof(LuaCSFunction))]
	private static int get_Request (IntPtr L)
	{
		object obj = null;

		try {
			obj = ToLua.ToObject (L, 1);
			global::Nirvana.PayData target = (global::Nirvana.PayData)obj;
			// Request is the only field here that is not a string, so it is pushed as a tolua
			// object reference rather than a Lua string.
			global::Nirvana.PayRequest ret = target.Request;
			ToLua.PushObject (L, ret);
			return 1;
		} catch (Exception e) {
			return LuaDLL.toluaL_exception (L, e, obj == null ? "attempt to index Request on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute (typeof(LuaCSFunction))]
	private static int get_UserData (IntPtr L)
	{
		object obj = null;

		try {
			obj = ToLua.ToObject (L, 1);
			global::Nirvana.PayData target = (global::Nirvana.PayData)obj;
			string ret = target.UserData;
			LuaDLL.lua_pushstring (L, ret);
			return 1;
		} catch (Exception e) {
			return LuaDLL.toluaL_exception (L, e, obj == null ? "attempt to index UserData on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute (typeof(LuaCSFunction))]
	private static int get_Receipt (IntPtr L)
	{
		object obj = null;

		try {
			obj = ToLua.ToObject (L, 1);
			global::Nirvana.PayData target = (global::Nirvana.PayData)obj;
			string ret = target.Receipt;
			LuaDLL.lua_pushstring (L, ret);
			return 1;
		} catch (Exception e) {
			return LuaDLL.toluaL_exception (L, e, obj == null ? "attempt to index Receipt on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute (typeof(LuaCSFunction))]
	private static int get_OrderID (IntPtr L)
	{
		object obj = null;

		try {
			obj = ToLua.ToObject (L, 1);
			global::Nirvana.PayData target = (global::Nirvana.PayData)obj;
			string ret = target.OrderID;
			LuaDLL.lua_pushstring (L, ret);
			return 1;
		} catch (Exception e) {
			return LuaDLL.toluaL_exception (L, e, obj == null ? "attempt to index OrderID on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute (typeof(LuaCSFunction))]
	private static int get_MoneyAmount (IntPtr L)
	{
		object obj = null;

		try {
			obj = ToLua.ToObject (L, 1);
			global::Nirvana.PayData target = (global::Nirvana.PayData)obj;
			// MoneyAmount and Price are strings on the C# side, so Lua receives them as text, not
			// numbers.
			string ret = target.MoneyAmount;
			LuaDLL.lua_pushstring (L, ret);
			return 1;
		} catch (Exception e) {
			return LuaDLL.toluaL_exception (L, e, obj == null ? "attempt to index MoneyAmount on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute (typeof(LuaCSFunction))]
	private static int get_Price (IntPtr L)
	{
		object obj = null;

		try {
			obj = ToLua.ToObject (L, 1);
			global::Nirvana.PayData target = (global::Nirvana.PayData)obj;
			string ret = target.Price;
			LuaDLL.lua_pushstring (L, ret);
			return 1;
		} catch (Exception e) {
			return LuaDLL.toluaL_exception (L, e, obj == null ? "attempt to index Price on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute (typeof(LuaCSFunction))]
	private static int get_CurrencyCode (IntPtr L)
	{
		object obj = null;

		try {
			obj = ToLua.ToObject (L, 1);
			global::Nirvana.PayData target = (global::Nirvana.PayData)obj;
			string ret = target.CurrencyCode;
			LuaDLL.lua_pushstring (L, ret);
			return 1;
		} catch (Exception e) {
			return LuaDLL.toluaL_exception (L, e, obj == null ? "attempt to index CurrencyCode on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute (typeof(LuaCSFunction))]
	private static int get_ProductId (IntPtr L)
	{
		object obj = null;

		try {
			obj = ToLua.ToObject (L, 1);
			global::Nirvana.PayData target = (global::Nirvana.PayData)obj;
			// Like the other string getters, this pushes the field's current value as one result
			// and changes nothing on the instance.
			string ret = target.ProductId;
			LuaDLL.lua_pushstring (L, ret);
			return 1;
		} catch (Exception e) {
			return LuaDLL.toluaL_exception (L, e, obj == null ? "attempt to index ProductId on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute (typeof(LuaCSFunction))]
	private static int get_PayType (IntPtr L)
	{
		object obj = null;

		try {
			obj = ToLua.ToObject (L, 1);
			global::Nirvana.PayData target = (global::Nirvana.PayData)obj;
			string ret = target.PayType;
			LuaDLL.lua_pushstring (L, ret);
			return 1;
		} catch (Exception e) {
			return LuaDLL.toluaL_exception (L, e, obj == null ? "attempt to index PayType on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute (typeof(LuaCSFunction))]
	private static int set_SessionId (IntPtr L)
	{
		object obj = null;

		try {
			obj = ToLua.ToObject (L, 1);
			global::Nirvana.PayData target = (global::Nirvana.PayData)obj;
			// A Lua assignment obj.SessionId = v calls the setter with the instance in slot 1 and
			// v in slot 2. CheckString validates v and converts it to a C# string.
			string arg0 = ToLua.CheckString (L, 2);
			// The field is written only after both the receiver and the value have been read, so a
			// failed check leaves it unchanged.
			target.SessionId = arg0;
			// Setters push nothing, so they report zero results.
			return 0;
		} catch (Exception e) {
			// Uses the same nil-receiver message as the getter, so reads and writes on nil produce
			// the same text.
			return LuaDLL.toluaL_exception (L, e, obj == null ? "attempt to index SessionId on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute (typeof(LuaCSFunction))]
	private static int set_TimeStamp (IntPtr L)
	{
		object obj = null;

		try {
			obj = ToLua.ToObject (L, 1);
			global::Nirvana.PayData target = (global::Nirvana.PayData)obj;
			string arg0 = ToLua.CheckString (L, 2);
			target.TimeStamp = arg0;
			return 0;
		} catch (Exception e) {
			return LuaDLL.toluaL_exception (L, e, obj == null ? "attempt to index TimeStamp on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute (typeof(LuaCSFunction))]
	private static int set_Error (IntPtr L)
	{
		object obj = null;

		try {
			obj = ToLua.ToObject (L, 1);
			global::Nirvana.PayData target = (global::Nirvana.PayData)obj;
			string arg0 = ToLua.CheckString (L, 2);
			target.Error = arg0;
			return 0;
		} catch (Exception e) {
			return LuaDLL.toluaL_exception (L, e, obj == null ? "attempt to index Error on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute (typeof(LuaCSFunction))]
	private static int set_Request (IntPtr L)
	{
		object obj = null;

		try {
			obj = ToLua.ToObject (L, 1);
			global::Nirvana.PayData target = (global::Nirvana.PayData)obj;
			// This setter checks the value against PayRequest, so assigning a table or a string
			// fails here and the target keeps its old Request.
			global::Nirvana.PayRequest arg0 = (global::Nirvana.PayRequest)ToLua.CheckObject (L, 2, typeof(global::Nirvana.PayRequest));
			target.Request = arg0;
			return 0;
		} catch (Exception e) {
			return LuaDLL.toluaL_exception (L, e, obj == null ? "attempt to index Request on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute (typeof(LuaCSFunction))]
	private static int set_UserData (IntPtr L)
	{
		object obj = null;

		try {
			obj = ToLua.ToObject (L, 1);
			global::Nirvana.PayData target = (global::Nirvana.PayData)obj;
			string arg0 = ToLua.CheckString (L, 2);
			target.UserData = arg0;
			return 0;
		} catch (Exception e) {
			return LuaDLL.toluaL_exception (L, e, obj == null ? "attempt to index UserData on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute (typeof(LuaCSFunction))]
	private static int set_Receipt (IntPtr L)
	{
		object obj = null;

		try {
			obj = ToLua.ToObject (L, 1);
			global::Nirvana.PayData target = (global::Nirvana.PayData)obj;
			string arg0 = ToLua.CheckString (L, 2);
			target.Receipt = arg0;
			return 0;
		} catch (Exception e) {
			return LuaDLL.toluaL_exception (L, e, obj == null ? "attempt to index Receipt on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute (typeof(LuaCSFunction))]
	private static int set_OrderID (IntPtr L)
	{
		object obj = null;

		try {
			obj = ToLua.ToObject (L, 1);
			global::Nirvana.PayData target = (global::Nirvana.PayData)obj;
			string arg0 = ToLua.CheckString (L, 2);
			target.OrderID = arg0;
			return 0;
		} catch (Exception e) {
			return LuaDLL.toluaL_exception (L, e, obj == null ? "attempt to index OrderID on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute (typeof(LuaCSFunction))]
	private static int set_MoneyAmount (IntPtr L)
	{
		object obj = null;

		try {
			obj = ToLua.ToObject (L, 1);
			global::Nirvana.PayData target = (global::Nirvana.PayData)obj;
			string arg0 = ToLua.CheckString (L, 2);
			// A number passed from Lua goes through CheckString like any other value before it is
			// stored as a string.
			target.MoneyAmount = arg0;
			return 0;
		} catch (Exception e) {
			return LuaDLL.toluaL_exception (L, e, obj == null ? "attempt to index MoneyAmount on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute (typeof(LuaCSFunction))]
	private static int set_Price (IntPtr L)
	{
		object obj = null;

		try {
			obj = ToLua.ToObject (L, 1);
			global::Nirvana.PayData target = (global::Nirvana.PayData)obj;
			string arg0 = ToLua.CheckString (L, 2);
			target.Price = arg0;
			return 0;
		} catch (Exception e) {
			return LuaDLL.toluaL_exception (L, e, obj == null ? "attempt to index Price on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute (typeof(LuaCSFunction))]
	private static int set_CurrencyCode (IntPtr L)
	{
		object obj = null;

		try {
			obj = ToLua.ToObject (L, 1);
			global::Nirvana.PayData target = (global::Nirvana.PayData)obj;
			string arg0 = ToLua.CheckString (L, 2);
			target.CurrencyCode = arg0;
			return 0;
		} catch (Exception e) {
			return LuaDLL.toluaL_exception (L, e, obj == null ? "attempt to index CurrencyCode on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute (typeof(LuaCSFunction))]
	private static int set_ProductId (IntPtr L)
	{
		object obj = null;

		try {
			obj = ToLua.ToObject (L, 1);
			global::Nirvana.PayData target = (global::Nirvana.PayData)obj;
			string arg0 = ToLua.CheckString (L, 2);
			// Same order as the other setters: fetch the receiver, check the value, then assign.
			target.ProductId = arg0;
			return 0;
		} catch (Exception e) {
			return LuaDLL.toluaL_exception (L, e, obj == null ? "attempt to index ProductId on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute (typeof(LuaCSFunction))]
	private static int set_PayType (IntPtr L)
	{
		object obj = null;

		try {
			obj = ToLua.ToObject (L, 1);
			global::Nirvana.PayData target = (global::Nirvana.PayData)obj;
			string arg0 = ToLua.CheckString (L, 2);
			// PayType is stored as the string received from Lua, with no check against a fixed set
			// of values.
			target.PayType = arg0;
			return 0;
		} catch (Exception e) {
			// Lua can reach only the fields listed in Register that have callbacks in this class,
			// so a new PayData field needs both here to be visible to scripts.
			return LuaDLL.toluaL_exception (L, e, obj == null ? "attempt to index PayType on a nil value" : e.Message);
		}
	}
}
