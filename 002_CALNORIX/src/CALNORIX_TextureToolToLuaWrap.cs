/*
 * Binds CALNORIX.TextureToolToLua to the static Lua table TextureToolToLua. It covers cutting and
 * scaling a Texture2D, encoding one to PNG or JPG bytes, and loading bytes into one. Byte arrays
 * go out through ToLua.Push and come in through ToLua.CheckObject typed as byte[]. Only CutTexture
 * has overloads, which are chosen by argument count and types.
 */
using System;
using LuaInterface;


public class CALNORIX_TextureToolToLuaWrap
{
	public static void Register(LuaState L)
	{
		L.BeginStaticLibs("TextureToolToLua");
		L.RegFunction("CutTexture", new LuaCSFunction(CutTexture));
		L.RegFunction("ScaleTexture", new LuaCSFunction(ScaleTexture));
		L.RegFunction("GetDataPNG", new LuaCSFunction(GetDataPNG));
		L.RegFunction("GetDataJPG", new LuaCSFunction(GetDataJPG));
		L.RegFunction("SetData", new LuaCSFunction(SetData));
		L.EndStaticLibs();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int CutTexture(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			// With one argument CutTexture gets only the texture; with two it also gets a float
			// narrowed from Lua's double. Any other count, or a first argument that is not a
			// texture, raises the invalid-arguments error.
			if (count == 1 && TypeChecker.CheckTypes(L, 1, typeof(UnityEngine.Texture2D)))
			{
				UnityEngine.Texture2D arg0 = (UnityEngine.Texture2D)ToLua.CheckUnityObject(L, 1, typeof(UnityEngine.Texture2D));
				UnityEngine.Texture2D o = CALNORIX.TextureToolToLua.CutTexture(arg0);
				ToLua.Push(L, o);
				return 1;
			}
			else if (count == 2 && TypeChecker.CheckTypes(L, 1, typeof(UnityEngine.Texture2D), typeof(System.Single)))
			{
				UnityEngine.Texture2D arg0 = (UnityEngine.Texture2D)ToLua.CheckUnityObject(L, 1, typeof(UnityEngine.Texture2D));
				System.Single arg1 = (System.Single)LuaDLL.luaL_checknumber(L, 2);
				UnityEngine.Texture2D o = CALNORIX.TextureToolToLua.CutTexture(arg0, arg1);
				ToLua.Push(L, o);
				return 1;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to method: CALNORIX.TextureToolToLua.CutTexture");
			}
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ScaleTexture(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 3);
			UnityEngine.Texture2D arg0 = (UnityEngine.Texture2D)ToLua.CheckUnityObject(L, 1, typeof(UnityEngine.Texture2D));
			// Width and height are truncated toward zero, so 255.9 becomes 255. No range check is
			// made here, so zero or negative values reach ScaleTexture unchanged.
			System.Int32 arg1 = (System.Int32)LuaDLL.luaL_checknumber(L, 2);
			System.Int32 arg2 = (System.Int32)LuaDLL.luaL_checknumber(L, 3);
			UnityEngine.Texture2D o = CALNORIX.TextureToolToLua.ScaleTexture(arg0, arg1, arg2);
			ToLua.Push(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetDataPNG(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			UnityEngine.Texture2D arg0 = (UnityEngine.Texture2D)ToLua.CheckUnityObject(L, 1, typeof(UnityEngine.Texture2D));
			// The encoded bytes are pushed back as a single byte[] value.
			System.Byte[] o = CALNORIX.TextureToolToLua.GetDataPNG(arg0);
			ToLua.Push(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetDataJPG(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			UnityEngine.Texture2D arg0 = (UnityEngine.Texture2D)ToLua.CheckUnityObject(L, 1, typeof(UnityEngine.Texture2D));
			System.Byte[] o = CALNORIX.TextureToolToLua.GetDataJPG(arg0);
			ToLua.Push(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetData(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			UnityEngine.Texture2D arg0 = (UnityEngine.Texture2D)ToLua.CheckUnityObject(L, 1, typeof(UnityEngine.Texture2D));
			// CheckObject requires a byte[] in position 2 and raises a Lua error otherwise; the
			// texture comes first, then the data.
			System.Byte[] arg1 = (System.Byte[])ToLua.CheckObject(L, 2, typeof(System.Byte[]));
			CALNORIX.TextureToolToLua.SetData(arg0, arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
}
