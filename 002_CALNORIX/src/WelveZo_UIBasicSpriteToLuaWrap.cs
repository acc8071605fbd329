/// <summary>
/// Binds the static WelveZo.UIBasicSpriteToLua API into a Lua table named UIBasicSpriteToLua. Three
/// of the functions take only a truncated integer key. ChangeBasicSpriteColor also reads a Vector3
/// from slot 2. Every callback returns no values to Lua and turns exceptions into Lua errors.
/// </summary>
public class WelveZo_UIBasicSpriteToLuaWrap{
    public WelveZo_UIBasicSpriteToLuaWrap ()
    {

    }

    public static void Register(LuaInterface.LuaState L) {
        L.BeginStaticLibs("UIBasicSpriteToLua");
        L.RegFunction("MakePixelPerfect", (LuaInterface.LuaCSFunction)MakePixelPerfect);
        L.RegFunction("MakeNormalToGary", (LuaInterface.LuaCSFunction)MakeNormalToGary);
        L.RegFunction("MakeGaryToNormal", (LuaInterface.LuaCSFunction)MakeGaryToNormal);
        L.RegFunction("ChangeBasicSpriteColor", (LuaInterface.LuaCSFunction)ChangeBasicSpriteColor);
        L.EndStaticLibs();
    }

    /// <summary>
    /// Lua usage: UIBasicSpriteToLua.MakePixelPerfect(key). The key is truncated toward zero before
    /// forwarding.
    /// </summary>
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    private static int MakePixelPerfect(System.IntPtr L)
    {
        try {
            LuaInterface.ToLua.CheckArgsCount(L, 1);
            // A non-numeric key such as a table raises a Lua error here before the forwarded call
            // runs.
            int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 1);
            WelveZo.UIBasicSpriteToLua.MakePixelPerfect(arg0);
            return 0;
        }
        catch (System.Exception e) {
            return LuaInterface.LuaDLL.toluaL_exception(L, e, null);
        }
    }

    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    private static int MakeNormalToGary(System.IntPtr L)
    {
        try {
            LuaInterface.ToLua.CheckArgsCount(L, 1);
            // Same single-key shape as MakePixelPerfect.
            int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 1);
            WelveZo.UIBasicSpriteToLua.MakeNormalToGary(arg0);
            return 0;
        }
        catch (System.Exception e) {
            return LuaInterface.LuaDLL.toluaL_exception(L, e, null);
        }
    }

    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    private static int MakeGaryToNormal(System.IntPtr L)
    {
        try {
            LuaInterface.ToLua.CheckArgsCount(L, 1);
            // Same single-key shape as MakePixelPerfect.
            int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 1);
            WelveZo.UIBasicSpriteToLua.MakeGaryToNormal(arg0);
            return 0;
        }
        catch (System.Exception e) {
            return LuaInterface.LuaDLL.toluaL_exception(L, e, null);
        }
    }

    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    private static int ChangeBasicSpriteColor(System.IntPtr L)
    {
        try {
            LuaInterface.ToLua.CheckArgsCount(L, 2);
            int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 1);
            // The colour value arrives as a Vector3 read from slot 2, so only three components are
            // passed on.
            UnityEngine.Vector3 arg1 = LuaInterface.ToLua.ToVector3(L, 2);
            WelveZo.UIBasicSpriteToLua.ChangeBasicSpriteColor(arg0, arg1);
            return 0;
        }
        catch (System.Exception e) {
            return LuaInterface.LuaDLL.toluaL_exception(L, e, null);
        }
    }

}
