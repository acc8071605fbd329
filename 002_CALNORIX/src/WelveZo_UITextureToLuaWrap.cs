/*
 * Binds thirteen texture operations into the Lua static table UITextureToLua. Each binding checks
 * the exact argument count and, except for CreateMainTexture, which takes none, reads argument 1
 * as an int key. It converts the remaining arguments to floats, ints, Unity objects or value types
 * and forwards the call to the UITextureToLua helper. Results go back as numbers, Unity objects or
 * value types, and the returned int tells Lua how many values were pushed.
 */
using System;
using LuaInterface;
using UnityEngine;
using WelveZo;
public class WelveZo_UITextureToLuaWrap
{
    /// <summary>
    /// Must be called with a live LuaState before any script touches UITextureToLua; a script
    /// calling a name not listed here finds nil in the table.
    /// </summary>
    public static void Register(LuaState L)
    {
        L.BeginStaticLibs("UITextureToLua");
        L.RegFunction("SetMainTexture", SetMainTexture);
        L.RegFunction("GetMainTexture", GetMainTexture);
        L.RegFunction("CreateMainTexture", CreateMainTexture);
        L.RegFunction("SetAlpha", SetAlpha);
        L.RegFunction("SetDimensions", SetDimensions);
        L.RegFunction("SetUVRect", SetUVRect);
        L.RegFunction("GetUVRect", GetUVRect);
        L.RegFunction("SetFillAmount", SetFillAmount);
        L.RegFunction("SetUVRectFull", SetUVRectFull);
        L.RegFunction("GetUVRectFull", GetUVRectFull);
        L.RegFunction("MakeGray", MakeGray);
		L.RegFunction ("SetPivot", SetPivot);
		L.RegFunction ("GetDimensions", GetDimensions);
        L.EndStaticLibs();
    }

    /// <summary>
    /// CheckUnityObject requires argument 2 to be a Unity object of type Texture; any other value
    /// raises an error before the helper runs.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int SetMainTexture(IntPtr L)
    {
        try
        {
            ToLua.CheckArgsCount(L, 2);
            int key = (int)LuaDLL.luaL_checknumber(L, 1);
            Texture newTexture = (Texture)ToLua.CheckUnityObject(L, 2, typeof(Texture));
            UITextureToLua.SetMainTexture(key, newTexture);
            return 0;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e);
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int GetMainTexture(IntPtr L)
    {
        try
        {
            ToLua.CheckArgsCount(L, 1);
            int key = (int)LuaDLL.luaL_checknumber(L, 1);
            Texture result = UITextureToLua.GetMainTexture(key);
            // ToLua.Push wraps the returned Unity object as userdata, so scripts hold a reference
            // to the texture object.
            ToLua.Push(L, result);
            return 1;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e);
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int CreateMainTexture(IntPtr L)
    {
        try
        {
            // Takes no arguments: passing any argument from Lua makes CheckArgsCount throw. The
            // new Texture2D is pushed back as the single result.
            ToLua.CheckArgsCount(L, 0);
            Texture2D result = UITextureToLua.CreateMainTexture();
            ToLua.Push(L, result);
            return 1;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e);
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int SetAlpha(IntPtr L)
    {
        try
        {
            ToLua.CheckArgsCount(L, 2);
            int key = (int)LuaDLL.luaL_checknumber(L, 1);
            // This wrapper does no clamping, so an alpha of 1.5 reaches the helper as 1.5.
            float alpha = (float)LuaDLL.luaL_checknumber(L, 2);
            UITextureToLua.SetAlpha(key, alpha);
            return 0;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e);
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int SetDimensions(IntPtr L)
    {
        try
        {
            ToLua.CheckArgsCount(L, 2);
            int key = (int)LuaDLL.luaL_checknumber(L, 1);
            // Dimensions arrive as one Vector2 from argument 2 instead of two numbers.
            Vector2 newDimensions = ToLua.ToVector2(L, 2);
            UITextureToLua.SetDimensions(key, newDimensions);
            return 0;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e);
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int SetUVRect(IntPtr L)
    {
        try
        {
            // Takes five arguments: the key, then x, y, width and height as floats in that order;
            // a call with four arguments is rejected.
            ToLua.CheckArgsCount(L, 5);
            int key = (int)LuaDLL.luaL_checknumber(L, 1);
            float x = (float)LuaDLL.luaL_checknumber(L, 2);
            float y = (float)LuaDLL.luaL_checknumber(L, 3);
            float width = (float)LuaDLL.luaL_checknumber(L, 4);
            float height = (float)LuaDLL.luaL_checknumber(L, 5);
            UITextureToLua.SetUVRect(key, x, y, width, height);
            return 0;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e);
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int GetUVRect(IntPtr L)
    {
        try
        {
            ToLua.CheckArgsCount(L, 5);
            int key = (int)LuaDLL.luaL_checknumber(L, 1);
            float x;
            float y;
            float width;
            float height;
            UITextureToLua.GetUVRect(key, out x, out y, out width, out height);
            // The four out values are pushed in x, y, width, height order, matching SetUVRect's
            // parameter order, and returning 4 makes Lua receive them as separate results.
            LuaDLL.lua_pushnumber(L, x);
            LuaDLL.lua_pushnumber(L, y);
            LuaDLL.lua_pushnumber(L, width);
            LuaDLL.lua_pushnumber(L, height);
            return 4;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e);
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int SetFillAmount(IntPtr L)
    {
        try
        {
            ToLua.CheckArgsCount(L, 2);
            int key = (int)LuaDLL.luaL_checknumber(L, 1);
            float fillAmount = (float)LuaDLL.luaL_checknumber(L, 2);
            UITextureToLua.SetFillAmount(key, fillAmount);
            return 0;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e);
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int SetUVRectFull(IntPtr L)
    {
        try
        {
            ToLua.CheckArgsCount(L, 2);
            int key = (int)LuaDLL.luaL_checknumber(L, 1);
            // CheckObject fetches argument 2 as a boxed Rect, and the cast unboxes it into a local
            // copy before it reaches the helper.
            Rect value = (Rect)ToLua.CheckObject(L, 2, typeof(Rect));
            UITextureToLua.SetUVRectFull(key, value);
            return 0;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e);
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int GetUVRectFull(IntPtr L)
    {
        try
        {
            ToLua.CheckArgsCount(L, 1);
            int key = (int)LuaDLL.luaL_checknumber(L, 1);
            Rect result = UITextureToLua.GetUVRectFull(key);
            // PushValue pushes the Rect as a value type, the counterpart of the Rect that
            // SetUVRectFull accepts.
            ToLua.PushValue(L, result);
            return 1;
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
			int key = (int)LuaDLL.luaL_checknumber(L, 1);
			// toGray must be a Lua number, so passing a Lua boolean makes luaL_checknumber raise
			// an error. The int is passed on unchanged.
			int toGray = (int)LuaDLL.luaL_checknumber(L, 2);
			UITextureToLua.MakeGray(key, toGray);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetPivot(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			int key = (int)LuaDLL.luaL_checknumber(L, 1);
			// The pivot arrives as a plain number; a value such as 4.6 is truncated to 4 before
			// forwarding.
			int value = (int)LuaDLL.luaL_checknumber(L, 2);
			UITextureToLua.SetPivot(key, value);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetDimensions(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			int key = (int)LuaDLL.luaL_checknumber(L, 1);
			Vector2 result = UITextureToLua.GetDimensions(key);
			// The Vector2 is pushed as one value, matching the single Vector2 argument that
			// SetDimensions accepts.
			ToLua.Push(L, result);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
}
