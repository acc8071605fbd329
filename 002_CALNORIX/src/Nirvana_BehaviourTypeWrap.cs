/// <summary>
/// Publishes the Nirvana.BehaviourType enum to Lua as a set of read-only constants. Register opens
/// an enum registration and binds each member name to a getter that pushes that enum value. It then
/// adds IntToEnum for converting plain numbers and closes with EndEnum. Each getter takes no
/// arguments and pushes exactly one value.
/// </summary>
public class Nirvana_BehaviourTypeWrap
{
	public Nirvana_BehaviourTypeWrap()
	{
	}

	public static void Register(LuaInterface.LuaState L)
	{
		L.BeginEnum(typeof(Nirvana.BehaviourType));
		L.RegVar("SelectServer", get_SelectServer, null);
		L.RegVar("CreateRole", get_CreateRole, null);
		L.RegVar("RoleLogin", get_RoleLogin, null);
		L.RegVar("LevelUp", get_LevelUp, null);
		L.RegVar("RoleLogout", get_RoleLogout, null);
		L.RegVar("ResetRoleName", get_ResetRoleName, null);
		L.RegVar("VipLevelUp", get_VipLevelUp, null);
		L.RegVar("GiftCodeUse", get_GiftCodeUse, null);
		// Count is registered like the other members, so Lua reads it as an ordinary BehaviourType
		// value.
		L.RegVar("Count", get_Count, null);
		L.RegFunction("IntToEnum", IntToEnum);
		L.EndEnum();
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_SelectServer(System.IntPtr L)
	{
		// The getter ignores whatever is on the stack and returns its constant as the single
		// result.
		LuaInterface.ToLua.Push(L, Nirvana.BehaviourType.SelectServer);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_CreateRole(System.IntPtr L)
	{
		LuaInterface.ToLua.Push(L, Nirvana.BehaviourType.CreateRole);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_RoleLogin(System.IntPtr L)
	{
		LuaInterface.ToLua.Push(L, Nirvana.BehaviourType.RoleLogin);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_LevelUp(System.IntPtr L)
	{
		LuaInterface.ToLua.Push(L, Nirvana.BehaviourType.LevelUp);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_RoleLogout(System.IntPtr L)
	{
		LuaInterface.ToLua.Push(L, Nirvana.BehaviourType.RoleLogout);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_ResetRoleName(System.IntPtr L)
	{
		LuaInterface.ToLua.Push(L, Nirvana.BehaviourType.ResetRoleName);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_VipLevelUp(System.IntPtr L)
	{
		LuaInterface.ToLua.Push(L, Nirvana.BehaviourType.VipLevelUp);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_GiftCodeUse(System.IntPtr L)
	{
		LuaInterface.ToLua.Push(L, Nirvana.BehaviourType.GiftCodeUse);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_Count(System.IntPtr L)
	{
		LuaInterface.ToLua.Push(L, Nirvana.BehaviourType.Count);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int IntToEnum(System.IntPtr L)
	{
		// lua_tonumber yields 0 for an argument that is neither a number nor a numeric string. The
		// cast then truncates toward zero, so 3.8 becomes 3.
		int arg0 = (int)LuaInterface.LuaDLL.lua_tonumber(L, 1);
		// The cast does not check that the integer names a member, so 99 still produces a
		// BehaviourType with that underlying value.
		Nirvana.BehaviourType o = (Nirvana.BehaviourType)arg0;
		LuaInterface.ToLua.Push(L, o);
		return 1;
	}
}
