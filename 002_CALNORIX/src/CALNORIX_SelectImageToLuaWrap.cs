/*
 * Binds CALNORIX.SelectImageToLua into the static Lua table SelectImageToLua: a call that opens
 * the photo picker, one that opens the camera, one that loads a Texture2D from a path and one that
 * saves a texture to a path. Overloads of the C# methods are picked at run time from the number
 * and types of the Lua arguments, tried in order. The first branch that matches is called, and
 * anything else raises an invalid-arguments error naming the method.
 */
using System;
using LuaInterface;


public class CALNORIX_SelectImageToLuaWrap
{
	public static void Register(LuaState L)
	{
		L.BeginStaticLibs("SelectImageToLua");
		L.RegFunction("OpenPhoto", new LuaCSFunction(OpenPhoto));
		L.RegFunction("OpenCamera", new LuaCSFunction(OpenCamera));
		L.RegFunction("GetTextureByPath", new LuaCSFunction(GetTextureByPath));
		L.RegFunction("SaveTexture", new LuaCSFunction(SaveTexture));
		L.EndStaticLibs();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int OpenPhoto(IntPtr L)
	{
		try
		{
			// lua_gettop counts the arguments on the stack, explicit nils included, and this count
			// is what picks the overload.
			int count = LuaDLL.lua_gettop(L);

			if (count == 0)
			{
				CALNORIX.SelectImageToLua.OpenPhoto();
				return 0;
			}
			else if (count == 1 && TypeChecker.CheckTypes(L, 1, typeof(System.Int32)))
			{
				// The branch was chosen by count and types, but luaL_checknumber still returns a
				// double and the cast drops the fraction, so 640.8 arrives as 640.
				System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 1);
				CALNORIX.SelectImageToLua.OpenPhoto(arg0);
				return 0;
			}
			else if (count == 2 && TypeChecker.CheckTypes(L, 1, typeof(System.Int32), typeof(System.Int32)))
			{
				System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 1);
				System.Int32 arg1 = (System.Int32)LuaDLL.luaL_checknumber(L, 2);
				CALNORIX.SelectImageToLua.OpenPhoto(arg0, arg1);
				return 0;
			}
			else if (count == 3 && TypeChecker.CheckTypes(L, 1, typeof(System.Int32), typeof(System.Int32), typeof(LuaInterface.LuaFunction)))
			{
				System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 1);
				System.Int32 arg1 = (System.Int32)LuaDLL.luaL_checknumber(L, 2);
				// The third argument must be a Lua function, and it is passed after the two
				// integers in the order Lua gave them.
				LuaInterface.LuaFunction arg2 = ToLua.CheckLuaFunction(L, 3);
				CALNORIX.SelectImageToLua.OpenPhoto(arg0, arg1, arg2);
				return 0;
			}
			else
			{
				// Reached when there are more than three arguments or a type does not match, such
				// as a string in first place; the message names the C# method.
				return LuaDLL.luaL_throw(L, "invalid arguments to method: CALNORIX.SelectImageToLua.OpenPhoto");
			}
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int OpenCamera(IntPtr L)
	{
		try
		{
			// Same dispatch as OpenPhoto: zero to three arguments, with the first two integers and
			// an optional Lua function third.
			int count = LuaDLL.lua_gettop(L);

			if (count == 0)
			{
				CALNORIX.SelectImageToLua.OpenCamera();
				return 0;
			}
			else if (count == 1 && TypeChecker.CheckTypes(L, 1, typeof(System.Int32)))
			{
				System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 1);
				CALNORIX.SelectImageToLua.OpenCamera(arg0);
				return 0;
			}
			else if (count == 2 && TypeChecker.CheckTypes(L, 1, typeof(System.Int32), typeof(System.Int32)))
			{
				System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 1);
				System.Int32 arg1 = (System.Int32)LuaDLL.luaL_checknumber(L, 2);
				CALNORIX.SelectImageToLua.OpenCamera(arg0, arg1);
				return 0;
			}
			else if (count == 3 && TypeChecker.CheckTypes(L, 1, typeof(System.Int32), typeof(System.Int32), typeof(LuaInterface.LuaFunction)))
			{
				System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 1);
				System.Int32 arg1 = (System.Int32)LuaDLL.luaL_checknumber(L, 2);
				LuaInterface.LuaFunction arg2 = ToLua.CheckLuaFunction(L, 3);
				CALNORIX.SelectImageToLua.OpenCamera(arg0, arg1, arg2);
				return 0;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to method: CALNORIX.SelectImageToLua.OpenCamera");
			}
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetTextureByPath(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			// A path alone, a path plus one integer, or a path plus two integers; each form
			// returns one Texture2D.
			if (count == 1 && TypeChecker.CheckTypes(L, 1, typeof(System.String)))
			{
				System.String arg0 = ToLua.CheckString(L, 1);
				UnityEngine.Texture2D o = CALNORIX.SelectImageToLua.GetTextureByPath(arg0);
				ToLua.Push(L, o);
				// Every successful branch reports one result.
				return 1;
			}
			else if (count == 2 && TypeChecker.CheckTypes(L, 1, typeof(System.String), typeof(System.Int32)))
			{
				System.String arg0 = ToLua.CheckString(L, 1);
				System.Int32 arg1 = (System.Int32)LuaDLL.luaL_checknumber(L, 2);
				UnityEngine.Texture2D o = CALNORIX.SelectImageToLua.GetTextureByPath(arg0, arg1);
				ToLua.Push(L, o);
				return 1;
			}
			else if (count == 3 && TypeChecker.CheckTypes(L, 1, typeof(System.String), typeof(System.Int32), typeof(System.Int32)))
			{
				System.String arg0 = ToLua.CheckString(L, 1);
				System.Int32 arg1 = (System.Int32)LuaDLL.luaL_checknumber(L, 2);
				System.Int32 arg2 = (System.Int32)LuaDLL.luaL_checknumber(L, 3);
				UnityEngine.Texture2D o = CALNORIX.SelectImageToLua.GetTextureByPath(arg0, arg1, arg2);
				ToLua.Push(L, o);
				return 1;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to method: CALNORIX.SelectImageToLua.GetTextureByPath");
			}
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SaveTexture(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			System.String arg0 = ToLua.CheckString(L, 1);
			// The second argument must be a Texture2D; CheckUnityObject raises a Lua error for any
			// other type.
			UnityEngine.Texture2D arg1 = (UnityEngine.Texture2D)ToLua.CheckUnityObject(L, 2, typeof(UnityEngine.Texture2D));
			CALNORIX.SelectImageToLua.SaveTexture(arg0, arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
}
