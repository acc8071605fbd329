/*
 * Exposes the queries of CheckMethodTool to Lua as the static table CheckMethodTool. Each takes a
 * class given by name or by integer index, plus a member name, or a Type and an object, sometimes
 * with a Type[] as well, and pushes one boolean back. Argument counts are fixed per call, so there
 * is no overload dispatch.
 */
using System;
using LuaInterface;


public class CheckMethodToolWrap
{
	public static void Register(LuaState L)
	{
		L.BeginStaticLibs("CheckMethodTool");
		L.RegFunction("CheckHasMethodInClass", new LuaCSFunction(CheckHasMethodInClass));
		L.RegFunction("CheckHasMethodInClassByIndex", new LuaCSFunction(CheckHasMethodInClassByIndex));
		L.RegFunction("CheckHasMemberInClass", new LuaCSFunction(CheckHasMemberInClass));
		L.RegFunction("CheckHasMemberNameInClassByIndex", new LuaCSFunction(CheckHasMemberNameInClassByIndex));
		L.RegFunction("CheckHasKeyInEnum", new LuaCSFunction(CheckHasKeyInEnum));
		L.EndStaticLibs();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int CheckHasMethodInClass(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 3);
			System.String arg0 = ToLua.CheckString(L, 1);
			System.String arg1 = ToLua.CheckString(L, 2);
			// The third argument must already be a System.Type[] object on the Lua side;
			// CheckObject raises a Lua error for any other type.
			System.Type[] arg2 = (System.Type[])ToLua.CheckObject(L, 3, typeof(System.Type[]));
			System.Boolean o = CheckMethodTool.CheckHasMethodInClass(arg0, arg1, arg2);
			// lua_pushboolean gives Lua a true or false value, not a number.
			LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int CheckHasMethodInClassByIndex(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 3);
			// The index is cast from Lua's double, so 2.9 becomes 2.
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 1);
			System.String arg1 = ToLua.CheckString(L, 2);
			System.Type[] arg2 = (System.Type[])ToLua.CheckObject(L, 3, typeof(System.Type[]));
			System.Boolean o = CheckMethodTool.CheckHasMethodInClassByIndex(arg0, arg1, arg2);
			LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int CheckHasMemberInClass(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			System.String arg0 = ToLua.CheckString(L, 1);
			System.String arg1 = ToLua.CheckString(L, 2);
			System.Boolean o = CheckMethodTool.CheckHasMemberInClass(arg0, arg1);
			LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int CheckHasMemberNameInClassByIndex(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 1);
			System.String arg1 = ToLua.CheckString(L, 2);
			System.Boolean o = CheckMethodTool.CheckHasMemberNameInClassByIndex(arg0, arg1);
			LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int CheckHasKeyInEnum(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			// The first argument must be a System.Type object. The second is read with ToObject
			// and no type check, so its kind is left for CheckHasKeyInEnum to handle.
			System.Type arg0 = (System.Type)ToLua.CheckObject(L, 1, typeof(System.Type));
			System.Object arg1 = ToLua.ToObject(L, 2);
			System.Boolean o = CheckMethodTool.CheckHasKeyInEnum(arg0, arg1);
			LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
}
