/// <summary>
/// Binds two static Nirvana.DialogManager methods into a Lua library named DialogManager. Each
/// callback checks an exact argument count, reads the string arguments and turns each callback
/// argument into a System.Action before making the call, and returns 0 because nothing is pushed
/// back to Lua.
/// </summary>
public class Nirvana_DialogManagerWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		L.BeginStaticLibs("DialogManager");
		L.RegFunction("showMessage", showMessage);
		L.RegFunction("showConfirm", showConfirm);
		L.EndStaticLibs();
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int showMessage(System.IntPtr L)
	{
		try
		{
			// Exactly four arguments are expected: three strings, then the callback in slot 4.
			LuaInterface.ToLua.CheckArgsCount(L, 4);
			string arg0 = LuaInterface.ToLua.CheckString(L, 1);
			string arg1 = LuaInterface.ToLua.CheckString(L, 2);
			string arg2 = LuaInterface.ToLua.CheckString(L, 3);
			System.Action arg3 = null;
			LuaInterface.LuaTypes funcType4 = LuaInterface.LuaDLL.lua_type(L, 4);

			// A Lua function is wrapped into an Action by DelegateFactory; any other value goes
			// through CheckObject as an Action.
			if (funcType4 != LuaInterface.LuaTypes.LUA_TFUNCTION)
			{
				 arg3 = (System.Action)LuaInterface.ToLua.CheckObject(L, 4, typeof(System.Action));
			}
			else
			{
				LuaInterface.LuaFunction func = LuaInterface.ToLua.ToLuaFunction(L, 4);
				arg3 = DelegateFactory.CreateDelegate(typeof(System.Action), func) as System.Action;
			}

			Nirvana.DialogManager.showMessage(arg0, arg1, arg2, arg3);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int showConfirm(System.IntPtr L)
	{
		try
		{
			// Six arguments are read in order: three strings, an action, a string, then a second
			// action in slot 6.
			LuaInterface.ToLua.CheckArgsCount(L, 6);
			string arg0 = LuaInterface.ToLua.CheckString(L, 1);
			string arg1 = LuaInterface.ToLua.CheckString(L, 2);
			string arg2 = LuaInterface.ToLua.CheckString(L, 3);
			System.Action arg3 = null;
			LuaInterface.LuaTypes funcType4 = LuaInterface.LuaDLL.lua_type(L, 4);

			if (funcType4 != LuaInterface.LuaTypes.LUA_TFUNCTION)
			{
				 arg3 = (System.Action)LuaInterface.ToLua.CheckObject(L, 4, typeof(System.Action));
			}
			else
			{
				LuaInterface.LuaFunction func = LuaInterface.ToLua.ToLuaFunction(L, 4);
				arg3 = DelegateFactory.CreateDelegate(typeof(System.Action), func) as System.Action;
			}

			string arg4 = LuaInterface.ToLua.CheckString(L, 5);
			System.Action arg5 = null;
			LuaInterface.LuaTypes funcType6 = LuaInterface.LuaDLL.lua_type(L, 6);

			// Slot 6 gets the same function-or-Action handling as slot 4.
			if (funcType6 != LuaInterface.LuaTypes.LUA_TFUNCTION)
			{
				 arg5 = (System.Action)LuaInterface.ToLua.CheckObject(L, 6, typeof(System.Action));
			}
			else
			{
				LuaInterface.LuaFunction func = LuaInterface.ToLua.ToLuaFunction(L, 6);
				arg5 = DelegateFactory.CreateDelegate(typeof(System.Action), func) as System.Action;
			}

			Nirvana.DialogManager.showConfirm(arg0, arg1, arg2, arg3, arg4, arg5);
			// No values are returned to Lua; the dialog call is made only for its effect.
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
}
