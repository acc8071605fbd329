/// <summary>
/// Exposes the static WelveZo.TweenPostionTolua API to Lua through ToLua. Register builds a static
/// library table named TweenPostionTolua whose entries point at the private callbacks below. Each
/// callback checks the Lua argument count and converts the stack values into C# types. It then
/// forwards them to the matching static method and pushes any result back. The first argument of
/// every function is an integer key read as a Lua number and truncated. Errors from conversion or
/// from the forwarded call are raised in Lua rather than thrown out of the callback. Register must
/// run on a LuaState before scripts use these names.
/// </summary>
public class WelveZo_TweenPostionToluaWrap{
    public WelveZo_TweenPostionToluaWrap ()
    {

    }

    /// <summary>
    /// Entries only land in the TweenPostionTolua table if they are registered between
    /// BeginStaticLibs and EndStaticLibs. The string is the name Lua scripts use, so it can differ
    /// from the C# method it points at.
    /// </summary>
    public static void Register(LuaInterface.LuaState L) {
        L.BeginStaticLibs("TweenPostionTolua");
        L.RegFunction("SetFrom", (LuaInterface.LuaCSFunction)SetFrom);
        L.RegFunction("SetTo", (LuaInterface.LuaCSFunction)SetTo);
        L.RegFunction("SetTime", (LuaInterface.LuaCSFunction)SetTime);
        L.RegFunction("OnFinished", (LuaInterface.LuaCSFunction)OnFinished);
        L.RegFunction("SetDelay", (LuaInterface.LuaCSFunction)SetDelay);
        L.RegFunction("PlayReverse", (LuaInterface.LuaCSFunction)PlayReverse);
        L.RegFunction("PlayForward", (LuaInterface.LuaCSFunction)PlayForward);
        L.RegFunction("PlayForwardReset", (LuaInterface.LuaCSFunction)PlayForwardReset);
        L.RegFunction("GetDuration", (LuaInterface.LuaCSFunction)GetDuration);
        L.RegFunction("SetTweenFactor", (LuaInterface.LuaCSFunction)SetTweenFactor);
        L.RegFunction("GetTweenFactor", (LuaInterface.LuaCSFunction)GetTweenFactor);
        L.RegFunction("GetAmountPerDelta", (LuaInterface.LuaCSFunction)GetAmountPerDelta);
        L.RegFunction("SetPositionStyle", (LuaInterface.LuaCSFunction)SetPositionStyle);
        L.RegFunction("SetIsTimeScale", (LuaInterface.LuaCSFunction)SetIsTimeScale);
        L.EndStaticLibs();
    }

