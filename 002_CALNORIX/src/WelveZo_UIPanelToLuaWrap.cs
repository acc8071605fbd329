/*
 * Exposes panel operations to Lua as the static table UIPanelToLua, forwarding each call to the
 * same-named static method on WelveZo.UIPanelToLua, keyed by an integer component handle in
 * argument 1. Each callback checks the exact argument count, converts the Lua arguments, makes the
 * call and returns the number of results pushed, with C# exceptions becoming Lua errors. Size and
 * depth setters truncate their numbers to int and alpha is narrowed to float. The width, height
 * and clip getters hand back floats as Lua numbers.
 */
using System;
using DG.Tweening;
using LuaInterface;
using UnityEngine;
using Object = UnityEngine.Object;

public class WelveZo_UIPanelToLuaWrap
{
	/// <summary>
	/// Register must run on the LuaState before scripts reference UIPanelToLua; each RegFunction
	/// sits inside the Begin/End pair so its name is set on that table.
	/// </summary>
	public static void Register(LuaState L)
	{
		L.BeginStaticLibs("UIPanelToLua");
		L.RegFunction("SetDepth", SetDepth);
		L.RegFunction("GetDepth", GetDepth);
		L.RegFunction("SetClipOffset", SetClipOffset);
		L.RegFunction("SetWidth", SetWidth);
		L.RegFunction("SetHeight", SetHeight);
		L.RegFunction("SetWidthAndHeight", SetWidthAndHeight);
		L.RegFunction("GetWidth", GetWidth);
		L.RegFunction("GetHeight", GetHeight);
		L.RegFunction("SetAlpha", SetAlpha);
		L.RegFunction("Refresh", Refresh);
		L.RegFunction("GetClipY", GetClipY);
		L.RegFunction("GetClipX", GetClipX);
		L.EndStaticLibs();
	}
	/// <summary>
	/// Marked so native Lua can call it under ahead-of-time compilation; it returns 0 because it
	/// pushes nothing.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof (LuaCSFunction))]
	private static int SetDepth(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			int comHandle = (int)LuaDLL.luaL_checknumber(L, 1);
			// Depth is truncated toward zero like the handle, so -2.5 becomes -2.
			int depth = (int)LuaDLL.luaL_checknumber(L, 2);
			WelveZo.UIPanelToLua.SetDepth(comHandle, depth);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
	[MonoPInvokeCallbackAttribute(typeof (LuaCSFunction))]
	private static int GetDepth(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			int comHandle = (int)LuaDLL.luaL_checknumber(L, 1);
			int depth = WelveZo.UIPanelToLua.GetDepth(comHandle);
			LuaDLL.lua_pushinteger(L, depth);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
	[MonoPInvokeCallbackAttribute(typeof (LuaCSFunction))]
	private static int SetClipOffset(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			int comHandle = (int)LuaDLL.luaL_checknumber(L, 1);
			// The clip offset arrives as a single Vector2 in slot 2, not as two separate numbers,
			// so Lua passes one vector value after the handle.
			Vector2 clipOffset = ToLua.ToVector2(L, 2);
			WelveZo.UIPanelToLua.SetClipOffset(comHandle, clipOffset);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
	[MonoPInvokeCallbackAttribute(typeof (LuaCSFunction))]
	private static int SetWidth(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			int comHandle = (int)LuaDLL.luaL_checknumber(L, 1);
			int width = (int)LuaDLL.luaL_checknumber(L, 2);
			WelveZo.UIPanelToLua.SetWidth(comHandle, width);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
	[MonoPInvokeCallbackAttribute(typeof (LuaCSFunction))]
	private static int SetHeight(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			int comHandle = (int)LuaDLL.luaL_checknumber(L, 1);
			int height = (int)LuaDLL.luaL_checknumber(L, 2);
			WelveZo.UIPanelToLua.SetHeight(comHandle, height);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
	[MonoPInvokeCallbackAttribute(typeof (LuaCSFunction))]
	private static int SetWidthAndHeight(IntPtr L)
	{
		try
		{
			// Three arguments are required: handle, width and height. Both dimensions are
			// truncated, so 100.8 by 50.2 becomes 100 by 50.
			ToLua.CheckArgsCount(L, 3);
			int comHandle = (int)LuaDLL.luaL_checknumber(L, 1);
			int width = (int)LuaDLL.luaL_checknumber(L, 2);
			int height = (int)LuaDLL.luaL_checknumber(L, 3);
			WelveZo.UIPanelToLua.SetWidthAndHeight(comHandle, width, height);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
	[MonoPInvokeCallbackAttribute(typeof (LuaCSFunction))]
	private static int GetWidth(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			int comHandle = (int)LuaDLL.luaL_checknumber(L, 1);
			// Width comes back as a float and is pushed with lua_pushnumber, so a fractional value
			// reaches Lua even though SetWidth only accepts whole numbers.
			float width = WelveZo.UIPanelToLua.GetWidth(comHandle);
			LuaDLL.lua_pushnumber(L, width);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
	[MonoPInvokeCallbackAttribute(typeof (LuaCSFunction))]
	private static int GetHeight(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			int comHandle = (int)LuaDLL.luaL_checknumber(L, 1);
			float height = WelveZo.UIPanelToLua.GetHeight(comHandle);
			LuaDLL.lua_pushnumber(L, height);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
	[MonoPInvokeCallbackAttribute(typeof (LuaCSFunction))]
	private static int SetAlpha(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			int comHandle = (int)LuaDLL.luaL_checknumber(L, 1);
			// Alpha is narrowed from the Lua number to float, with no clamping at this layer.
			float alpha = (float)LuaDLL.luaL_checknumber(L, 2);
			WelveZo.UIPanelToLua.SetAlpha(comHandle, alpha);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
	[MonoPInvokeCallbackAttribute(typeof (LuaCSFunction))]
	private static int Refresh(IntPtr L)
	{
		try
		{
			// Refresh takes only the handle and returns nothing; the count check rejects any extra
			// argument.
			ToLua.CheckArgsCount(L, 1);
			int comHandle = (int)LuaDLL.luaL_checknumber(L, 1);
			WelveZo.UIPanelToLua.Refresh(comHandle);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
	[MonoPInvokeCallbackAttribute(typeof (LuaCSFunction))]
	private static int GetClipY(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			int comHandle = (int)LuaDLL.luaL_checknumber(L, 1);
			// Clip X and Y are read by two separate calls, each returning one float, unlike
			// SetClipOffset, which takes both as one vector.
			float clipY = WelveZo.UIPanelToLua.GetClipY(comHandle);
			LuaDLL.lua_pushnumber(L, clipY);
			return 1;
		}
		catch (Exception e)
		{
			// Any C# failure is reported to the script as a Lua error.
			return LuaDLL.toluaL_exception(L, e);
		}
	}
	[MonoPInvokeCallbackAttribute(typeof (LuaCSFunction))]
	private static int GetClipX(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			int comHandle = (int)LuaDLL.luaL_checknumber(L, 1);
			float clipX = WelveZo.UIPanelToLua.GetClipX(comHandle);
			LuaDLL.lua_pushnumber(L, clipX);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
}
