/// <summary>
/// Binds static C# tween calls into a Lua library table named DoTweenToLua so Lua scripts can call
/// them by name. Register must run on a LuaState before any script uses that table; it maps each
/// Lua-visible name to one private wrapper. Every wrapper follows the same path: check the argument
/// count, read each argument from the Lua stack by position, convert it to its C# type, forward to
/// the matching WelveZo.DoTweenToLua method, and tell Lua how many values it pushed back. The
/// wrappers keep no state of their own.
/// </summary>
public class WelveZo_DoTweenToLuaWrap
{
	/// <summary>
	/// Registration happens between BeginStaticLibs and EndStaticLibs, so keep any new RegFunction
	/// call inside that pair to place it in the same table; the explicit LuaCSFunction cast turns
	/// each method group into the delegate type the registry takes.
	/// </summary>
	public static void Register(LuaInterface.LuaState L)
	{
		L.BeginStaticLibs("DoTweenToLua");
		L.RegFunction("DoMove", (LuaInterface.LuaCSFunction)DoMove);
		L.RegFunction("DoLocalMove", (LuaInterface.LuaCSFunction)DoLocalMove);
		L.RegFunction("DoAlpha", (LuaInterface.LuaCSFunction)DoAlpha);
		L.RegFunction("DoScale", (LuaInterface.LuaCSFunction)DoScale);
		L.RegFunction("DoRotate", (LuaInterface.LuaCSFunction)DoRotate);
		L.RegFunction("DoLocalMovePath", (LuaInterface.LuaCSFunction)DoLocalMovePath);
		L.RegFunction("DoKillAll", (LuaInterface.LuaCSFunction)DoKillAll);
		L.RegFunction("Clear", (LuaInterface.LuaCSFunction)Clear);
		L.RegFunction("GetPathType", (LuaInterface.LuaCSFunction)GetPathType);
		L.RegFunction("GetRotateMode", (LuaInterface.LuaCSFunction)GetRotateMode);
		L.RegFunction("GetEaseType", (LuaInterface.LuaCSFunction)GetEaseType);
		L.EndStaticLibs();
	}

