/*
 * Exposes the PanelManager singleton component to Lua with one static function, two instance
 * methods and two read-only properties. BeginClass names MonoSingleton<PanelManager> as the base
 * type of the Lua class. RegVar receives no setter, so ParentHandle and RootScale can be read from
 * Lua but not assigned. The property getters fetch self with ToObject rather than CheckObject, and
 * their catch blocks choose an error message depending on whether that fetch produced null.
 */
using System;
using LuaInterface;


public class CALNORIX_PanelManagerWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(CALNORIX.PanelManager), typeof(CALNORIX.MonoSingleton<CALNORIX.PanelManager>));
		L.RegFunction("GetScreenScale", new LuaCSFunction(GetScreenScale));
		L.RegFunction("SetScreenScale", new LuaCSFunction(SetScreenScale));
		L.RegFunction("RefreshUiCameraScale", new LuaCSFunction(RefreshUiCameraScale));
		L.RegFunction("__tostring", new LuaCSFunction(ToLua.op_ToString));
		L.RegVar("ParentHandle", new LuaCSFunction(get_ParentHandle), null);
		L.RegVar("RootScale", new LuaCSFunction(get_RootScale), null);
		L.EndClass();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetScreenScale(IntPtr L)
	{
		try
		{
			// GetScreenScale is static, so it takes no self and must be called with a dot.
			ToLua.CheckArgsCount(L, 0);
			System.Single o = CALNORIX.PanelManager.GetScreenScale();
			LuaDLL.lua_pushnumber(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetScreenScale(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			CALNORIX.PanelManager obj = (CALNORIX.PanelManager)ToLua.CheckObject(L, 1, typeof(CALNORIX.PanelManager));
			// The scale arrives as a double and is narrowed to Single for SetScreenScale.
			System.Single arg0 = (System.Single)LuaDLL.luaL_checknumber(L, 2);
			obj.SetScreenScale(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int RefreshUiCameraScale(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			CALNORIX.PanelManager obj = (CALNORIX.PanelManager)ToLua.CheckObject(L, 1, typeof(CALNORIX.PanelManager));
			// RefreshUiCameraScale takes no arguments beyond self and returns nothing.
			obj.RefreshUiCameraScale();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_ParentHandle(IntPtr L)
	{
		object o = null;

		try
		{
			// ToObject does not check the type; a non-PanelManager value makes the cast below
			// throw, and the catch then reports that exception's own message.
			o = ToLua.ToObject(L, 1);
			CALNORIX.PanelManager obj = (CALNORIX.PanelManager)o;
			System.Int32 ret = obj.ParentHandle;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			// If o is null, for example when indexed on nil, the cast succeeds but reading
			// ParentHandle throws, and this branch replaces the null-reference text with a
			// property-specific one.
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index ParentHandle on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_RootScale(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			CALNORIX.PanelManager obj = (CALNORIX.PanelManager)o;
			// RootScale is a Single, widened to double by lua_pushnumber.
			System.Single ret = obj.RootScale;
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index RootScale on a nil value" : e.Message);
		}
	}
}
