/*
 * Publishes a MiniMapCameraToLua library that hands Lua the minimap texture and converts points
 * and directions between world space and texture UV space by forwarding to the matching static
 * methods. Vector arguments are read from the stack with ToVector3 or ToVector2, and each result
 * is pushed back as a single Unity value.
 */
using System;
using LuaInterface;


public class CALNORIX_MiniMapCameraToLuaWrap
{
	public static void Register(LuaState L)
	{
		L.BeginStaticLibs("MiniMapCameraToLua");
		L.RegFunction("GetMapTexture", new LuaCSFunction(GetMapTexture));
		L.RegFunction("TransformWorldToUV", new LuaCSFunction(TransformWorldToUV));
		L.RegFunction("TransformWorldDirToUV", new LuaCSFunction(TransformWorldDirToUV));
		L.RegFunction("TransformUVToWorld", new LuaCSFunction(TransformUVToWorld));
		L.EndStaticLibs();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetMapTexture(IntPtr L)
	{
		try
		{
			// No arguments are allowed; any argument makes CheckArgsCount raise a Lua error.
			ToLua.CheckArgsCount(L, 0);
			UnityEngine.Texture2D o = CALNORIX.MiniMapCameraToLua.GetMapTexture();
			ToLua.Push(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int TransformWorldToUV(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			// Slot 1 is read as a Vector3; one Vector2 is pushed as the only result.
			UnityEngine.Vector3 arg0 = ToLua.ToVector3(L, 1);
			UnityEngine.Vector2 o = CALNORIX.MiniMapCameraToLua.TransformWorldToUV(arg0);
			ToLua.Push(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int TransformWorldDirToUV(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			// Treats the input as a direction, unlike TransformWorldToUV, which takes a point; the
			// marshalling itself is the same.
			UnityEngine.Vector3 arg0 = ToLua.ToVector3(L, 1);
			UnityEngine.Vector2 o = CALNORIX.MiniMapCameraToLua.TransformWorldDirToUV(arg0);
			ToLua.Push(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int TransformUVToWorld(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			// The inverse mapping: one Vector2 in, one Vector3 out.
			UnityEngine.Vector2 arg0 = ToLua.ToVector2(L, 1);
			UnityEngine.Vector3 o = CALNORIX.MiniMapCameraToLua.TransformUVToWorld(arg0);
			ToLua.Push(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
}