	/// <summary>
	/// The attribute marks the method as a native callback so the Lua runtime can call it under
	/// ahead-of-time compilation, where a plain managed delegate cannot be invoked from native
	/// code.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int DoMove(System.IntPtr L)
	{
		try
		{
			// Lua arguments sit on a stack indexed from 1, and the count must be exactly 8, so Lua
			// callers have to fill all eight positions in this order.
			LuaInterface.ToLua.CheckArgsCount(L, 8);
			// luaL_checknumber raises a Lua error for a non-number and returns a double; the int
			// cast truncates toward zero, so 3.9 becomes 3 and -1.5 becomes -1.
			int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 1);
			UnityEngine.Vector3 arg1 = LuaInterface.ToLua.ToVector3(L, 2);
			UnityEngine.Vector3 arg2 = LuaInterface.ToLua.ToVector3(L, 3);
			// Float parameters arrive as Lua doubles and are narrowed, so 0.1 from Lua becomes the
			// nearest float, about 0.100000001.
			float arg3 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 4);
			// Positions 5 and 6 must hold Lua functions; the resulting LuaFunction references are
			// passed on to the forwarded call unchanged.
			LuaInterface.LuaFunction arg4 = LuaInterface.ToLua.CheckLuaFunction(L, 5);
			LuaInterface.LuaFunction arg5 = LuaInterface.ToLua.CheckLuaFunction(L, 6);
			int arg6 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 7);
			float arg7 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 8);
			WelveZo.DoTweenToLua.DoMove(arg0, arg1, arg2, arg3, arg4, arg5, arg6, arg7);
			// Returning 0 tells Lua the call produced no results, so a Lua caller gets nothing
			// back from DoMove.
			return 0;
		}
		catch (System.Exception e)
		{
			// Any exception from the argument checks or the forwarded call is turned into a Lua
			// error here instead of escaping through the native callback.
			return LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int DoLocalMove(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 8);
			int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 1);
			UnityEngine.Vector3 arg1 = LuaInterface.ToLua.ToVector3(L, 2);
			UnityEngine.Vector3 arg2 = LuaInterface.ToLua.ToVector3(L, 3);
			float arg3 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 4);
			LuaInterface.LuaFunction arg4 = LuaInterface.ToLua.CheckLuaFunction(L, 5);
			LuaInterface.LuaFunction arg5 = LuaInterface.ToLua.CheckLuaFunction(L, 6);
			int arg6 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 7);
			float arg7 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 8);
			WelveZo.DoTweenToLua.DoLocalMove(arg0, arg1, arg2, arg3, arg4, arg5, arg6, arg7);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int DoAlpha(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 8);
			int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 1);
			// Unlike the vector-based wrappers, positions 2 and 3 are plain numbers here, so
			// passing a vector table in those slots fails the number check.
			float arg1 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			float arg2 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 3);
			float arg3 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 4);
			LuaInterface.LuaFunction arg4 = LuaInterface.ToLua.CheckLuaFunction(L, 5);
			LuaInterface.LuaFunction arg5 = LuaInterface.ToLua.CheckLuaFunction(L, 6);
			int arg6 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 7);
			float arg7 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 8);
			WelveZo.DoTweenToLua.DoAlpha(arg0, arg1, arg2, arg3, arg4, arg5, arg6, arg7);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int DoScale(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 8);
			int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 1);
			UnityEngine.Vector3 arg1 = LuaInterface.ToLua.ToVector3(L, 2);
			UnityEngine.Vector3 arg2 = LuaInterface.ToLua.ToVector3(L, 3);
			float arg3 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 4);
			LuaInterface.LuaFunction arg4 = LuaInterface.ToLua.CheckLuaFunction(L, 5);
			LuaInterface.LuaFunction arg5 = LuaInterface.ToLua.CheckLuaFunction(L, 6);
			int arg6 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 7);
			float arg7 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 8);
			WelveZo.DoTweenToLua.DoScale(arg0, arg1, arg2, arg3, arg4, arg5, arg6, arg7);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int DoRotate(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 8);
			int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 1);
			UnityEngine.Vector3 arg1 = LuaInterface.ToLua.ToVector3(L, 2);
			UnityEngine.Vector3 arg2 = LuaInterface.ToLua.ToVector3(L, 3);
			float arg3 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 4);
			LuaInterface.LuaFunction arg4 = LuaInterface.ToLua.CheckLuaFunction(L, 5);
			LuaInterface.LuaFunction arg5 = LuaInterface.ToLua.CheckLuaFunction(L, 6);
			int arg6 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 7);
			float arg7 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 8);
			WelveZo.DoTweenToLua.DoRotate(arg0, arg1, arg2, arg3, arg4, arg5, arg6, arg7);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int DoLocalMovePath(System.IntPtr L)
	{
		try
		{
			// Nine arguments: a third vector at position 4 shifts the float, both functions and
			// the trailing numbers one slot right compared with DoLocalMove, so the eight-argument
			// order cannot be reused.
			LuaInterface.ToLua.CheckArgsCount(L, 9);
			int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 1);
			UnityEngine.Vector3 arg1 = LuaInterface.ToLua.ToVector3(L, 2);
			UnityEngine.Vector3 arg2 = LuaInterface.ToLua.ToVector3(L, 3);
			UnityEngine.Vector3 arg3 = LuaInterface.ToLua.ToVector3(L, 4);
			float arg4 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 5);
			LuaInterface.LuaFunction arg5 = LuaInterface.ToLua.CheckLuaFunction(L, 6);
			LuaInterface.LuaFunction arg6 = LuaInterface.ToLua.CheckLuaFunction(L, 7);
			int arg7 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 8);
			float arg8 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 9);
			WelveZo.DoTweenToLua.DoLocalMovePath(arg0, arg1, arg2, arg3, arg4, arg5, arg6, arg7, arg8);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int DoKillAll(System.IntPtr L)
	{
		try
		{
			// Takes no arguments; a Lua call that passes any is rejected before DoKillAll runs.
			LuaInterface.ToLua.CheckArgsCount(L, 0);
			WelveZo.DoTweenToLua.DoKillAll();
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int Clear(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 0);
			// Same zero-argument contract as DoKillAll, and likewise returns nothing to Lua.
			WelveZo.DoTweenToLua.Clear();
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int GetPathType(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			// The selector is truncated like the other integer arguments, so 1.8 selects the same
			// result as 1.
			int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 1);
			DG.Tweening.PathType o = WelveZo.DoTweenToLua.GetPathType(arg0);
			// Casting to System.Enum makes C# pick the Push overload taking an enum, so the
			// PathType value is boxed before it is pushed.
			LuaInterface.ToLua.Push(L, (System.Enum)o);
			// Returning 1 tells Lua that exactly one value, the pushed enum, is the call's result.
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int GetRotateMode(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 1);
			DG.Tweening.RotateMode o = WelveZo.DoTweenToLua.GetRotateMode(arg0);
			LuaInterface.ToLua.Push(L, (System.Enum)o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int GetEaseType(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 1);
			DG.Tweening.Ease o = WelveZo.DoTweenToLua.GetEaseType(arg0);
			// Same shape as GetPathType and GetRotateMode: one number in, one enum out, here of
			// type Ease.
			LuaInterface.ToLua.Push(L, (System.Enum)o);
			return 1;
		}
		catch (System.Exception e)
		{
			// Errors from reading the selector and from GetEaseType both end up here, so Lua sees
			// a single error path for this call.
			return LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
	}
}
