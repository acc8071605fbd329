/*
 * Exposes widget depth, size, alpha and anchor operations to Lua as a static table named
 * UIWidgetToLua, and Register must run against a LuaState before scripts can call them. Every
 * callback follows the same path: check the exact argument count, read the integer widget id from
 * slot 1 and any later arguments, forward them to the C# UIWidgetToLua class, and push a result
 * for getters. Exceptions from the C# side are caught and raised as Lua errors.
 */
using System;
using LuaInterface;
using WelveZo;

public class WelveZo_UIWidgetToLuaWrap
{
	public static void Register(LuaState L)
	{
		// Functions registered between BeginStaticLibs and EndStaticLibs go into one static table,
		// so Lua calls them as UIWidgetToLua.SetDepth(id, depth), with no self argument.
		L.BeginStaticLibs("UIWidgetToLua");
		L.RegFunction("SetDepth", WelveZo_UIWidgetToLuaWrap.SetDepth);
		L.RegFunction("GetDepth", WelveZo_UIWidgetToLuaWrap.GetDepth);
		L.RegFunction("SetWidth", WelveZo_UIWidgetToLuaWrap.SetWidth);
		L.RegFunction("GetWidth", WelveZo_UIWidgetToLuaWrap.GetWidth);
		L.RegFunction("SetHeight", WelveZo_UIWidgetToLuaWrap.SetHeight);
		L.RegFunction("GetHeight", WelveZo_UIWidgetToLuaWrap.GetHeight);
		L.RegFunction("SetSize", WelveZo_UIWidgetToLuaWrap.SetSize);
		L.RegFunction("GetSize", WelveZo_UIWidgetToLuaWrap.GetSize);
		L.RegFunction("SetAlpha", WelveZo_UIWidgetToLuaWrap.SetAlpha);
		L.RegFunction("SetAnchor", WelveZo_UIWidgetToLuaWrap.SetAnchor);
		L.RegFunction("SetAnchorWithData", WelveZo_UIWidgetToLuaWrap.SetAnchorWithData);
		L.RegFunction("SetSingleAnchor", WelveZo_UIWidgetToLuaWrap.SetSingleAnchor);
		L.EndStaticLibs();
	}

	/// <summary>
	/// The attribute lets the method be marshalled as a native callback on AOT platforms, and
	/// returning 0 tells Lua that no values were pushed.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetDepth(IntPtr L)
	{
		try
		{
			// Exactly two arguments are required, and a missing or extra one raises a Lua error
			// before any widget is touched.
			ToLua.CheckArgsCount(L, 2);
			// luaL_checknumber raises a Lua error for a non-numeric argument, and the int cast
			// truncates toward zero, so 3.9 becomes 3 and -1.5 becomes -1.
			int id = (int)LuaDLL.luaL_checknumber(L, 1);
			int depth = (int)LuaDLL.luaL_checknumber(L, 2);
			UIWidgetToLua.SetDepth(id, depth);
			return 0;
		}
		catch (Exception e)
		{
			// Turns the C# exception into a Lua error for the calling script.
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetDepth(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			int id = (int)LuaDLL.luaL_checknumber(L, 1);
			int depth = UIWidgetToLua.GetDepth(id);
			// Returning 1 matches the single integer pushed here.
			LuaDLL.lua_pushinteger(L, depth);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetWidth(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			int id = (int)LuaDLL.luaL_checknumber(L, 1);
			int width = (int)LuaDLL.luaL_checknumber(L, 2);
			UIWidgetToLua.SetWidth(id, width);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetWidth(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			int id = (int)LuaDLL.luaL_checknumber(L, 1);
			int width = UIWidgetToLua.GetWidth(id);
			LuaDLL.lua_pushinteger(L, width);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetHeight(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			int id = (int)LuaDLL.luaL_checknumber(L, 1);
			int height = (int)LuaDLL.luaL_checknumber(L, 2);
			UIWidgetToLua.SetHeight(id, height);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetHeight(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			int id = (int)LuaDLL.luaL_checknumber(L, 1);
			int height = UIWidgetToLua.GetHeight(id);
			LuaDLL.lua_pushinteger(L, height);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetSize(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			int id = (int)LuaDLL.luaL_checknumber(L, 1);
			// Slot 2 is read as one Vector2 value rather than as separate width and height
			// numbers.
			UnityEngine.Vector2 size = ToLua.ToVector2(L, 2);
			UIWidgetToLua.SetSize(id, size);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetSize(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			int id = (int)LuaDLL.luaL_checknumber(L, 1);
			UnityEngine.Vector2 size = UIWidgetToLua.GetSize(id);
			// The Vector2 goes back to Lua as a single value, so the getter still returns 1.
			ToLua.Push(L, size);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetAlpha(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			int id = (int)LuaDLL.luaL_checknumber(L, 1);
			// Alpha keeps its fraction as a float instead of being truncated like the integer
			// arguments.
			float alpha = (float)LuaDLL.luaL_checknumber(L, 2);
			UIWidgetToLua.SetAlpha(id, alpha);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetAnchor(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			int id = (int)LuaDLL.luaL_checknumber(L, 1);
			// target is read and truncated the same way as the id, then passed along unchanged.
			int target = (int)LuaDLL.luaL_checknumber(L, 2);
			UIWidgetToLua.SetAnchor(id, target);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetAnchorWithData(IntPtr L)
	{
		try
		{
			// Needs six arguments: the widget, its anchor target, then four edge values in left,
			// bottom, right, top order, which must match the callee's parameter order.
			ToLua.CheckArgsCount(L, 6);
			int id = (int)LuaDLL.luaL_checknumber(L, 1);
			int target = (int)LuaDLL.luaL_checknumber(L, 2);
			int left = (int)LuaDLL.luaL_checknumber(L, 3);
			int bottom = (int)LuaDLL.luaL_checknumber(L, 4);
			int right = (int)LuaDLL.luaL_checknumber(L, 5);
			int top = (int)LuaDLL.luaL_checknumber(L, 6);
			UIWidgetToLua.SetAnchorWithData(id, target, left, bottom, right, top);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetSingleAnchor(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 5);
			int id = (int)LuaDLL.luaL_checknumber(L, 1);
			int target = (int)LuaDLL.luaL_checknumber(L, 2);
			int dir = (int)LuaDLL.luaL_checknumber(L, 3);
			// relative and absolute stay floats, while dir is truncated to an int like the ids.
			float relative = (float)LuaDLL.luaL_checknumber(L, 4);
			float absolute = (float)LuaDLL.luaL_checknumber(L, 5);
			UIWidgetToLua.SetSingleAnchor(id, target, dir, relative, absolute);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

}
