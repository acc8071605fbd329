/*
 * Exposes NetworkManager to Lua as a subclass of its singleton base, adding an instance method
 * Connect and a read-write onRecvMsg field. The setter accepts either a Lua function, wrapped into
 * an Action<UInt32, UInt16>, or an existing delegate of that type.
 */
using System;
using LuaInterface;


public class CALNORIX_NetworkManagerWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(CALNORIX.NetworkManager), typeof(CALNORIX.MonoSingleton<CALNORIX.NetworkManager>));
		L.RegFunction("Connect", new LuaCSFunction(Connect));
		L.RegFunction("__tostring", new LuaCSFunction(ToLua.op_ToString));
		L.RegVar("onRecvMsg", new LuaCSFunction(get_onRecvMsg), new LuaCSFunction(set_onRecvMsg));
		L.EndClass();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Connect(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 3);
			// Slot 1 is the instance, so Lua calls this with colon syntax, as manager:Connect(s,
			// n), giving three stack values.
			CALNORIX.NetworkManager obj = (CALNORIX.NetworkManager)ToLua.CheckObject(L, 1, typeof(CALNORIX.NetworkManager));
			System.String arg0 = ToLua.CheckString(L, 2);
			System.Int32 arg1 = (System.Int32)LuaDLL.luaL_checknumber(L, 3);
			System.UInt32 o = obj.Connect(arg0, arg1);
			// The UInt32 result is pushed as an integer.
			LuaDLL.lua_pushinteger(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_onRecvMsg(IntPtr L)
	{
		object o = null;

		try
		{
			// ToObject returns the raw value without a type check: a nil receiver yields the
			// index-on-nil message, while a wrong type fails the cast and reports e.Message.
			o = ToLua.ToObject(L, 1);
			CALNORIX.NetworkManager obj = (CALNORIX.NetworkManager)o;
			System.Action<System.UInt32, System.UInt16> ret = obj.onRecvMsg;
			ToLua.Push(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index onRecvMsg on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_onRecvMsg(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			CALNORIX.NetworkManager obj = (CALNORIX.NetworkManager)o;
			System.Action<System.UInt32, System.UInt16> arg0 = null;
			LuaTypes funcType2 = LuaDLL.lua_type(L, 2);

			// Anything other than a Lua function must already be an Action<UInt32, UInt16> object,
			// or CheckObject raises a type error.
			if (funcType2 != LuaTypes.LUA_TFUNCTION)
			{
				arg0 = (System.Action<System.UInt32, System.UInt16>)ToLua.CheckObject(L, 2, typeof(System.Action<System.UInt32, System.UInt16>));
			}
			else
			{
				// The Lua function is wrapped by DelegateFactory so C# can invoke it with its two
				// arguments.
				LuaFunction func = ToLua.ToLuaFunction(L, 2);
				arg0 = DelegateFactory.CreateDelegate(typeof(System.Action<System.UInt32, System.UInt16>), func) as System.Action<System.UInt32, System.UInt16>;
			}

			obj.onRecvMsg = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index onRecvMsg on a nil value" : e.Message);
		}
	}
}
