/*
 * Exposes Nirvana.UserInfo to Lua as a read-write object derived from System.Object, with no
 * constructor, so Lua works on instances that C# pushes. Sixteen fields each have a getter and a
 * setter. RoleId, RoleLevel, ZoneId, Currency, Diamond and Vip are Int32 and travel as Lua
 * integers; the other ten are strings. Every accessor takes the instance from stack slot 1, and
 * setters take the new value from slot 2. Any exception becomes a Lua error, reworded as an index
 * on a nil value when slot 1 is nil.
 */
using System;
using LuaInterface;


public class Nirvana_UserInfoWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(Nirvana.UserInfo), typeof(System.Object));
		L.RegFunction("__tostring", new LuaCSFunction(ToLua.op_ToString));
		// A Lua read of a field calls its get_ function, and an assignment such as info.RoleLevel
		// = 30 calls set_ with the object in slot 1 and 30 in slot 2.
		L.RegVar("RoleId", new LuaCSFunction(get_RoleId), new LuaCSFunction(set_RoleId));
		L.RegVar("RoleName", new LuaCSFunction(get_RoleName), new LuaCSFunction(set_RoleName));
		L.RegVar("RoleLevel", new LuaCSFunction(get_RoleLevel), new LuaCSFunction(set_RoleLevel));
		L.RegVar("Profession", new LuaCSFunction(get_Profession), new LuaCSFunction(set_Profession));
		L.RegVar("ZoneId", new LuaCSFunction(get_ZoneId), new LuaCSFunction(set_ZoneId));
		L.RegVar("ZoneName", new LuaCSFunction(get_ZoneName), new LuaCSFunction(set_ZoneName));
		L.RegVar("Currency", new LuaCSFunction(get_Currency), new LuaCSFunction(set_Currency));
		L.RegVar("Diamond", new LuaCSFunction(get_Diamond), new LuaCSFunction(set_Diamond));
		L.RegVar("Vip", new LuaCSFunction(get_Vip), new LuaCSFunction(set_Vip));
		L.RegVar("PartyName", new LuaCSFunction(get_PartyName), new LuaCSFunction(set_PartyName));
		L.RegVar("Sign", new LuaCSFunction(get_Sign), new LuaCSFunction(set_Sign));
		L.RegVar("AccountId", new LuaCSFunction(get_AccountId), new LuaCSFunction(set_AccountId));
		L.RegVar("LoginUrl", new LuaCSFunction(get_LoginUrl), new LuaCSFunction(set_LoginUrl));
		L.RegVar("ChargeUrl", new LuaCSFunction(get_ChargeUrl), new LuaCSFunction(set_ChargeUrl));
		L.RegVar("IP", new LuaCSFunction(get_IP), new LuaCSFunction(set_IP));
		// RoleCreateTime is declared as a string, so Lua passes and receives text for it rather
		// than a number.
		L.RegVar("RoleCreateTime", new LuaCSFunction(get_RoleCreateTime), new LuaCSFunction(set_RoleCreateTime));
		L.EndClass();
	}

	/// <summary>
	/// The attribute lets the static function be called back from native Lua code on ahead-of-time
	/// builds such as IL2CPP.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_RoleId(IntPtr L)
	{
		object o = null;

		try
		{
			// ToObject does no type check; the cast on the next line throws for any other type,
			// and that cast's message is what reaches Lua.
			o = ToLua.ToObject(L, 1);
			Nirvana.UserInfo obj = (Nirvana.UserInfo)o;
			System.Int32 ret = obj.RoleId;
			// The Int32 is pushed as a Lua integer, so RoleId 1001 reads as 1001 in Lua.
			LuaDLL.lua_pushinteger(L, ret);
			// Getters return 1 because exactly one value is left on the Lua stack.
			return 1;
		}
		catch (Exception e)
		{
			// o is null only when slot 1 is nil, so only that case gets the nil-index message;
			// other failures keep the exception's own message.
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index RoleId on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_RoleName(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Nirvana.UserInfo obj = (Nirvana.UserInfo)o;
			System.String ret = obj.RoleName;
			LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index RoleName on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_RoleLevel(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Nirvana.UserInfo obj = (Nirvana.UserInfo)o;
			// RoleLevel takes the same integer path as RoleId, with no conversion or range check
			// in between.
			System.Int32 ret = obj.RoleLevel;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index RoleLevel on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_Profession(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Nirvana.UserInfo obj = (Nirvana.UserInfo)o;
			// Profession is typed as a string, so it is pushed as text.
			System.String ret = obj.Profession;
			LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index Profession on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_ZoneId(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Nirvana.UserInfo obj = (Nirvana.UserInfo)o;
			// ZoneId and ZoneName are separate fields; neither getter reads the other.
			System.Int32 ret = obj.ZoneId;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index ZoneId on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_ZoneName(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Nirvana.UserInfo obj = (Nirvana.UserInfo)o;
			System.String ret = obj.ZoneName;
			LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index ZoneName on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_Currency(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Nirvana.UserInfo obj = (Nirvana.UserInfo)o;
			// Currency is read as an Int32 and pushed unchanged.
			System.Int32 ret = obj.Currency;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index Currency on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_Diamond(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Nirvana.UserInfo obj = (Nirvana.UserInfo)o;
			System.Int32 ret = obj.Diamond;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index Diamond on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_Vip(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Nirvana.UserInfo obj = (Nirvana.UserInfo)o;
			// Vip reaches Lua as a plain integer, and this getter enforces no range on it.
			System.Int32 ret = obj.Vip;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index Vip on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_PartyName(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Nirvana.UserInfo obj = (Nirvana.UserInfo)o;
			System.String ret = obj.PartyName;
			LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index PartyName on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_Sign(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Nirvana.UserInfo obj = (Nirvana.UserInfo)o;
			System.String ret = obj.Sign;
			LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index Sign on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_AccountId(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Nirvana.UserInfo obj = (Nirvana.UserInfo)o;
			System.String ret = obj.AccountId;
			LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index AccountId on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_LoginUrl(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Nirvana.UserInfo obj = (Nirvana.UserInfo)o;
			// LoginUrl is pushed exactly as stored; the wrapper does not check its form.
			System.String ret = obj.LoginUrl;
			LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index LoginUrl on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_ChargeUrl(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Nirvana.UserInfo obj = (Nirvana.UserInfo)o;
			System.String ret = obj.ChargeUrl;
			LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index ChargeUrl on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_IP(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Nirvana.UserInfo obj = (Nirvana.UserInfo)o;
			// IP is pushed as the text that is stored.
			System.String ret = obj.IP;
			LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index IP on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_RoleCreateTime(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Nirvana.UserInfo obj = (Nirvana.UserInfo)o;
			System.String ret = obj.RoleCreateTime;
			LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index RoleCreateTime on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_RoleId(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Nirvana.UserInfo obj = (Nirvana.UserInfo)o;
			// luaL_checknumber raises a Lua error when slot 2 is not a number; otherwise the
			// double is cast to Int32, which drops the fraction, so 12.9 becomes 12 and -12.9
			// becomes -12.
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 2);
			obj.RoleId = arg0;
			// Setters return 0 because nothing is pushed back to Lua.
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index RoleId on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_RoleName(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Nirvana.UserInfo obj = (Nirvana.UserInfo)o;
			// CheckString checks slot 2 before the field is touched, so a failed check leaves
			// RoleName unchanged.
			System.String arg0 = ToLua.CheckString(L, 2);
			obj.RoleName = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index RoleName on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_RoleLevel(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Nirvana.UserInfo obj = (Nirvana.UserInfo)o;
			// The truncating cast stores a level given as 30.5 as 30.
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 2);
			obj.RoleLevel = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index RoleLevel on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_Profession(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Nirvana.UserInfo obj = (Nirvana.UserInfo)o;
			System.String arg0 = ToLua.CheckString(L, 2);
			obj.Profession = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index Profession on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_ZoneId(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Nirvana.UserInfo obj = (Nirvana.UserInfo)o;
			// ZoneId uses the same truncating conversion, so 7.99 is stored as 7.
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 2);
			obj.ZoneId = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index ZoneId on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_ZoneName(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Nirvana.UserInfo obj = (Nirvana.UserInfo)o;
			System.String arg0 = ToLua.CheckString(L, 2);
			obj.ZoneName = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index ZoneName on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_Currency(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Nirvana.UserInfo obj = (Nirvana.UserInfo)o;
			// The value from Lua overwrites Currency directly; no delta is applied and no
			// validation is done here.
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 2);
			obj.Currency = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index Currency on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_Diamond(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Nirvana.UserInfo obj = (Nirvana.UserInfo)o;
			// Diamond follows the same rule as Currency, so 250.6 is stored as 250.
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 2);
			obj.Diamond = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index Diamond on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_Vip(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Nirvana.UserInfo obj = (Nirvana.UserInfo)o;
			// After truncation any value is written, including a negative one: -1 stays -1.
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 2);
			obj.Vip = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index Vip on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_PartyName(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Nirvana.UserInfo obj = (Nirvana.UserInfo)o;
			// PartyName is replaced as a whole by the string from slot 2.
			System.String arg0 = ToLua.CheckString(L, 2);
			obj.PartyName = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index PartyName on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_Sign(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Nirvana.UserInfo obj = (Nirvana.UserInfo)o;
			// Sign is set as text from slot 2, the same way as the other string fields.
			System.String arg0 = ToLua.CheckString(L, 2);
			obj.Sign = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index Sign on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_AccountId(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Nirvana.UserInfo obj = (Nirvana.UserInfo)o;
			// This AccountId belongs to UserInfo and can be written, unlike the read-only
			// AccountId that LoginData exposes.
			System.String arg0 = ToLua.CheckString(L, 2);
			obj.AccountId = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index AccountId on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_LoginUrl(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Nirvana.UserInfo obj = (Nirvana.UserInfo)o;
			// LoginUrl is stored as given, and an empty string is accepted like any other string.
			System.String arg0 = ToLua.CheckString(L, 2);
			obj.LoginUrl = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index LoginUrl on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_ChargeUrl(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Nirvana.UserInfo obj = (Nirvana.UserInfo)o;
			// ChargeUrl is stored unchanged, on the same terms as LoginUrl.
			System.String arg0 = ToLua.CheckString(L, 2);
			obj.ChargeUrl = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index ChargeUrl on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_IP(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Nirvana.UserInfo obj = (Nirvana.UserInfo)o;
			System.String arg0 = ToLua.CheckString(L, 2);
			// IP is replaced by the string from slot 2 without any parsing.
			obj.IP = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index IP on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_RoleCreateTime(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Nirvana.UserInfo obj = (Nirvana.UserInfo)o;
			// RoleCreateTime takes whatever CheckString returns for slot 2 and stores it as text.
			System.String arg0 = ToLua.CheckString(L, 2);
			obj.RoleCreateTime = arg0;
			return 0;
		}
		catch (Exception e)
		{
			// As with every accessor here, the exception is returned as a Lua error instead of
			// being allowed to cross back into native code.
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index RoleCreateTime on a nil value" : e.Message);
		}
	}
}
