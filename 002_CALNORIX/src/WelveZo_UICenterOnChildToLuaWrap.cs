/// <summary>
/// Binds the static WelveZo.UICenterOnChildToLua API into a Lua table named UICenterOnChildToLua.
/// OnFinished accepts either a Lua function or a SpringPanel.OnFinished delegate object. A Lua
/// function is wrapped into that delegate type before forwarding. CenterOn takes two truncated
/// integers. Exceptions in either callback are raised as Lua errors.
/// </summary>
public class WelveZo_UICenterOnChildToLuaWrap{
    public WelveZo_UICenterOnChildToLuaWrap ()
    {

    }

    public static void Register(LuaInterface.LuaState L) {
        L.BeginStaticLibs("UICenterOnChildToLua");
        L.RegFunction("OnFinished", (LuaInterface.LuaCSFunction)OnFinished);
        L.RegFunction("CenterOn", (LuaInterface.LuaCSFunction)CenterOn);
        L.EndStaticLibs();
    }

    /// <summary>
    /// Lua usage: UICenterOnChildToLua.OnFinished(key, callback).
    /// </summary>
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    private static int OnFinished(System.IntPtr L)
    {
        try {
            LuaInterface.ToLua.CheckArgsCount(L, 2);
            int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 1);
            SpringPanel.OnFinished arg1 = null;
            // The Lua type of slot 2 decides how the callback is converted.
            LuaInterface.LuaTypes funcType2 = LuaInterface.LuaDLL.lua_type(L, 2);

            if (funcType2 != LuaInterface.LuaTypes.LUA_TFUNCTION) {
                 // For a value that is not a Lua function, CheckObject requires an object of the
                 // SpringPanel.OnFinished delegate type.
                 arg1 = (SpringPanel.OnFinished)LuaInterface.ToLua.CheckObject(L, 2, typeof(SpringPanel.OnFinished));
            }
            else {
                LuaInterface.LuaFunction func = LuaInterface.ToLua.ToLuaFunction(L, 2);
                // DelegateFactory wraps the Lua function in a SpringPanel.OnFinished delegate, so
                // C# code invokes it as an ordinary delegate.
                arg1 = DelegateFactory.CreateDelegate(typeof(SpringPanel.OnFinished), func) as SpringPanel.OnFinished;
            }

            WelveZo.UICenterOnChildToLua.OnFinished(arg0, arg1);
            return 0;
        }
        catch (System.Exception e) {
            return LuaInterface.LuaDLL.toluaL_exception(L, e, null);
        }
    }

    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    private static int CenterOn(System.IntPtr L)
    {
        try {
            LuaInterface.ToLua.CheckArgsCount(L, 2);
            int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 1);
            // Both arguments are truncated to int; 3.9 arrives as 3.
            int arg1 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
            WelveZo.UICenterOnChildToLua.CenterOn(arg0, arg1);
            return 0;
        }
        catch (System.Exception e) {
            return LuaInterface.LuaDLL.toluaL_exception(L, e, null);
        }
    }

}
