/// <summary>
/// Exposes the audio manager singleton to Lua through tolua. Register builds a class table whose
/// entries point at the static callbacks below. Each callback reads its arguments from the Lua
/// stack at L, starting with the manager itself at index 1, so Lua calls them with colon syntax. It
/// then calls the matching AudioManager member and returns the number of values it pushed. Each
/// callback that can throw catches .NET exceptions and passes them to toluaL_exception so they
/// become Lua errors. The two flag events work differently: their getters hand Lua a placeholder
/// EventObject, and their setters apply that object's add or remove operation to the real event.
/// </summary>
public class CALNORIX_AudioManagerWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		// Giving MonoSingleton<AudioManager> as the base links this class table to that base's
		// table; every RegFunction and RegVar call must sit between BeginClass and EndClass.
		L.BeginClass(typeof(CALNORIX.AudioManager), typeof(CALNORIX.MonoSingleton<CALNORIX.AudioManager>));
		L.RegFunction("SetBgFlag", CALNORIX_AudioManagerWrap.SetBgFlag);
		L.RegFunction("SetEffectFlag", CALNORIX_AudioManagerWrap.SetEffectFlag);
		L.RegFunction("StopBg", CALNORIX_AudioManagerWrap.StopBg);
		L.RegFunction("PlayBg", CALNORIX_AudioManagerWrap.PlayBg);
		L.RegFunction("PlayEffect", CALNORIX_AudioManagerWrap.PlayEffect);
		// __eq makes Lua's == compare two wrapped objects through op_Equality below instead of by
		// userdata identity.
		L.RegFunction("__eq", CALNORIX_AudioManagerWrap.op_Equality);
		L.RegFunction("__tostring", LuaInterface.ToLua.op_ToString);
		// A null setter makes BgFlag and EffectFlag read-only from Lua; Lua can change them only
		// through SetBgFlag and SetEffectFlag.
		L.RegVar("BgFlag", CALNORIX_AudioManagerWrap.get_BgFlag, null);
		L.RegVar("EffectFlag", CALNORIX_AudioManagerWrap.get_EffectFlag, null);
		L.RegVar("OnBgFlagChange", CALNORIX_AudioManagerWrap.get_OnBgFlagChange, CALNORIX_AudioManagerWrap.set_OnBgFlagChange);
		L.RegVar("OnEffectFlagChange", CALNORIX_AudioManagerWrap.get_OnEffectFlagChange, CALNORIX_AudioManagerWrap.set_OnEffectFlagChange);
		L.EndClass();
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int SetBgFlag(System.IntPtr L)
	{
		int result;
		try
		{
			// Exactly two stack slots are required, the manager at 1 and the flag at 2;
			// CheckObject and luaL_checkboolean raise an error on a wrong type instead of
			// converting the value.
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			CALNORIX.AudioManager audioManager = (CALNORIX.AudioManager)LuaInterface.ToLua.CheckObject(L, 1, typeof(CALNORIX.AudioManager));
			bool flag = LuaInterface.LuaDLL.luaL_checkboolean(L, 2);
			audioManager.SetBgFlag(flag);
			// Returning 0 tells Lua the call yields no values.
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int SetEffectFlag(System.IntPtr L)
	{
		int result;
		try
		{
			// Same contract as SetBgFlag, applied to the effect flag.
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			CALNORIX.AudioManager audioManager = (CALNORIX.AudioManager)LuaInterface.ToLua.CheckObject(L, 1, typeof(CALNORIX.AudioManager));
			bool flag = LuaInterface.LuaDLL.luaL_checkboolean(L, 2);
			audioManager.SetEffectFlag(flag);
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int StopBg(System.IntPtr L)
	{
		int result;
		try
		{
			// Only the manager itself is expected, so a call with any extra argument is rejected.
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			CALNORIX.AudioManager audioManager = (CALNORIX.AudioManager)LuaInterface.ToLua.CheckObject(L, 1, typeof(CALNORIX.AudioManager));
			audioManager.StopBg();
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int PlayBg(System.IntPtr L)
	{
		int result;
		try
		{
			// The overload is chosen by argument count and runtime types; branches are tried top
			// to bottom and the first whose types all match wins. For example, manager:PlayBg with
			// a Lua string skips the AudioItem and AssetID branches and reaches the string branch.
			int num = LuaInterface.LuaDLL.lua_gettop(L);
			if (num == 2 && LuaInterface.TypeChecker.CheckTypes(L, 1, typeof(CALNORIX.AudioManager), typeof(Nirvana.AudioItem)))
			{
				// ToObject is used without further checks because CheckTypes has already confirmed
				// the types of both slots.
				CALNORIX.AudioManager audioManager = (CALNORIX.AudioManager)LuaInterface.ToLua.ToObject(L, 1);
				Nirvana.AudioItem audioItem = (Nirvana.AudioItem)LuaInterface.ToLua.ToObject(L, 2);
				audioManager.PlayBg(audioItem);
				// Every PlayBg overload returns nothing to Lua.
				result = 0;
			}
			else if (num == 2 && LuaInterface.TypeChecker.CheckTypes(L, 1, typeof(CALNORIX.AudioManager), typeof(Nirvana.AssetID)))
			{
				CALNORIX.AudioManager audioManager = (CALNORIX.AudioManager)LuaInterface.ToLua.ToObject(L, 1);
				Nirvana.AssetID assetId = (Nirvana.AssetID)LuaInterface.ToLua.ToObject(L, 2);
				audioManager.PlayBg(assetId);
				result = 0;
			}
			else if (num == 2 && LuaInterface.TypeChecker.CheckTypes(L, 1, typeof(CALNORIX.AudioManager), typeof(string)))
			{
				CALNORIX.AudioManager audioManager = (CALNORIX.AudioManager)LuaInterface.ToLua.ToObject(L, 1);
				string path = LuaInterface.ToLua.ToString(L, 2);
				audioManager.PlayBg(path);
				result = 0;
			}
			else
			{
				// Reached when no branch matched, for instance with a wrong argument count or an
				// unsupported second argument; the error names the method.
				result = LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to method: CALNORIX.AudioManager.PlayBg");
			}
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int PlayEffect(System.IntPtr L)
	{
		int result;
		try
		{
			// Seven shapes are accepted. Three are two-argument calls with an AssetID, AudioItem
			// or string. Four are three-argument calls pairing an AssetID or AudioItem with a
			// Transform or a Vector3. Where a value could satisfy more than one check, the earlier
			// branch wins.
			int num = LuaInterface.LuaDLL.lua_gettop(L);
			if (num == 2 && LuaInterface.TypeChecker.CheckTypes(L, 1, typeof(CALNORIX.AudioManager), typeof(Nirvana.AssetID)))
			{
				CALNORIX.AudioManager audioManager = (CALNORIX.AudioManager)LuaInterface.ToLua.ToObject(L, 1);
				Nirvana.AssetID assetId = (Nirvana.AssetID)LuaInterface.ToLua.ToObject(L, 2);
				audioManager.PlayEffect(assetId);
				result = 0;
			}
			else if (num == 2 && LuaInterface.TypeChecker.CheckTypes(L, 1, typeof(CALNORIX.AudioManager), typeof(Nirvana.AudioItem)))
			{
				CALNORIX.AudioManager audioManager = (CALNORIX.AudioManager)LuaInterface.ToLua.ToObject(L, 1);
				Nirvana.AudioItem audioItem = (Nirvana.AudioItem)LuaInterface.ToLua.ToObject(L, 2);
				CALNORIX.AudioPlayer audioPlayer = audioManager.PlayEffect(audioItem);
				// Only the AudioItem overloads push the returned AudioPlayer, so Lua gets a player
				// handle for those calls and nothing for AssetID or string calls.
				LuaInterface.ToLua.PushObject(L, audioPlayer);
				result = 1;
			}
			else if (num == 2 && LuaInterface.TypeChecker.CheckTypes(L, 1, typeof(CALNORIX.AudioManager), typeof(string)))
			{
				CALNORIX.AudioManager audioManager = (CALNORIX.AudioManager)LuaInterface.ToLua.ToObject(L, 1);
				string path = LuaInterface.ToLua.ToString(L, 2);
				audioManager.PlayEffect(path);
				result = 0;
			}
			else if (num == 3 && LuaInterface.TypeChecker.CheckTypes(L, 1, typeof(CALNORIX.AudioManager), typeof(Nirvana.AudioItem), typeof(UnityEngine.Transform)))
			{
				CALNORIX.AudioManager audioManager = (CALNORIX.AudioManager)LuaInterface.ToLua.ToObject(L, 1);
				Nirvana.AudioItem audioItem = (Nirvana.AudioItem)LuaInterface.ToLua.ToObject(L, 2);
				UnityEngine.Transform relativeObject = (UnityEngine.Transform)LuaInterface.ToLua.ToObject(L, 3);
				CALNORIX.AudioPlayer audioPlayer = audioManager.PlayEffect(audioItem, relativeObject);
				LuaInterface.ToLua.PushObject(L, audioPlayer);
				result = 1;
			}
			else if (num == 3 && LuaInterface.TypeChecker.CheckTypes(L, 1, typeof(CALNORIX.AudioManager), typeof(Nirvana.AssetID), typeof(UnityEngine.Transform)))
			{
				CALNORIX.AudioManager audioManager = (CALNORIX.AudioManager)LuaInterface.ToLua.ToObject(L, 1);
				Nirvana.AssetID assetId = (Nirvana.AssetID)LuaInterface.ToLua.ToObject(L, 2);
				UnityEngine.Transform relativeObject = (UnityEngine.Transform)LuaInterface.ToLua.ToObject(L, 3);
				audioManager.PlayEffect(assetId, relativeObject);
				result = 0;
			}
			else if (num == 3 && LuaInterface.TypeChecker.CheckTypes(L, 1, typeof(CALNORIX.AudioManager), typeof(Nirvana.AudioItem), typeof(UnityEngine.Vector3)))
			{
				CALNORIX.AudioManager audioManager = (CALNORIX.AudioManager)LuaInterface.ToLua.ToObject(L, 1);
				Nirvana.AudioItem audioItem = (Nirvana.AudioItem)LuaInterface.ToLua.ToObject(L, 2);
				// ToVector3 reads the third slot as a Vector3 struct value, whereas the Transform
				// branches pass an object reference.
				UnityEngine.Vector3 position = LuaInterface.ToLua.ToVector3(L, 3);
				CALNORIX.AudioPlayer audioPlayer = audioManager.PlayEffect(audioItem, position);
				LuaInterface.ToLua.PushObject(L, audioPlayer);
				result = 1;
			}
			else if (num == 3 && LuaInterface.TypeChecker.CheckTypes(L, 1, typeof(CALNORIX.AudioManager), typeof(Nirvana.AssetID), typeof(UnityEngine.Vector3)))
			{
				CALNORIX.AudioManager audioManager = (CALNORIX.AudioManager)LuaInterface.ToLua.ToObject(L, 1);
				Nirvana.AssetID assetId = (Nirvana.AssetID)LuaInterface.ToLua.ToObject(L, 2);
				UnityEngine.Vector3 position = LuaInterface.ToLua.ToVector3(L, 3);
				audioManager.PlayEffect(assetId, position);
				result = 0;
			}
			else
			{
				// Reached for any other count or type combination, for example a two-argument call
				// whose second value is a number.
				result = LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to method: CALNORIX.AudioManager.PlayEffect");
			}
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int op_Equality(System.IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			// Casting to UnityEngine.Object means Unity's overloaded == decides the result, so a
			// destroyed object compares equal to null and therefore to nil.
			UnityEngine.Object lhs = (UnityEngine.Object)LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.Object rhs = (UnityEngine.Object)LuaInterface.ToLua.ToObject(L, 2);
			bool b = lhs == rhs;
			// One boolean is pushed, hence the return of 1.
			LuaInterface.LuaDLL.lua_pushboolean(L, b);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int get_BgFlag(System.IntPtr L)
	{
		object o = null;
		int result;
		try
		{
			// No type check is made here. If the receiver is nil, the property access throws and
			// the catch replaces the message with a Lua-style attempt-to-index error. Any other
			// failure keeps its own exception message.
			o = LuaInterface.ToLua.ToObject(L, 1);
			CALNORIX.AudioManager audioManager = (CALNORIX.AudioManager)o;
			bool bgFlag = audioManager.BgFlag;
			LuaInterface.LuaDLL.lua_pushboolean(L, bgFlag);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, (o != null) ? e.Message : "attempt to index BgFlag on a nil value");
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int get_EffectFlag(System.IntPtr L)
	{
		object o = null;
		int result;
		try
		{
			// Same nil handling as get_BgFlag, with the message naming EffectFlag.
			o = LuaInterface.ToLua.ToObject(L, 1);
			CALNORIX.AudioManager audioManager = (CALNORIX.AudioManager)o;
			bool effectFlag = audioManager.EffectFlag;
			LuaInterface.LuaDLL.lua_pushboolean(L, effectFlag);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, (o != null) ? e.Message : "attempt to index EffectFlag on a nil value");
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int get_OnBgFlagChange(System.IntPtr L)
	{
		// A fresh EventObject naming the event is returned instead of the delegate, so Lua cannot
		// read or invoke the handlers through this property.
		LuaInterface.ToLua.Push(L, new LuaInterface.EventObject("CALNORIX.AudioManager.OnBgFlagChange"));
		return 1;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int get_OnEffectFlagChange(System.IntPtr L)
	{
		LuaInterface.ToLua.Push(L, new LuaInterface.EventObject("CALNORIX.AudioManager.OnEffectFlagChange"));
		return 1;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int set_OnBgFlagChange(System.IntPtr L)
	{
		int result;
		try
		{
			CALNORIX.AudioManager audioManager = (CALNORIX.AudioManager)LuaInterface.ToLua.CheckObject(L, 1, typeof(CALNORIX.AudioManager));
			object obj = null;
			// Anything other than userdata, such as a bare Lua function assigned with =, is
			// refused and the method returns before touching the event.
			if (LuaInterface.LuaDLL.lua_isuserdata(L, 2) != 0)
			{
				obj = (LuaInterface.EventObject)LuaInterface.ToLua.ToObject(L, 2);
			}
			else
			{
				result = LuaInterface.LuaDLL.luaL_throw(L, "The event 'CALNORIX.AudioManager.OnBgFlagChange' can only appear on the left hand side of += or -= when used outside of the type 'CALNORIX.AudioManager'");
				return result;
			}
			LuaInterface.EventObject eventObject = (LuaInterface.EventObject)obj;
			// Add wraps the Lua function in an Action<bool> through DelegateFactory and subscribes
			// it; unlike the Sub path, the function is not disposed here.
			if (eventObject.op == LuaInterface.EventOp.Add)
			{
				System.Action<bool> value = (System.Action<bool>)DelegateFactory.CreateDelegate(typeof(System.Action<bool>), eventObject.func);
				audioManager.OnBgFlagChange += value;
			}
			else if (eventObject.op == LuaInterface.EventOp.Sub)
			{
				// For Sub, the current handler is read from the event and its invocation list is
				// scanned for the first entry whose target is a LuaDelegate holding the same Lua
				// function.
				System.Action<bool> action = (System.Action<bool>)LuaInterface.LuaMisc.GetEventHandler(audioManager, typeof(CALNORIX.AudioManager), "OnBgFlagChange");
				System.Delegate[] invocationList = action.GetInvocationList();
				LuaInterface.LuaState luaState = LuaInterface.LuaState.Get(L);
				for (int i = 0; i < invocationList.Length; i++)
				{
					action = (System.Action<bool>)invocationList[i];
					LuaInterface.LuaDelegate luaDelegate = action.Target as LuaInterface.LuaDelegate;
					// Only the first match is removed, so if the same function was added twice,
					// one -= removes one copy; its function is queued with DelayDispose rather
					// than disposed at once.
					if (luaDelegate != null && luaDelegate.func == eventObject.func)
					{
						audioManager.OnBgFlagChange -= action;
						luaState.DelayDispose(luaDelegate.func);
						break;
					}
				}
				// The function carried by the EventObject is disposed whether or not a match was
				// found, since on this path it served only for the comparison.
				eventObject.func.Dispose();
			}
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int set_OnEffectFlagChange(System.IntPtr L)
	{
		int result;
		try
		{
			CALNORIX.AudioManager audioManager = (CALNORIX.AudioManager)LuaInterface.ToLua.CheckObject(L, 1, typeof(CALNORIX.AudioManager));
			object obj = null;
			if (LuaInterface.LuaDLL.lua_isuserdata(L, 2) != 0)
			{
				obj = (LuaInterface.EventObject)LuaInterface.ToLua.ToObject(L, 2);
			}
			else
			{
				result = LuaInterface.LuaDLL.luaL_throw(L, "The event 'CALNORIX.AudioManager.OnEffectFlagChange' can only appear on the left hand side of += or -= when used outside of the type 'CALNORIX.AudioManager'");
				return result;
			}
			// Same add and remove handling as set_OnBgFlagChange, applied to OnEffectFlagChange.
			LuaInterface.EventObject eventObject = (LuaInterface.EventObject)obj;
			if (eventObject.op == LuaInterface.EventOp.Add)
			{
				System.Action<bool> value = (System.Action<bool>)DelegateFactory.CreateDelegate(typeof(System.Action<bool>), eventObject.func);
				audioManager.OnEffectFlagChange += value;
			}
			else if (eventObject.op == LuaInterface.EventOp.Sub)
			{
				System.Action<bool> action = (System.Action<bool>)LuaInterface.LuaMisc.GetEventHandler(audioManager, typeof(CALNORIX.AudioManager), "OnEffectFlagChange");
				System.Delegate[] invocationList = action.GetInvocationList();
				LuaInterface.LuaState luaState = LuaInterface.LuaState.Get(L);
				for (int i = 0; i < invocationList.Length; i++)
				{
					action = (System.Action<bool>)invocationList[i];
					LuaInterface.LuaDelegate luaDelegate = action.Target as LuaInterface.LuaDelegate;
					if (luaDelegate != null && luaDelegate.func == eventObject.func)
					{
						audioManager.OnEffectFlagChange -= action;
						luaState.DelayDispose(luaDelegate.func);
						break;
					}
				}
				eventObject.func.Dispose();
			}
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}
}
