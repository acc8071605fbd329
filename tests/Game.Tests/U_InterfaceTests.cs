/*
 * Tests of UI components and their Lua bindings. They cover labels, textures and UI tweens set
 * from Lua, and a rich label that lays out pushed widgets and text. They also cover an emotion
 * label that leaves room for icons, localized and recoloured labels, sprite frame animations and
 * name-to-widget binds. Further tests check the panel manager's camera and scale, a plate that
 * follows a world target, and a texture sized to cover the screen. Most tests call GameHost.Start
 * and reach components from Lua by handle, while those using only C# call Engine.Reset. Frame
 * counts assume about 30 steps per second.
 */
using System.Collections.Generic;
using System.Reflection;
using CALNORIX;
using FishAnimation;
using Nirvana;
using UnityEngine;
using WelveZo;
using Xunit;
using static GameHost;

public class U_InterfaceTests
{
    /// <summary>
    /// Creates a named GameObject under parent, or at the root when parent is null, keeping local
    /// coordinates. Returns the component of type T added to it.
    /// </summary>
    static T Widget<T>(string name, Transform parent = null) where T : Component
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent, false);
        return go.AddComponent<T>();
    }

    [Fact]
    public void U1_Lua_sets_and_reads_a_label_and_gives_a_texture_its_image_and_uvRect()
    {
        GameHost.Start();
        var label = Widget<UILabel>("label");
        var texture = Widget<UITexture>("texture");
        GameHost.Lua($@"local L, T, lb, tex = WelveZo.UILabelToLua, WelveZo.UITextureToLua, {ComHandle(label)}, {ComHandle(texture)}
            L.SetText(lb, 'hello') L.SetFontSize(lb, 24) L.SetTextColor(lb, {{r = 1, g = 0.5, b = 0, a = 1}})
            text, size, green = L.GetText(lb), L.GetFontSize(lb), L.GetTextColor(lb).g
            T.SetMainTexture(tex, T.CreateMainTexture())
            T.SetUVRect(tex, 0.25, 0, 0.5, 1)
            x, y, w, h = T.GetUVRect(tex, 0, 0, 0, 0)");
        Assert.Equal("hello", GameHost.Eval("text"));
        Assert.Equal(24, Num("size"));
        Assert.Equal(0.5, Num("green"), 3);
        Assert.Equal(new Color(1, 0.5f, 0, 1), label.color);
        // GetUVRect hands back the rect as four Lua values, read here as x, y, width and height.
        Assert.Equal(new[] { 0.25, 0, 0.5, 1 }, new[] { Num("x"), Num("y"), Num("w"), Num("h") });
        Assert.Equal(Color.black, Assert.IsType<Texture2D>(texture.mainTexture).GetPixel(1, 1));
    }

    [Fact]
    public void U4_TweenAlpha_started_from_Lua_reaches_its_end_after_its_duration_and_calls_back()
    {
        GameHost.Start();
        var sprite = Widget<UISprite>("icon");
        var tween = sprite.gameObject.AddComponent<TweenAlpha>();
        // One table packs the from alpha (x = 1), the to alpha (y = 0) and the duration (z = 0.5
        // s).
        GameHost.Lua($@"finished = 0
            local T, h = WelveZo.TweenAlphaTolua, {ComHandle(tween)}
            T.SetFromAndToAndTime(h, {{x = 1, y = 0, z = 0.5}})
            T.OnFinished(h, function() finished = finished + 1 end)
            T.PlayForwardReset(h)");
        Engine.Run(8);
        Assert.InRange(sprite.alpha, 0.1f, 0.9f);
        Assert.Equal(0, Num("finished"));
        // 16 steps in all, one past the 15 that 0.5 s takes. By then alpha is exactly 0, the
        // callback has run once and the tween has disabled itself.
        Engine.Run(8);
        Assert.Equal(0f, sprite.alpha);
        Assert.Equal(1, Num("finished"));
        Assert.False(tween.enabled);
    }

    [Fact]
    public void U4_TweenPosition_waits_for_its_delay_and_plays_back_to_its_start()
    {
        GameHost.Start();
        var tween = Widget<UIWidget>("panel").gameObject.AddComponent<TweenPosition>();
        GameHost.Lua($@"local T, h = WelveZo.TweenPostionTolua, {ComHandle(tween)}
            T.SetFrom(h, {{x = 0, y = 0, z = 0}}) T.SetTo(h, {{x = 100, y = 0, z = 0}})
            T.SetTime(h, 0.5) T.SetDelay(h, 0.5) T.PlayForwardReset(h)");
        // Delay and duration are 0.5 s each, so x is still 0 after 14 steps and 100 after 31, just
        // past the 30 both need.
        Engine.Run(14);
        Assert.Equal(0f, tween.transform.localPosition.x);
        Engine.Run(17);
        Assert.Equal(100f, tween.transform.localPosition.x);
        // With the delay cleared, the reverse starts at once and returns x to 0 in 16 steps.
        GameHost.Lua($"WelveZo.TweenPostionTolua.SetDelay({ComHandle(tween)}, 0) WelveZo.TweenPostionTolua.PlayReverse({ComHandle(tween)})");
        Engine.Run(8);
        Assert.InRange(tween.transform.localPosition.x, 10f, 90f);
        Engine.Run(8);
        Assert.Equal(0f, tween.transform.localPosition.x);
    }

    [Fact]
    public void U5_Lua_pushes_widgets_into_a_rich_label_that_lays_them_out_in_a_row()
    {
        GameHost.Start();
        var rich = Widget<UIRichLabel>("chat");
        int h = ComHandle(rich);
        var a = Widget<UISprite>("a");
        var b = Widget<UISprite>("b");
        a.width = 40; b.width = 20;
        GameHost.Lua($@"WelveZo.UIRichLabelToLua.PushBackElement({h}, {ComHandle(a)})
            WelveZo.UIRichLabelToLua.PushBackElement({h}, {ComHandle(b)})");
        // Pushed elements are renamed by index and parented to the rich label. In the 40 + 20 = 60
        // wide row running from −30 to 30, a's centre is −30 + 20 = −10 and b's is −30 + 40 + 10 =
        // 20.
        Assert.Equal(new[] { "0", "1" }, new[] { a.name, b.name });
        Assert.Equal(rich.transform, b.transform.parent);
        // The row (60 wide) is centred on the rich label (the table's pivot).
        Assert.Equal(new[] { -10f, 20f }, new[] { a.transform.localPosition.x, b.transform.localPosition.x });
        GameHost.Lua($"WelveZo.UIRichLabelToLua.ClearElement({h})");
        // Cleared elements are destroyed on the next step, after which Unity's == null reports
        // them as gone.
        Engine.Step();
        Assert.True(a == null && b == null);
    }

    [Fact]
    public void U5_rich_label_text_joins_a_label_of_the_same_size_and_new_labels_sit_in_the_row()
    {
        // Only C# calls are used here, after Engine.Reset.
        Engine.Reset();
        var rich = Widget<UIRichLabel>("chat");
        rich.PushBackLabel("hi ", Color.white, 20);
        rich.PushBackLabel("there", Color.red, 20);
        rich.PushBackLabel("!", Color.white, 30);
        UILabel[] labels = rich.GetComponentsInChildren<UILabel>();
        // Text of the same size (20) joins the previous label, with its colour change written as
        // an inline [FF0000] tag. The size-30 text starts a second label, giving two in all.
        Assert.Equal(2, labels.Length);
        Assert.Equal("hi [FF0000]there", labels[0].text);
        Assert.Equal(80, labels[0].width);
        // The row is 80 + 15 = 95 wide and centred. The second label's centre is 80 + 15/2 = 87.5
        // from the left edge, and 87.5 − 95/2 = 87.5 − 47.5 = 40.
        Assert.Equal(80 + 15 / 2f - 95 / 2f, labels[1].transform.localPosition.x);
    }

    [Fact]
    public void U5_emotion_label_makes_room_for_its_icons_and_text_helpers_localize_and_recolour()
    {
        GameHost.Start();
        var label = Widget<UILabel>("chat");
        label.overflowMethod = UILabel.Overflow.ResizeFreely;
        label.text = "ab#1cd";
        int emotion = ComHandle(label.gameObject.AddComponent<UIEmotionLabel>());
        var icon = Widget<UISprite>("icon");
        icon.width = 30; icon.height = 16;
        GameHost.Lua($@"local E = WelveZo.UIEmotionLabelToLua
            added, spare = E.AddELabelChild({emotion}, '#1', {Handle(icon.gameObject)}), E.AddELabelChild({emotion}, '#1', {Handle(new GameObject("spare"))})
            E.ShowEmotionLabel({emotion})
            last = E.GetLastPos({emotion})");
        // The first add returns 2, where '#1' starts in "ab#1cd". A second child for the same key
        // returns −1.
        Assert.Equal((2, -1), ((int)Num("added"), (int)Num("spare")));
        // 16 px font: Latin glyphs are 8 wide, so the 30 px icon takes 4 spaces after "ab".
        Assert.Equal("ab    cd", label.text);
        Assert.Equal(label.transform, icon.transform.parent);
        // The 8-character line is 64 wide and centred, so it starts at −32. "ab" takes 16, and the
        // icon centres on the 32-wide run of spaces, 16 further on: x = −32 + 16 + 16 = 0.
        Assert.Equal(new Vector3(-32 + 16 + 16, 0, 0), icon.transform.localPosition);
        // GetLastPos gives the line's right end, at +32.
        Assert.Equal(new[] { 32.0, 0, 0 }, new[] { Num("last.x"), Num("last.y"), Num("last.z") });

        Localization.Set("en", new Dictionary<string, string> { { "ok", "OK" } });
        var setting = label.gameObject.AddComponent<LabelSetting>();
        setting.key = "ok";
        // Setting key looks it up in the current language at once, and an unknown key shows the
        // key itself.
        Assert.Equal("OK", label.text);
        setting.key = "missing";
        Assert.Equal("missing", label.text);
        label.effectColor = Color.green;
        // A clear effect colour leaves the green effect in place, so only the main colour becomes
        // red.
        LabelSetting.SetColor(label, Color.red, Color.clear);
        Assert.Equal((Color.red, Color.green), (label.color, label.effectColor));

        var helper = label.gameObject.AddComponent<SetLabelColorHelper>();
        // GetSelfEffectColor records the current effect colour (green), so
        // ChangeEffectColorToNormal can restore it after ChangeEffectColorToGary changes it.
        helper.GetSelfEffectColor();
        helper.ChangeEffectColorToGary();
        Assert.NotEqual(Color.green, label.effectColor);
        helper.ChangeEffectColorToNormal();
        Assert.Equal(Color.green, label.effectColor);
    }

    [Fact]
    public void U5_FishAnim_and_SpriteAnimTool_show_their_frames_in_order()
    {
        GameHost.Start();
        var fish = Widget<UISprite>("fish");
        fish.gameObject.AddComponent<FishAnim>().type = 2;
        var once = Widget<UISprite>("once");
        var anim = once.gameObject.AddComponent<SpriteAnimTool>();
        anim.isLoop = false;
        GameHost.Lua($"CALNORIX.SpriteAnimToolToLua.SetSpriteNameAndNum({ComHandle(anim)}, 'boom', 2)");
        var fishFrames = new List<string>();
        var onceFrames = new List<string>();
        // Only changes of sprite name are recorded, so each list shows the frame order without
        // repeats. Its first entry is the empty name from before any frame.
        for (int i = 0; i < 40; i++)
        {
            Engine.Step();
            if (fishFrames.Count == 0 || fishFrames[fishFrames.Count - 1] != fish.spriteName) fishFrames.Add(fish.spriteName);
            if (onceFrames.Count == 0 || onceFrames[onceFrames.Count - 1] != once.spriteName) onceFrames.Add(once.spriteName);
        }
        // Type 2 cycles frames 2-1 to 2-3 and loops. The non-looping tool shows boom1 and boom2
        // once and is then destroyed.
        Assert.Equal(new[] { "", "2-1", "2-2", "2-3", "2-1", "2-2", "2-3" }, fishFrames);
        Assert.Equal(new[] { "", "boom1", "boom2" }, onceFrames);
        Assert.True(once == null);
    }

    [Fact]
    public void U6_Lua_finds_bound_widgets_by_name_and_gets_their_handles()
    {
        GameHost.Start();
        var window = new GameObject("window");
        var ok = new GameObject("ok");
        var title = new GameObject("title");
        var bind = window.AddComponent<UINameBind>();
        bind.binds = new[]
        {
            new UINameBind.BindPair { Name = "title", Widget = title },
            new UINameBind.BindPair { Name = "btn_ok", Widget = ok },
            new UINameBind.BindPair { Name = "btn_close", Widget = null },
        };
        int h = ComHandle(bind);
        // Find returns a GameObject handle, or 0 when no bind has that name. Search counts the
        // names that start with 'btn_', including btn_close, whose widget is null.
        GameHost.Lua($@"local B = CALNORIX.UINameBindToLua
            ok, missing, buttons = B.Find({h}, 'btn_ok'), B.Find({h}, 'none'), #B.Search({h}, 'btn_')
            B.Sort({h})
            keys = table.concat(B.GetAllKeys({h}), ',')
            handles = B.GetAllHandle({h}, '')");
        Assert.Equal(ok, LuaObjectPool.singleton().GetGameObject((int)Num("ok")));
        Assert.Equal(0, Num("missing"));
        Assert.Equal(2, Num("buttons"));
        // Sort orders the binds by name as btn_close, btn_ok, title. GetAllHandle with '' then
        // lists one handle per bind in that order, 0 for the null widget, indexed from 1 in Lua.
        Assert.Equal("btn_close,btn_ok,title", GameHost.Eval("keys"));
        Assert.Equal(0, Num("handles[1]"));
        Assert.Equal(title, LuaObjectPool.singleton().GetGameObject((int)Num("handles[3]")));
    }

    [Fact]
    public void U6_a_copied_window_binds_its_own_widgets()
    {
        Engine.Reset();
        var window = new GameObject("window");
        var ok = new GameObject("ok");
        ok.transform.SetParent(window.transform, false);
        window.AddComponent<UINameBind>().binds = new[] { new UINameBind.BindPair { Name = "ok", Widget = ok } };
        var copy = Object.Instantiate(window);
        // The copy's bind points at the copy's own child, while the original's still points at ok.
        Assert.Equal(copy.transform.Find("ok").gameObject, copy.GetComponent<UINameBind>().Find("ok"));
        Assert.Equal(ok, window.GetComponent<UINameBind>().Find("ok"));
    }

    [Fact]
    public void U7_PanelManager_holds_the_UI_camera_and_Lua_follows_a_world_target()
    {
        GameHost.Start();
        PanelManager panels = PanelManager.Singleton();
        Camera uiCamera = GameObject.FindWithTag("GuiCamera").GetComponent<Camera>();
        Assert.Equal(uiCamera.transform, panels.Parent);
        Assert.Equal("UI Root", panels.Root.name);
        // The new window is parented under the UI camera through ParentHandle. Screen scale 1.5 is
        // then read back from the static getter, the camera's orthographic size and RootScale.
        GameHost.Lua(@"local P = CALNORIX.PanelManager.Singleton()
            window = WelveZo.GameObjectToLua.NewWithNameParent('window', P.ParentHandle)
            P:SetScreenScale(1.5) scale, rootScale = CALNORIX.PanelManager.GetScreenScale(), P.RootScale");
        Assert.Same(uiCamera.transform, LuaObjectPool.singleton().GetGameObject((int)GameHost.Num("window")).transform.parent);
        Assert.Equal((1.5, 1.5f, (double)panels.Root.localScale.x), (GameHost.Num("scale"), uiCamera.orthographicSize, GameHost.Num("rootScale")));
        // Scale goes back to 1 before the follow-target check, which expects one UI unit per
        // pixel.
        GameHost.Lua("CALNORIX.PanelManager.Singleton():SetScreenScale(1)");
        // fontCacheChs is private, so reflection sets the characters to cache.
        // CacheFontCharactersFromLabel must then put both of them into the label's font.
        typeof(PanelManager).GetField("fontCacheChs", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(panels, "你好");
        var title = Widget<UILabel>("title");
        var font = title.trueTypeFont = new Font();
        GameHost.Lua($"CALNORIX.PanelManagerToLua.CacheFontCharactersFromLabel({ComHandle(title)})");
        Assert.True(font.HasCharacter('你') && font.HasCharacter('好'));

        var target = new GameObject("npc");
        target.transform.position = new Vector3(2, 1, 10);
        var follow = Widget<NGUIFollowTarget>("name plate", uiCamera.transform);
        int f = ComHandle(follow);
        GameHost.Lua($@"local F, f = WelveZo.NGUIFollowTargetToLua, {f}
            F.SetOffset(f, {{x = 0, y = 1, z = 0}})
            F.SetTarget(f, {Handle(target)})
            offsetY = F.GetOffset(f).y");
        Assert.Equal(1, Num("offsetY"));
        // The screen point from the centre, in UI units (one per pixel at screen scale 1).
        Vector3 expected = Camera.main.WorldToScreenPoint(new Vector3(2, 2, 10)) - new Vector3(Screen.width / 2f, Screen.height / 2f, 0f);
        // The offset (0, 1, 0) lifts the target at (2, 1, 10) to (2, 2, 10) before projection, and
        // the plate keeps no depth.
        expected.z = 0;
        Assert.True((follow.transform.localPosition - expected).magnitude < 0.01f, follow.transform.localPosition + " " + expected);
        // SyncPosition projects the given world point rather than the target, and this one lands
        // on the local origin.
        GameHost.Lua($"WelveZo.NGUIFollowTargetToLua.SyncPosition({f}, {{x = 0, y = 0, z = 5}})");
        Assert.Equal(Vector3.zero, follow.transform.localPosition);
    }

    [Fact]
    public void U7_NGUIFollowTarget_projects_with_its_own_scene_camera_when_one_is_set()
    {
        Engine.Reset();
        var main = new GameObject("main", typeof(Camera)) { tag = "MainCamera" };
        var own = new GameObject("own", typeof(Camera));
        own.transform.position = new Vector3(5, 0, 0);
        var ui = new GameObject("ui", typeof(Camera), typeof(UICamera));
        ui.GetComponent<Camera>().orthographicSize = 1f;
        var go = new GameObject("plate");
        // The private sceneCamera field is set while the GameObject is inactive, so it is already
        // in place when the GameObject becomes active.
        go.SetActive(false);
        var follow = go.AddComponent<NGUIFollowTarget>();
        typeof(NGUIFollowTarget).GetField("sceneCamera", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(follow, own.GetComponent<Camera>());
        go.SetActive(true);
        // The own camera stands at x = 5, so a point at (5, 0, 10) lies straight ahead of it and
        // maps to the UI centre. The main camera at the origin would not place it there.
        follow.SyncPosition(new Vector3(5, 0, 10));
        Assert.Equal(Vector3.zero, go.transform.localPosition);
    }

    [Fact]
    public void U7_FullTextureAdaptation_sizes_the_texture_to_cover_the_screen()
    {
        GameHost.Start();
        // Screen size is static, so it is set here and the height is put back to 720 at the end
        // for later tests.
        Screen.width = 1280; Screen.height = 720;
        var root = new GameObject("UI Root", typeof(UIRoot));
        var cam = new GameObject("Camera", typeof(Camera), typeof(UICamera));
        cam.transform.SetParent(root.transform, false);
        cam.GetComponent<Camera>().orthographicSize = 1f;
        var holder = new GameObject("holder");
        holder.transform.SetParent(cam.transform, false);
        holder.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
        var bg = Widget<UITexture>("bg", holder.transform);
        bg.SetDimensions(1024, 1024);
        int fit = ComHandle(bg.gameObject.AddComponent<FullTextureAdaptation>());
        // After one step the 1024-square texture is resized. The cover size follows the larger
        // screen side, 1280, and dividing by the holder's 0.5 scale gives 2560 local, kept square.
        Engine.Step();
        // The wider screen sets the scale: 1280 wide on screen, through the holder's half scale.
        Assert.Equal((2560, 2560), (bg.width, bg.height));
        // A 1280 × 1280 screen changes nothing. At 1280 × 1600 the height wins instead: 1600 / 0.5
        // = 3200.
        Screen.height = 1280;
        GameHost.Lua($"CALNORIX.FullTextureAdaptationToLua.Refresh({fit})");
        Assert.Equal((2560, 2560), (bg.width, bg.height));
        Screen.height = 1600;
        GameHost.Lua($"CALNORIX.FullTextureAdaptationToLua.Refresh({fit})");
        Assert.Equal((3200, 3200), (bg.width, bg.height));
        Screen.height = 720;
    }
}
