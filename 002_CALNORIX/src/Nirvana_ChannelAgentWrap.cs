/// <summary>
/// Exposes the static Nirvana.ChannelAgent API to Lua as a table named ChannelAgent, using ToLua.
/// Register must run on a LuaState before any script uses that table. Each wrapper then checks the
/// arguments on the Lua stack, converts them to C# values, calls the matching ChannelAgent method,
/// pushes any result and returns how many values it pushed. A thrown exception is caught and turned
/// into a Lua error by toluaL_exception, so it does not cross into native code. Delegates flow the
/// other way: functions such as LoginCallBack build delegate objects from Lua functions, optionally
/// bound to a table, and the Set* functions accept either such a delegate or a raw Lua function and
/// hand it to ChannelAgent.
/// </summary>
public class Nirvana_ChannelAgentWrap
{
	/// <summary>
	/// Publishes every wrapper below under its Lua name. BeginStaticLibs and EndStaticLibs must
	/// bracket the RegFunction calls, because the registrations go into the library opened by
	/// BeginStaticLibs. Lua code that reads ChannelAgent before this runs finds none of these
	/// functions.
	/// </summary>
	public static void Register(LuaInterface.LuaState L)
	{
		// Each RegFunction adds a key to the ChannelAgent table. The Lua name is the first
		// argument and may differ from the C# method name, as in the last seven entries.
		L.BeginStaticLibs("ChannelAgent");
		L.RegFunction("Init", Init);
		L.RegFunction("Login", Login);
		L.RegFunction("GetAgentId", GetAgentId);
		L.RegFunction("Logout", Logout);
		L.RegFunction("Charge", Charge);
		L.RegFunction("Pay", Pay);
		L.RegFunction("GetProductId", GetProductId);
		L.RegFunction("BehaviourTrigger", BehaviourTrigger);
		L.RegFunction("BehaviourTriggerParam", BehaviourTriggerParam);
		L.RegFunction("SDKHasUpdateVoid", SDKHasUpdateVoid);
		L.RegFunction("NeedHotCloud", NeedHotCloud);
		L.RegFunction("OpenWebView", OpenWebView);
		L.RegFunction("FacebookActive", FacebookActive);
		L.RegFunction("GetSDKInfo", GetSDKInfo);
		L.RegFunction("ConnectSdkGM", ConnectSdkGM);
		L.RegFunction("SdkShared", SdkShared);
		L.RegFunction("SetSdkNotify", SetSdkNotify);
		L.RegFunction("IOSPayVerifyResult", IOSPayVerifyResult);
		// The Set* entries from here install handlers in ChannelAgent. They are separate from the
		// bare-named entries below, which only build delegate values and install nothing.
		L.RegFunction("SetLoginCallBack", SetLoginCallBack);
		L.RegFunction("SetLogoutCallBack", SetLogoutCallBack);
		L.RegFunction("SetUserInfoRefreshAction", SetUserInfoRefreshAction);
		L.RegFunction("SetDoExitAction", SetDoExitAction);
		L.RegFunction("SetChargeCallBack", SetChargeCallBack);
		L.RegFunction("SetPayCallBack", SetPayCallBack);
		L.RegFunction("SetInitCallBack", SetInitCallBack);
		// From here the Lua names LoginCallBack through InitCallBack map to the
		// Nirvana_ChannelAgent_* constructors. In Lua, ChannelAgent.LoginCallBack(fn) returns a
		// delegate that can then be passed to ChannelAgent.SetLoginCallBack.
		L.RegFunction("LoginCallBack", Nirvana_ChannelAgent_LoginCallBack);
		L.RegFunction("LogoutCallBack", Nirvana_ChannelAgent_LogoutCallBack);
		L.RegFunction("UserInfoRefreshAction", Nirvana_ChannelAgent_UserInfoRefreshAction);
		L.RegFunction("DoExitAction", Nirvana_ChannelAgent_DoExitAction);
		L.RegFunction("ChargeCallBack", Nirvana_ChannelAgent_ChargeCallBack);
		L.RegFunction("PayCallBack", Nirvana_ChannelAgent_PayCallBack);
		L.RegFunction("InitCallBack", Nirvana_ChannelAgent_InitCallBack);
		L.EndStaticLibs();
	}

