/*
 * Exposes the static methods of AudioManagerToLua to Lua as the AudioManagerToLua table, using the
 * same check, read, forward and return pattern. A sound can be named in three ways: by a path
 * string, by an AssetID object, or by an AudioItem object. The Pos variants add a Vector3 as their
 * second argument, and the Trans variants add an integer there. Only the WithPlayer variants
 * return a value: the AudioPlayer produced by the call, pushed so that Lua can keep it. Any
 * exception raised during argument reading or playback becomes a Lua error.
 */
using System;
using LuaInterface;


public class CALNORIX_AudioManagerToLuaWrap
{
	/// <summary>
	/// Background playback is registered only in the path, AssetID and AudioItem forms. The Pos,
	/// Trans and WithPlayer variants exist only for effects.
	/// </summary>
	public static void Register(LuaState L)
	{
		L.BeginStaticLibs("AudioManagerToLua");
		L.RegFunction("SetBgFlag", new LuaCSFunction(SetBgFlag));
		L.RegFunction("SetEffectFlag", new LuaCSFunction(SetEffectFlag));
		L.RegFunction("StopBg", new LuaCSFunction(StopBg));
		L.RegFunction("PlayBgByPath", new LuaCSFunction(PlayBgByPath));
		L.RegFunction("PlayBgByAssetId", new LuaCSFunction(PlayBgByAssetId));
		L.RegFunction("PlayBgByAudioItem", new LuaCSFunction(PlayBgByAudioItem));
		L.RegFunction("PlayEffectByPath", new LuaCSFunction(PlayEffectByPath));
		L.RegFunction("PlayEffectByAudioItem", new LuaCSFunction(PlayEffectByAudioItem));
		L.RegFunction("PlayEffectByAudioItemWithPlayer", new LuaCSFunction(PlayEffectByAudioItemWithPlayer));
		L.RegFunction("PlayEffectByAssetId", new LuaCSFunction(PlayEffectByAssetId));
		L.RegFunction("PlayPosEffectByAudioItem", new LuaCSFunction(PlayPosEffectByAudioItem));
		L.RegFunction("PlayPosEffectByAudioItemWithPlayer", new LuaCSFunction(PlayPosEffectByAudioItemWithPlayer));
		L.RegFunction("PlayPosEffectByAssetId", new LuaCSFunction(PlayPosEffectByAssetId));
		L.RegFunction("PlayTransEffectByAudioItem", new LuaCSFunction(PlayTransEffectByAudioItem));
		L.RegFunction("PlayTransEffectByAudioItemWithPlayer", new LuaCSFunction(PlayTransEffectByAudioItemWithPlayer));
		L.RegFunction("PlayTransEffectByAssetId", new LuaCSFunction(PlayTransEffectByAssetId));
		L.EndStaticLibs();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetBgFlag(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			// The flag is an integer cast from the Lua number, so a Lua boolean is rejected by
			// luaL_checknumber.
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 1);
			CALNORIX.AudioManagerToLua.SetBgFlag(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetEffectFlag(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 1);
			CALNORIX.AudioManagerToLua.SetEffectFlag(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int StopBg(IntPtr L)
	{
		try
		{
			// StopBg is the only call here that takes no arguments. CheckArgsCount(L, 0) turns any
			// passed value into an error, so StopBg(1) fails.
			ToLua.CheckArgsCount(L, 0);
			CALNORIX.AudioManagerToLua.StopBg();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int PlayBgByPath(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			System.String arg0 = ToLua.CheckString(L, 1);
			CALNORIX.AudioManagerToLua.PlayBgByPath(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int PlayBgByAssetId(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			// CheckObject raises a Lua error unless position 1 holds a value of type AssetID. The
			// result is then cast to that type for the forwarded call.
			Nirvana.AssetID arg0 = (Nirvana.AssetID)ToLua.CheckObject(L, 1, typeof(Nirvana.AssetID));
			CALNORIX.AudioManagerToLua.PlayBgByAssetId(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int PlayBgByAudioItem(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			// An AudioItem is read with CheckUnityObject, the ToLua check used for Unity object
			// types, rather than with CheckObject as for AssetID.
			Nirvana.AudioItem arg0 = (Nirvana.AudioItem)ToLua.CheckUnityObject(L, 1, typeof(Nirvana.AudioItem));
			CALNORIX.AudioManagerToLua.PlayBgByAudioItem(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int PlayEffectByPath(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			System.String arg0 = ToLua.CheckString(L, 1);
			CALNORIX.AudioManagerToLua.PlayEffectByPath(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int PlayEffectByAudioItem(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			Nirvana.AudioItem arg0 = (Nirvana.AudioItem)ToLua.CheckUnityObject(L, 1, typeof(Nirvana.AudioItem));
			CALNORIX.AudioManagerToLua.PlayEffectByAudioItem(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int PlayEffectByAudioItemWithPlayer(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			Nirvana.AudioItem arg0 = (Nirvana.AudioItem)ToLua.CheckUnityObject(L, 1, typeof(Nirvana.AudioItem));
			// The returned AudioPlayer is the only thing that distinguishes this call from
			// PlayEffectByAudioItem.
			CALNORIX.AudioPlayer o = CALNORIX.AudioManagerToLua.PlayEffectByAudioItemWithPlayer(arg0);
			// ToLua.Push converts the AudioPlayer into a Lua value. Returning 1 makes it the
			// result of the Lua call.
			ToLua.Push(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int PlayEffectByAssetId(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			Nirvana.AssetID arg0 = (Nirvana.AssetID)ToLua.CheckObject(L, 1, typeof(Nirvana.AssetID));
			CALNORIX.AudioManagerToLua.PlayEffectByAssetId(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int PlayPosEffectByAudioItem(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			Nirvana.AudioItem arg0 = (Nirvana.AudioItem)ToLua.CheckUnityObject(L, 1, typeof(Nirvana.AudioItem));
			// The position is read from stack slot 2 with ToVector3; the AudioItem must come
			// first.
			UnityEngine.Vector3 arg1 = ToLua.ToVector3(L, 2);
			CALNORIX.AudioManagerToLua.PlayPosEffectByAudioItem(arg0, arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int PlayPosEffectByAudioItemWithPlayer(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			Nirvana.AudioItem arg0 = (Nirvana.AudioItem)ToLua.CheckUnityObject(L, 1, typeof(Nirvana.AudioItem));
			UnityEngine.Vector3 arg1 = ToLua.ToVector3(L, 2);
			CALNORIX.AudioPlayer o = CALNORIX.AudioManagerToLua.PlayPosEffectByAudioItemWithPlayer(arg0, arg1);
			// The pushed player is the single result, as in the non-positional WithPlayer call.
			ToLua.Push(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int PlayPosEffectByAssetId(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			Nirvana.AssetID arg0 = (Nirvana.AssetID)ToLua.CheckObject(L, 1, typeof(Nirvana.AssetID));
			UnityEngine.Vector3 arg1 = ToLua.ToVector3(L, 2);
			CALNORIX.AudioManagerToLua.PlayPosEffectByAssetId(arg0, arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int PlayTransEffectByAudioItem(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			Nirvana.AudioItem arg0 = (Nirvana.AudioItem)ToLua.CheckUnityObject(L, 1, typeof(Nirvana.AudioItem));
			// In the Trans variants the second argument is an integer truncated from the Lua
			// number, so 1.5 arrives as 1.
			System.Int32 arg1 = (System.Int32)LuaDLL.luaL_checknumber(L, 2);
			CALNORIX.AudioManagerToLua.PlayTransEffectByAudioItem(arg0, arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int PlayTransEffectByAudioItemWithPlayer(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			Nirvana.AudioItem arg0 = (Nirvana.AudioItem)ToLua.CheckUnityObject(L, 1, typeof(Nirvana.AudioItem));
			System.Int32 arg1 = (System.Int32)LuaDLL.luaL_checknumber(L, 2);
			CALNORIX.AudioPlayer o = CALNORIX.AudioManagerToLua.PlayTransEffectByAudioItemWithPlayer(arg0, arg1);
			ToLua.Push(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int PlayTransEffectByAssetId(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			Nirvana.AssetID arg0 = (Nirvana.AssetID)ToLua.CheckObject(L, 1, typeof(Nirvana.AssetID));
			// This AssetID form mirrors the AudioItem forms above, but returns no player.
			System.Int32 arg1 = (System.Int32)LuaDLL.luaL_checknumber(L, 2);
			CALNORIX.AudioManagerToLua.PlayTransEffectByAssetId(arg0, arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
}
