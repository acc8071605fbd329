/*
 * Exposes CALNORIX.WWWToolToLua to Lua as the static table WWWToolToLua. It has four calls that
 * take a string first, then a second string or a byte array, plus up to two Lua functions. Each
 * wrapper picks a C# overload by argument count, checking types from position 1, and returns
 * nothing to Lua, so any result must come back through the passed functions. Argument sets that
 * fit no overload raise an error naming the method.
 */
using System;
using LuaInterface;


public class CALNORIX_WWWToolToLuaWrap
{
	public static void Register(LuaState L)
	{
		L.BeginStaticLibs("WWWToolToLua");
		L.RegFunction("DownLoad", new LuaCSFunction(DownLoad));
		L.RegFunction("UpLoad", new LuaCSFunction(UpLoad));
		L.RegFunction("UpLoadData", new LuaCSFunction(UpLoadData));
		L.RegFunction("SendForm", new LuaCSFunction(SendForm));
		L.EndStaticLibs();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int DownLoad(IntPtr L)
	{
		try
		{
			// DownLoad has no two-argument form: it needs two strings and at least one Lua
			// function, and a second function is optional.
			int count = LuaDLL.lua_gettop(L);

			if (count == 3 && TypeChecker.CheckTypes(L, 1, typeof(System.String), typeof(System.String), typeof(LuaInterface.LuaFunction)))
			{
				System.String arg0 = ToLua.CheckString(L, 1);
				System.String arg1 = ToLua.CheckString(L, 2);
				// The function is wrapped as a LuaFunction reference held on the C# side and
				// passed on in the position Lua gave it.
				LuaInterface.LuaFunction arg2 = ToLua.CheckLuaFunction(L, 3);
				CALNORIX.WWWToolToLua.DownLoad(arg0, arg1, arg2);
				// Returning 0 means Lua receives no values from this call.
				return 0;
			}
			else if (count == 4 && TypeChecker.CheckTypes(L, 1, typeof(System.String), typeof(System.String), typeof(LuaInterface.LuaFunction), typeof(LuaInterface.LuaFunction)))
			{
				System.String arg0 = ToLua.CheckString(L, 1);
				System.String arg1 = ToLua.CheckString(L, 2);
				LuaInterface.LuaFunction arg2 = ToLua.CheckLuaFunction(L, 3);
				LuaInterface.LuaFunction arg3 = ToLua.CheckLuaFunction(L, 4);
				CALNORIX.WWWToolToLua.DownLoad(arg0, arg1, arg2, arg3);
				return 0;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to method: CALNORIX.WWWToolToLua.DownLoad");
			}
		}
		catch (Exception e)
		{
			// An exception thrown inside WWWToolToLua reaches the Lua caller as a Lua error, and
			// nothing is pushed.
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int UpLoad(IntPtr L)
	{
		try
		{
			// The count includes explicit nils, so UpLoad(a, b, nil) is matched against the
			// three-argument form.
			int count = LuaDLL.lua_gettop(L);

			// Two strings alone call UpLoad with no callback; a third and a fourth argument, if
			// given, must be Lua functions.
			if (count == 2 && TypeChecker.CheckTypes(L, 1, typeof(System.String), typeof(System.String)))
			{
				System.String arg0 = ToLua.CheckString(L, 1);
				System.String arg1 = ToLua.CheckString(L, 2);
				CALNORIX.WWWToolToLua.UpLoad(arg0, arg1);
				return 0;
			}
			else if (count == 3 && TypeChecker.CheckTypes(L, 1, typeof(System.String), typeof(System.String), typeof(LuaInterface.LuaFunction)))
			{
				System.String arg0 = ToLua.CheckString(L, 1);
				System.String arg1 = ToLua.CheckString(L, 2);
				LuaInterface.LuaFunction arg2 = ToLua.CheckLuaFunction(L, 3);
				CALNORIX.WWWToolToLua.UpLoad(arg0, arg1, arg2);
				return 0;
			}
			else if (count == 4 && TypeChecker.CheckTypes(L, 1, typeof(System.String), typeof(System.String), typeof(LuaInterface.LuaFunction), typeof(LuaInterface.LuaFunction)))
			{
				System.String arg0 = ToLua.CheckString(L, 1);
				System.String arg1 = ToLua.CheckString(L, 2);
				LuaInterface.LuaFunction arg2 = ToLua.CheckLuaFunction(L, 3);
				LuaInterface.LuaFunction arg3 = ToLua.CheckLuaFunction(L, 4);
				CALNORIX.WWWToolToLua.UpLoad(arg0, arg1, arg2, arg3);
				return 0;
			}
			else
			{
				// Reached for fewer than two or more than four arguments, or when a type is out of
				// place, for example a table where a string is expected.
				return LuaDLL.luaL_throw(L, "invalid arguments to method: CALNORIX.WWWToolToLua.UpLoad");
			}
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int UpLoadData(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			// UpLoadData takes its payload as a byte[] object in position 2 rather than a string;
			// otherwise its branches mirror UpLoad, with zero, one or two callbacks.
			if (count == 2 && TypeChecker.CheckTypes(L, 1, typeof(System.String), typeof(System.Byte[])))
			{
				System.String arg0 = ToLua.CheckString(L, 1);
				// CheckObject checks again the type that the branch test already matched, and
				// raises a Lua error on a mismatch.
				System.Byte[] arg1 = (System.Byte[])ToLua.CheckObject(L, 2, typeof(System.Byte[]));
				CALNORIX.WWWToolToLua.UpLoadData(arg0, arg1);
				return 0;
			}
			else if (count == 3 && TypeChecker.CheckTypes(L, 1, typeof(System.String), typeof(System.Byte[]), typeof(LuaInterface.LuaFunction)))
			{
				System.String arg0 = ToLua.CheckString(L, 1);
				System.Byte[] arg1 = (System.Byte[])ToLua.CheckObject(L, 2, typeof(System.Byte[]));
				LuaInterface.LuaFunction arg2 = ToLua.CheckLuaFunction(L, 3);
				CALNORIX.WWWToolToLua.UpLoadData(arg0, arg1, arg2);
				return 0;
			}
			else if (count == 4 && TypeChecker.CheckTypes(L, 1, typeof(System.String), typeof(System.Byte[]), typeof(LuaInterface.LuaFunction), typeof(LuaInterface.LuaFunction)))
			{
				System.String arg0 = ToLua.CheckString(L, 1);
				System.Byte[] arg1 = (System.Byte[])ToLua.CheckObject(L, 2, typeof(System.Byte[]));
				LuaInterface.LuaFunction arg2 = ToLua.CheckLuaFunction(L, 3);
				LuaInterface.LuaFunction arg3 = ToLua.CheckLuaFunction(L, 4);
				CALNORIX.WWWToolToLua.UpLoadData(arg0, arg1, arg2, arg3);
				return 0;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to method: CALNORIX.WWWToolToLua.UpLoadData");
			}
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SendForm(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			// SendForm accepts the same shapes as UpLoad: two strings, then up to two Lua
			// functions.
			if (count == 2 && TypeChecker.CheckTypes(L, 1, typeof(System.String), typeof(System.String)))
			{
				System.String arg0 = ToLua.CheckString(L, 1);
				System.String arg1 = ToLua.CheckString(L, 2);
				CALNORIX.WWWToolToLua.SendForm(arg0, arg1);
				return 0;
			}
			else if (count == 3 && TypeChecker.CheckTypes(L, 1, typeof(System.String), typeof(System.String), typeof(LuaInterface.LuaFunction)))
			{
				System.String arg0 = ToLua.CheckString(L, 1);
				System.String arg1 = ToLua.CheckString(L, 2);
				LuaInterface.LuaFunction arg2 = ToLua.CheckLuaFunction(L, 3);
				CALNORIX.WWWToolToLua.SendForm(arg0, arg1, arg2);
				return 0;
			}
			else if (count == 4 && TypeChecker.CheckTypes(L, 1, typeof(System.String), typeof(System.String), typeof(LuaInterface.LuaFunction), typeof(LuaInterface.LuaFunction)))
			{
				// With four arguments, the two functions go to the C# method in the order Lua
				// passed them.
				System.String arg0 = ToLua.CheckString(L, 1);
				System.String arg1 = ToLua.CheckString(L, 2);
				LuaInterface.LuaFunction arg2 = ToLua.CheckLuaFunction(L, 3);
				LuaInterface.LuaFunction arg3 = ToLua.CheckLuaFunction(L, 4);
				CALNORIX.WWWToolToLua.SendForm(arg0, arg1, arg2, arg3);
				return 0;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to method: CALNORIX.WWWToolToLua.SendForm");
			}
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
}
