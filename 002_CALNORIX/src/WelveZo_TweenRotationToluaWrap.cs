/// <summary>
/// Binds the static WelveZo.TweenRotationTolua API into a Lua table named TweenRotationTolua. Each
/// callback validates the argument count, truncates the integer key from slot 1, and converts the
/// rest. It then forwards to the static method with the same name and returns no values. Exceptions
/// are raised as Lua errors. Register must run on a LuaState before Lua code can use the table.
/// </summary>
public class WelveZo_TweenRotationToluaWrap{
    public WelveZo_TweenRotationToluaWrap ()
    {

    }

    /// <summary>
    /// Registers seven functions. Unlike the position library, the set has no PlayForwardReset and
    /// no getters.
    /// </summary>
    public static void Register(LuaInterface.LuaState L) {
        L.BeginStaticLibs("TweenRotationTolua");
        L.RegFunction("SetFrom", (LuaInterface.LuaCSFunction)SetFrom);
        L.RegFunction("SetTo", (LuaInterface.LuaCSFunction)SetTo);
        L.RegFunction("SetTime", (LuaInterface.LuaCSFunction)SetTime);
        L.RegFunction("OnFinished", (LuaInterface.LuaCSFunction)OnFinished);
        L.RegFunction("SetDelay", (LuaInterface.LuaCSFunction)SetDelay);
        L.RegFunction("PlayForward", (LuaInterface.LuaCSFunction)PlayForward);
        L.RegFunction("PlayReverse", (LuaInterface.LuaCSFunction)PlayReverse);
        L.EndStaticLibs();
    }

    /// <summary>
    /// Lua usage: TweenRotationTolua.SetFrom(key, vector3). The attribute lets the native Lua
    /// runtime call this static method as a callback.
    /// </summary>
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    private static int SetFrom(System.IntPtr L)
    {
        try {
            LuaInterface.ToLua.CheckArgsCount(L, 2);
            // The key is truncated toward zero, so 4.6 is passed as 4.
            int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 1);
            // The Vector3 is read from slot 2 and forwarded as given.
            UnityEngine.Vector3 arg1 = LuaInterface.ToLua.ToVector3(L, 2);
            WelveZo.TweenRotationTolua.SetFrom(arg0, arg1);
            return 0;
        }
        catch (System.Exception e) {
            // The forwarded call's exceptions are reported to Lua as errors instead of unwinding
            // through the native caller.
            return LuaInterface.LuaDLL.toluaL_exception(L, e, null);
        }
    }

    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    private static int SetTo(System.IntPtr L)
    {
        try {
            LuaInterface.ToLua.CheckArgsCount(L, 2);
            int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 1);
            UnityEngine.Vector3 arg1 = LuaInterface.ToLua.ToVector3(L, 2);
            WelveZo.TweenRotationTolua.SetTo(arg0, arg1);
            return 0;
        }
        catch (System.Exception e) {
            return LuaInterface.LuaDLL.toluaL_exception(L, e, null);
        }
    }

    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    private static int SetTime(System.IntPtr L)
    {
        try {
            LuaInterface.ToLua.CheckArgsCount(L, 2);
            int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 1);
            // Narrowed from double to float before forwarding.
            float arg1 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
            WelveZo.TweenRotationTolua.SetTime(arg0, arg1);
            return 0;
        }
        catch (System.Exception e) {
            return LuaInterface.LuaDLL.toluaL_exception(L, e, null);
        }
    }

    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    private static int OnFinished(System.IntPtr L)
    {
        try {
            LuaInterface.ToLua.CheckArgsCount(L, 2);
            int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 1);
            // The Lua function in slot 2 is passed on as a LuaFunction reference; a value of any
            // other type fails the check.
            LuaInterface.LuaFunction arg1 = LuaInterface.ToLua.CheckLuaFunction(L, 2);
            WelveZo.TweenRotationTolua.OnFinished(arg0, arg1);
            return 0;
        }
        catch (System.Exception e) {
            return LuaInterface.LuaDLL.toluaL_exception(L, e, null);
        }
    }

    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    private static int SetDelay(System.IntPtr L)
    {
        try {
            LuaInterface.ToLua.CheckArgsCount(L, 2);
            int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 1);
            float arg1 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
            WelveZo.TweenRotationTolua.SetDelay(arg0, arg1);
            return 0;
        }
        catch (System.Exception e) {
            return LuaInterface.LuaDLL.toluaL_exception(L, e, null);
        }
    }

    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    private static int PlayForward(System.IntPtr L)
    {
        try {
            // Exactly one argument; any extra value makes the count check raise a Lua error.
            LuaInterface.ToLua.CheckArgsCount(L, 1);
            int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 1);
            WelveZo.TweenRotationTolua.PlayForward(arg0);
            return 0;
        }
        catch (System.Exception e) {
            return LuaInterface.LuaDLL.toluaL_exception(L, e, null);
        }
    }

    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    private static int PlayReverse(System.IntPtr L)
    {
        try {
            // Same single-key shape as PlayForward.
            LuaInterface.ToLua.CheckArgsCount(L, 1);
            int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 1);
            WelveZo.TweenRotationTolua.PlayReverse(arg0);
            return 0;
        }
        catch (System.Exception e) {
            return LuaInterface.LuaDLL.toluaL_exception(L, e, null);
        }
    }

}
