/*
 * Registers a Lua table named RenderTextureCreatorToLua whose eleven functions forward to
 * CALNORIX.RenderTextureCreatorToLua, covering the life of an off-screen model view: create it, set
 * texture and camera options, add, swap or show models, hook clicks, set layers and flow, and
 * destroy it. Every call after create takes an integer id as its first argument, which selects the
 * view it acts on. Each callback demands an exact argument count, converts Lua numbers by
 * truncation, calls the static method and returns the number of values pushed. Exceptions are
 * turned into Lua errors by toluaL_exception.
 */
using System;
using UnityEngine;
using LuaInterface;

public class CALNORIX_RenderTextureCreatorToLuaWrap
{
	public static void Register(LuaState L)
	{
		// The exported names are the ones scripts must use, including the spelling of
		// DestoryModelCamera.
		L.BeginStaticLibs("RenderTextureCreatorToLua");
		L.RegFunction("create", new LuaCSFunction(CALNORIX_RenderTextureCreatorToLuaWrap.create));
		L.RegFunction("SetRenderTextureParam", new LuaCSFunction(CALNORIX_RenderTextureCreatorToLuaWrap.SetRenderTextureParam));
		L.RegFunction("SetCameraParam", new LuaCSFunction(CALNORIX_RenderTextureCreatorToLuaWrap.SetCameraParam));
		L.RegFunction("AddModel", new LuaCSFunction(CALNORIX_RenderTextureCreatorToLuaWrap.AddModel));
		L.RegFunction("ChangeShowModel", new LuaCSFunction(CALNORIX_RenderTextureCreatorToLuaWrap.ChangeShowModel));
		L.RegFunction("ShowModel", new LuaCSFunction(CALNORIX_RenderTextureCreatorToLuaWrap.ShowModel));
		L.RegFunction("ClickEvent", new LuaCSFunction(CALNORIX_RenderTextureCreatorToLuaWrap.ClickEvent));
		L.RegFunction("DestoryModelCamera", new LuaCSFunction(CALNORIX_RenderTextureCreatorToLuaWrap.DestoryModelCamera));
		L.RegFunction("ReSetLayer", new LuaCSFunction(CALNORIX_RenderTextureCreatorToLuaWrap.ReSetLayer));
		L.RegFunction("SetModelCameraFlow", new LuaCSFunction(CALNORIX_RenderTextureCreatorToLuaWrap.SetModelCameraFlow));
		L.RegFunction("RemoveModelCameraFlow", new LuaCSFunction(CALNORIX_RenderTextureCreatorToLuaWrap.RemoveModelCameraFlow));
		L.EndStaticLibs();
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int create(IntPtr L)
	{
		int result;
		try
		{
			// Argument order is object handle, type name, Vector2 size, then UV rate; the count must
			// be exactly four or a Lua error is raised.
			ToLua.CheckArgsCount(L, 4);
			int objHandle = (int)LuaDLL.luaL_checknumber(L, 1);
			string type = ToLua.CheckString(L, 2);
			// The size is read with ToVector2 rather than a Check call, unlike the other
			// arguments.
			Vector2 size = ToLua.ToVector2(L, 3);
			int uvRate = (int)LuaDLL.luaL_checknumber(L, 4);
			int comHandle = CALNORIX.RenderTextureCreatorToLua.create(objHandle, type, size, uvRate);
			// The int result of create is widened to long for lua_pushinteger and is the single
			// value Lua receives.
			LuaDLL.lua_pushinteger(L, comHandle);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int SetRenderTextureParam(IntPtr L)
	{
		int result;
		try
		{
			// The five options after the id arrive as numbers and are passed on as plain ints,
			// with no range check here.
			ToLua.CheckArgsCount(L, 6);
			int id = (int)LuaDLL.luaL_checknumber(L, 1);
			int antiAliasing = (int)LuaDLL.luaL_checknumber(L, 2);
			int renderTextureFormat = (int)LuaDLL.luaL_checknumber(L, 3);
			int depthBuffer = (int)LuaDLL.luaL_checknumber(L, 4);
			int wrapMode = (int)LuaDLL.luaL_checknumber(L, 5);
			int filterMode = (int)LuaDLL.luaL_checknumber(L, 6);
			CALNORIX.RenderTextureCreatorToLua.SetRenderTextureParam(id, antiAliasing, renderTextureFormat, depthBuffer, wrapMode, filterMode);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int SetCameraParam(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 5);
			int id = (int)LuaDLL.luaL_checknumber(L, 1);
			// Field of view, far clip plane, start layer and offset are all truncated to int.
			int fieldOfView = (int)LuaDLL.luaL_checknumber(L, 2);
			int farClipPlane = (int)LuaDLL.luaL_checknumber(L, 3);
			int layerStart = (int)LuaDLL.luaL_checknumber(L, 4);
			int offset = (int)LuaDLL.luaL_checknumber(L, 5);
			CALNORIX.RenderTextureCreatorToLua.SetCameraParam(id, fieldOfView, farClipPlane, layerStart, offset);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int AddModel(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 5);
			int id = (int)LuaDLL.luaL_checknumber(L, 1);
			string modelPath = ToLua.CheckString(L, 2);
			string modelName = ToLua.CheckString(L, 3);
			int enable = (int)LuaDLL.luaL_checknumber(L, 4);
			// The base height is narrowed from a Lua double to float, so very precise values lose
			// digits.
			float baseHeight = (float)LuaDLL.luaL_checknumber(L, 5);
			CALNORIX.RenderTextureCreatorToLua.AddModel(id, modelPath, modelName, enable, baseHeight);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int ChangeShowModel(IntPtr L)
	{
		int result;
		try
		{
			// The model to show is picked by the name string given as the second argument.
			ToLua.CheckArgsCount(L, 2);
			int id = (int)LuaDLL.luaL_checknumber(L, 1);
			string showName = ToLua.CheckString(L, 2);
			CALNORIX.RenderTextureCreatorToLua.ChangeShowModel(id, showName);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int ShowModel(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 5);
			int id = (int)LuaDLL.luaL_checknumber(L, 1);
			// The model handle is truncated to int, while the base height stays a float.
			int modelHandle = (int)LuaDLL.luaL_checknumber(L, 2);
			string modelName = ToLua.CheckString(L, 3);
			int enable = (int)LuaDLL.luaL_checknumber(L, 4);
			float baseHeight = (float)LuaDLL.luaL_checknumber(L, 5);
			CALNORIX.RenderTextureCreatorToLua.ShowModel(id, modelHandle, modelName, enable, baseHeight);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int ClickEvent(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 2);
			int id = (int)LuaDLL.luaL_checknumber(L, 1);
			// CheckLuaFunction raises a Lua error unless the second argument is a function; that
			// function is handed to ClickEvent for the view with this id.
			LuaFunction call_back = ToLua.CheckLuaFunction(L, 2);
			CALNORIX.RenderTextureCreatorToLua.ClickEvent(id, call_back);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int DestoryModelCamera(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 1);
			int id = (int)LuaDLL.luaL_checknumber(L, 1);
			// Only the id is needed; the remaining teardown happens inside DestoryModelCamera.
			CALNORIX.RenderTextureCreatorToLua.DestoryModelCamera(id);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int ReSetLayer(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 2);
			int id = (int)LuaDLL.luaL_checknumber(L, 1);
			// The new layer is an int truncated from the Lua number.
			int layer = (int)LuaDLL.luaL_checknumber(L, 2);
			CALNORIX.RenderTextureCreatorToLua.ReSetLayer(id, layer);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int SetModelCameraFlow(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 4);
			int id = (int)LuaDLL.luaL_checknumber(L, 1);
			// Only the model handle is truncated to int; the camera's y and z positions keep their
			// fractions as floats.
			int modelHandle = (int)LuaDLL.luaL_checknumber(L, 2);
			float cameraPositionY = (float)LuaDLL.luaL_checknumber(L, 3);
			float cameraPositionZ = (float)LuaDLL.luaL_checknumber(L, 4);
			CALNORIX.RenderTextureCreatorToLua.SetModelCameraFlow(id, modelHandle, cameraPositionY, cameraPositionZ);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int RemoveModelCameraFlow(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 1);
			int id = (int)LuaDLL.luaL_checknumber(L, 1);
			// Undoes SetModelCameraFlow for this id and returns nothing to Lua.
			CALNORIX.RenderTextureCreatorToLua.RemoveModelCameraFlow(id);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}
}
