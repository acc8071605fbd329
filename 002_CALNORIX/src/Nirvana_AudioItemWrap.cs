/// <summary>
/// Exposes Nirvana.AudioItem to Lua through the ToLua binding. Register declares it as a class
/// whose base is UnityEngine.ScriptableObject and binds each Lua-visible name to one of the static
/// callbacks below. Each callback reads its arguments from the Lua stack, checks their count and
/// types, and calls the matching AudioItem member. It then pushes any result and returns how many
/// values it pushed. A .NET exception raised inside any callback is caught and turned into a Lua
/// error instead of escaping into native code.
/// </summary>
public class Nirvana_AudioItemWrap
{
	public Nirvana_AudioItemWrap()
	{
	}

	public static void Register(LuaInterface.LuaState L)
	{
		L.BeginClass(typeof(Nirvana.AudioItem), typeof(UnityEngine.ScriptableObject), null);
		L.RegFunction("GetSubItem", GetSubItem);
		L.RegFunction("Reset", Reset);
		L.RegFunction("SetupAudioSource", SetupAudioSource);
		L.RegFunction("New", _CreateNirvana_AudioItem);
		L.RegFunction("__eq", op_Equality);
		L.RegFunction("__tostring", LuaInterface.ToLua.op_ToString);
		// Delay gets a getter but a null setter, so Lua can read it but has no bound way to assign
		// it.
		L.RegVar("Delay", get_Delay, null);
		L.EndClass();
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int _CreateNirvana_AudioItem(System.IntPtr L)
	{
		try
		{
			int count = LuaInterface.LuaDLL.lua_gettop(L);

			// Only a zero-argument call is accepted; any argument, such as AudioItem.New(1),
			// reaches the throw branch.
			if (count == 0)
			{
				Nirvana.AudioItem obj = new Nirvana.AudioItem();
				LuaInterface.ToLua.Push(L, obj);
				return 1;
			}
			else
			{
				return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to ctor method: Nirvana.AudioItem.New");
			}
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int GetSubItem(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			Nirvana.AudioItem obj = (Nirvana.AudioItem)LuaInterface.ToLua.CheckObject(L, 1, typeof(Nirvana.AudioItem));
			// The int cast truncates toward zero, so 2.9 selects sub-item 2. A non-number argument
			// makes luaL_checknumber raise a Lua error before GetSubItem runs.
			int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			Nirvana.AudioSubItem o = obj.GetSubItem(arg0);
			LuaInterface.ToLua.PushValue(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int Reset(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			Nirvana.AudioItem obj = (Nirvana.AudioItem)LuaInterface.ToLua.CheckObject(L, 1, typeof(Nirvana.AudioItem));
			obj.Reset();
			// Reset has no result, so zero values are reported to Lua.
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int SetupAudioSource(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 3);
			Nirvana.AudioItem obj = (Nirvana.AudioItem)LuaInterface.ToLua.CheckObject(L, 1, typeof(Nirvana.AudioItem));
			UnityEngine.AudioSource arg0 = (UnityEngine.AudioSource)LuaInterface.ToLua.CheckUnityObject(L, 2, typeof(UnityEngine.AudioSource));
			Nirvana.AudioSubItem arg1 = (Nirvana.AudioSubItem)LuaInterface.ToLua.CheckObject(L, 3, typeof(Nirvana.AudioSubItem));
			obj.SetupAudioSource(arg0, arg1);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int op_Equality(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			UnityEngine.Object arg0 = (UnityEngine.Object)LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.Object arg1 = (UnityEngine.Object)LuaInterface.ToLua.ToObject(L, 2);
			// This is UnityEngine.Object's overloaded == rather than reference identity, so a
			// destroyed object compares equal to nil.
			bool o = arg0 == arg1;
			LuaInterface.LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_Delay(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Nirvana.AudioItem obj = (Nirvana.AudioItem)o;
			float ret = obj.Delay;
			LuaInterface.LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			// A nil receiver passes the cast and only fails at obj.Delay. Because o is still null
			// here, Lua gets the indexing message instead of the NullReferenceException text.
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index Delay on a nil value" : e.Message);
		}
	}
}
