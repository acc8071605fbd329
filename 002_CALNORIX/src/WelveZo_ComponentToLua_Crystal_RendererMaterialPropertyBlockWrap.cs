/// <summary>
/// Registers a Lua class named ComponentToLua_Crystal_RendererMaterialPropertyBlock for
/// WelveZo.ComponentToLua&lt;Crystal.RendererMaterialPropertyBlock&gt;. From Lua, an instance can
/// be built with a zero-argument New, a component can be looked up with GetCom from a number
/// truncated to Int32, and an instance can be turned into a string through __tostring.
/// </summary>
public class WelveZo_ComponentToLua_Crystal_RendererMaterialPropertyBlockWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		// BeginClass names typeof(object) as the base, and the three registrations must sit before
		// EndClass.
		L.BeginClass(typeof(global::WelveZo.ComponentToLua<global::Crystal.RendererMaterialPropertyBlock>), typeof(object), "ComponentToLua_Crystal_RendererMaterialPropertyBlock");
		L.RegFunction("GetCom", GetCom);
		L.RegFunction("New", _CreateWelveZo_ComponentToLua_Crystal_RendererMaterialPropertyBlock);
		L.RegFunction("__tostring", LuaInterface.ToLua.op_ToString);
		L.EndClass();
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int _CreateWelveZo_ComponentToLua_Crystal_RendererMaterialPropertyBlock(System.IntPtr L)
	{
		try
		{
			int count = LuaInterface.LuaDLL.lua_gettop(L);

			// Only a call with no arguments builds an instance. With one or more arguments,
			// luaL_throw raises the message below as a Lua error.
			if (count == 0)
			{
				global::WelveZo.ComponentToLua<global::Crystal.RendererMaterialPropertyBlock> obj = new global::WelveZo.ComponentToLua<global::Crystal.RendererMaterialPropertyBlock>();
				LuaInterface.ToLua.PushObject(L, obj);
				return 1;
			}
			else
			{
				return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to ctor method: WelveZo.ComponentToLua<Crystal.RendererMaterialPropertyBlock>.New");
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
			// A fractional number is truncated toward zero, so GetCom(4.8) looks up 4.
			System.Int32 arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 1);
			global::Crystal.RendererMaterialPropertyBlock o = global::WelveZo.ComponentToLua<global::Crystal.RendererMaterialPropertyBlock>.GetCom(arg0);
			// The result is cast to UnityEngine.Object so that the Push overload for Unity objects
			// is chosen.
			LuaInterface.ToLua.Push(L, (UnityEngine.Object)o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
}
