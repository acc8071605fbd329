/*
 * Exposes a static Lua library named "Quality" that forwards calls and property access to the
 * engine's Quality class. Register builds the library, and each callback reads its arguments from
 * the Lua stack, calls Quality, and pushes any result back. Every callback returns how many values
 * it pushed and turns any exception into a Lua error. DefaultQuality can only be read from Lua,
 * while QualityNames and CurrentQuality can be read and assigned.
 */
using System;
using LuaInterface;
using Crystal;
using UnityEngine;
using UObject = UnityEngine.Object;

public class Crystal_QualityWrap
{
	/// <summary>
	/// The function and variable registrations must come between BeginStaticLibs and EndStaticLibs
	/// so they land in the "Quality" table. A null setter is what makes DefaultQuality read-only
	/// from Lua.
	/// </summary>
	public static void Register(LuaState L)
	{
		L.BeginStaticLibs("Quality");
		L.RegFunction("GetActiveQualitySetting", GetActiveQualitySetting);
		L.RegFunction("ActivityRendererQuality", ActivityRendererQuality);
		L.RegFunction("DeactivityRendererQuality", DeactivityRendererQuality);
		L.RegFunction("__eq", op_Equality);
		L.RegVar("QualityNames", get_QualityNames, set_QualityNames);
		L.RegVar("DefaultQuality", get_DefaultQuality, null);
		L.RegVar("CurrentQuality", get_CurrentQuality, set_CurrentQuality);
		L.EndStaticLibs();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetActiveQualitySetting(IntPtr L)
	{
		// The return value is the number of results left on the Lua stack: 1 for the pushed
		// setting, 0 for the void calls and setters.
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 0);
			QualitySetting o = Quality.GetActiveQualitySetting();
			ToLua.PushObject(L, o);
			result = 1;
		}
		catch (Exception ex)
		{
			// If an exception is thrown, toluaL_exception raises it as a Lua error, so scripts get
			// an error instead of a crash in native code.
			result = LuaDLL.toluaL_exception(L, ex, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ActivityRendererQuality(IntPtr L)
	{
		int result;
		try
		{
			// CheckArgsCount raises a Lua error when the call does not pass exactly two arguments.
			ToLua.CheckArgsCount(L, 2);
			string arg0 = ToLua.CheckString(L, 1);
			RendererMaterialPropertyBlock arg1 = (RendererMaterialPropertyBlock)ToLua.CheckUnityObject(L, 2, typeof(RendererMaterialPropertyBlock));
			Quality.ActivityRendererQuality(arg0, arg1);
			result = 0;
		}
		catch (Exception ex)
		{
			result = LuaDLL.toluaL_exception(L, ex, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int DeactivityRendererQuality(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 1);
			RendererMaterialPropertyBlock arg0 = (RendererMaterialPropertyBlock)ToLua.CheckUnityObject(L, 1, typeof(RendererMaterialPropertyBlock));
			Quality.DeactivityRendererQuality(arg0);
			result = 0;
		}
		catch (Exception ex)
		{
			result = LuaDLL.toluaL_exception(L, ex, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int op_Equality(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 2);
			// ToObject does not check the type, so a value that is not a UnityEngine.Object makes
			// this cast throw, and the catch below reports it to Lua.
			UObject x = (UObject)ToLua.ToObject(L, 1);
			UObject y = (UObject)ToLua.ToObject(L, 2);
			// Unity's overloaded == is used, so a destroyed object compares equal to nil.
			bool b = x == y;
			LuaDLL.lua_pushboolean(L, b);
			result = 1;
		}
		catch (Exception ex)
		{
			result = LuaDLL.toluaL_exception(L, ex, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_QualityNames(IntPtr L)
	{
		int result;
		try
		{
			// The cast to Array selects ToLua's overload that pushes arrays.
			ToLua.Push(L, (Array)Quality.QualityNames);
			result = 1;
		}
		catch (Exception ex)
		{
			result = LuaDLL.toluaL_exception(L, ex, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_DefaultQuality(IntPtr L)
	{
		int result;
		try
		{
			LuaDLL.lua_pushstring(L, Quality.DefaultQuality);
			result = 1;
		}
		catch (Exception ex)
		{
			result = LuaDLL.toluaL_exception(L, ex, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_CurrentQuality(IntPtr L)
	{
		int result;
		try
		{
			LuaDLL.lua_pushstring(L, Quality.CurrentQuality);
			result = 1;
		}
		catch (Exception ex)
		{
			result = LuaDLL.toluaL_exception(L, ex, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_QualityNames(IntPtr L)
	{
		int result;
		try
		{
			// The assigned value is read from slot 2, and slot 1 is not read.
			string[] array = ToLua.CheckStringArray(L, 2);
			Quality.QualityNames = array;
			result = 0;
		}
		catch (Exception ex)
		{
			result = LuaDLL.toluaL_exception(L, ex, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_CurrentQuality(IntPtr L)
	{
		int result;
		try
		{
			string currentQuality = ToLua.CheckString(L, 2);
			Quality.CurrentQuality = currentQuality;
			result = 0;
		}
		catch (Exception ex)
		{
			result = LuaDLL.toluaL_exception(L, ex, null);
		}
		return result;
	}
}
