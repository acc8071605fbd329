/// <summary>
/// Exposes the static play entry points of Nirvana.AudioManager to Lua, registered as a class whose
/// base is Nirvana.UnitySingleton&lt;Nirvana.AudioManager&gt;. Play and PlayAndForget each emulate
/// C# overloading on the Lua side. They count the stack arguments, test their types with
/// TypeChecker, convert them with ToObject or ToVector3, and call the matching C# overload. Play
/// pushes the returned IAudioPlayer so Lua keeps a handle, while PlayAndForget returns nothing. An
/// argument combination that fits no branch raises a Lua error naming the method, and exceptions
/// from the calls are converted to Lua errors.
/// </summary>
public class Nirvana_AudioManagerWrap
{
	public Nirvana_AudioManagerWrap()
	{
	}

	public static void Register(LuaInterface.LuaState L)
	{
		L.BeginClass(typeof(Nirvana.AudioManager), typeof(Nirvana.UnitySingleton<Nirvana.AudioManager>), null);
		L.RegFunction("Play", Play);
		L.RegFunction("PlayAndForget", PlayAndForget);
		L.RegFunction("__eq", op_Equality);
		L.RegFunction("__tostring", LuaInterface.ToLua.op_ToString);
		L.EndClass();
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int Play(System.IntPtr L)
	{
		try
		{
			int count = LuaInterface.LuaDLL.lua_gettop(L);

			// Branches are tested top to bottom, and the first whose argument count and types both
			// match runs. With two arguments the Transform form is tried before the Vector3 form.
			if (count == 1 && LuaInterface.TypeChecker.CheckTypes(L, 1, typeof(Nirvana.AudioItem)))
			{
				Nirvana.AudioItem arg0 = (Nirvana.AudioItem)LuaInterface.ToLua.ToObject(L, 1);
				Nirvana.IAudioPlayer o = Nirvana.AudioManager.Play(arg0);
				// PushObject hands the IAudioPlayer back as the single result, letting the Lua
				// caller hold on to the player.
				LuaInterface.ToLua.PushObject(L, o);
				return 1;
			}
			else if (count == 2 && LuaInterface.TypeChecker.CheckTypes(L, 1, typeof(Nirvana.AudioItem), typeof(UnityEngine.Transform)))
			{
				Nirvana.AudioItem arg0 = (Nirvana.AudioItem)LuaInterface.ToLua.ToObject(L, 1);
				UnityEngine.Transform arg1 = (UnityEngine.Transform)LuaInterface.ToLua.ToObject(L, 2);
				Nirvana.IAudioPlayer o = Nirvana.AudioManager.Play(arg0, arg1);
				LuaInterface.ToLua.PushObject(L, o);
				return 1;
			}
			else if (count == 2 && LuaInterface.TypeChecker.CheckTypes(L, 1, typeof(Nirvana.AudioItem), typeof(UnityEngine.Vector3)))
			{
				Nirvana.AudioItem arg0 = (Nirvana.AudioItem)LuaInterface.ToLua.ToObject(L, 1);
				// The second argument is read as a Vector3 value with ToVector3, unlike the
				// Transform branch, which fetches an object with ToObject.
				UnityEngine.Vector3 arg1 = LuaInterface.ToLua.ToVector3(L, 2);
				Nirvana.IAudioPlayer o = Nirvana.AudioManager.Play(arg0, arg1);
				LuaInterface.ToLua.PushObject(L, o);
				return 1;
			}
			else
			{
				return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to method: Nirvana.AudioManager.Play");
			}
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int PlayAndForget(System.IntPtr L)
	{
		try
		{
			int count = LuaInterface.LuaDLL.lua_gettop(L);

			// Either an AssetID or an AudioItem can name the sound, and each can stand alone or be
			// paired with a Transform or a Vector3. That gives six accepted forms.
			if (count == 1 && LuaInterface.TypeChecker.CheckTypes(L, 1, typeof(Nirvana.AssetID)))
			{
				Nirvana.AssetID arg0 = (Nirvana.AssetID)LuaInterface.ToLua.ToObject(L, 1);
				Nirvana.AudioManager.PlayAndForget(arg0);
				// Nothing is pushed, so no PlayAndForget form returns a value to Lua.
				return 0;
			}
			else if (count == 1 && LuaInterface.TypeChecker.CheckTypes(L, 1, typeof(Nirvana.AudioItem)))
			{
				Nirvana.AudioItem arg0 = (Nirvana.AudioItem)LuaInterface.ToLua.ToObject(L, 1);
				Nirvana.AudioManager.PlayAndForget(arg0);
				return 0;
			}
			else if (count == 2 && LuaInterface.TypeChecker.CheckTypes(L, 1, typeof(Nirvana.AudioItem), typeof(UnityEngine.Transform)))
			{
				Nirvana.AudioItem arg0 = (Nirvana.AudioItem)LuaInterface.ToLua.ToObject(L, 1);
				UnityEngine.Transform arg1 = (UnityEngine.Transform)LuaInterface.ToLua.ToObject(L, 2);
				Nirvana.AudioManager.PlayAndForget(arg0, arg1);
				return 0;
			}
			else if (count == 2 && LuaInterface.TypeChecker.CheckTypes(L, 1, typeof(Nirvana.AssetID), typeof(UnityEngine.Transform)))
			{
				Nirvana.AssetID arg0 = (Nirvana.AssetID)LuaInterface.ToLua.ToObject(L, 1);
				UnityEngine.Transform arg1 = (UnityEngine.Transform)LuaInterface.ToLua.ToObject(L, 2);
				Nirvana.AudioManager.PlayAndForget(arg0, arg1);
				return 0;
			}
			else if (count == 2 && LuaInterface.TypeChecker.CheckTypes(L, 1, typeof(Nirvana.AudioItem), typeof(UnityEngine.Vector3)))
			{
				Nirvana.AudioItem arg0 = (Nirvana.AudioItem)LuaInterface.ToLua.ToObject(L, 1);
				UnityEngine.Vector3 arg1 = LuaInterface.ToLua.ToVector3(L, 2);
				Nirvana.AudioManager.PlayAndForget(arg0, arg1);
				return 0;
			}
			else if (count == 2 && LuaInterface.TypeChecker.CheckTypes(L, 1, typeof(Nirvana.AssetID), typeof(UnityEngine.Vector3)))
			{
				Nirvana.AssetID arg0 = (Nirvana.AssetID)LuaInterface.ToLua.ToObject(L, 1);
				UnityEngine.Vector3 arg1 = LuaInterface.ToLua.ToVector3(L, 2);
				Nirvana.AudioManager.PlayAndForget(arg0, arg1);
				return 0;
			}
			else
			{
				// Reached, for example, by a call with zero or three arguments.
				return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to method: Nirvana.AudioManager.PlayAndForget");
			}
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
			// A destroyed AudioManager compares equal to nil here, because Unity's Object equality
			// is used.
			bool o = arg0 == arg1;
			LuaInterface.LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
}
