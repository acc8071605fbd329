/*
 * Exposes two rich-label calls to Lua as the static table UIRichLabelToLua. Each checks its
 * argument count, reads the integer component handle from argument 1 and forwards to
 * WelveZo.UIRichLabelToLua.
 */
using System;
using DG.Tweening;
using LuaInterface;
using UnityEngine;
using Object = UnityEngine.Object;

public class WelveZo_UIRichLabelToLuaWrap
{
	public static void Register(LuaState L)
	{
		L.BeginStaticLibs("UIRichLabelToLua");
		L.RegFunction("ClearElement", ClearElement);
		L.RegFunction("PushBackElement", PushBackElement);
		L.EndStaticLibs();
	}
	[MonoPInvokeCallbackAttribute(typeof (LuaCSFunction))]
	private static int ClearElement(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			int comHandle = (int)LuaDLL.luaL_checknumber(L, 1);
			WelveZo.UIRichLabelToLua.ClearElement(comHandle);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
	[MonoPInvokeCallbackAttribute(typeof (LuaCSFunction))]
	private static int PushBackElement(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			int comHandle = (int)LuaDLL.luaL_checknumber(L, 1);
			// The element is named by an integer resource id, truncated from the Lua number like
			// the handle.
			int resID = (int)LuaDLL.luaL_checknumber(L, 2);
			WelveZo.UIRichLabelToLua.PushBackElement(comHandle, resID);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
}
