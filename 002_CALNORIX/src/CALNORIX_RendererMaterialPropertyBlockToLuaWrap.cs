/// <summary>
/// Bridges Lua calls to the static methods of the same names on
/// CALNORIX.RendererMaterialPropertyBlockToLua. Each callback checks the argument count and reads two
/// numeric handles from the Lua stack, truncating each to int. Set calls also read a typed value as
/// a third argument. The callback then forwards everything and pushes no results back. Any managed
/// exception becomes a Lua error instead of escaping into native code. Register must run on a
/// LuaState before any script can reach these functions.
/// </summary>
public class CALNORIX_RendererMaterialPropertyBlockToLuaWrap
{
	/// <summary>
	/// Every RegFunction call must sit between BeginStaticLibs and EndStaticLibs so that it lands
	/// in the one global table "RendererMaterialPropertyBlockToLua". Lua then calls these functions
	/// as, for example, RendererMaterialPropertyBlockToLua.SetFloat(r, p, 0.5).
	/// </summary>
	public static void Register(LuaInterface.LuaState L)
	{
		L.BeginStaticLibs("RendererMaterialPropertyBlockToLua");
		L.RegFunction("SetFloat", SetFloat);
		L.RegFunction("SetColor", SetColor);
		L.RegFunction("SetMatrix", SetMatrix);
		L.RegFunction("SetVector", SetVector);
		L.RegFunction("SetTexture", SetTexture);
		L.RegFunction("RemoveFloat", RemoveFloat);
		L.RegFunction("RemoveColor", RemoveColor);
		L.RegFunction("RemoveMatrix", RemoveMatrix);
		L.RegFunction("RemoveVector", RemoveVector);
		L.RegFunction("RemoveTexture", RemoveTexture);
		L.RegFunction("Clean", Clean);
		L.EndStaticLibs();
	}

	/// <summary>
	/// The attribute lets this static method be handed to native Lua as a LuaCSFunction pointer,
	/// which ahead-of-time compiled Mono builds require. Every callback below carries it for the
	/// same reason.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int SetFloat(System.IntPtr L)
	{
		try
		{
			// Fails unless exactly three arguments were passed, so extra trailing values are
			// rejected rather than ignored.
			LuaInterface.ToLua.CheckArgsCount(L, 3);
			// luaL_checknumber raises a Lua error for a non-number and returns a double. The int
			// cast truncates toward zero, so 3.9 becomes 3 and -1.5 becomes -1.
			int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 1);
			int arg1 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			// The double is narrowed to float, so precision beyond about seven significant digits
			// is lost.
			float arg2 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 3);
			CALNORIX.RendererMaterialPropertyBlockToLua.SetFloat(arg0, arg1, arg2);
			// Zero tells Lua that nothing was pushed, so the Lua call returns no values.
			return 0;
		}
		catch (System.Exception e)
		{
			// toluaL_exception raises the managed exception as a Lua error and returns its result.
			// Without this, the exception would have to cross the native boundary.
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int SetColor(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 3);
			int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 1);
			int arg1 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			// The third argument is read as a UnityEngine.Color by tolua's colour conversion
			// instead of as a number.
			UnityEngine.Color arg2 = LuaInterface.ToLua.ToColor(L, 3);
			CALNORIX.RendererMaterialPropertyBlockToLua.SetColor(arg0, arg1, arg2);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int SetMatrix(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 3);
			int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 1);
			int arg1 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			// CheckObject verifies that the argument holds a Matrix4x4 before the cast unboxes the
			// struct.
			UnityEngine.Matrix4x4 arg2 = (UnityEngine.Matrix4x4)LuaInterface.ToLua.CheckObject(L, 3, typeof(UnityEngine.Matrix4x4));
			CALNORIX.RendererMaterialPropertyBlockToLua.SetMatrix(arg0, arg1, arg2);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int SetVector(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 3);
			int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 1);
			int arg1 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			// ToVector4 converts the third argument into a UnityEngine.Vector4.
			UnityEngine.Vector4 arg2 = LuaInterface.ToLua.ToVector4(L, 3);
			CALNORIX.RendererMaterialPropertyBlockToLua.SetVector(arg0, arg1, arg2);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int SetTexture(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 3);
			int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 1);
			int arg1 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			// CheckUnityObject checks the argument against UnityEngine.Texture, so objects of
			// other types are rejected.
			UnityEngine.Texture arg2 = (UnityEngine.Texture)LuaInterface.ToLua.CheckUnityObject(L, 3, typeof(UnityEngine.Texture));
			CALNORIX.RendererMaterialPropertyBlockToLua.SetTexture(arg0, arg1, arg2);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int RemoveFloat(System.IntPtr L)
	{
		try
		{
			// Remove calls take only the renderer and property handles, so exactly two arguments
			// are required.
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 1);
			int arg1 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			CALNORIX.RendererMaterialPropertyBlockToLua.RemoveFloat(arg0, arg1);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int RemoveColor(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 1);
			int arg1 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			CALNORIX.RendererMaterialPropertyBlockToLua.RemoveColor(arg0, arg1);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int RemoveMatrix(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 1);
			int arg1 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			CALNORIX.RendererMaterialPropertyBlockToLua.RemoveMatrix(arg0, arg1);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int RemoveVector(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 1);
			int arg1 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			CALNORIX.RendererMaterialPropertyBlockToLua.RemoveVector(arg0, arg1);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int RemoveTexture(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 1);
			int arg1 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			CALNORIX.RendererMaterialPropertyBlockToLua.RemoveTexture(arg0, arg1);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int Clean(System.IntPtr L)
	{
		try
		{
			// Clean takes only the renderer handle and passes it on to clear that renderer's
			// overrides.
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 1);
			CALNORIX.RendererMaterialPropertyBlockToLua.Clean(arg0);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
}
