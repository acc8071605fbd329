/// <summary>
/// Exposes Unity's QueueMode enum to Lua through ToLua: Register adds a read-only field for each
/// value and an IntToEnum converter between BeginEnum and EndEnum, and each callback pushes one
/// value and returns 1 as its Lua result count.
/// </summary>
public class UnityEngine_QueueModeWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		L.BeginEnum(typeof(UnityEngine.QueueMode));
		// Passing null as the setter leaves the field with no setter on the Lua side.
		L.RegVar("CompleteOthers", get_CompleteOthers, null);
		L.RegVar("PlayNow", get_PlayNow, null);
		L.RegFunction("IntToEnum", IntToEnum);
		L.EndEnum();
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_CompleteOthers(System.IntPtr L)
	{
		LuaInterface.ToLua.Push(L, UnityEngine.QueueMode.CompleteOthers);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_PlayNow(System.IntPtr L)
	{
		LuaInterface.ToLua.Push(L, UnityEngine.QueueMode.PlayNow);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int IntToEnum(System.IntPtr L)
	{
		// lua_tonumber returns a double, so the int cast truncates, e.g. 1.9 becomes 1.
		int arg0 = (int)LuaInterface.LuaDLL.lua_tonumber(L, 1);
		UnityEngine.QueueMode o = (UnityEngine.QueueMode)arg0;
		LuaInterface.ToLua.Push(L, o);
		return 1;
	}
}
