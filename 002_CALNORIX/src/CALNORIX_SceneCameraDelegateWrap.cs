/*
 * Lets Lua scripts drive the scene camera singleton by binding nine methods and one read-only
 * property, cameraAngle, on a class whose base is MonoSingleton<SceneCameraDelegate>. Each method
 * binding checks the exact argument count, reads values from the Lua stack with self at index 1
 * and calls the matching C# method. Only getFollowCameraOffset returns a value. toTarget is the
 * one binding that converts a Lua function into a C# delegate, so a script can pass either a plain
 * function or an existing NoneParamCallBack object as its callback argument.
 */
using System;
using LuaInterface;


public class CALNORIX_SceneCameraDelegateWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(CALNORIX.SceneCameraDelegate), typeof(CALNORIX.MonoSingleton<CALNORIX.SceneCameraDelegate>));
		L.RegFunction("setMask", new LuaCSFunction(setMask));
		L.RegFunction("followRole", new LuaCSFunction(followRole));
		L.RegFunction("getFollowCameraOffset", new LuaCSFunction(getFollowCameraOffset));
		L.RegFunction("toTarget", new LuaCSFunction(toTarget));
		L.RegFunction("stop", new LuaCSFunction(stop));
		L.RegFunction("cameraMoveWithConfig", new LuaCSFunction(cameraMoveWithConfig));
		L.RegFunction("Shake", new LuaCSFunction(Shake));
		L.RegFunction("MakeGray", new LuaCSFunction(MakeGray));
		L.RegFunction("SetGrayEnable", new LuaCSFunction(SetGrayEnable));
		L.RegFunction("__tostring", new LuaCSFunction(ToLua.op_ToString));
		L.RegVar("cameraAngle", new LuaCSFunction(get_cameraAngle), null);
		L.EndClass();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int setMask(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			CALNORIX.SceneCameraDelegate obj = (CALNORIX.SceneCameraDelegate)ToLua.CheckObject(L, 1, typeof(CALNORIX.SceneCameraDelegate));
			// The mask is truncated to Int32 before setMask is called.
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 2);
			obj.setMask(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int followRole(IntPtr L)
	{
		try
		{
			// Five slots: self, a Transform, two Vector3 values and a boolean.
			ToLua.CheckArgsCount(L, 5);
			CALNORIX.SceneCameraDelegate obj = (CALNORIX.SceneCameraDelegate)ToLua.CheckObject(L, 1, typeof(CALNORIX.SceneCameraDelegate));
			UnityEngine.Transform arg0 = (UnityEngine.Transform)ToLua.CheckObject(L, 2, typeof(UnityEngine.Transform));
			// ToVector3 reads the Lua vector value at this slot into a UnityEngine.Vector3 struct;
			// slot 4 is read the same way.
			UnityEngine.Vector3 arg1 = ToLua.ToVector3(L, 3);
			UnityEngine.Vector3 arg2 = ToLua.ToVector3(L, 4);
			// luaL_checkboolean requires an actual boolean in slot 5, and the result becomes
			// followRole's last argument.
			System.Boolean arg3 = LuaDLL.luaL_checkboolean(L, 5);
			obj.followRole(arg0, arg1, arg2, arg3);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int getFollowCameraOffset(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			CALNORIX.SceneCameraDelegate obj = (CALNORIX.SceneCameraDelegate)ToLua.CheckObject(L, 1, typeof(CALNORIX.SceneCameraDelegate));
			UnityEngine.Vector3 o = obj.getFollowCameraOffset();
			// The Vector3 struct is pushed back as a Lua vector value, giving one result.
			ToLua.Push(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int toTarget(IntPtr L)
	{
		try
		{
			// Six slots: self, a position, a rotation, the callback, a MoveType and a number.
			ToLua.CheckArgsCount(L, 6);
			CALNORIX.SceneCameraDelegate obj = (CALNORIX.SceneCameraDelegate)ToLua.CheckObject(L, 1, typeof(CALNORIX.SceneCameraDelegate));
			UnityEngine.Vector3 arg0 = ToLua.ToVector3(L, 2);
			UnityEngine.Quaternion arg1 = ToLua.ToQuaternion(L, 3);
			WelveZo.NoneParamCallBack arg2 = null;
			// The Lua type of slot 4 decides how the callback is obtained.
			LuaTypes funcType4 = LuaDLL.lua_type(L, 4);

			if (funcType4 != LuaTypes.LUA_TFUNCTION)
			{
				// Anything other than a Lua function must already be a NoneParamCallBack object,
				// or CheckObject raises a Lua error.
				arg2 = (WelveZo.NoneParamCallBack)ToLua.CheckObject(L, 4, typeof(WelveZo.NoneParamCallBack));
			}
			else
			{
				LuaFunction func = ToLua.ToLuaFunction(L, 4);
				// DelegateFactory wraps the Lua function in a NoneParamCallBack, so C# code can
				// invoke it as an ordinary delegate.
				arg2 = DelegateFactory.CreateDelegate(typeof(WelveZo.NoneParamCallBack), func) as WelveZo.NoneParamCallBack;
			}

			// CheckObject requires a MoveType value in slot 5.
			CALNORIX.ToTargetCamera.MoveType arg3 = (CALNORIX.ToTargetCamera.MoveType)ToLua.CheckObject(L, 5, typeof(CALNORIX.ToTargetCamera.MoveType));
			// The final number is narrowed to Single and passed as the fifth argument to toTarget.
			System.Single arg4 = (System.Single)LuaDLL.luaL_checknumber(L, 6);
			obj.toTarget(arg0, arg1, arg2, arg3, arg4);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int stop(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			CALNORIX.SceneCameraDelegate obj = (CALNORIX.SceneCameraDelegate)ToLua.CheckObject(L, 1, typeof(CALNORIX.SceneCameraDelegate));
			obj.stop();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int cameraMoveWithConfig(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			CALNORIX.SceneCameraDelegate obj = (CALNORIX.SceneCameraDelegate)ToLua.CheckObject(L, 1, typeof(CALNORIX.SceneCameraDelegate));
			// The string is passed unchanged to cameraMoveWithConfig.
			System.String arg0 = ToLua.CheckString(L, 2);
			obj.cameraMoveWithConfig(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Shake(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 3);
			CALNORIX.SceneCameraDelegate obj = (CALNORIX.SceneCameraDelegate)ToLua.CheckObject(L, 1, typeof(CALNORIX.SceneCameraDelegate));
			// Both numbers are narrowed to Single in stack order: slot 2 becomes the first
			// parameter and slot 3 the second.
			System.Single arg0 = (System.Single)LuaDLL.luaL_checknumber(L, 2);
			System.Single arg1 = (System.Single)LuaDLL.luaL_checknumber(L, 3);
			obj.Shake(arg0, arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int MakeGray(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			CALNORIX.SceneCameraDelegate obj = (CALNORIX.SceneCameraDelegate)ToLua.CheckObject(L, 1, typeof(CALNORIX.SceneCameraDelegate));
			// MakeGray gets one Single taken from slot 2.
			System.Single arg0 = (System.Single)LuaDLL.luaL_checknumber(L, 2);
			obj.MakeGray(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetGrayEnable(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			CALNORIX.SceneCameraDelegate obj = (CALNORIX.SceneCameraDelegate)ToLua.CheckObject(L, 1, typeof(CALNORIX.SceneCameraDelegate));
			// SetGrayEnable needs an actual Lua boolean, not a number.
			System.Boolean arg0 = LuaDLL.luaL_checkboolean(L, 2);
			obj.SetGrayEnable(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_cameraAngle(IntPtr L)
	{
		object o = null;

		try
		{
			// As with the other getters, ToObject skips type checking, so a wrong type fails at
			// the cast and a nil self fails at the property read.
			o = ToLua.ToObject(L, 1);
			CALNORIX.SceneCameraDelegate obj = (CALNORIX.SceneCameraDelegate)o;
			UnityEngine.Vector3 ret = obj.cameraAngle;
			// The Vector3 is pushed as a Lua vector value.
			ToLua.Push(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			// With o still null, the Lua error names cameraAngle instead of carrying the
			// null-reference text.
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index cameraAngle on a nil value" : e.Message);
		}
	}
}
