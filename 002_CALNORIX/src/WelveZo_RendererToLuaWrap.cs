/*
 * Exposes the material getters and setters of WelveZo.RendererToLua to Lua as a library named
 * RendererToLua. Each callback checks the exact argument count and reads an integer key. Setters
 * also read a Material object and, for the AtIndex forms, an integer slot, then forward everything
 * and push nothing. Getters push back the Material the C# method returns. Exceptions become Lua
 * errors.
 */
using System;
using LuaInterface;


public class WelveZo_RendererToLuaWrap
{
	/// <summary>
	/// Must be called on the LuaState before Lua code refers to RendererToLua. All eight names are
	/// placed in that one static table.
	/// </summary>
	public static void Register(LuaState L)
	{
		L.BeginStaticLibs("RendererToLua");
		L.RegFunction("SetMaterial", new LuaCSFunction(SetMaterial));
		L.RegFunction("SetMaterialAtIndex", new LuaCSFunction(SetMaterialAtIndex));
		L.RegFunction("SetSharedMaterial", new LuaCSFunction(SetSharedMaterial));
		L.RegFunction("SetSharedMaterialAtIndex", new LuaCSFunction(SetSharedMaterialAtIndex));
		L.RegFunction("GetMaterial", new LuaCSFunction(GetMaterial));
		L.RegFunction("GetMaterialAtIndex", new LuaCSFunction(GetMaterialAtIndex));
		L.RegFunction("GetSharedMaterial", new LuaCSFunction(GetSharedMaterial));
		L.RegFunction("GetSharedMaterialAtIndex", new LuaCSFunction(GetSharedMaterialAtIndex));
		L.EndStaticLibs();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetMaterial(IntPtr L)
	{
		try
		{
			// Exactly two arguments are required: the integer key and the Material.
			ToLua.CheckArgsCount(L, 2);
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 1);
			// CheckUnityObject reads the second argument as a Unity object and raises a Lua error
			// when it holds a type other than Material.
			UnityEngine.Material arg1 = (UnityEngine.Material)ToLua.CheckUnityObject(L, 2, typeof(UnityEngine.Material));
			WelveZo.RendererToLua.SetMaterial(arg0, arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetMaterialAtIndex(IntPtr L)
	{
		try
		{
			// The AtIndex setters need three arguments, in the order key, material, index.
			ToLua.CheckArgsCount(L, 3);
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 1);
			UnityEngine.Material arg1 = (UnityEngine.Material)ToLua.CheckUnityObject(L, 2, typeof(UnityEngine.Material));
			// The slot index comes last, after the material. A fractional index such as 1.8 is
			// truncated to 1.
			System.Int32 arg2 = (System.Int32)LuaDLL.luaL_checknumber(L, 3);
			WelveZo.RendererToLua.SetMaterialAtIndex(arg0, arg1, arg2);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetSharedMaterial(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 1);
			UnityEngine.Material arg1 = (UnityEngine.Material)ToLua.CheckUnityObject(L, 2, typeof(UnityEngine.Material));
			WelveZo.RendererToLua.SetSharedMaterial(arg0, arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetSharedMaterialAtIndex(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 3);
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 1);
			UnityEngine.Material arg1 = (UnityEngine.Material)ToLua.CheckUnityObject(L, 2, typeof(UnityEngine.Material));
			System.Int32 arg2 = (System.Int32)LuaDLL.luaL_checknumber(L, 3);
			WelveZo.RendererToLua.SetSharedMaterialAtIndex(arg0, arg1, arg2);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetMaterial(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 1);
			UnityEngine.Material o = WelveZo.RendererToLua.GetMaterial(arg0);
			// The returned Material goes to Lua as a single value.
			ToLua.Push(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetMaterialAtIndex(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 1);
			// In the getters the index is the second argument, whereas the setters take it third.
			System.Int32 arg1 = (System.Int32)LuaDLL.luaL_checknumber(L, 2);
			UnityEngine.Material o = WelveZo.RendererToLua.GetMaterialAtIndex(arg0, arg1);
			ToLua.Push(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetSharedMaterial(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 1);
			UnityEngine.Material o = WelveZo.RendererToLua.GetSharedMaterial(arg0);
			ToLua.Push(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetSharedMaterialAtIndex(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 1);
			System.Int32 arg1 = (System.Int32)LuaDLL.luaL_checknumber(L, 2);
			// Only the key and the index are forwarded, and the Material returned is pushed as the
			// one result.
			UnityEngine.Material o = WelveZo.RendererToLua.GetSharedMaterialAtIndex(arg0, arg1);
			ToLua.Push(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
}
