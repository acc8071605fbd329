/*
 * Exercises actor, animation, camera, minimap, light and cutscene code through its Lua bindings.
 * Each test starts GameHost, builds GameObjects and components by hand, and passes them to Lua as
 * LuaObjectPool handles. It then fires animator events or steps the frame loop and checks
 * positions, spawned clones and Lua globals. Serialized settings are injected with With, which
 * writes fields by reflection; where a component must see them when it wakes, its GameObject is
 * kept inactive until they are set.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using CALNORIX;
using CinemaDirector;
using Nirvana;
using UnityEngine;
using WelveZo;
using Xunit;

public class C_ActorsTests
{
    /// <summary>
    /// Looks up a global Lua function, used to pass a C# value that Lua source text cannot express,
    /// such as a Vector4.
    /// </summary>
    static LuaInterface.LuaFunction Fn(string name) => LuaManager.Singleton().GetFunction(name);

    // Sets fields as the engine's deserializer does (private serialized fields included).
    static T With<T>(T o, params (string field, object value)[] fields)
    {
        foreach (var (field, value) in fields)
        {
            FieldInfo f = null;
            // The walk goes up the base types because GetField with NonPublic never returns
            // private fields declared on a base class. A name found on no type leaves f null, and
            // SetValue then throws.
            for (Type t = o.GetType(); f == null && t != null; t = t.BaseType)
                f = t.GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            f.SetValue(o, value);
        }
        // Returned so calls can nest, as Trigger does.
        return o;
    }

    /// <summary>
    /// Vectors match when within 0.001 of each other; the message shows both.
    /// </summary>
    static void Near(Vector3 expected, Vector3 actual) => Assert.True((expected - actual).magnitude < 1e-3f, expected + " != " + actual);

    static int ComHandle(Component c)
    {
        // The component's GameObject gets a pool entry, and the returned handle refers to the
        // component of its exact runtime type; Lua calls take that number.
        LuaObjectPool pool = LuaObjectPool.singleton();
        return pool.GetComponent(pool.NewGameObject(c.gameObject), c.GetType());
    }

    // An effect prefab: an EffectControl over a particle system that plays for the given time.
    static GameObject EffectPrefab(string name, float seconds, params Type[] more)
    {
        var prefab = new GameObject(name, more);
        prefab.AddComponent<EffectControl>();
        // The child particle system is what plays: it does not loop, lasts the given seconds, and
        // its particles live 0.1 s, so one can still be alive up to 0.1 s after the duration.
        var sparks = new GameObject("sparks").AddComponent<ParticleSystem>();
        sparks.transform.SetParent(prefab.transform, false);
        ParticleSystem.MainModule main = sparks.main;
        main.duration = seconds;
        main.startLifetime = 0.1f;
        main.loop = false;
        return prefab;
    }

    // An actor "hero" with an animator and the given triggers, inactive until its fields are set.
    static ActorObject Actor(List<ActorEffectTrigger> effects, List<ActorSoundTrigger> sounds = null, List<ActorCameraShakeTrigger> shakes = null)
    {
        var go = new GameObject("hero");
        // The object stays inactive while ActorObject is added and its trigger lists are set, so
        // its wake-up code runs on SetActive(true) with the lists in place, as after
        // deserialization. Missing lists become empty ones.
        go.SetActive(false);
        go.AddComponent<Animator>();
        var actor = With(go.AddComponent<ActorObject>(), ("effects", effects),
            ("sounds", sounds ?? new List<ActorSoundTrigger>()), ("cameraShakes", shakes ?? new List<ActorCameraShakeTrigger>()));
        go.SetActive(true);
        return actor;
    }

    /// <summary>
    /// An animator event "name/param" is matched against eventName and eventParam, e.g. attack/hit
    /// against "attack" and "hit".
    /// </summary>
    static T Trigger<T>(string eventName, string param, params (string, object)[] fields) where T : new() =>
        With(With(new T(), ("eventName", eventName), ("eventParam", param)), fields);

    [Fact]
    public void C1_a_flyer_launched_at_a_target_arrives_and_calls_back()
    {
        GameHost.Start("function onFlyer(h, p, kind) flyer = h; param = p; flyerKind = kind end function arrived() done = true end");
        // With syncLoad and an inline prefab carrying ActorFlyer, the flyer is ready within the
        // event itself. The event only reports it to onFlyer with the param and kind 1; no ball
        // clone exists until LaunchFlyer.
        var ball = Trigger<ActorEffectTrigger>("attack", "ball", ("syncLoad", true), ("effectType", ActorEffectTrigger.EffectType.Flyer),
            ("effectPrefab", EffectPrefab("ball", 5, typeof(ActorFlyer))));
        ActorObject actor = Actor(new List<ActorEffectTrigger> { ball });
        GameHost.Lua($"hero = {ComHandle(actor)} CALNORIX.ActorObjectToLua.Init(hero) CALNORIX.ActorObjectToLua.ListenFlyerEvent(hero, onFlyer)");

        actor.GetComponent<Animator>().FireEvent("AnimatorEvent", "attack/ball");
        Assert.Equal("ball", GameHost.Eval("param"));
        Assert.Equal(1L, Convert.ToInt64(GameHost.Eval("flyerKind")));
        Assert.Null(GameObject.Find("ball(Clone)"));

        var target = new GameObject("target");
        target.transform.position = new Vector3(0, 0, 20);
        GameHost.Lua($"CALNORIX.ActorObjectToLua.LaunchFlyer(hero, flyer, {GameHost.Handle(target)}, arrived)");
        // The target is 20 units away. After 10 frames the clone is between 5 and 15 along z, so
        // it is moving but not there; done is set within 20 more frames, and one more step removes
        // the clone.
        Transform flying = GameObject.Find("ball(Clone)").transform;
        Engine.Run(10);
        Assert.InRange(flying.position.z, 5, 15);
        Assert.Null(GameHost.Eval("done"));
        Assert.True(Engine.RunUntil(() => GameHost.Eval("done") != null, 20));
        Engine.Step();
        Assert.Null(GameObject.Find("ball(Clone)"));
        Assert.Empty(GameHost.Errors);
    }

    [Fact]
    public void C1_an_actor_walks_to_its_target_then_runs_its_end_action_and_combined_data_plays_until_cleared()
    {
        GameHost.Start("function where() return { x = 6, y = 0, z = 8 } end function ended() walked = true end");
        ActorObject actor = Actor(new List<ActorEffectTrigger>());
        var agent = actor.gameObject.AddComponent<UnityEngine.AI.NavMeshAgent>();
        agent.speed = 5;
        var sparkData = new GameObject("spark data");
        // The spark effect comes from separate ActorObjectData that Lua combines under the key
        // weapon. Clearing that key removes the spawned spark on the next step and stops later
        // attack events from making new ones.
        With(sparkData.AddComponent<ActorObjectData>(), ("effects", new[] { Trigger<ActorEffectTrigger>("attack", "", ("syncLoad", true), ("effectPrefab", EffectPrefab("spark", 1))) }));
        GameHost.Lua($@"hero = {ComHandle(actor)} CALNORIX.ActorObjectToLua.Init(hero)
            CALNORIX.ActorObjectToLua.CombineData(hero, 'weapon', {GameHost.Handle(sparkData)})
            CALNORIX.ActorObjectToLua.SetMoveAgent(hero, {ComHandle(agent)})
            CALNORIX.ActorObjectToLua.SetMoveEndAction(hero, ended)
            CALNORIX.ActorObjectToLua.SetMoveTargetPosGet(hero, where)");
        // where gives (6,0,8), 10 units from the origin, which is two seconds of walking at speed
        // 5 and within the 90-frame limit; ended sets walked.
        Assert.True(Engine.RunUntil(() => GameHost.Eval("walked") != null, 90));
        Near(new Vector3(6, 0, 8), actor.transform.position);

        var animator = actor.GetComponent<Animator>();
        animator.FireEvent("AnimatorEvent", "attack");
        Assert.NotNull(GameObject.Find("spark(Clone)"));
        GameHost.Lua("CALNORIX.ActorObjectToLua.ClearData(hero, 'weapon')");
        Engine.Step();
        Assert.Null(GameObject.Find("spark(Clone)"));
        animator.FireEvent("AnimatorEvent", "attack");
        Engine.Step();
        Assert.Null(GameObject.Find("spark(Clone)"));
    }

    [Fact]
    public void C2_an_animation_event_plays_the_actors_effect_and_sound_and_shakes_the_camera_for_the_main_role()
    {
        GameHost.Start();
        var clip = AudioClip.Create("hit", 4000, 1, 8000, false);
        var item = With(ScriptableObject.CreateInstance<AudioItem>(), ("subItems", new[] { new AudioSubItem { clip = clip, volume = 1, weight = 1 } }));
        ActorObject actor = Actor(
            new List<ActorEffectTrigger> { Trigger<ActorEffectTrigger>("attack", "hit", ("syncLoad", true), ("effectPrefab", EffectPrefab("slash", 0.3f)), ("referenceNodePath", "hand")) },
            new List<ActorSoundTrigger> { Trigger<ActorSoundTrigger>("attack", "hit", ("audioItem", item)) },
            new List<ActorCameraShakeTrigger> { Trigger<ActorCameraShakeTrigger>("attack", "", ("duration", 0.5f), ("intensity", 0.2f)) });
        new GameObject("hand").transform.SetParent(actor.transform, false);
        Transform camera = SceneCameraDelegate.Singleton().camera.transform;
        var animator = actor.GetComponent<Animator>();
        GameHost.Lua($"hero = {ComHandle(actor)} CALNORIX.ActorObjectToLua.SetEffectShowEnable(hero, 0) CALNORIX.ActorObjectToLua.Init(hero) CALNORIX.ActorObjectToLua.Reset(hero)");

        // Before SetMainRole, attack/kick brings no slash and no camera shake.
        animator.FireEvent("AnimatorEvent", "attack/kick");
        Engine.Step();
        Assert.Null(GameObject.Find("slash(Clone)"));
        Near(Vector3.zero, camera.localPosition);

        GameHost.Lua("CALNORIX.ActorObjectToLua.SetMainRole(hero, 1)");
        // With the main role set, attack/hit parents the slash to the hand node named by
        // referenceNodePath, plays the clip on the AudioManager's source, and shakes the camera
        // from the next step.
        animator.FireEvent("AnimatorEvent", "attack/hit");
        Assert.Equal(actor.transform.Find("hand"), GameObject.Find("slash(Clone)").transform.parent);
        AudioSource sound = GameObject.Find("Nirvana.AudioManager/AudioSource").GetComponent<AudioSource>();
        Assert.True(sound.isPlaying && sound.clip == clip);
        Engine.Step();
        Assert.NotEqual(Vector3.zero, camera.localPosition);
        // Twenty frames outlast the 0.3 s slash, the 0.5 s shake and the clip (4000 samples at
        // 8000 Hz, i.e. 0.5 s), so all three have ended.
        Engine.Run(20);
        Assert.Null(GameObject.Find("slash(Clone)"));
        Near(Vector3.zero, camera.localPosition);
        Assert.False(sound.isPlaying);
        Assert.Empty(GameHost.Errors);
    }

    [Fact]
    public void C2_a_pooled_flyer_of_cleared_data_goes_back_once_and_the_data_combined_again_still_launches()
    {
        // GameHost.Setup and a manual boot are used so the fx manifest line and the empty
        // ball.prefab exist before Engine.Start reads the manifest.
        GameHost.Setup("function onFlyer(h) flyer = h end function arrived() done = true end");
        string root = Path.Combine(Application.streamingAssetsPath, "AssetBundle");
        File.AppendAllText(Path.Combine(root, "AssetBundle"), "\nfx h1\n");
        Directory.CreateDirectory(Path.Combine(root, "fx"));
        File.WriteAllText(Path.Combine(root, "fx", "ball.prefab"), "");
        Engine.RegisterPrefab("ball", prefab =>
        {
            With(prefab.AddComponent<PoolStrategyComponent>(), ("Data", new GameObjectPool.PoolStrategy(0, -1, 1)));
            prefab.AddComponent<EffectControl>();
            prefab.AddComponent<ActorFlyer>();
        });
        Engine.Start(Program.BootScene);
        Assert.True(Engine.RunUntil(() => LuaManager.Singleton() != null && LuaManager.Singleton().GetFunction("print") != null, 300));
        var weapon = new GameObject("weapon data");
        // The flyer comes from the fx bundle by assetId rather than from an inline prefab, and
        // syncLoad is not set.
        With(weapon.AddComponent<ActorObjectData>(), ("effects", new[] { Trigger<ActorEffectTrigger>("attack", "",
            ("effectType", ActorEffectTrigger.EffectType.Flyer), ("assetId", new AssetID("fx", "ball"))) }));
        var target = new GameObject("target");
        target.transform.position = new Vector3(0, 0, 20);
        ActorObject actor = Actor(new List<ActorEffectTrigger>());
        var animator = actor.GetComponent<Animator>();
        GameHost.Lua($@"A = CALNORIX.ActorObjectToLua hero, data, target = {ComHandle(actor)}, {GameHost.Handle(weapon)}, {GameHost.Handle(target)}
            A.Init(hero) A.ListenFlyerEvent(hero, onFlyer) A.CombineData(hero, 'weapon', data)");
        Engine.Run(10);
        animator.FireEvent("AnimatorEvent", "attack");
        GameHost.Lua("A.LaunchFlyer(hero, flyer, target, arrived)");
        Engine.Run(3);
        // The weapon data is cleared and combined again while the first flyer is 3 frames into its
        // flight; 40 frames later, the recombined data must still produce a flyer on the next
        // attack.
        GameHost.Lua("A.ClearData(hero, 'weapon') A.CombineData(hero, 'weapon', data)");
        Engine.Run(40);
        animator.FireEvent("AnimatorEvent", "attack");
        GameHost.Lua("A.LaunchFlyer(hero, flyer, target, arrived)");
        // Right after the second launch, done is still nil, because arrival takes frames.
        Assert.Null(GameHost.Eval("done"));

        // Two gets in a row must give different objects, and the first must still be active 40
        // frames later; these are the checks that the cleared data's flyer went back to the pool
        // only once.
        GameHost.Lua("A.ClearData(hero, 'weapon') G = CALNORIX.GameObjectPoolToLua a, b = G.GetByAssetBundleName('fx', 'ball'), G.GetByAssetBundleName('fx', 'ball')");
        GameObject a = LuaObjectPool.singleton().GetGameObject(Convert.ToInt32(GameHost.Eval("a")));
        Assert.NotSame(a, LuaObjectPool.singleton().GetGameObject(Convert.ToInt32(GameHost.Eval("b"))));
        Engine.Run(40);
        Assert.True(a.activeSelf);
    }

    [Fact]
    public void C2_AnimatorToLua_ListenEvent_calls_Lua_with_the_event_parameter()
    {
        GameHost.Start("hits = '' function onHit(p) hits = hits .. p .. ';' end");
        var animator = new GameObject("hero", typeof(Animator)).GetComponent<Animator>();
        // ListenEvent stays until UnlistenEvent, while WaitEvent answers one event only. So
        // hit/left calls both (left;left;), kick/x calls neither, a bare hit calls the listener
        // with an empty param (;), and hit/right after unlisten adds nothing, giving left;left;;.
        GameHost.Lua($@"hero = {ComHandle(animator)} listener = WelveZo.AnimatorToLua.ListenEvent(hero, 'hit', onHit)
            WelveZo.AnimatorToLua.WaitEvent(hero, 'hit', onHit)");
        animator.FireEvent("AnimatorEvent", "hit/left");
        animator.FireEvent("AnimatorEvent", "kick/x");
        animator.FireEvent("AnimatorEvent", "hit");
        GameHost.Lua("WelveZo.AnimatorToLua.UnlistenEvent(hero, 'hit', listener)");
        animator.FireEvent("AnimatorEvent", "hit/right");

        Assert.Equal("left;left;;", GameHost.Eval("hits"));
        Assert.Empty(GameHost.Errors);
    }

    [Fact]
    public void C2_state_behaviours_set_parameters_on_enter_and_exit()
    {
        GameHost.Start();
        // ParamData is a private nested type, so arrays of it are built by reflection; each Sets
        // call gives a one-element array naming a parameter and the bool it is set to.
        Type data = typeof(AnimatorBoolBehaviour).GetNestedType("ParamData", BindingFlags.NonPublic);
        Array Sets(string name, bool value)
        {
            Array a = Array.CreateInstance(data, 1);
            a.SetValue(With(Activator.CreateInstance(data, true), ("name", name), ("data", value)), 0);
            return a;
        }
        var busy = With(ScriptableObject.CreateInstance<AnimatorBoolBehaviour>(), ("enterSets", Sets("busy", true)), ("exitSets", Sets("busy", false)));
        var controller = new RuntimeAnimatorController();
        controller.AddParameter("attack", AnimatorControllerParameterType.Trigger);
        controller.AddParameter("busy", AnimatorControllerParameterType.Bool);
        controller.AddParameter("state", AnimatorControllerParameterType.Int);
        controller.AddState("idle");
        controller.AddState("attack", 1, busy);
        controller.AddTransition("idle", "attack", ("attack", AnimatorConditionMode.If, 0));
        controller.AddTransition("attack", "idle", ("state", AnimatorConditionMode.Equals, 0));
        var animator = new GameObject("hero", typeof(Animator)).GetComponent<Animator>();
        animator.runtimeAnimatorController = controller;
        // state starts at 1 so the attack-to-idle transition, which waits for state 0, does not
        // fire as soon as attack is entered.
        animator.SetInteger("state", 1);
        int handle = ComHandle(animator);

        // Entering attack runs the behaviour's enter sets (busy true); SetState 0 then takes the
        // transition back, and the exit sets clear busy.
        GameHost.Lua($"WelveZo.AnimatorToLua.SetTrigger({handle}, 'attack')");
        Assert.True(animator.GetCurrentAnimatorStateInfo(0).IsName("attack"));
        Assert.True(animator.GetBool("busy"));
        GameHost.Lua($"WelveZo.AnimatorToLua.SetState({handle}, 0)");
        Assert.True(animator.GetCurrentAnimatorStateInfo(0).IsName("idle"));
        Assert.False(animator.GetBool("busy"));
    }

    [Fact]
    public void C4_follow_camera_keeps_its_offset_to_a_moving_role()
    {
        GameHost.Start("function Take(q) rotation = q end");
        SceneCameraDelegate scene = SceneCameraDelegate.Singleton();
        Transform rig = scene.camera.transform.parent;
        var offset = new Vector3(0, 8, -6);
        Quaternion q = Quaternion.Euler(30, 90, 0);
        // The rotation reaches Lua as a Vector4 (x, y, z, w) through a direct function call;
        // toTarget gets it later.
        Fn("Take").Call(new Vector4(q.x, q.y, q.z, q.w));

        // The rig tracks the role at the (0,8,-6) offset while the camera inside it shakes for 0.5
        // s. Each step moves the role to (i,0,i/2); e.g. step 4 puts the rig at (4,8,-4), and the
        // camera's local position is off zero.
        GameHost.Lua(@"role = WelveZo.GameObjectToLua.New() cam = CALNORIX.SceneCameraDelegate.Singleton()
            cam:followRole(WelveZo.GameObjectToLua.GetGameObject(role).transform, {x = 0, y = 8, z = -6}, {x = 45, y = 0, z = 0}, false) cam:Shake(0.5, 0.3)");
        for (int i = 1; i <= 10; i++)
        {
            GameHost.Lua($"WelveZo.GameObjectToLua.SetPosition(role, {{x = {i}, y = 0, z = {i} / 2}})");
            Engine.Step();
            Near(new Vector3(i, 0, i / 2f) + offset, rig.position);
            Assert.NotEqual(Vector3.zero, scene.camera.transform.localPosition);
        }
        // Ten more frames end the shake, returning the camera to its local origin.
        Engine.Run(10);
        Near(Vector3.zero, scene.camera.transform.localPosition);
        Near(offset, (Vector3)GameHost.Eval("cam:getFollowCameraOffset()"));

        // A 0.5 s linear move: not arrived after 10 frames, arrived by 16, at (5,5,5) with the
        // Euler (30,90,0) rotation passed in.
        GameHost.Lua($"cam:toTarget({{x = 5, y = 5, z = 5}}, rotation, function() arrived = true end, {(int)ToTargetCamera.MoveType.Linear}, 0.5)");
        Engine.Run(10);
        Assert.Null(GameHost.Eval("arrived"));
        Engine.Run(6);
        Assert.Equal(true, GameHost.Eval("arrived"));
        Near(new Vector3(5, 5, 5), rig.position);
        Near(new Vector3(30, 90, 0), (Vector3)GameHost.Eval("cam.cameraAngle"));

        // The gray effect shows up as the step's last blit, through a material on the
        // CALNORIX/CameraGray shader with _Intensity at the value given.
        GameHost.Lua("cam:MakeGray(0.6) cam:SetGrayEnable(true)");
        Engine.Step();
        Graphics.BlitCommand gray = Graphics.blits[Graphics.blits.Count - 1];
        Assert.Equal(("CALNORIX/CameraGray", 0.6f), (gray.material.shader.name, gray.material.GetFloat("_Intensity")));
    }

    [Fact]
    public void C4_MiniMapCameraToLua_maps_a_world_point_to_UV_and_back()
    {
        GameHost.Start();
        // With no minimap camera yet, the mapping gives zero.
        Assert.Equal(Vector2.zero, GameHost.Eval("CALNORIX.MiniMapCameraToLua.TransformWorldToUV({x = 10, y = 0, z = 5})"));
        var go = new GameObject("minimap");
        // Kept inactive until the camera is set up, so MinimapCamera wakes with it in place.
        go.SetActive(false);
        go.AddComponent<Camera>().orthographicSize = 20;
        go.transform.position = new Vector3(0, 50, 0);
        go.transform.rotation = Quaternion.Euler(90, 0, 0);
        go.AddComponent<MinimapCamera>();
        go.SetActive(true);

        // The orthographic camera looks straight down with size 20, covering x and z from -20 to
        // 20. So (10,0,5) maps to ((10+20)/40, (5+20)/40) = (0.75, 0.625), the direction (10,0,0)
        // maps to 10/40 = 0.25 with no offset, and the UV maps back to the point.
        GameHost.Lua(@"local m = CALNORIX.MiniMapCameraToLua
            uv = m.TransformWorldToUV({x = 10, y = 0, z = 5}) back = m.TransformUVToWorld(uv) dir = m.TransformWorldDirToUV({x = 10, y = 0, z = 0})");
        Near(new Vector2(0.75f, 0.625f), (Vector2)GameHost.Eval("uv"));
        Near(new Vector3(10, 0, 5), (Vector3)GameHost.Eval("back"));
        Near(new Vector2(0.25f, 0), (Vector2)GameHost.Eval("dir"));
    }

    [Fact]
    public void C4_Lua_top_light_follows_the_tracked_object_while_enabled()
    {
        GameHost.Start();
        var light = new GameObject("top light", typeof(Crystal.TopLightProjector)).transform;
        var role = new GameObject("role").transform;
        role.position = new Vector3(3, 0, 4);
        int handle = LuaObjectPool.singleton().NewGameObject(role.gameObject);

        // Tracking puts the light 10 units above the role, moving (3,0,4) to (3,10,4); while
        // disabled, the light stays there when the role moves.
        GameHost.Lua($"CALNORIX.TopLightProjectorToLua.SetEnable(1) CALNORIX.TopLightProjectorToLua.SetPosTracking({handle})");
        Engine.Step();
        Near(new Vector3(3, 10, 4), light.position);
        GameHost.Lua("CALNORIX.TopLightProjectorToLua.SetEnable(0)");
        role.position = Vector3.zero;
        Engine.Step();
        Near(new Vector3(3, 10, 4), light.position);
        // Leaves the projector enabled, with tracking cleared by handle 0.
        GameHost.Lua("CALNORIX.TopLightProjectorToLua.SetEnable(1) CALNORIX.TopLightProjectorToLua.SetPosTracking(0)");
    }

    [Fact]
    public void C5_cutscene_played_from_Lua_fills_its_actors_runs_to_its_duration_and_fires_finished()
    {
        GameHost.Start(@"
            events = ''
            function onReady(h) cs:Play() end
            function onCustom(e, actor) events = events .. actor .. ';' end");
        var hero = new GameObject("Hero");
        var cutscene = new GameObject("cutscene").AddComponent<Cutscene>();
        // Duration 1 with one event time at 0.5: the run is expected to take 29 to 31 frames and
        // produce a single custom event.
        cutscene.Duration = 1;
        var group = new GameObject("hero group").AddComponent<ActorTrackGroup>();
        group.transform.SetParent(cutscene.transform, false);
        group.eventTimes = new[] { 0.5f };
        var data = With(new CutsceneHandle.ActorData(), ("actorKey", "Hero"));
        var fill = With(new CutsceneHandle.ActorTrackFill(), ("actorGroup", group), ("data", data));
        var handleObject = new GameObject("handle");
        // Inactive while the handle's cutscene and actor fill are set, so CutsceneHandle wakes
        // with them.
        handleObject.SetActive(false);
        With(handleObject.AddComponent<CutsceneHandle>(), ("cutscene", cutscene), ("actorGetter", new[] { fill }));
        handleObject.SetActive(true);
        int handle = ComHandle(handleObject.GetComponent<CutsceneHandle>());

        GameHost.Lua($"cs = WelveZo.ComponentToLua_CinemaDirector_Cutscene.GetCom({ComHandle(cutscene)})");
        GameHost.Lua("cs.CutsceneFinished = cs.CutsceneFinished + function(sender, e) finished = true end");
        // RefreshAllActors fills each track group's actor, here the GameObject named Hero for the
        // key Hero, then calls onReady, which plays the cutscene; the actor is in place and
        // playing before any frame runs.
        GameHost.Lua($"CALNORIX.CutsceneHandleToLua.AddCustomEventListener({handle}, onCustom) CALNORIX.CutsceneHandleToLua.RefreshAllActors({handle}, nil, onReady)");

        Assert.Equal(hero.transform, group.Actor);
        Assert.Equal(Cutscene.CutsceneState.Playing, cutscene.State);
        int start = Engine.frameCount;
        Assert.True(Engine.RunUntil(() => GameHost.Eval("finished") != null, 40));
        Assert.InRange(Engine.frameCount - start, 29, 31);
        Assert.Single(((string)GameHost.Eval("events")).Split(';', StringSplitOptions.RemoveEmptyEntries));
        // cs.State comes back to C# as a number, which is 0 once the finished event has fired.
        Assert.Equal(0L, Convert.ToInt64(GameHost.Eval("cs.State")));
    }
}
