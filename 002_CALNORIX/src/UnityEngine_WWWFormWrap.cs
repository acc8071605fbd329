/*
 * Exposes UnityEngine.WWWForm to Lua: New makes an empty form, and AddField(form, name, value)
 * adds one string field to it.
 */
using System;
using LuaInterface;


public class UnityEngine_WWWFormWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(UnityEngine.WWWForm), typeof(System.Object));
		L.RegFunction("AddField", new LuaCSFunction(AddField));
		L.RegFunction("New", new LuaCSFunction(_CreateUnityEngine_WWWForm));
		L.RegFunction("__tostring", new LuaCSFunction(ToLua.op_ToString));
		L.EndClass();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateUnityEngine_WWWForm(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			// Only the constructor with no arguments is exposed; passing any argument raises a Lua
			// error.
			if (count == 0)
			{
				UnityEngine.WWWForm obj = new UnityEngine.WWWForm();
				ToLua.PushObject(L, obj);
				return 1;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: UnityEngine.WWWForm.New");
			}
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int AddField(IntPtr L)
	{
		try
		{
			// Exactly three values are required: the form first, as form:AddField(name, value)
			// passes it, then the field name and then its value.
			ToLua.CheckArgsCount(L, 3);
			UnityEngine.WWWForm obj = (UnityEngine.WWWForm)ToLua.CheckObject(L, 1, typeof(UnityEngine.WWWForm));
			System.String arg0 = ToLua.CheckString(L, 2);
			System.String arg1 = ToLua.CheckString(L, 3);
			obj.AddField(arg0, arg1);
			// AddField pushes nothing, so it returns 0.
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
}
