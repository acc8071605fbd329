/// <summary>
/// Exposes the AudioPlayer wrapper to Lua. Register builds its class table with a New constructor,
/// Stop, WaitFinish and a read-only IsPlaying. Each callback reads the player from stack slot 1,
/// calls the matching member and returns the number of values it pushed, turning caught exceptions
/// into Lua errors.
/// </summary>
public class CALNORIX_AudioPlayerWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		L.BeginClass(typeof(CALNORIX.AudioPlayer), typeof(object));
		L.RegFunction("Stop", CALNORIX_AudioPlayerWrap.Stop);
		L.RegFunction("WaitFinish", CALNORIX_AudioPlayerWrap.WaitFinish);
		L.RegFunction("New", CALNORIX_AudioPlayerWrap._CreateCALNORIX_AudioPlayer);
		L.RegFunction("__tostring", LuaInterface.ToLua.op_ToString);
		L.RegVar("IsPlaying", CALNORIX_AudioPlayerWrap.get_IsPlaying, null);
		L.EndClass();
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int _CreateCALNORIX_AudioPlayer(System.IntPtr L)
	{
		int result;
		try
		{
			int num = LuaInterface.LuaDLL.lua_gettop(L);
			// New takes exactly one argument, an IAudioPlayer that the new AudioPlayer wraps; any
			// other count raises an error naming the constructor.
			if (num == 1)
			{
				Nirvana.IAudioPlayer player = (Nirvana.IAudioPlayer)LuaInterface.ToLua.CheckObject(L, 1, typeof(Nirvana.IAudioPlayer));
				CALNORIX.AudioPlayer o = new CALNORIX.AudioPlayer(player);
				LuaInterface.ToLua.PushObject(L, o);
				result = 1;
			}
			else
			{
				result = LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to ctor method: CALNORIX.AudioPlayer.New");
			}
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int Stop(System.IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			CALNORIX.AudioPlayer audioPlayer = (CALNORIX.AudioPlayer)LuaInterface.ToLua.CheckObject(L, 1, typeof(CALNORIX.AudioPlayer));
			audioPlayer.Stop();
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int WaitFinish(System.IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			CALNORIX.AudioPlayer audioPlayer = (CALNORIX.AudioPlayer)LuaInterface.ToLua.CheckObject(L, 1, typeof(CALNORIX.AudioPlayer));
			// The enumerator from WaitFinish is pushed as the single result; this wrapper does not
			// step it.
			System.Collections.IEnumerator o = audioPlayer.WaitFinish();
			LuaInterface.ToLua.Push(L, o);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int get_IsPlaying(System.IntPtr L)
	{
		object o = null;
		int result;
		try
		{
			// As in the manager's getters, a nil receiver produces the attempt-to-index IsPlaying
			// message instead of the raw exception text.
			o = LuaInterface.ToLua.ToObject(L, 1);
			CALNORIX.AudioPlayer audioPlayer = (CALNORIX.AudioPlayer)o;
			bool isPlaying = audioPlayer.IsPlaying;
			LuaInterface.LuaDLL.lua_pushboolean(L, isPlaying);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, (o != null) ? e.Message : "attempt to index IsPlaying on a nil value");
		}
		return result;
	}
}