	/// <summary>
	/// The attribute marks this static method as a LuaCSFunction that native Lua calls back into,
	/// which ahead-of-time compiled builds need in order to produce a callable entry point. The int
	/// it returns is the number of values left on the Lua stack as results.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int Init(System.IntPtr L)
	{
		try
		{
			// Raises an error, caught below, if Lua passed any arguments. For example,
			// ChannelAgent.Init(1) fails instead of silently ignoring the 1.
			LuaInterface.ToLua.CheckArgsCount(L, 0);
			Nirvana.ChannelAgent.Init();
			// Zero results, so the Lua call evaluates to nothing.
			return 0;
		}
		catch(System.Exception e)
		{
			// Converts the C# exception into a Lua error raised in the calling script. That covers
			// both argument-check failures and anything thrown inside ChannelAgent.
			return LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int Login(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 0);
			Nirvana.ChannelAgent.Login();
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int GetAgentId(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 0);
			// The agent id is read as a string, so Lua receives a string and not a number.
			var value = Nirvana.ChannelAgent.GetAgentId();
			LuaInterface.LuaDLL.lua_pushstring(L, value);
			// One value, the string pushed just above, is returned to Lua.
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int Logout(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 0);
			Nirvana.ChannelAgent.Logout();
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int Charge(System.IntPtr L)
	{
		try
		{
			// Charge needs exactly three arguments: two strings and then a number.
			LuaInterface.ToLua.CheckArgsCount(L, 3);
			System.String arg0 = LuaInterface.ToLua.CheckString(L, 1);
			System.String arg1 = LuaInterface.ToLua.CheckString(L, 2);
			// luaL_checknumber yields a double, and the cast truncates toward zero. For example,
			// 6.9 from Lua becomes 6 and -2.5 becomes -2, so a fractional amount loses its
			// fraction before Charge sees it.
			System.Int32 arg2 = (System.Int32)LuaInterface.LuaDLL.luaL_checknumber(L, 3);
			Nirvana.ChannelAgent.Charge(arg0, arg1, arg2);
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int Pay(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			// The single argument must be a PayRequest object already held by Lua as userdata. A
			// plain Lua table is rejected by CheckObject and reported as a Lua error.
			Nirvana.PayRequest arg0 = (Nirvana.PayRequest)LuaInterface.ToLua.CheckObject(L, 1, typeof(Nirvana.PayRequest));
			Nirvana.ChannelAgent.Pay(arg0);
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int GetProductId(System.IntPtr L)
	{
		try
		{
			// One string key in, one string out.
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			System.String arg0 = LuaInterface.ToLua.CheckString(L, 1);
			var value = Nirvana.ChannelAgent.GetProductId(arg0);
			LuaInterface.LuaDLL.lua_pushstring(L, value);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int BehaviourTrigger(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			// The enum value is expected as a boxed BehaviourType object pushed from C#, not as a
			// Lua number. CheckObject verifies that type before the cast.
			Nirvana.BehaviourType arg0 = (Nirvana.BehaviourType)LuaInterface.ToLua.CheckObject(L, 1, typeof(Nirvana.BehaviourType));
			Nirvana.ChannelAgent.BehaviourTrigger(arg0);
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int BehaviourTriggerParam(System.IntPtr L)
	{
		try
		{
			// There is no fixed argument count here. The stack size decides how many string
			// parameters follow the enum.
			int count = LuaInterface.LuaDLL.lua_gettop(L);
			Nirvana.BehaviourType arg0 = (Nirvana.BehaviourType)LuaInterface.ToLua.CheckObject(L, 1, typeof(Nirvana.BehaviourType));
			// Strings are read from stack position 2 up to the top. For example,
			// BehaviourTriggerParam(t, "a", "b", "c") gives count 4 and reads 3 strings. With only
			// the enum, count - 1 is 0, so no strings are requested.
			System.String[] arg1 = LuaInterface.ToLua.CheckParamsString(L, 2, count - 1);
			Nirvana.ChannelAgent.BehaviourTriggerParam(arg0, arg1);
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int SDKHasUpdateVoid(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 0);
			// The SDK's answer is pushed as a Lua boolean and returned as one result.
			var value = Nirvana.ChannelAgent.SDKHasUpdateVoid();
			LuaInterface.LuaDLL.lua_pushboolean(L, value);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int NeedHotCloud(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 0);
			// Same shape as SDKHasUpdateVoid: no arguments and one boolean result.
			var value = Nirvana.ChannelAgent.NeedHotCloud();
			LuaInterface.LuaDLL.lua_pushboolean(L, value);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int OpenWebView(System.IntPtr L)
	{
		try
		{
			// Exactly one string argument, passed unchanged to ChannelAgent.OpenWebView.
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			System.String arg0 = LuaInterface.ToLua.CheckString(L, 1);
			Nirvana.ChannelAgent.OpenWebView(arg0);
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int FacebookActive(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			System.String arg0 = LuaInterface.ToLua.CheckString(L, 1);
			Nirvana.ChannelAgent.FacebookActive(arg0);
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int GetSDKInfo(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 0);
			var value = Nirvana.ChannelAgent.GetSDKInfo();
			// PushObject hands whatever GetSDKInfo returns to Lua as a C# object, so Lua sees
			// userdata and not a converted Lua table.
			LuaInterface.ToLua.PushObject(L, value);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int ConnectSdkGM(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 0);
			Nirvana.ChannelAgent.ConnectSdkGM();
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int SdkShared(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			System.String arg0 = LuaInterface.ToLua.CheckString(L, 1);
			Nirvana.ChannelAgent.SdkShared(arg0);
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int SetSdkNotify(System.IntPtr L)
	{
		try
		{
			// Two arguments: a string and then a boolean. luaL_checkboolean on position 2 rejects
			// other types.
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			System.String arg0 = LuaInterface.ToLua.CheckString(L, 1);
			System.Boolean arg1 = LuaInterface.LuaDLL.luaL_checkboolean(L, 2);
			Nirvana.ChannelAgent.SetSdkNotify(arg0, arg1);
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int IOSPayVerifyResult(System.IntPtr L)
	{
		try
		{
			// The verification result travels as one string. Any parsing of it happens inside
			// ChannelAgent.
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			System.String arg0 = LuaInterface.ToLua.CheckString(L, 1);
			Nirvana.ChannelAgent.IOSPayVerifyResult(arg0);
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int SetLoginCallBack(System.IntPtr L)
	{
		try
		{
			// Accepts one argument in either of two forms, chosen by its Lua type in the branch
			// below.
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			Nirvana.ChannelAgent.LoginCallBack arg0 = null;
			LuaInterface.LuaTypes funcType = LuaInterface.LuaDLL.lua_type(L, 1);
			
			// Anything that is not a Lua function must already be a LoginCallBack delegate, for
			// example one made by ChannelAgent.LoginCallBack(fn). CheckObject raises an error for
			// any other type.
			if (funcType != LuaInterface.LuaTypes.LUA_TFUNCTION)
			{
				 arg0 = (Nirvana.ChannelAgent.LoginCallBack)LuaInterface.ToLua.CheckObject(L, 1, typeof(Nirvana.ChannelAgent.LoginCallBack));
			}
			else
			{
				// A raw Lua function is wrapped by DelegateFactory into a LoginCallBack, so Lua
				// can pass a function directly without calling the constructor first.
				LuaInterface.LuaFunction func = LuaInterface.ToLua.ToLuaFunction(L, 1);
				arg0 = DelegateFactory.CreateDelegate(typeof(Nirvana.ChannelAgent.LoginCallBack), func) as Nirvana.ChannelAgent.LoginCallBack;
			}
			// Whichever branch produced it, the delegate goes to ChannelAgent, which decides when
			// it runs.
			Nirvana.ChannelAgent.SetLoginCallBack(arg0);
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int SetLogoutCallBack(System.IntPtr L)
	{
		try
		{
			// Same two-way handling as SetLoginCallBack, but the delegate type is LogoutCallBack.
			// A delegate built for a different callback type fails the CheckObject type check.
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			Nirvana.ChannelAgent.LogoutCallBack arg0 = null;
			LuaInterface.LuaTypes funcType = LuaInterface.LuaDLL.lua_type(L, 1);
			
			if (funcType != LuaInterface.LuaTypes.LUA_TFUNCTION)
			{
				 arg0 = (Nirvana.ChannelAgent.LogoutCallBack)LuaInterface.ToLua.CheckObject(L, 1, typeof(Nirvana.ChannelAgent.LogoutCallBack));
			}
			else
			{
				LuaInterface.LuaFunction func = LuaInterface.ToLua.ToLuaFunction(L, 1);
				arg0 = DelegateFactory.CreateDelegate(typeof(Nirvana.ChannelAgent.LogoutCallBack), func) as Nirvana.ChannelAgent.LogoutCallBack;
			}
			Nirvana.ChannelAgent.SetLogoutCallBack(arg0);
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int SetUserInfoRefreshAction(System.IntPtr L)
	{
		try
		{
			// Same pattern again, typed as UserInfoRefreshAction.
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			Nirvana.ChannelAgent.UserInfoRefreshAction arg0 = null;
			LuaInterface.LuaTypes funcType = LuaInterface.LuaDLL.lua_type(L, 1);
			
			if (funcType != LuaInterface.LuaTypes.LUA_TFUNCTION)
			{
				 arg0 = (Nirvana.ChannelAgent.UserInfoRefreshAction)LuaInterface.ToLua.CheckObject(L, 1, typeof(Nirvana.ChannelAgent.UserInfoRefreshAction));
			}
			else
			{
				LuaInterface.LuaFunction func = LuaInterface.ToLua.ToLuaFunction(L, 1);
				arg0 = DelegateFactory.CreateDelegate(typeof(Nirvana.ChannelAgent.UserInfoRefreshAction), func) as Nirvana.ChannelAgent.UserInfoRefreshAction;
			}
			Nirvana.ChannelAgent.SetUserInfoRefreshAction(arg0);
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int SetDoExitAction(System.IntPtr L)
	{
		try
		{
			// Same pattern, typed as DoExitAction. Either a prebuilt delegate or a raw Lua
			// function is accepted.
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			Nirvana.ChannelAgent.DoExitAction arg0 = null;
			LuaInterface.LuaTypes funcType = LuaInterface.LuaDLL.lua_type(L, 1);
			
			if (funcType != LuaInterface.LuaTypes.LUA_TFUNCTION)
			{
				 arg0 = (Nirvana.ChannelAgent.DoExitAction)LuaInterface.ToLua.CheckObject(L, 1, typeof(Nirvana.ChannelAgent.DoExitAction));
			}
			else
			{
				LuaInterface.LuaFunction func = LuaInterface.ToLua.ToLuaFunction(L, 1);
				arg0 = DelegateFactory.CreateDelegate(typeof(Nirvana.ChannelAgent.DoExitAction), func) as Nirvana.ChannelAgent.DoExitAction;
			}
			Nirvana.ChannelAgent.SetDoExitAction(arg0);
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int SetChargeCallBack(System.IntPtr L)
	{
		try
		{
			// Same pattern, typed as ChargeCallBack, which is separate from PayCallBack below. The
			// handler set here is the ChargeCallBack passed to SetChargeCallBack, not the one for
			// Pay.
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			Nirvana.ChannelAgent.ChargeCallBack arg0 = null;
			LuaInterface.LuaTypes funcType = LuaInterface.LuaDLL.lua_type(L, 1);
			
			if (funcType != LuaInterface.LuaTypes.LUA_TFUNCTION)
			{
				 arg0 = (Nirvana.ChannelAgent.ChargeCallBack)LuaInterface.ToLua.CheckObject(L, 1, typeof(Nirvana.ChannelAgent.ChargeCallBack));
			}
			else
			{
				LuaInterface.LuaFunction func = LuaInterface.ToLua.ToLuaFunction(L, 1);
				arg0 = DelegateFactory.CreateDelegate(typeof(Nirvana.ChannelAgent.ChargeCallBack), func) as Nirvana.ChannelAgent.ChargeCallBack;
			}
			Nirvana.ChannelAgent.SetChargeCallBack(arg0);
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int SetPayCallBack(System.IntPtr L)
	{
		try
		{
			// Same pattern, typed as PayCallBack.
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			Nirvana.ChannelAgent.PayCallBack arg0 = null;
			LuaInterface.LuaTypes funcType = LuaInterface.LuaDLL.lua_type(L, 1);
			
			if (funcType != LuaInterface.LuaTypes.LUA_TFUNCTION)
			{
				 arg0 = (Nirvana.ChannelAgent.PayCallBack)LuaInterface.ToLua.CheckObject(L, 1, typeof(Nirvana.ChannelAgent.PayCallBack));
			}
			else
			{
				LuaInterface.LuaFunction func = LuaInterface.ToLua.ToLuaFunction(L, 1);
				arg0 = DelegateFactory.CreateDelegate(typeof(Nirvana.ChannelAgent.PayCallBack), func) as Nirvana.ChannelAgent.PayCallBack;
			}
			Nirvana.ChannelAgent.SetPayCallBack(arg0);
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int SetInitCallBack(System.IntPtr L)
	{
		try
		{
			// Same pattern, typed as InitCallBack.
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			Nirvana.ChannelAgent.InitCallBack arg0 = null;
			LuaInterface.LuaTypes funcType = LuaInterface.LuaDLL.lua_type(L, 1);
			
			if (funcType != LuaInterface.LuaTypes.LUA_TFUNCTION)
			{
				 arg0 = (Nirvana.ChannelAgent.InitCallBack)LuaInterface.ToLua.CheckObject(L, 1, typeof(Nirvana.ChannelAgent.InitCallBack));
			}
			else
			{
				LuaInterface.LuaFunction func = LuaInterface.ToLua.ToLuaFunction(L, 1);
				arg0 = DelegateFactory.CreateDelegate(typeof(Nirvana.ChannelAgent.InitCallBack), func) as Nirvana.ChannelAgent.InitCallBack;
			}
			Nirvana.ChannelAgent.SetInitCallBack(arg0);
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int Nirvana_ChannelAgent_LoginCallBack(System.IntPtr L)
	{
		try
		{
			// The argument count selects between a plain function delegate and one bound to a self
			// table.
			int count = LuaInterface.LuaDLL.lua_gettop(L);
			// Position 1 must be a Lua function in both cases. Any other value raises an error
			// before a delegate is built.
			var func = LuaInterface.ToLua.CheckLuaFunction(L, 1);
			
			// With one argument the delegate calls the function as is.
			if (count == 1)
			{
				var obj = DelegateFactory.CreateDelegate(typeof(Nirvana.ChannelAgent.LoginCallBack), func);
				LuaInterface.ToLua.Push(L, obj);
			}
			else
			{
				// With two or more arguments, position 2 must be a table. It is handed to
				// DelegateFactory along with the function, so a method-style handler such as
				// obj.OnLogin can be given with obj as self.
				var self = LuaInterface.ToLua.CheckLuaTable(L, 2);
				var obj = DelegateFactory.CreateDelegate(typeof(Nirvana.ChannelAgent.LoginCallBack), func, self);
				LuaInterface.ToLua.Push(L, obj);
			}
			// Returns the single delegate pushed in either branch.
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
	}
	
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int Nirvana_ChannelAgent_LogoutCallBack(System.IntPtr L)
	{
		try
		{
			// Same constructor logic as LoginCallBack, producing a LogoutCallBack.
			int count = LuaInterface.LuaDLL.lua_gettop(L);
			var func = LuaInterface.ToLua.CheckLuaFunction(L, 1);
			
			if (count == 1)
			{
				var obj = DelegateFactory.CreateDelegate(typeof(Nirvana.ChannelAgent.LogoutCallBack), func);
				LuaInterface.ToLua.Push(L, obj);
			}
			else
			{
				var self = LuaInterface.ToLua.CheckLuaTable(L, 2);
				var obj = DelegateFactory.CreateDelegate(typeof(Nirvana.ChannelAgent.LogoutCallBack), func, self);
				LuaInterface.ToLua.Push(L, obj);
			}
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
	}
	
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int Nirvana_ChannelAgent_UserInfoRefreshAction(System.IntPtr L)
	{
		try
		{
			// Same constructor logic, producing a UserInfoRefreshAction.
			int count = LuaInterface.LuaDLL.lua_gettop(L);
			var func = LuaInterface.ToLua.CheckLuaFunction(L, 1);
			
			if (count == 1)
			{
				var obj = DelegateFactory.CreateDelegate(typeof(Nirvana.ChannelAgent.UserInfoRefreshAction), func);
				LuaInterface.ToLua.Push(L, obj);
			}
			else
			{
				var self = LuaInterface.ToLua.CheckLuaTable(L, 2);
				var obj = DelegateFactory.CreateDelegate(typeof(Nirvana.ChannelAgent.UserInfoRefreshAction), func, self);
				LuaInterface.ToLua.Push(L, obj);
			}
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
	}
	
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int Nirvana_ChannelAgent_DoExitAction(System.IntPtr L)
	{
		try
		{
			// Same constructor logic, producing a DoExitAction.
			int count = LuaInterface.LuaDLL.lua_gettop(L);
			var func = LuaInterface.ToLua.CheckLuaFunction(L, 1);
			
			if (count == 1)
			{
				var obj = DelegateFactory.CreateDelegate(typeof(Nirvana.ChannelAgent.DoExitAction), func);
				LuaInterface.ToLua.Push(L, obj);
			}
			else
			{
				var self = LuaInterface.ToLua.CheckLuaTable(L, 2);
				var obj = DelegateFactory.CreateDelegate(typeof(Nirvana.ChannelAgent.DoExitAction), func, self);
				LuaInterface.ToLua.Push(L, obj);
			}
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
	}
	
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int Nirvana_ChannelAgent_ChargeCallBack(System.IntPtr L)
	{
		try
		{
			// Same constructor logic, producing a ChargeCallBack.
			int count = LuaInterface.LuaDLL.lua_gettop(L);
			var func = LuaInterface.ToLua.CheckLuaFunction(L, 1);
			
			if (count == 1)
			{
				var obj = DelegateFactory.CreateDelegate(typeof(Nirvana.ChannelAgent.ChargeCallBack), func);
				LuaInterface.ToLua.Push(L, obj);
			}
			else
			{
				var self = LuaInterface.ToLua.CheckLuaTable(L, 2);
				var obj = DelegateFactory.CreateDelegate(typeof(Nirvana.ChannelAgent.ChargeCallBack), func, self);
				LuaInterface.ToLua.Push(L, obj);
			}
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
	}
	
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int Nirvana_ChannelAgent_PayCallBack(System.IntPtr L)
	{
		try
		{
			// Same constructor logic, producing a PayCallBack.
			int count = LuaInterface.LuaDLL.lua_gettop(L);
			var func = LuaInterface.ToLua.CheckLuaFunction(L, 1);
			
			if (count == 1)
			{
				var obj = DelegateFactory.CreateDelegate(typeof(Nirvana.ChannelAgent.PayCallBack), func);
				LuaInterface.ToLua.Push(L, obj);
			}
			else
			{
				var self = LuaInterface.ToLua.CheckLuaTable(L, 2);
				var obj = DelegateFactory.CreateDelegate(typeof(Nirvana.ChannelAgent.PayCallBack), func, self);
				LuaInterface.ToLua.Push(L, obj);
			}
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
	}
	
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int Nirvana_ChannelAgent_InitCallBack(System.IntPtr L)
	{
		try
		{
			// Same constructor logic, producing an InitCallBack.
			int count = LuaInterface.LuaDLL.lua_gettop(L);
			var func = LuaInterface.ToLua.CheckLuaFunction(L, 1);
			
			if (count == 1)
			{
				var obj = DelegateFactory.CreateDelegate(typeof(Nirvana.ChannelAgent.InitCallBack), func);
				LuaInterface.ToLua.Push(L, obj);
			}
			else
			{
				var self = LuaInterface.ToLua.CheckLuaTable(L, 2);
				var obj = DelegateFactory.CreateDelegate(typeof(Nirvana.ChannelAgent.InitCallBack), func, self);
				LuaInterface.ToLua.Push(L, obj);
			}
			// One delegate is returned, ready to pass to SetInitCallBack.
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
	}
}
