/// <summary>
/// Binds the static WelveZo.TweenScaleTolua API into a Lua table named TweenScaleTolua. Each Lua
/// call has its argument count checked and its integer key truncated from slot 1. Any Vector3,
/// float or Lua function argument is converted from slot 2. The call is then forwarded to the
/// like-named static method without pushing results. Exceptions become Lua errors. The table exists
/// only after Register has run on the LuaState.
/// </summary>
public class WelveZo_TweenScaleToluaWrap{
    public WelveZo_TweenScaleToluaWrap ()
    {

    }

    /// <summary>
    /// Eight functions are registered, matching the position library's setters and play calls but
    /// without its getters or style and time-scale setters.
    /// </summary>
    public static void Register(LuaInterface.LuaState L) {
        L.BeginStaticLibs("TweenScaleTolua");
        L.RegFunction("SetFrom", (LuaInterface.LuaCSFunction)SetFrom);
        L.RegFunction("SetTo", (LuaInterface.LuaCSFunction)SetTo);
        L.RegFunction("SetTime", (LuaInterface.LuaCSFunction)SetTime);
        L.RegFunction("OnFinished", (LuaInterface.LuaCSFunction)OnFinished);
        L.RegFunction("SetDelay", (LuaInterface.LuaCSFunction)SetDelay);
        L.RegFunction("PlayReverse", (LuaInterface.LuaCSFunction)PlayReverse);
        L.RegFunction("PlayForward", (LuaInterface.LuaCSFunction)PlayForward);
        L.RegFunction("PlayForwardReset", (LuaInterface.LuaCSFunction)PlayForwardReset);
        L.EndStaticLibs();
    }

    /// <summary>
    /// Lua usage: TweenScaleTolua.SetFrom(key, vector3). The callback returns zero, so Lua receives
    /// nothing.
    /// </summary>
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    private static int SetFrom(System.IntPtr L)
    {
        try {
            LuaInterface.ToLua.CheckArgsCount(L, 2);
            // luaL_checknumber errors on a non-number, and the cast drops the fraction: 7.99
            // becomes 7.
            int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 1);
            // Slot 2 is read as a Vector3 holding the start value.
            UnityEngine.Vector3 arg1 = LuaInterface.ToLua.ToVector3(L, 2);
            WelveZo.TweenScaleTolua.SetFrom(arg0, arg1);
            return 0;
        }
        catch (System.Exception e) {
            // The exception is converted into a Lua error, so script code sees the failure at the
            // call site.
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
            WelveZo.TweenScaleTolua.SetTo(arg0, arg1);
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
            // The double read from Lua is narrowed to float.
            float arg1 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
            WelveZo.TweenScaleTolua.SetTime(arg0, arg1);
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
            // The Lua function is forwarded as a LuaFunction reference without wrapping.
            LuaInterface.LuaFunction arg1 = LuaInterface.ToLua.CheckLuaFunction(L, 2);
            WelveZo.TweenScaleTolua.OnFinished(arg0, arg1);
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
            WelveZo.TweenScaleTolua.SetDelay(arg0, arg1);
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
            // Takes only the key; the count check fails on any other number of arguments.
            LuaInterface.ToLua.CheckArgsCount(L, 1);
            int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 1);
            WelveZo.TweenScaleTolua.PlayReverse(arg0);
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
            LuaInterface.ToLua.CheckArgsCount(L, 1);
            int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 1);
            WelveZo.TweenScaleTolua.PlayForward(arg0);
            return 0;
        }
        catch (System.Exception e) {
            return LuaInterface.LuaDLL.toluaL_exception(L, e, null);
        }
    }

    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    private static int PlayForwardReset(System.IntPtr L)
    {
        try {
            // Same single-key shape as PlayForward and PlayReverse.
            LuaInterface.ToLua.CheckArgsCount(L, 1);
            int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 1);
            WelveZo.TweenScaleTolua.PlayForwardReset(arg0);
            return 0;
        }
        catch (System.Exception e) {
            return LuaInterface.LuaDLL.toluaL_exception(L, e, null);
        }
    }

}
