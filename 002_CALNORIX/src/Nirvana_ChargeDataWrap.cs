/// <summary>
/// Makes Nirvana.ChargeData visible to Lua as a class that scripts can create and read but not
/// write. Register brackets its bindings between BeginClass and EndClass: a constructor named New,
/// a tostring hook, and thirteen properties, each bound with a getter and a null setter. Every
/// getter is a callback that takes the instance from Lua stack slot 1, casts it to ChargeData,
/// reads one property and pushes it, returning 1 because one value is left for Lua. Twelve of the
/// properties are pushed as strings, while DynamicParams is a string array pushed with ToLua.Push.
/// Any exception becomes a Lua error through toluaL_exception.
/// </summary>
public class Nirvana_ChargeDataWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		// The second argument names object as the base type, and the bindings registered below
		// attach to this class until EndClass closes it.
		L.BeginClass(typeof(Nirvana.ChargeData), typeof(object), null);
		L.RegFunction("New", _CreateNirvana_ChargeData);
		// Routes Lua's tostring on an instance to the library's shared op_ToString handler.
		L.RegFunction("__tostring", LuaInterface.ToLua.op_ToString);
		// Passing null as the setter binds only a getter, so this property and the twelve below
		// are readable but not assignable through this binding.
		L.RegVar("SessionId", get_SessionId, null);
		L.RegVar("SessionType", get_SessionType, null);
		L.RegVar("OpenId", get_OpenId, null);
		L.RegVar("OpenKey", get_OpenKey, null);
		L.RegVar("PayToken", get_PayToken, null);
		L.RegVar("Pf", get_Pf, null);
		L.RegVar("PfKey", get_PfKey, null);
		L.RegVar("Url", get_Url, null);
		L.RegVar("TimeStamp", get_TimeStamp, null);
		L.RegVar("OrderId", get_OrderId, null);
		L.RegVar("Error", get_Error, null);
		L.RegVar("ProductId", get_ProductId, null);
		L.RegVar("DynamicParams", get_DynamicParams, null);
		L.EndClass();
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int _CreateNirvana_ChargeData(System.IntPtr L)
	{
		try
		{
			// lua_gettop gives the number of arguments Lua passed to New.
			int count = LuaInterface.LuaDLL.lua_gettop(L);

			// Only a call with no arguments builds an object; ChargeData.New(x) with one argument
			// takes the else branch and raises a Lua error naming the constructor.
			if (count == 0)
			{
				Nirvana.ChargeData obj = new Nirvana.ChargeData();
				// The new instance is pushed onto the Lua stack, and the 1 returned tells Lua that
				// one result is waiting there.
				LuaInterface.ToLua.PushObject(L, obj);
				return 1;
			}
			else
			{
				return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to ctor method: Nirvana.ChargeData.New");
			}
		}
		catch (System.Exception e)
		{
			// Exceptions from the constructor are converted into a Lua error rather than crossing
			// back into native code.
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int get_SessionId(System.IntPtr L)
	{
		// o is declared outside the try so the catch can tell whether the receiver was ever read.
		object o = null;

		try
		{
			// Slot 1 holds the receiver: for obj.SessionId in Lua, the instance comes first on the
			// stack.
			o = LuaInterface.ToLua.ToObject(L, 1);
			Nirvana.ChargeData obj = (Nirvana.ChargeData)o;
			System.String ret = obj.SessionId;
			LuaInterface.LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			// If slot 1 held nil, o stays null and the cast of null still succeeds, but reading
			// SessionId then throws; because o is null, the error reads "attempt to index
			// SessionId on a nil value" instead of the exception text.
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index SessionId on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int get_SessionType(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			// When slot 1 holds some other kind of object, the cast throws InvalidCastException
			// with o already set, so the catch passes on e.Message.
			Nirvana.ChargeData obj = (Nirvana.ChargeData)o;
			System.String ret = obj.SessionType;
			LuaInterface.LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index SessionType on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int get_OpenId(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Nirvana.ChargeData obj = (Nirvana.ChargeData)o;
			System.String ret = obj.OpenId;
			LuaInterface.LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index OpenId on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int get_OpenKey(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Nirvana.ChargeData obj = (Nirvana.ChargeData)o;
			System.String ret = obj.OpenKey;
			LuaInterface.LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index OpenKey on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int get_PayToken(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Nirvana.ChargeData obj = (Nirvana.ChargeData)o;
			System.String ret = obj.PayToken;
			LuaInterface.LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index PayToken on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int get_Pf(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Nirvana.ChargeData obj = (Nirvana.ChargeData)o;
			System.String ret = obj.Pf;
			LuaInterface.LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index Pf on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int get_PfKey(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Nirvana.ChargeData obj = (Nirvana.ChargeData)o;
			System.String ret = obj.PfKey;
			LuaInterface.LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index PfKey on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int get_Url(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Nirvana.ChargeData obj = (Nirvana.ChargeData)o;
			System.String ret = obj.Url;
			LuaInterface.LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index Url on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int get_TimeStamp(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Nirvana.ChargeData obj = (Nirvana.ChargeData)o;
			// TimeStamp is a string property here, so Lua receives it as a string, not a number.
			System.String ret = obj.TimeStamp;
			LuaInterface.LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index TimeStamp on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int get_OrderId(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Nirvana.ChargeData obj = (Nirvana.ChargeData)o;
			System.String ret = obj.OrderId;
			LuaInterface.LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index OrderId on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int get_Error(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Nirvana.ChargeData obj = (Nirvana.ChargeData)o;
			System.String ret = obj.Error;
			LuaInterface.LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index Error on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int get_ProductId(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Nirvana.ChargeData obj = (Nirvana.ChargeData)o;
			System.String ret = obj.ProductId;
			LuaInterface.LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index ProductId on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int get_DynamicParams(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			// The receiver is handled as in the string getters; only the push differs.
			Nirvana.ChargeData obj = (Nirvana.ChargeData)o;
			string[] ret = obj.DynamicParams;
			// ToLua.Push is used instead of lua_pushstring because the value is a string array.
			LuaInterface.ToLua.Push(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index DynamicParams on a nil value" : e.Message);
		}
	}
}
