/*
 * Gives Lua scripts a static table named LuaUIEventFuncsToLua for hooking click, press and drag
 * handlers onto a UI object given by a numeric id. Each wrapper checks the exact argument count,
 * converts the Lua values to C# types and forwards them to the matching
 * WelveZo.LuaUIEventFuncsToLua method. Register must run on a LuaState before any script calls
 * these functions. No wrapper returns values to Lua, and any failure becomes a Lua error instead
 * of a C# exception.
 */
using System;
using LuaInterface;

public class WelveZo_LuaUIEventFuncsToLuaWrap
{
	/// <summary>
	/// Opens the Lua table LuaUIEventFuncsToLua and places each wrapper in it under the given name,
	/// so Lua calls, for example, LuaUIEventFuncsToLua.SetNeedClick(id, 1). Every RegFunction call
	/// must sit between BeginStaticLibs and EndStaticLibs.
	/// </summary>
	public static void Register(LuaState L)
	{
		L.BeginStaticLibs("LuaUIEventFuncsToLua");
		L.RegFunction("RegisterLuaEvent", new LuaCSFunction(WelveZo_LuaUIEventFuncsToLuaWrap.RegisterLuaEvent));
		L.RegFunction("SetNeedClick", new LuaCSFunction(WelveZo_LuaUIEventFuncsToLuaWrap.SetNeedClick));
		L.RegFunction("SetNeedPress", new LuaCSFunction(WelveZo_LuaUIEventFuncsToLuaWrap.SetNeedPress));
		L.RegFunction("SetNeedDrag", new LuaCSFunction(WelveZo_LuaUIEventFuncsToLuaWrap.SetNeedDrag));
		L.RegFunction("AddClickEvent", new LuaCSFunction(WelveZo_LuaUIEventFuncsToLuaWrap.AddClickEvent));
		L.RegFunction("AddClickEventByObj", new LuaCSFunction(WelveZo_LuaUIEventFuncsToLuaWrap.AddClickEventByObj));
		L.RegFunction("AddPressEvent", new LuaCSFunction(WelveZo_LuaUIEventFuncsToLuaWrap.AddPressEvent));
		L.RegFunction("AddPressEventByObj", new LuaCSFunction(WelveZo_LuaUIEventFuncsToLuaWrap.AddPressEventByObj));
		L.RegFunction("AddDragEvent", new LuaCSFunction(WelveZo_LuaUIEventFuncsToLuaWrap.AddDragEvent));
		L.RegFunction("AddDragEventByObj", new LuaCSFunction(WelveZo_LuaUIEventFuncsToLuaWrap.AddDragEventByObj));
		L.EndStaticLibs();
	}

	/// <summary>
	/// The attribute lets native Lua code call this static method on ahead-of-time builds such as
	/// IL2CPP. The function needs exactly four arguments: a numeric id, then three Lua functions. A
	/// wrong count or a non-function argument raises a Lua error before anything is forwarded.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int RegisterLuaEvent(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 4);
			// The cast truncates the Lua number toward zero, so an id of 12.9 becomes 12.
			int objId = (int)LuaDLL.luaL_checknumber(L, 1);
			LuaFunction clickFun = ToLua.CheckLuaFunction(L, 2);
			LuaFunction pressFun = ToLua.CheckLuaFunction(L, 3);
			LuaFunction dragFun = ToLua.CheckLuaFunction(L, 4);
			WelveZo.LuaUIEventFuncsToLua.RegisterLuaEvent(objId, clickFun, pressFun, dragFun);
			// Zero tells Lua that no return values were pushed.
			result = 0;
		}
		catch (Exception e)
		{
			// Any exception, including one thrown inside the forwarded call, becomes a Lua error
			// and does not cross into native code.
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int SetNeedClick(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 2);
			int objId = (int)LuaDLL.luaL_checknumber(L, 1);
			// The flag is read as a number, not a Lua boolean, so callers pass a value such as 0
			// or 1. Passing true fails the number check.
			int value = (int)LuaDLL.luaL_checknumber(L, 2);
			WelveZo.LuaUIEventFuncsToLua.SetNeedClick(objId, value);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int SetNeedPress(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 2);
			int objId = (int)LuaDLL.luaL_checknumber(L, 1);
			int value = (int)LuaDLL.luaL_checknumber(L, 2);
			WelveZo.LuaUIEventFuncsToLua.SetNeedPress(objId, value);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int SetNeedDrag(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 2);
			int objId = (int)LuaDLL.luaL_checknumber(L, 1);
			int value = (int)LuaDLL.luaL_checknumber(L, 2);
			WelveZo.LuaUIEventFuncsToLua.SetNeedDrag(objId, value);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int AddClickEvent(IntPtr L)
	{
		int result;
		try
		{
			// Each Add* wrapper takes one id and one callback, unlike RegisterLuaEvent, so click,
			// press and drag handlers can be attached separately.
			ToLua.CheckArgsCount(L, 2);
			int objId = (int)LuaDLL.luaL_checknumber(L, 1);
			LuaFunction clickFun = ToLua.CheckLuaFunction(L, 2);
			WelveZo.LuaUIEventFuncsToLua.AddClickEvent(objId, clickFun);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int AddClickEventByObj(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 2);
			// The ByObj variants read the same two arguments as their plain counterparts and
			// differ only in the WelveZo method they forward to.
			int objId = (int)LuaDLL.luaL_checknumber(L, 1);
			LuaFunction clickFun = ToLua.CheckLuaFunction(L, 2);
			WelveZo.LuaUIEventFuncsToLua.AddClickEventByObj(objId, clickFun);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int AddPressEvent(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 2);
			int objId = (int)LuaDLL.luaL_checknumber(L, 1);
			LuaFunction pressFun = ToLua.CheckLuaFunction(L, 2);
			WelveZo.LuaUIEventFuncsToLua.AddPressEvent(objId, pressFun);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int AddPressEventByObj(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 2);
			int objId = (int)LuaDLL.luaL_checknumber(L, 1);
			LuaFunction pressFun = ToLua.CheckLuaFunction(L, 2);
			WelveZo.LuaUIEventFuncsToLua.AddPressEventByObj(objId, pressFun);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int AddDragEvent(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 2);
			int objId = (int)LuaDLL.luaL_checknumber(L, 1);
			LuaFunction dragFun = ToLua.CheckLuaFunction(L, 2);
			WelveZo.LuaUIEventFuncsToLua.AddDragEvent(objId, dragFun);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int AddDragEventByObj(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 2);
			int objId = (int)LuaDLL.luaL_checknumber(L, 1);
			LuaFunction dragFun = ToLua.CheckLuaFunction(L, 2);
			WelveZo.LuaUIEventFuncsToLua.AddDragEventByObj(objId, dragFun);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}
}
