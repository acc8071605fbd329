/// <summary>
/// Exposes three static Nirvana.DeviceTool calls to Lua as the DeviceTool library; each is a
/// callback that takes no arguments, calls the C# method and pushes its single result.
/// </summary>
public class Nirvana_DeviceToolWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		L.BeginStaticLibs("DeviceTool");
		L.RegFunction("GetUniqueID", GetUniqueID);
		L.RegFunction("GetUUID", GetUUID);
		L.RegFunction("GetBatteryLevel", GetBatteryLevel);
		L.EndStaticLibs();
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int GetUniqueID(System.IntPtr L)
	{
		try
		{
			// CheckArgsCount requires exactly zero arguments, so DeviceTool.GetUniqueID(x) raises
			// a Lua error before the device call runs.
			LuaInterface.ToLua.CheckArgsCount(L, 0);
			string o = Nirvana.DeviceTool.GetUniqueID();
			LuaInterface.LuaDLL.lua_pushstring(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int GetUUID(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 0);
			string o = Nirvana.DeviceTool.GetUUID();
			LuaInterface.LuaDLL.lua_pushstring(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int GetBatteryLevel(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 0);
			int o = Nirvana.DeviceTool.GetBatteryLevel();
			// The battery level is an int, so it is pushed with lua_pushinteger rather than as a
			// string like the two IDs.
			LuaInterface.LuaDLL.lua_pushinteger(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
}
