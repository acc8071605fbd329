/*
 * Exposes the UIEffectPanel component to Lua through ToLua-style bindings. Register declares the
 * class with MonoBehaviour as its Lua base, then attaches one method, Lua equality and tostring,
 * and five fields as getter/setter pairs. Each callback reads its arguments from the Lua stack
 * passed as an IntPtr, pushes any result, and returns how many values it pushed. Any C# exception
 * is caught and turned into a Lua error through toluaL_exception, so nothing escapes the native
 * boundary.
 */
using System;
using LuaInterface;
using UnityEngine;

public class UIEffectPanelWrap
{
	/// <summary>
	/// BeginClass must come before the RegFunction and RegVar calls, and EndClass closes the class
	/// table they fill.
	/// </summary>
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(UIEffectPanel), typeof(MonoBehaviour));
		L.RegFunction("UpdateSortUI", UpdateSortUI);
		// Lua == is mapped to Unity's overloaded == on UnityEngine.Object, so a destroyed
		// component compares equal to nil.
		L.RegFunction("__eq", op_Equality);
		L.RegFunction("__tostring", ToLua.op_ToString);
		L.RegVar("m_Panel", get_m_Panel, set_m_Panel);
		L.RegVar("root_Panel", get_root_Panel, set_root_Panel);
		L.RegVar("m_LayerType", get_m_LayerType, set_m_LayerType);
		L.RegVar("m_RenderQueueOffset", get_m_RenderQueueOffset, set_m_RenderQueueOffset);
		L.RegVar("AddQueue", get_AddQueue, set_AddQueue);
		L.EndClass();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int UpdateSortUI(IntPtr l)
	{
		try
		{
			ToLua.CheckArgsCount(l, 1);
			UIEffectPanel obj = (UIEffectPanel)ToLua.CheckObject(l, 1, typeof(UIEffectPanel));
			obj.UpdateSortUI();
			return 0;
		}
		catch (Exception e) { return LuaDLL.toluaL_exception(l, e, null); }
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int op_Equality(IntPtr l)
	{
		try
		{
			ToLua.CheckArgsCount(l, 2);
			// ToObject does no type check, so a non-Unity argument fails at the cast and the catch
			// reports it as a Lua error.
			UnityEngine.Object arg0 = (UnityEngine.Object)ToLua.ToObject(l, 1);
			UnityEngine.Object arg1 = (UnityEngine.Object)ToLua.ToObject(l, 2);
			bool result = arg0 == arg1;
			LuaDLL.lua_pushboolean(l, result);
			return 1;
		}
		catch (Exception e) { return LuaDLL.toluaL_exception(l, e, null); }
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_m_Panel(IntPtr l)
	{
		// o is declared outside the try so the catch can tell a nil receiver apart. A nil self
		// casts to null, reading the field throws, and the catch reports "attempt to index"
		// instead of the raw exception message.
		object o = null;
		try
		{
			o = ToLua.ToObject(l, 1);
			UIEffectPanel obj = (UIEffectPanel)o;
			UIPanel value = obj.m_Panel;
			ToLua.Push(l, value);
			return 1;
		}
		catch (Exception e) { return LuaDLL.toluaL_exception(l, e, o == null ? "attempt to index m_Panel on a nil value" : e.Message); }
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_root_Panel(IntPtr l)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(l, 1);
			UIEffectPanel obj = (UIEffectPanel)o;
			UIPanel value = obj.root_Panel;
			ToLua.Push(l, value);
			return 1;
		}
		catch (Exception e) { return LuaDLL.toluaL_exception(l, e, o == null ? "attempt to index root_Panel on a nil value" : e.Message); }
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_m_LayerType(IntPtr l)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(l, 1);
			UIEffectPanel obj = (UIEffectPanel)o;
			UIEffectPanel.Type value = obj.m_LayerType;
			ToLua.Push(l, value);
			return 1;
		}
		catch (Exception e) { return LuaDLL.toluaL_exception(l, e, o == null ? "attempt to index m_LayerType on a nil value" : e.Message); }
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_m_RenderQueueOffset(IntPtr l)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(l, 1);
			UIEffectPanel obj = (UIEffectPanel)o;
			int value = obj.m_RenderQueueOffset;
			// The int field is pushed as a Lua integer rather than as a boxed object.
			LuaDLL.lua_pushinteger(l, value);
			return 1;
		}
		catch (Exception e) { return LuaDLL.toluaL_exception(l, e, o == null ? "attempt to index m_RenderQueueOffset on a nil value" : e.Message); }
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_AddQueue(IntPtr l)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(l, 1);
			UIEffectPanel obj = (UIEffectPanel)o;
			bool value = obj.AddQueue;
			LuaDLL.lua_pushboolean(l, value);
			return 1;
		}
		catch (Exception e) { return LuaDLL.toluaL_exception(l, e, o == null ? "attempt to index AddQueue on a nil value" : e.Message); }
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_m_Panel(IntPtr l)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(l, 1);
			UIEffectPanel obj = (UIEffectPanel)o;
			UIPanel value;
			// CheckUnityObject raises a Lua error unless argument 2 is a UIPanel.
			value = (UIPanel)ToLua.CheckUnityObject(l, 2, typeof(UIPanel));
			obj.m_Panel = value;
			return 0;
		}
		catch (Exception e) { return LuaDLL.toluaL_exception(l, e, o == null ? "attempt to index m_Panel on a nil value" : e.Message); }
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_root_Panel(IntPtr l)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(l, 1);
			UIEffectPanel obj = (UIEffectPanel)o;
			UIPanel value;
			value = (UIPanel)ToLua.CheckUnityObject(l, 2, typeof(UIPanel));
			obj.root_Panel = value;
			return 0;
		}
		catch (Exception e) { return LuaDLL.toluaL_exception(l, e, o == null ? "attempt to index root_Panel on a nil value" : e.Message); }
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_m_LayerType(IntPtr l)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(l, 1);
			UIEffectPanel obj = (UIEffectPanel)o;
			UIEffectPanel.Type value;
			// The enum value is validated against UIEffectPanel.Type before it is assigned.
			value = (UIEffectPanel.Type)ToLua.CheckObject(l, 2, typeof(UIEffectPanel.Type));
			obj.m_LayerType = value;
			return 0;
		}
		catch (Exception e) { return LuaDLL.toluaL_exception(l, e, o == null ? "attempt to index m_LayerType on a nil value" : e.Message); }
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_m_RenderQueueOffset(IntPtr l)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(l, 1);
			UIEffectPanel obj = (UIEffectPanel)o;
			int value;
			// luaL_checknumber returns a double, and the cast truncates toward zero, so 2.7 stores
			// 2 and -2.7 stores -2.
			value = (int)LuaDLL.luaL_checknumber(l, 2);
			obj.m_RenderQueueOffset = value;
			return 0;
		}
		catch (Exception e) { return LuaDLL.toluaL_exception(l, e, o == null ? "attempt to index m_RenderQueueOffset on a nil value" : e.Message); }
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_AddQueue(IntPtr l)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(l, 1);
			UIEffectPanel obj = (UIEffectPanel)o;
			bool value;
			// A non-boolean argument raises a Lua error rather than being coerced.
			value = LuaDLL.luaL_checkboolean(l, 2);
			obj.AddQueue = value;
			// Setters push nothing, so they return 0.
			return 0;
		}
		catch (Exception e) { return LuaDLL.toluaL_exception(l, e, o == null ? "attempt to index AddQueue on a nil value" : e.Message); }
	}
}
