/// <summary>
/// Registers a Lua class named ComponentToLua_CinemaDirector_Cutscene for the generic
/// WelveZo.ComponentToLua&lt;CinemaDirector.Cutscene&gt;, with a New constructor, a static GetCom
/// lookup and a __tostring metamethod. New accepts only an empty call. GetCom turns a Lua number,
/// truncated to Int32, into a Cutscene and pushes it back as a Unity object.
/// </summary>
public class WelveZo_ComponentToLua_CinemaDirector_CutsceneWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		L.BeginClass(typeof(global::WelveZo.ComponentToLua<global::CinemaDirector.Cutscene>), typeof(object), "ComponentToLua_CinemaDirector_Cutscene");
		L.RegFunction("GetCom", GetCom);
		L.RegFunction("New", _CreateWelveZo_ComponentToLua_CinemaDirector_Cutscene);
		L.RegFunction("__tostring", LuaInterface.ToLua.op_ToString);
		L.EndClass();
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int _CreateWelveZo_ComponentToLua_CinemaDirector_Cutscene(System.IntPtr L)
	{
		try
		{
			int count = LuaInterface.LuaDLL.lua_gettop(L);

			// The constructor takes no arguments, and any other argument count raises the error
			// below instead of building an instance.
			if (count == 0)
			{
				global::WelveZo.ComponentToLua<global::CinemaDirector.Cutscene> obj = new global::WelveZo.ComponentToLua<global::CinemaDirector.Cutscene>();
				LuaInterface.ToLua.PushObject(L, obj);
				return 1;
			}
			else
			{
				return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to ctor method: WelveZo.ComponentToLua<CinemaDirector.Cutscene>.New");
			}
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int GetCom(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			// A fractional number is truncated, so GetCom(4.8) looks up 4.
			System.Int32 arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 1);
			global::CinemaDirector.Cutscene o = global::WelveZo.ComponentToLua<global::CinemaDirector.Cutscene>.GetCom(arg0);
			// Casting to UnityEngine.Object selects the Push overload for Unity objects.
			LuaInterface.ToLua.Push(L, (UnityEngine.Object)o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
}
