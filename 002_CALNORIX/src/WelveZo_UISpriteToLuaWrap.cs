/*
 * Binds ten sprite getters and setters into the Lua static table UISpriteToLua. Every binding
 * follows the same path: CheckArgsCount enforces the exact argument count, argument 1 is read as a
 * number and truncated to an int key, the remaining arguments are converted, and the call is
 * forwarded to the UISpriteToLua helper. Any exception thrown inside is turned into a Lua error by
 * toluaL_exception, and the returned int is the number of results pushed.
 */
using System;
using LuaInterface;
using UnityEngine;
using WelveZo;

public class WelveZo_UISpriteToLuaWrap
{
	/// <summary>
	/// Must run once against a LuaState before scripts use UISpriteToLua; scripts see the string
	/// names given here, so renaming a C# method leaves the Lua API unchanged but renaming a string
	/// does not.
	/// </summary>
	public static void Register(LuaState L)
	{
		L.BeginStaticLibs("UISpriteToLua");
		L.RegFunction("SetSpriteName", SetSpriteName);
		L.RegFunction("GetSpriteName", GetSpriteName);
		L.RegFunction("SetFillAmount", SetFillAmount);
		L.RegFunction("GetFillAmount", GetFillAmount);
		L.RegFunction("GetSpriteWith", GetSpriteWith);
		L.RegFunction("GetSpriteHeight", GetSpriteHeight);
		L.RegFunction("SetSpriteWidthAndHeight", SetSpriteWidthAndHeight);
		L.RegFunction("SetSpriteType", SetSpriteType);
		L.RegFunction("SetSpriteDepth", SetSpriteDepth);
		L.RegFunction("SetSpriteWidth", SetSpriteWidth);
		L.EndStaticLibs();
	}

	/// <summary>
	/// MonoPInvokeCallback lets ahead-of-time compiled builds call this static method from native
	/// Lua code; setters like this one push nothing and return 0.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetSpriteName(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			int key = (int)LuaDLL.luaL_checknumber(L, 1);
			string newSpriteName = ToLua.CheckString(L, 2);
			UISpriteToLua.SetSpriteName(key, newSpriteName);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetSpriteName(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			int key = (int)LuaDLL.luaL_checknumber(L, 1);
			string spriteName = UISpriteToLua.GetSpriteName(key);
			LuaDLL.lua_pushstring(L, spriteName);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetFillAmount(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			int key = (int)LuaDLL.luaL_checknumber(L, 1);
			float value = (float)LuaDLL.luaL_checknumber(L, 2);
			UISpriteToLua.SetFillAmount(key, value);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetFillAmount(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			int key = (int)LuaDLL.luaL_checknumber(L, 1);
			float resultFloat = UISpriteToLua.GetFillAmount(key);
			LuaDLL.lua_pushnumber(L, resultFloat);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
	/// <summary>
	/// Lua calls this under the registered name GetSpriteWith, so scripts must use that exact
	/// spelling.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetSpriteWith(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			int key = (int)LuaDLL.luaL_checknumber(L, 1);
			float resultFloat = UISpriteToLua.GetSpriteWith(key);
			LuaDLL.lua_pushnumber(L, resultFloat);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetSpriteHeight(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			int key = (int)LuaDLL.luaL_checknumber(L, 1);
			float resultFloat = UISpriteToLua.GetSpriteHeight(key);
			LuaDLL.lua_pushnumber(L, resultFloat);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetSpriteWidthAndHeight(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			int key = (int)LuaDLL.luaL_checknumber(L, 1);
			// Argument 2 is converted to a single Vector2 rather than read as two separate
			// numbers, so scripts pass one vector value.
			Vector2 newDimensions = ToLua.ToVector2(L, 2);
			UISpriteToLua.SetSpriteWidthAndHeight(key, newDimensions);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetSpriteType(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			int key = (int)LuaDLL.luaL_checknumber(L, 1);
			// The slice type arrives as a plain Lua number and is truncated to int before
			// forwarding.
			int sliceType = (int)LuaDLL.luaL_checknumber(L, 2);
			UISpriteToLua.SetSpriteType(key, sliceType);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetSpriteDepth(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			int key = (int)LuaDLL.luaL_checknumber(L, 1);
			int depth = (int)LuaDLL.luaL_checknumber(L, 2);
			UISpriteToLua.SetSpriteDepth(key, depth);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetSpriteWidth(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			int key = (int)LuaDLL.luaL_checknumber(L, 1);
			// Unlike SetSpriteWidthAndHeight, the width is truncated to an int here, so 10.8
			// becomes 10.
			int width = (int)LuaDLL.luaL_checknumber(L, 2);
			UISpriteToLua.SetSpriteWidth(key, width);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
}
