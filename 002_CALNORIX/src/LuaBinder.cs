// Registers the C# bindings (the *Wrap classes) with a Lua state, each inside the module of its
// namespace, so that classes of the same name in two namespaces stay apart.
using LuaInterface;

public static class LuaBinder
{
    public static void Bind(LuaState L)
    {
        L.BeginModule(null);
        L.BeginModule("CALNORIX");
        CALNORIX_RunTimeDetailsWrap.Register(L);
        CALNORIX_TopLightProjectorToLuaWrap.Register(L);
        CALNORIX_UINameBindToLuaWrap.Register(L);
        CALNORIX_ResourceManagerToLuaWrap.Register(L);
        L.EndModule();
        L.BeginModule("Nirvana");
        Nirvana_StreamingAssetsWrap.Register(L);
        Nirvana_AssetManagerWrap.Register(L);
        Nirvana_AssetBundleInfoWrap.Register(L);
        Nirvana_BehaviourTypeWrap.Register(L);
        Nirvana_ChargeDataWrap.Register(L);
        Nirvana_ChannelAgentWrap.Register(L);
        Nirvana_PayDataWrap.Register(L);
        Nirvana_PayRequestWrap.Register(L);
        Nirvana_SdkInfoWrap.Register(L);
        Nirvana_DeviceToolWrap.Register(L);
        Nirvana_DialogManagerWrap.Register(L);
        Nirvana_PlatformNativeWrap.Register(L);
        L.EndModule();
        L.BeginModule("WelveZo");
        WelveZo_MonoBehaviourToLuaWrap.Register(L);
        WelveZo_TransformByTargetToLuaWrap.Register(L);
        WelveZo_TransformLockerToLuaWrap.Register(L);
        WelveZo_ComponentToLua_UIBasicSpriteWrap.Register(L);
        WelveZo_DoTweenToLuaWrap.Register(L);
        WelveZo_UILabelToLuaWrap.Register(L);
        WelveZo_UISpriteToLuaWrap.Register(L);
        WelveZo_UIBasicSpriteToLuaWrap.Register(L);
        WelveZo_UITextureToLuaWrap.Register(L);
        WelveZo_UIWidgetToLuaWrap.Register(L);
        WelveZo_UIPanelToLuaWrap.Register(L);
        WelveZo_UIRichLabelToLuaWrap.Register(L);
        WelveZo_TweenAlphaToluaWrap.Register(L);
        WelveZo_TweenPostionToluaWrap.Register(L);
        WelveZo_TweenRotationToluaWrap.Register(L);
        WelveZo_TweenScaleToluaWrap.Register(L);
        WelveZo_NGUIFollowTargetToLuaWrap.Register(L);
        WelveZo_ComponentToLua_Nirvana_UINameBindWrap.Register(L);
        WelveZo_ComponentToLua_TweenAlphaWrap.Register(L);
        WelveZo_ComponentToLua_TweenPositionWrap.Register(L);
        WelveZo_ComponentToLua_TweenRotationWrap.Register(L);
        WelveZo_ComponentToLua_TweenScaleWrap.Register(L);
        L.EndModule();
        L.BeginModule("CinemaDirector");
        CinemaDirector_CutsceneWrap.Register(L);
        L.EndModule();
        L.EndModule();
    }
}
