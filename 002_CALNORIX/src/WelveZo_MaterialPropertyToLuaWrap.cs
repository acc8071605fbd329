/*
 * Publishes a Lua table named MaterialPropertyToLua whose functions change the material state of
 * an object given by a numeric instance id, forwarding each call to WelveZo.MaterialPropertyToLua.
 * Every wrapper checks the exact argument count, reads the id first, then the property key and
 * value, and calls through. Only GetMainTexture returns a value to Lua. A property can be named by
 * a string or by a numeric property id, in matching pairs such as SetFloat and SetFloatById.
 * Failures during argument checks or in the forwarded call become Lua errors.
 */
using System;
using LuaInterface;
using UnityEngine;

public class WelveZo_MaterialPropertyToLuaWrap
{
	/// <summary>
	/// Must run on a LuaState before scripts call MaterialPropertyToLua functions. The Begin/End
	/// pair opens and closes the table that the functions are placed in.
	/// </summary>
	public static void Register(LuaState L)
	{
		L.BeginStaticLibs("MaterialPropertyToLua");
		L.RegFunction("SetMaterial", new LuaCSFunction(WelveZo_MaterialPropertyToLuaWrap.SetMaterial));
		L.RegFunction("SetVector", new LuaCSFunction(WelveZo_MaterialPropertyToLuaWrap.SetVector));
		L.RegFunction("SetFloat", new LuaCSFunction(WelveZo_MaterialPropertyToLuaWrap.SetFloat));
		L.RegFunction("SetVectorById", new LuaCSFunction(WelveZo_MaterialPropertyToLuaWrap.SetVectorById));
		L.RegFunction("SetFloatById", new LuaCSFunction(WelveZo_MaterialPropertyToLuaWrap.SetFloatById));
		L.RegFunction("SetTextureById", new LuaCSFunction(WelveZo_MaterialPropertyToLuaWrap.SetTextureById));
		L.RegFunction("SetIntById", new LuaCSFunction(WelveZo_MaterialPropertyToLuaWrap.SetIntById));
		L.RegFunction("SetShader", new LuaCSFunction(WelveZo_MaterialPropertyToLuaWrap.SetShader));
		L.RegFunction("SetMainTexture", new LuaCSFunction(WelveZo_MaterialPropertyToLuaWrap.SetMainTexture));
		L.RegFunction("GetMainTexture", new LuaCSFunction(WelveZo_MaterialPropertyToLuaWrap.GetMainTexture));
		L.RegFunction("RefreshMaterial", new LuaCSFunction(WelveZo_MaterialPropertyToLuaWrap.RefreshMaterial));
		L.RegFunction("SetColor", new LuaCSFunction(WelveZo_MaterialPropertyToLuaWrap.SetColor));
		L.RegFunction("SetColorById", new LuaCSFunction(WelveZo_MaterialPropertyToLuaWrap.SetColorById));
		L.EndStaticLibs();
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int SetMaterial(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 2);
			int instId = (int)LuaDLL.luaL_checknumber(L, 1);
			// CheckUnityObject raises a Lua error when argument 2 is an object of another type, so
			// the cast to Material is not reached with a mismatched object.
			Material material = (Material)ToLua.CheckUnityObject(L, 2, typeof(Material));
			WelveZo.MaterialPropertyToLua.SetMaterial(instId, material);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int SetVector(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 3);
			int instId = (int)LuaDLL.luaL_checknumber(L, 1);
			// These string-keyed setters pass the property name on every call. The ById variants
			// take a numeric property id instead.
			string prop = ToLua.CheckString(L, 2);
			Vector4 value = ToLua.ToVector4(L, 3);
			WelveZo.MaterialPropertyToLua.SetVector(instId, prop, value);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int SetFloat(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 3);
			int instId = (int)LuaDLL.luaL_checknumber(L, 1);
			string prop = ToLua.CheckString(L, 2);
			// The Lua number, a double, is narrowed to float, so precision beyond about seven
			// significant digits is lost.
			float val = (float)LuaDLL.luaL_checknumber(L, 3);
			WelveZo.MaterialPropertyToLua.SetFloat(instId, prop, val);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int SetVectorById(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 3);
			int instId = (int)LuaDLL.luaL_checknumber(L, 1);
			// Both ids are truncated toward zero, so 5.0 and 5.9 both give 5.
			int propId = (int)LuaDLL.luaL_checknumber(L, 2);
			Vector4 val = ToLua.ToVector4(L, 3);
			WelveZo.MaterialPropertyToLua.SetVectorById(instId, propId, val);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int SetFloatById(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 3);
			int instId = (int)LuaDLL.luaL_checknumber(L, 1);
			int propId = (int)LuaDLL.luaL_checknumber(L, 2);
			float val = (float)LuaDLL.luaL_checknumber(L, 3);
			WelveZo.MaterialPropertyToLua.SetFloatById(instId, propId, val);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int SetTextureById(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 3);
			int instId = (int)LuaDLL.luaL_checknumber(L, 1);
			int propId = (int)LuaDLL.luaL_checknumber(L, 2);
			Texture val = (Texture)ToLua.CheckUnityObject(L, 3, typeof(Texture));
			WelveZo.MaterialPropertyToLua.SetTextureById(instId, propId, val);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int SetIntById(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 3);
			int instId = (int)LuaDLL.luaL_checknumber(L, 1);
			int propId = (int)LuaDLL.luaL_checknumber(L, 2);
			// The value is also truncated toward zero, so -2.7 becomes -2, not -3.
			int val = (int)LuaDLL.luaL_checknumber(L, 3);
			WelveZo.MaterialPropertyToLua.SetIntById(instId, propId, val);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int SetShader(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 2);
			int instId = (int)LuaDLL.luaL_checknumber(L, 1);
			// The shader is given by its name string and is resolved by the forwarded call, not
			// here.
			string shaderName = ToLua.CheckString(L, 2);
			WelveZo.MaterialPropertyToLua.SetShader(instId, shaderName);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int SetMainTexture(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 2);
			int instId = (int)LuaDLL.luaL_checknumber(L, 1);
			Texture texture = (Texture)ToLua.CheckUnityObject(L, 2, typeof(Texture));
			WelveZo.MaterialPropertyToLua.SetMainTexture(instId, texture);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int GetMainTexture(IntPtr L)
	{
		int result;
		try
		{
			// The function needs exactly one argument, so a call with extra arguments fails the
			// count check.
			ToLua.CheckArgsCount(L, 1);
			int instId = (int)LuaDLL.luaL_checknumber(L, 1);
			Texture o = WelveZo.MaterialPropertyToLua.GetMainTexture(instId);
			// The cast selects the UnityEngine.Object overload of Push, which hands the texture to
			// Lua as a Unity object reference.
			ToLua.Push(L, (UnityEngine.Object)o);
			// One value was pushed, so one result is reported to Lua.
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int RefreshMaterial(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 1);
			int instId = (int)LuaDLL.luaL_checknumber(L, 1);
			// Only the id is needed, and nothing is pushed back to Lua.
			WelveZo.MaterialPropertyToLua.RefreshMaterial(instId);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int SetColor(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 3);
			int instId = (int)LuaDLL.luaL_checknumber(L, 1);
			string prop = ToLua.CheckString(L, 2);
			// Argument 3 is read as a colour with ToColor. SetColorById reads its colour the same
			// way but names the property by number.
			Color value = ToLua.ToColor(L, 3);
			WelveZo.MaterialPropertyToLua.SetColor(instId, prop, value);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int SetColorById(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 3);
			int instId = (int)LuaDLL.luaL_checknumber(L, 1);
			int propId = (int)LuaDLL.luaL_checknumber(L, 2);
			Color val = ToLua.ToColor(L, 3);
			WelveZo.MaterialPropertyToLua.SetColorById(instId, propId, val);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}
}
