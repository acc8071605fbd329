/*
 * Exposes label operations to Lua scripts as a static table named UILabelToLua. Each entry is a
 * thin C# callback that validates the Lua arguments, forwards them to the same-named static method
 * on WelveZo.UILabelToLua and pushes any result back. Every callback takes the same path: it
 * checks the exact argument count, reads the integer component handle from argument 1, converts
 * the remaining arguments, makes the call, and returns how many values it left on the Lua stack.
 * Register must run against a LuaState before any script uses these names. Exceptions thrown on
 * the C# side are turned into Lua errors instead of escaping into the native runtime.
 */
using System;
using DG.Tweening;
using LuaInterface;
using UnityEngine;
using Object = UnityEngine.Object;

public class WelveZo_UILabelToLuaWrap
{
	/// <summary>
	/// Opens the library table, binds each Lua-visible name to its callback, then closes the table;
	/// every RegFunction must sit inside the Begin/End pair so the name is set on UILabelToLua.
	/// </summary>
	public static void Register(LuaState L)
	{
		L.BeginStaticLibs("UILabelToLua");
		L.RegFunction("SetText", SetText);
		L.RegFunction("GetText", GetText);
		L.RegFunction("SetTextAlpha", SetTextAlpha);
		L.RegFunction("SetTextColor", SetTextColor);
		L.RegFunction("GetTextColor", GetTextColor);
		L.RegFunction("SetFontSize", SetFontSize);
		L.RegFunction("GetFontSize", GetFontSize);
		L.RegFunction("SetEffectColor", SetEffectColor);
		L.RegFunction("GetEffectColor", GetEffectColor);
		L.RegFunction("GetLength", GetLength);
		L.RegFunction("GetSpacingY", GetSpacingY);
		L.RegFunction("SetSpacingY", SetSpacingY);
		L.RegFunction("SetSpacingX", SetSpacingX);
		L.RegFunction("GetWidth", GetWidth);
		L.RegFunction("SetGradientColor", SetGradientColor);
		L.EndStaticLibs();
	}
	/// <summary>
	/// The attribute lets native Lua call this static method under ahead-of-time compilation; the
	/// return value is the count of results pushed, zero here because a setter pushes nothing.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof (LuaCSFunction))]
	private static int SetText(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			// luaL_checknumber raises a Lua error for a non-numeric argument, and the cast to int
			// truncates toward zero, so a handle passed as 3.9 reaches C# as 3.
			int comHandle = (int)LuaDLL.luaL_checknumber(L, 1);
			string text = ToLua.CheckString(L, 2);
			WelveZo.UILabelToLua.SetText(comHandle, text);
			return 0;
		}
		catch (Exception e)
		{
			// Converts the C# exception into a Lua error, so the calling script sees a failure it
			// can catch with pcall rather than an exception crossing the native boundary.
			return LuaDLL.toluaL_exception(L, e);
		}
	}
	[MonoPInvokeCallbackAttribute(typeof (LuaCSFunction))]
	private static int GetText(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			int comHandle = (int)LuaDLL.luaL_checknumber(L, 1);
			string text = WelveZo.UILabelToLua.GetText(comHandle);
			LuaDLL.lua_pushstring(L, text);
			// Returns 1 because exactly one string is left on the stack for the Lua caller.
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
	[MonoPInvokeCallbackAttribute(typeof (LuaCSFunction))]
	private static int SetTextAlpha(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			int comHandle = (int)LuaDLL.luaL_checknumber(L, 1);
			// Alpha arrives as a Lua number and is narrowed to float; nothing here clamps it, so
			// values outside 0 to 1 pass through unchanged.
			float alpha = (float)LuaDLL.luaL_checknumber(L, 2);
			WelveZo.UILabelToLua.SetTextAlpha(comHandle, alpha);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
	[MonoPInvokeCallbackAttribute(typeof (LuaCSFunction))]
	private static int SetTextColor(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			int comHandle = (int)LuaDLL.luaL_checknumber(L, 1);
			// Slot 2 is read as a Unity Color through ToLua's conversion, the same form that
			// GetTextColor pushes back with ToLua.Push, so a color read there can be passed
			// straight back here.
			Color color = ToLua.ToColor(L, 2);
			WelveZo.UILabelToLua.SetTextColor(comHandle, color);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
	[MonoPInvokeCallbackAttribute(typeof (LuaCSFunction))]
	private static int GetTextColor(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			int comHandle = (int)LuaDLL.luaL_checknumber(L, 1);
			Color textColor = WelveZo.UILabelToLua.GetTextColor(comHandle);
			ToLua.Push(L, textColor);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
	[MonoPInvokeCallbackAttribute(typeof (LuaCSFunction))]
	private static int SetFontSize(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			int comHandle = (int)LuaDLL.luaL_checknumber(L, 1);
			// Font size is truncated like the handle, so 14.6 becomes 14.
			int size = (int)LuaDLL.luaL_checknumber(L, 2);
			WelveZo.UILabelToLua.SetFontSize(comHandle, size);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
	[MonoPInvokeCallbackAttribute(typeof (LuaCSFunction))]
	private static int GetFontSize(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			int comHandle = (int)LuaDLL.luaL_checknumber(L, 1);
			int fontSize = WelveZo.UILabelToLua.GetFontSize(comHandle);
			// Integer results are pushed with lua_pushinteger, whereas the panel wrapper pushes
			// its float results with lua_pushnumber.
			LuaDLL.lua_pushinteger(L, fontSize);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
	[MonoPInvokeCallbackAttribute(typeof (LuaCSFunction))]
	private static int SetEffectColor(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			int comHandle = (int)LuaDLL.luaL_checknumber(L, 1);
			Color color = ToLua.ToColor(L, 2);
			WelveZo.UILabelToLua.SetEffectColor(comHandle, color);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
	[MonoPInvokeCallbackAttribute(typeof (LuaCSFunction))]
	private static int GetEffectColor(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			int comHandle = (int)LuaDLL.luaL_checknumber(L, 1);
			Color effectColor = WelveZo.UILabelToLua.GetEffectColor(comHandle);
			ToLua.Push(L, effectColor);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
	[MonoPInvokeCallbackAttribute(typeof (LuaCSFunction))]
	private static int GetLength(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			int comHandle = (int)LuaDLL.luaL_checknumber(L, 1);
			// The length comes straight from the C# side as an int; this wrapper adds no
			// conversion or bounds check.
			int length = WelveZo.UILabelToLua.GetLength(comHandle);
			LuaDLL.lua_pushinteger(L, length);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
	[MonoPInvokeCallbackAttribute(typeof (LuaCSFunction))]
	private static int GetSpacingY(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			int comHandle = (int)LuaDLL.luaL_checknumber(L, 1);
			int spacingY = WelveZo.UILabelToLua.GetSpacingY(comHandle);
			LuaDLL.lua_pushinteger(L, spacingY);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
	[MonoPInvokeCallbackAttribute(typeof (LuaCSFunction))]
	private static int SetSpacingY(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			int comHandle = (int)LuaDLL.luaL_checknumber(L, 1);
			// Vertical spacing is truncated toward zero, so -1.5 arrives as -1.
			int spacingY = (int)LuaDLL.luaL_checknumber(L, 2);
			WelveZo.UILabelToLua.SetSpacingY(comHandle, spacingY);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
	[MonoPInvokeCallbackAttribute(typeof (LuaCSFunction))]
	private static int SetSpacingX(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			int comHandle = (int)LuaDLL.luaL_checknumber(L, 1);
			// Horizontal spacing is converted the same way; there is no matching GetSpacingX entry
			// in this table.
			int spacingX = (int)LuaDLL.luaL_checknumber(L, 2);
			WelveZo.UILabelToLua.SetSpacingX(comHandle, spacingX);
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
			int width = WelveZo.UILabelToLua.GetWidth(comHandle);
			LuaDLL.lua_pushinteger(L, width);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
	[MonoPInvokeCallbackAttribute(typeof (LuaCSFunction))]
	private static int SetGradientColor(IntPtr L)
	{
		try
		{
			// Exactly four arguments are required: the handle, two colors in slots 2 and 3, and a
			// flag in slot 4; a three-argument call raises an error rather than defaulting the
			// flag.
			ToLua.CheckArgsCount(L, 4);
			int comHandle = (int)LuaDLL.luaL_checknumber(L, 1);
			Color color = ToLua.ToColor(L, 2);
			Color color2 = ToLua.ToColor(L, 3);
			// luaL_checkboolean requires a real Lua boolean, so a number such as 0 or 1 in slot 4
			// is rejected.
			bool value = LuaDLL.luaL_checkboolean(L, 4);
			WelveZo.UILabelToLua.SetGradientColor(comHandle, color, color2, value);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
}