    /// <summary>
    /// Each callback receives the raw lua_State pointer and returns the count of values it pushed
    /// for Lua. The attribute marks the static method as a native callback so the Lua runtime can
    /// call it on ahead-of-time compiled platforms. Lua usage: TweenPostionTolua.SetFrom(key,
    /// vector3).
    /// </summary>
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    private static int SetFrom(System.IntPtr L)
    {
        try {
            // Exactly two arguments are required; passing one or three raises a Lua error before
            // anything is read.
            LuaInterface.ToLua.CheckArgsCount(L, 2);
            // luaL_checknumber returns a double and errors on values that are not numbers (a
            // numeric string such as "12" is converted). The cast truncates toward zero, so 12.9
            // becomes 12 and -1.5 becomes -1.
            int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 1);
            UnityEngine.Vector3 arg1 = LuaInterface.ToLua.ToVector3(L, 2);
            WelveZo.TweenPostionTolua.SetFrom(arg0, arg1);
            // Returning zero tells Lua this call yields no values.
            return 0;
        }
        catch (System.Exception e) {
            // Any exception, whether from argument checks or from the forwarded call, is turned
            // into a Lua error by toluaL_exception. Its return value is passed back so the
            // callback still ends through the expected path.
            return LuaInterface.LuaDLL.toluaL_exception(L, e, null);
        }
    }

    /// <summary>
    /// Same shape as SetFrom; the Vector3 in slot 2 is forwarded as the end value.
    /// </summary>
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    private static int SetTo(System.IntPtr L)
    {
        try {
            LuaInterface.ToLua.CheckArgsCount(L, 2);
            int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 1);
            UnityEngine.Vector3 arg1 = LuaInterface.ToLua.ToVector3(L, 2);
            WelveZo.TweenPostionTolua.SetTo(arg0, arg1);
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
            // The double is narrowed to float, so a time like 0.1 is passed as the nearest float
            // value.
            float arg1 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
            WelveZo.TweenPostionTolua.SetTime(arg0, arg1);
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
            // CheckLuaFunction requires slot 2 to be a Lua function and forwards the LuaFunction
            // reference itself. The UICenterOnChild binding instead wraps its function into a
            // delegate.
            LuaInterface.LuaFunction arg1 = LuaInterface.ToLua.CheckLuaFunction(L, 2);
            WelveZo.TweenPostionTolua.OnFinished(arg0, arg1);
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
            // Narrowed to float like the time in SetTime.
            float arg1 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
            WelveZo.TweenPostionTolua.SetDelay(arg0, arg1);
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
            // Only the key is accepted; a second argument makes CheckArgsCount fail.
            LuaInterface.ToLua.CheckArgsCount(L, 1);
            int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 1);
            WelveZo.TweenPostionTolua.PlayReverse(arg0);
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
            WelveZo.TweenPostionTolua.PlayForward(arg0);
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
            // Takes the key alone, like PlayForward and PlayReverse.
            LuaInterface.ToLua.CheckArgsCount(L, 1);
            int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 1);
            WelveZo.TweenPostionTolua.PlayForwardReset(arg0);
            return 0;
        }
        catch (System.Exception e) {
            return LuaInterface.LuaDLL.toluaL_exception(L, e, null);
        }
    }

    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    private static int GetDuration(System.IntPtr L)
    {
        try {
            LuaInterface.ToLua.CheckArgsCount(L, 1);
            int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 1);
            float o = WelveZo.TweenPostionTolua.GetDuration(arg0);
            // The float result is widened to a Lua number and pushed onto the stack.
            LuaInterface.LuaDLL.lua_pushnumber(L, o);
            // One tells Lua that a single return value sits on top of the stack.
            return 1;
        }
        catch (System.Exception e) {
            return LuaInterface.LuaDLL.toluaL_exception(L, e, null);
        }
    }

    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    private static int SetTweenFactor(System.IntPtr L)
    {
        try {
            LuaInterface.ToLua.CheckArgsCount(L, 2);
            int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 1);
            float arg1 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
            WelveZo.TweenPostionTolua.SetTweenFactor(arg0, arg1);
            return 0;
        }
        catch (System.Exception e) {
            return LuaInterface.LuaDLL.toluaL_exception(L, e, null);
        }
    }

    /// <summary>
    /// Getter with the same shape as GetDuration: one key in, one number pushed back.
    /// </summary>
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    private static int GetTweenFactor(System.IntPtr L)
    {
        try {
            LuaInterface.ToLua.CheckArgsCount(L, 1);
            int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 1);
            float o = WelveZo.TweenPostionTolua.GetTweenFactor(arg0);
            LuaInterface.LuaDLL.lua_pushnumber(L, o);
            return 1;
        }
        catch (System.Exception e) {
            return LuaInterface.LuaDLL.toluaL_exception(L, e, null);
        }
    }

    /// <summary>
    /// Also returns one number, read through GetAmountPerDelta for the given key.
    /// </summary>
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    private static int GetAmountPerDelta(System.IntPtr L)
    {
        try {
            LuaInterface.ToLua.CheckArgsCount(L, 1);
            int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 1);
            float o = WelveZo.TweenPostionTolua.GetAmountPerDelta(arg0);
            LuaInterface.LuaDLL.lua_pushnumber(L, o);
            return 1;
        }
        catch (System.Exception e) {
            return LuaInterface.LuaDLL.toluaL_exception(L, e, null);
        }
    }

    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    private static int SetPositionStyle(System.IntPtr L)
    {
        try {
            LuaInterface.ToLua.CheckArgsCount(L, 2);
            int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 1);
            // The style argument is truncated to int as well, so 2.8 arrives as 2.
            int arg1 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
            WelveZo.TweenPostionTolua.SetPositionStyle(arg0, arg1);
            return 0;
        }
        catch (System.Exception e) {
            return LuaInterface.LuaDLL.toluaL_exception(L, e, null);
        }
    }

    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    private static int SetIsTimeScale(System.IntPtr L)
    {
        try {
            LuaInterface.ToLua.CheckArgsCount(L, 2);
            int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 1);
            // The flag arrives as a number, not a Lua boolean. luaL_checknumber rejects true and
            // false, so scripts must pass a number such as 1 or 0.
            int arg1 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
            WelveZo.TweenPostionTolua.SetIsTimeScale(arg0, arg1);
            return 0;
        }
        catch (System.Exception e) {
            return LuaInterface.LuaDLL.toluaL_exception(L, e, null);
        }
    }

}
