/*
 * Drives the game's effect code end to end, through its Lua bindings and through the components
 * directly, checking timing, pooling, filtering, attaching and UI sorting. For each effect id,
 * StartGame writes a bundle entry and an empty prefab file and registers a builder that fills the
 * prefab. It then boots the real program and waits for Lua. GetEffect asks EffectManager for an
 * instance and waits on its callback. Set writes private fields by reflection, standing in for
 * serialized data. Two facts skip the boot and build their objects by hand after Engine.Reset.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using CALNORIX;
using Nirvana;
using UnityEngine;
using WelveZo;
using Xunit;
using static GameHost;

public class E_EffectsTests
{
    /// <summary>
    /// Reaches instance fields of any visibility by name. A misspelt name makes GetField return
    /// null, and the call then throws a NullReferenceException.
    /// </summary>
    static void Set(object o, string field, object value) =>
        o.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(o, value);
    static object Lua(string expression) => GameHost.Eval(expression);
    static GameObject Child(GameObject parent, string name)
    {
        var go = new GameObject(name);
        // Passing false gives the child an identity local transform under the parent instead of
        // keeping its world position.
        go.transform.SetParent(parent.transform, false);
        return go;
    }

    // A particle system child whose renderer draws a tinted material.
    static ParticleSystem Sparks(GameObject parent, float duration, float lifetime, bool loop = false)
    {
        var ps = Child(parent, "sparks").AddComponent<ParticleSystem>();
        // MainModule is a struct view whose setters write through to the particle system, so
        // assigning to this local copy is enough.
        ParticleSystem.MainModule main = ps.main;
        main.duration = duration;
        main.startLifetime = lifetime;
        main.loop = loop;
        var material = new Material(Shader.Include("Particles/Additive"));
        // The 0.8 tint alpha is the base that the UI test later scales by panel alpha (0.8 × 0.5 =
        // 0.4).
        material.SetColor("_TintColor", new Color(1, 1, 1, 0.8f));
        ps.GetComponent<Renderer>().sharedMaterial = material;
        return ps;
    }

    // An effect prefab kept by the pool: an EffectControl over particle systems of 1 s with 0.5 s lifetime.
    static void Effect(GameObject prefab)
    {
        Set(prefab.AddComponent<PoolStrategyComponent>(), "Data", new GameObjectPool.PoolStrategy(0, -1, -1));
        prefab.AddComponent<EffectControl>();
        Sparks(prefab, 1f, 0.5f);
    }

    // The real program with effect prefabs in bundles "effect/<name>", as EffectManager's path names them.
    static void StartGame(params (string name, Action<GameObject> build)[] prefabs)
    {
        GameHost.Setup();
        string root = Path.Combine(Application.streamingAssetsPath, "AssetBundle");
        foreach (var (name, build) in prefabs)
        {
            // Appending lets several effects in one call share the AssetBundle manifest. The
            // prefab file stays empty; its content comes from the builder registered with Engine.
            File.AppendAllText(Path.Combine(root, "AssetBundle"), "\neffect/" + name + " h1\n");
            Directory.CreateDirectory(Path.Combine(root, "effect", name));
            File.WriteAllText(Path.Combine(root, "effect", name, name + ".prefab"), "");
            Engine.RegisterPrefab(name, build);
        }
        Engine.Start(Program.BootScene);
        // Lua counts as ready once its global print function can be fetched; the wait is capped at
        // 300 frames.
        Assert.True(Engine.RunUntil(() => LuaManager.Singleton() != null && LuaManager.Singleton().GetFunction("print") != null, 300));
    }

    /// <summary>
    /// Clearing got first stops a handle left by an earlier call from ending the wait. A refused
    /// effect still calls back, with handle 0, which E2 relies on.
    /// </summary>
    static int GetEffect(int id, bool force = false)
    {
        GameHost.Lua($"got = nil CALNORIX.EffectManagerToLua.{(force ? "ForceGetEffect" : "GetEffect")}({id}, function(h) got = h end)");
        Assert.True(Engine.RunUntil(() => Lua("got") != null, 30));
        return Convert.ToInt32(Lua("got"));
    }

    [Fact]
    public void E1_a_pooled_effect_played_through_Lua_finishes_after_its_duration_and_goes_back_to_the_pool()
    {
        StartGame(("1001", Effect));
        int fx = GetEffect(1001);
        // The one handle resolves both the pooled GameObject and its EffectControl component.
        GameObject obj = LuaObjectPool.singleton().GetGameObject(fx);
        int com = LuaObjectPool.singleton().GetComponent(fx, typeof(EffectControl));
        GameHost.Lua($@"control = WelveZo.ComponentToLua_Nirvana_EffectControl.GetCom({com})
            E, com = CALNORIX.EffectControlToLua, {com}
            events = ''
            E.AddFadeoutEvent(com, function() events = events .. 'fade ' end)
            E.AddFinishEvent(com, function() events = events .. 'finish' end)
            duration, fadeout, looping = E.GetDuration(com), E.GetFadeout(com), E.GetIsLooping(com)");
        Assert.Same(obj.GetComponent<EffectControl>(), Lua("control"));
        // The duration of 1.5 is the particle system's 1 s plus its 0.5 s start lifetime, and the
        // fadeout is that 0.5 s tail.
        Assert.Equal((1.5, 0.5, 0.0), (Convert.ToDouble(Lua("duration")), Convert.ToDouble(Lua("fadeout")), Num("looping")));

        GameHost.Lua("E.Play(com)");
        // The frame counts bracket the events: nothing by frame 28 after Play, fade by 32, still
        // running at 44, finish by 46.
        Engine.Run(28);
        Assert.Equal("", Lua("events"));
        Assert.True(obj.GetComponentInChildren<ParticleSystem>().isEmitting);
        Engine.Run(4);
        Assert.Equal("fade ", Lua("events"));
        Engine.Run(12);
        Assert.Equal(0, Num("E.GetIsStopped(com)"));
        Engine.Run(2);
        Assert.Equal("fade finish", Lua("events"));
        Assert.Equal(1, Num("E.GetIsStopped(com)"));

        // Recycling deactivates the object and reparents it under GameObjectPool, so the next
        // GetEffect(1001) hands back the same object.
        GameHost.Lua($"CALNORIX.EffectManagerToLua.RecycleEffect({fx})");
        Assert.False(obj.activeSelf);
        Assert.Same(GameObjectPool.Singleton().transform, obj.transform.parent);
        Assert.Same(obj, LuaObjectPool.singleton().GetGameObject(GetEffect(1001)));
    }

    [Fact]
    public void E2_the_widget_filter_refuses_effects_below_the_threshold_and_level_filters_show_children_per_level()
    {
        StartGame(("2001", prefab =>
        {
            var filter = prefab.AddComponent<EffectLevelFilter>();
            Set(filter, "middles", new[] { Child(prefab, "middle") });
            Set(filter, "highs", new[] { Child(prefab, "high") });
        }), ("2002", Effect));
        EffectManager manager = EffectManager.Singleton();
        // Writes widget 1 for ids 2000–2099 and an independent widget 3 for id 2002 straight into
        // EffectManager's private tables.
        var range = new EffectManager.IntervalData();
        Set(range, "start", 2000);
        Set(range, "end", 2099);
        Set(range, "widget", 1);
        Set(manager, "m_IntervalWidget", new[] { range });
        ((EffectManager.WidgetDic)typeof(EffectManager).GetField("m_IndependentWidget", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(manager)).Add(2002, 3);

        // With the threshold at 2, CanPlay refuses 2001 (range widget 1) and allows 2002 (own
        // widget 3) and 5000, which falls in no range. The max widget is 3.
        GameHost.Lua(@"M = CALNORIX.EffectManagerToLua
            M.SetWidget(2)
            played = table.concat({ M.CanPlay(2001), M.CanPlay(2002), M.CanPlay(5000), M.GetMaxWidget() }, ' ')");
        Assert.Equal("0 1 1 3", Lua("played"));
        Assert.Equal(0, GetEffect(2001));
        Assert.NotEqual(0, GetEffect(2002));

        // The level is set before ForceGetEffect, so the new instance starts filtered: Middle
        // shows the middle child and hides the high one.
        GameHost.Lua($"M.SetFilterLevel({(int)EffectManager.Level.Middle})");
        GameObject fx = LuaObjectPool.singleton().GetGameObject(GetEffect(2001, force: true));
        GameObject middle = fx.transform.Find("middle").gameObject, high = fx.transform.Find("high").gameObject;
        Assert.Equal((true, false), (middle.activeSelf, high.activeSelf));
        // A level change leaves live instances as they are until RefreshAllLevelFilters. Low then
        // hides both children, and High shows both.
        GameHost.Lua($"M.SetFilterLevel({(int)EffectManager.Level.Low})");
        Assert.True(middle.activeSelf);
        GameHost.Lua("M.RefreshAllLevelFilters()");
        Assert.Equal((false, false), (middle.activeSelf, high.activeSelf));
        GameHost.Lua($"M.SetFilterLevel({(int)EffectManager.Level.High}) M.RefreshAllLevelFilters()");
        Assert.Equal((true, true), (middle.activeSelf, high.activeSelf));
    }

    // An actor with a Body/Hand child and an attacher whose entries (key, effect id, parent path or null) it loads.
    static EffectAttacher Attacher(string name, params (string key, int effectId, string parent)[] entries)
    {
        var actor = new GameObject(name);
        actor.layer = 8;
        Child(Child(actor, "Body"), "Hand");
        // The actor stays inactive while the attacher is added and m_Data filled, so the
        // component's Awake and OnEnable only run once the data is in place.
        actor.SetActive(false);
        var attacher = actor.AddComponent<EffectAttacher>();
        Set(attacher, "m_Data", Array.ConvertAll(entries, e =>
        {
            var data = new EffectAttacher.Data();
            Set(data, "key", e.key);
            Set(data, "effectId", e.effectId);
            // Each parent path is looked up under the actor. Null attaches the effect at the
            // actor's root, as "3002" shows in E3.
            Set(data, "parent", e.parent == null ? null : actor.transform.Find(e.parent));
            return data;
        }));
        actor.SetActive(true);
        return attacher;
    }

    [Fact]
    public void E3_an_attacher_attaches_effects_combines_another_ones_by_key_and_cleans_them()
    {
        StartGame(("3001", Effect), ("3002", Effect));
        EffectAttacher hero = Attacher("hero", ("buff", 3001, "Body/Hand"), ("aura", 3002, null));
        EffectAttacher mount = Attacher("mount");
        // Instances load asynchronously and are named by their effect id under their parent.
        Assert.True(Engine.RunUntil(() => hero.transform.Find("Body/Hand/3001") != null && hero.transform.Find("3002") != null, 30));
        GameObject buff = hero.transform.Find("Body/Hand/3001").gameObject, aura = hero.transform.Find("3002").gameObject;
        // The actor's layer 8 is carried onto the attached effect and onto its child.
        Assert.Equal((8, 8), (aura.layer, aura.transform.GetChild(0).gameObject.layer));

        // CombineData with key 'buff' and 1, 1 moves the hero's existing buff instance under the
        // mount's matching Body/Hand path.
        GameHost.Lua($"A, mount, hero = CALNORIX.EffectAttacherToLua, {ComHandle(mount)}, {ComHandle(hero)} A.CombineData(mount, 'buff', hero, 1, 1)");
        Assert.Same(mount.transform.Find("Body/Hand"), buff.transform.parent);
        // With 0, 0 the mount loads an instance of its own, and the hero's aura stays where it
        // was.
        GameHost.Lua("A.CombineData(mount, 'copy', hero, 0, 0)");
        Assert.True(Engine.RunUntil(() => mount.transform.Find("3002") != null, 30));
        Assert.NotSame(aura, mount.transform.Find("3002").gameObject);
        Assert.Same(hero.transform, aura.transform.parent);

        GameHost.Lua("A.SetVisible(mount, 'buff', 0)");
        Assert.False(buff.activeSelf);
        // CleanData returns the moved buff to the pool. The later SetAllVisible hides the
        // remaining 3002.
        GameHost.Lua("A.CleanData(mount, 'buff')");
        Assert.Same(GameObjectPool.Singleton().transform, buff.transform.parent);
        GameHost.Lua("A.SetAllVisible(mount, 0)");
        Assert.False(mount.transform.Find("3002").gameObject.activeSelf);
        Assert.Null(mount.transform.Find("Body/Hand/3001"));
    }

    [Fact]
    public void E4_a_UI_effect_played_from_Lua_sorts_above_or_below_its_panel_and_is_clipped_to_it()
    {
        // A trail renderer with an empty material slot comes before the sparks.
        StartGame(("4001", prefab => { Child(prefab, "trail").AddComponent<MeshRenderer>().sharedMaterials = new Material[1]; Sparks(prefab, 1f, 0.5f); }));
        var ui = new GameObject("ui");
        // The clip vector checked below is measured against this root scale.
        ui.transform.localScale = Vector3.one * (2f / Screen.height);
        UIPanel Panel(int depth, params UIWidget[] widgets)
        {
            var panel = Child(ui, "panel" + depth).AddComponent<UIPanel>();
            panel.depth = depth;
            foreach (UIWidget w in widgets) w.transform.SetParent(panel.transform, false);
            return panel;
        }
        var texture = new GameObject("texture").AddComponent<UITexture>();
        texture.mainTexture = new Texture2D(2, 2);
        texture.depth = 1;
        Panel(0, new GameObject("a").AddComponent<UISprite>());
        UIPanel panel = Panel(1, new GameObject("b").AddComponent<UISprite>(), texture);
        // Soft-clips panel 1 to a 200 by 100 region centred on its origin; the effect's _Clip
        // vector is derived from this region.
        panel.clipping = UIDrawCall.Clipping.SoftClip;
        panel.baseClipRegion = new Vector4(0, 0, 200, 100);
        UIPanel next = Panel(2, new GameObject("c").AddComponent<UISprite>());
        GameObject window = Child(panel.gameObject, "window");
        // The window stays inactive while the tool's list is assigned, so the tool reads the list
        // when it is activated.
        window.SetActive(false);
        var tool = window.AddComponent<UIEffectTool>();
        tool.effectObjs = new[]
        {
            new UIEffectTool.EffectData { type = UIEffectTool.LoadType.Play, effectsign = "glow", AssetName = "4001", ResPath = "effect/{0}",
                root = window, paneltype = UIEffectTool.PanelType.Above, playtype = UIEffectTool.PlayType.Once },
            new UIEffectTool.EffectData { type = UIEffectTool.LoadType.Ready, effectsign = "ready", AssetName = "4001", ResPath = "effect/{0}",
                paneltype = UIEffectTool.PanelType.Above, playtype = UIEffectTool.PlayType.Once },
        };
        window.SetActive(true);

        GameHost.Lua($@"local T = CALNORIX.UIEffectToolToLua
            T.ListenEvent({ComHandle(tool)}, 'glow', function() ended = true end)
            key = T.PlayEffect({ComHandle(tool)}, 'glow', 0, {Handle(panel.gameObject)}, nil, 1, 0)");
        Assert.Equal("glow", Lua("key"));
        Assert.True(Engine.RunUntil(() => window.transform.Find("glow") != null, 30));
        GameObject glow = window.transform.Find("glow").gameObject;
        // Two more frames let the sort apply before the material is read.
        Engine.Run(2);
        Material material = glow.transform.Find("sparks").GetComponent<Renderer>().material;
        // Queue 3004 lies between panel 1's start (3001) and panel 2's (3005), so the effect draws
        // above panel 1's widgets and below the next panel.
        Assert.Equal((3001, 3004, 3005), (panel.startingRenderQueue, material.renderQueue, next.startingRenderQueue));
        // The region's half extents, 100 and 50, divided by 640 and 360 respectively.
        Assert.Equal(new Vector4(-100f / 640, -50f / 360, 100f / 640, 50f / 360), material.GetVector("_Clip"));

        int effectPanel = ComHandle(glow.GetComponent<UIEffectPanel>());
        // Layer type 2 followed by UpdateSortUI moves the effect to 3000, below panel 1's 3001.
        GameHost.Lua($@"CALNORIX.UIEffectPanelToLua.SetLayerType({effectPanel}, 2)
            WelveZo.ComponentToLua_UIEffectPanel.GetCom({effectPanel}):UpdateSortUI()
            layer, panelObj = CALNORIX.UIEffectPanelToLua.GetLayerType({effectPanel}), CALNORIX.UIEffectPanelToLua.GetPanelObj({effectPanel})");
        Assert.Equal(3000, material.renderQueue);
        Assert.Equal(2, Lua("layer"));
        Assert.Same(panel.gameObject, LuaObjectPool.singleton().GetGameObject(Convert.ToInt32(Lua("panelObj"))));
        Assert.True(Engine.RunUntil(() => Lua("ended") != null, 60));

        // A ready effect played again from its cached prefab, with clipping asked but no panel, is not made.
        GameHost.Lua($"CALNORIX.UIEffectToolToLua.PlayEffect({ComHandle(tool)}, 'ready', {Handle(window)}, {Handle(panel.gameObject)}, nil, 1, 0)");
        // The first instance of a ready effect under window is named ready0.
        Assert.True(Engine.RunUntil(() => window.transform.Find("ready0") != null, 30));
        GameHost.Lua($"again = CALNORIX.UIEffectToolToLua.PlayEffect({ComHandle(tool)}, 'ready', {Handle(window)}, 0, nil, 1, 0)");
        Assert.Equal("", Lua("again"));
        Assert.Null(window.transform.Find("ready1"));
    }

    [Fact]
    public void A_looping_effect_fades_out_only_when_stopped_keeps_time_with_pause_and_speed_and_forgets_listeners()
    {
        Engine.Reset();
        var go = new GameObject("fx");
        ParticleSystem ps = Sparks(go, 1f, 0.5f, loop: true);
        var fx = go.AddComponent<EffectControl>();
        var log = new List<string>();
        // Subscribes both handlers. It is called twice so the test can show that listeners get
        // dropped.
        void Listen() { fx.FadeoutEvent += () => log.Add("fade"); fx.FinishEvent += () => log.Add("finish"); }
        Listen();
        fx.Play();
        // A looping effect raises neither event while it plays.
        Engine.Run(60);
        Assert.Empty(log);
        fx.PlaybackSpeed = 2f;
        fx.Pause();
        Engine.Run(30);
        Assert.True(fx.IsPaused && ps.isPaused);
        // Stop raises fade at once. Emission ends, but the particles stay alive until finish
        // arrives on the eighth frame after Stop.
        fx.Stop();
        Assert.Equal(new[] { "fade" }, log);
        Assert.True(!ps.isEmitting && ps.IsAlive());
        Engine.Run(7);
        Assert.False(fx.IsStopped);
        Engine.Run(1);
        Assert.Equal(new[] { "fade", "finish" }, log);
        Assert.True(fx.IsStopped && ps.isStopped);

        // Once an effect has finished, its listeners are gone, so a new Play and Stop log nothing.
        fx.Play();
        fx.Stop();
        Engine.Run(10);
        Assert.Equal(2, log.Count);
        Listen();
        fx.Play();
        // Listeners added again are also lost across this deactivate–activate cycle, so the Play
        // and Stop that follow log nothing.
        go.SetActive(false);
        go.SetActive(true);
        fx.Play();
        fx.Stop();
        Engine.Run(10);
        Assert.Equal(2, log.Count);
    }

    [Fact]
    public void A_UI_effect_resorts_when_its_panel_queue_moves_and_scales_its_tint_by_the_panel_alpha()
    {
        Engine.Reset();
        UIPanel Panel(int depth)
        {
            var panel = new GameObject("panel" + depth).AddComponent<UIPanel>();
            panel.depth = depth;
            Child(panel.gameObject, "w").AddComponent<UISprite>();
            return panel;
        }
        UIPanel panel = Panel(1);
        var effect = Child(panel.gameObject, "fx");
        Sparks(effect, 1f, 0.5f);
        var sort = effect.AddComponent<UIEffectPanel>();
        sort.m_Panel = panel;
        sort.m_LayerType = UIEffectPanel.Type.Same;
        // Same layer with offset 1 places the effect one queue above its panel.
        sort.m_RenderQueueOffset = 1;
        Engine.Step();
        Material material = effect.GetComponentInChildren<Renderer>().material;
        // Panel 1's queue of 3000 plus the offset of 1.
        Assert.Equal(3001, material.renderQueue);
        // A new panel at depth 0 sorts before panel 1 and pushes its queue up by one. The effect
        // follows to 3002 on the next frame.
        Panel(0);
        Engine.Step();
        Assert.Equal(3002, material.renderQueue);

        var root = new GameObject("root").AddComponent<UIPanel>();
        root.alpha = 0.5f;
        sort.root_Panel = root;
        sort.UpdateSortUI();
        // Root alpha 0.5 passes to the panel, and the tint alpha becomes 0.8 × 0.5 = 0.4.
        Assert.Equal((0.5f, 0.4f), (panel.alpha, material.GetColor("_TintColor").a));
        root.alpha = 1f;
        sort.UpdateSortUI();
        // Returning to alpha 1 restores 0.8, so the scaling is applied to the original tint each
        // time rather than compounding.
        Assert.Equal(0.8f, material.GetColor("_TintColor").a);
    }

    [Fact]
    public void An_attacher_recycles_an_effect_that_arrives_after_its_entry_was_cleaned()
    {
        StartGame(("3001", Effect));
        EffectAttacher hero = Attacher("hero", ("buff", 3001, null));
        // After one frame the instance has not arrived yet, so CleanData runs while the load is
        // still pending.
        Engine.Step();
        Assert.Null(hero.transform.Find("3001"));
        hero.CleanData("buff");
        // The late instance goes straight to the pool instead of attaching to the hero.
        Assert.True(Engine.RunUntil(() => GameObjectPool.Singleton().transform.Find("3001") != null, 30));
        Assert.Null(hero.transform.Find("3001"));
    }
}
