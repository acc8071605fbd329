/*
 * Tests of the Lua bindings for scene objects and of components driven through them or by frames:
 * follower and locker transforms, material helpers, the data holder, nav mesh agents, the
 * role-combining component and the render-texture model viewer. Objects are built in C#, turned
 * into Lua handles with GameHost.Handle and ComHandle, driven by Lua chunks, and checked either on
 * the C# objects or by evaluating Lua. Set writes serialized fields by reflection so that
 * components can be configured without their inspector. Floor installs one shared nav mesh for the
 * navigation tests, and frames advance with Engine.Step and Engine.Run.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using CALNORIX;
using UnityEngine;
using WelveZo;
using Xunit;
using static GameHost;

public class O_ObjectsTests
{
    static void Set(object o, string field, object value)
    {
        // Only fields declared on or visible to the runtime type are found, and an unknown name
        // leaves f null, so SetValue throws.
        FieldInfo f = o.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        // Enum fields accept a plain number such as 1, converted to the field's enum type.
        f.SetValue(o, f.FieldType.IsEnum ? Enum.ToObject(f.FieldType, value) : value);
    }
    /// <summary>
    /// Compares vectors by the length of their difference, within 1e-3.
    /// </summary>
    static void Near(Vector3 expected, Vector3 actual) => Assert.True((expected - actual).magnitude < 1e-3f, $"expected {expected}, got {actual}");
    static Transform Child(Transform parent, string name) { var t = new GameObject(name).transform; t.parent = parent; return t; }

    static Vector3 Vector(string expression) => (Vector3)GameHost.Eval(expression);
    /// <summary>
    /// GetPosition returns x, y and z as three values, so the wrapper packs them into one table,
    /// letting Eval return a single value for the Vector3 cast.
    /// </summary>
    static Vector3 Position(string handle) =>
        Vector($"(function(x, y, z) return {{x=x, y=y, z=z}} end)(WelveZo.GameObjectToLua.GetPosition({handle}, nil, nil, nil))");
    // A Lua sequence of vectors (an array the binding returned).
    static Vector3[] Vectors(string expression)
    {
        // The value is stored in a global first so that its length can be read with # and its
        // 1-based elements read one at a time; an empty sequence gives an empty array.
        GameHost.Lua("vectors = " + expression);
        return Enumerable.Range(1, (int)Num("#vectors")).Select(i => Vector($"vectors[{i}]")).ToArray();
    }

    [Fact]
    public void O1_GameObjectToLua_creates_finds_parents_moves_destroys_and_adds_components_by_type_id()
    {
        GameHost.Start();
        // 0 stands for no parent, so root is created at the scene root; root sits at (1,0,0) and
        // is turned 90 degrees about y.
        GameHost.Lua(@"G = WelveZo.GameObjectToLua
            root = G.NewWithNameParent('root', 0) arm = G.NewWithNameParent('arm', root) hand = G.NewWithNameParent('hand', arm)
            G.SetLocalPosition(root, {x=1,y=0,z=0}) G.SetLocalEulerAngles(root, {x=0,y=90,z=0})
            G.SetLocalPosition(arm, {x=0,y=2,z=0}) G.SetLocalPosition(hand, {x=0,y=0,z=1})
            found = G.Find(root, 'arm/hand')");
        Assert.Same(GameHost.Eval("G.GetGameObject(hand)"), GameHost.Eval("G.GetGameObject(found)"));
        // hand lies at (0,2,1) in root's frame; turned 90 degrees about y this becomes (1,2,0),
        // and adding root's (1,0,0) gives (2,2,0).
        Near(new Vector3(2, 2, 0), Position("found"));
        // A path that matches nothing gives handle 0.
        Assert.Equal(0.0, Num("G.Find(root, 'arm/foot')"));

        // Type id 13 adds a BoxCollider, as the next line checks.
        int box = (int)Num("G.AddComponnent(hand, 13)");
        Assert.IsType<BoxCollider>(LuaObjectPool.singleton().GetComponent(box));
        Assert.Same(LuaObjectPool.singleton().GetComponent(box), LuaObjectPool.singleton().GetComponent((int)Num("G.GetComponent(found, 13)")));
        // root itself has no box, so TryGetComponent gives 0, whereas FindChildByComponent below
        // searches the children and finds hand.
        Assert.Equal(0.0, Num("G.TryGetComponent(root, 13)"));
        Assert.Same(GameHost.Eval("G.GetGameObject(hand)"), GameHost.Eval("G.GetGameObject(G.FindChildByComponent(root, 13))"));
        // Asked every frame, the same component keeps its handle, which still names its own object.
        GameHost.Lua("for i = 1, 10000 do G.GetComponent(found, 13) end last = G.GetComponent(found, 13)");
        Assert.Same(LuaObjectPool.singleton().GetComponent(box), LuaObjectPool.singleton().GetComponent((int)Num("last")));

        GameHost.Lua("G.SetParent(hand, 0)");
        // hand was arm's only child, so detaching it to the scene root leaves arm with none.
        Assert.Equal(0.0, Num("G.GetChildCount(arm)"));
        GameHost.Lua("G.SetActive(root, 0)");
        Assert.Equal(0.0, Num("G.GetActive(root)"));
        var rootObj = (GameObject)GameHost.Eval("G.GetGameObject(root)");
        Assert.Equal(1.0, Num("G.Destroy(root)"));
        // Destruction takes effect only after a frame.
        Engine.Step();
        // == null here relies on Unity's equality test, which treats a destroyed object as null.
        Assert.True(rootObj == null);
        // The stale handle now gives null or 0 from each binding.
        Assert.Null(GameHost.Eval("G.GetGameObject(root)"));
        Assert.Equal(0.0, Num("G.Find(root, 'arm')"));
        Assert.Equal(0.0, Num("G.GetActive(root)"));
        // hand survives the destruction of root because it was detached beforehand.
        Assert.NotNull(GameHost.Eval("G.GetGameObject(hand)"));
    }

    [Fact]
    public void O2_Lua_TransformByTarget_follows_on_chosen_axes_TransformLocker_and_enable_RoundRotation_FaceToCamera()
    {
        GameHost.Start();
        var target = new GameObject("target");
        var follower = new GameObject("follower").AddComponent<TransformByTarget>();
        var locker = new GameObject("locked").AddComponent<TransformLocker>();
        Set(locker, "lockEulerAngles", 1);
        // SetSyncPositionY 0 means the follower keeps its own y, and the offset adds 1 to x.
        GameHost.Lua($@"local T, c = WelveZo.TransformByTargetToLua, {ComHandle(follower)}
            T.SetTarget(c, {Handle(target)}) T.SetSyncPositionY(c, 0) T.SetPositionOffset(c, {{x=1,y=0,z=0}})
            WelveZo.TransformLockerToLua.SetEulerAngles({ComHandle(locker)}, {{x=0,y=90,z=0}})");
        target.transform.position = new Vector3(5, 7, 9);
        follower.transform.position = new Vector3(0, 2, 0);
        Engine.Step();
        // The target's x and z of 5 and 9, plus the offset, give (6, ?, 9), and the follower keeps
        // its own y of 2.
        Assert.Equal(new Vector3(6, 2, 9), follower.transform.position);
        Assert.Equal(90, locker.transform.localEulerAngles.y, 3);

        int com = ComHandle(follower);
        GameHost.Lua($"WelveZo.MonoBehaviourToLua.SetEnable({com}, 0)");
        Assert.Equal(0L, Convert.ToInt64(GameHost.Eval($"WelveZo.MonoBehaviourToLua.GetEnable({com})")));
        target.transform.position = Vector3.zero;
        // With the follower disabled, moving the target leaves it where it was.
        Engine.Step();
        Assert.Equal(new Vector3(6, 2, 9), follower.transform.position);

        var spin = new GameObject("spin").AddComponent<RoundRotation>();
        GameObject.FindGameObjectWithTag("MainCamera").transform.rotation = Quaternion.Euler(0, 90, 0);
        var face = new GameObject("face").AddComponent<FaceToCamera>();
        // Thirty frames, one second at 1/30 s each, leave the spinner at 120 degrees.
        Engine.Run(30);
        Assert.Equal(120, spin.transform.localEulerAngles.y, 2);
        // With the camera turned 90 degrees about y its forward is +x, and the facing object ends
        // with forward -x.
        Near(new Vector3(-1, 0, 0), face.transform.forward);
    }

    [Fact]
    public void O3_Lua_MaterialPropertyToLua_sets_a_float_and_a_colour_on_the_renderers_own_material()
    {
        GameHost.Start();
        var shared = new Material(Shader.Include("Role/Body"));
        var orb = new GameObject("orb").AddComponent<MeshRenderer>();
        orb.sharedMaterial = shared;
        int com = ComHandle(orb.gameObject.AddComponent<MaterialProperty>());
        GameHost.Lua($@"local M, c = WelveZo.MaterialPropertyToLua, {com}
            M.SetFloat(c, '_Cutoff', 0.25) M.SetColor(c, '_TintColor', {{r=1,g=0,b=0,a=0.5}})
            M.SetFloatById(c, {Shader.PropertyToID("_Glow")}, 2)");
        Material own = orb.sharedMaterial;
        // Setting values through MaterialProperty gives the renderer a material of its own, and
        // the shared material is left without the new properties.
        Assert.NotSame(shared, own);
        Assert.Equal((0.25f, new Color(1, 0, 0, 0.5f), 2f), (own.GetFloat("_Cutoff"), own.GetColor("_TintColor"), own.GetFloat("_Glow")));
        Assert.False(shared.HasProperty("_Cutoff"));
    }

    [Fact]
    public void Material_components_step_uv_tiles_keep_default_uvs_tint_once_and_feed_the_parents_mesh_to_particles()
    {
        Engine.Reset();
        // Each object gets a MeshRenderer with a fresh material that has no shader.
        Material Mat(GameObject go) { var r = go.AddComponent<MeshRenderer>(); r.sharedMaterial = new Material((Shader)null); return r.sharedMaterial; }
        var sheet = new GameObject("sheet");
        Mat(sheet);
        var uv = sheet.AddComponent<UvAnimator>();
        // A 4 by 2 sheet of tiles, played at 10 tiles a second.
        uv.tileX = 4; uv.tileY = 2; uv.fps = 10;
        var fixedUv = new GameObject("fixed");
        Mat(fixedUv).SetTextureOffset("_MainTex", new Vector2(0.5f, 0.5f));
        // The fixed object keeps its offset of (0.5, 0.5) and has its tiling set to (2, 1) by
        // FixedUv.
        Set(fixedUv.AddComponent<FixedUv>(), "uvTiling", new Vector2(2, 1));
        var tinted = new GameObject("tinted");
        Mat(tinted);
        // MaterialColorHolder is added and configured while the object is inactive, so the colour
        // is already set when the component is enabled.
        tinted.SetActive(false);
        Set(tinted.AddComponent<MaterialColorHolder>(), "color", Color.red);
        tinted.SetActive(true);
        var body = new GameObject("body");
        Mat(body);
        var ps = Child(body.transform, "sparks").gameObject.AddComponent<ParticleSystem>();
        ps.gameObject.AddComponent<ParticleSystemShapeMesh>();
        Engine.Run(16);

        // 16 frames of 1/30 s: 0.533 s at 10 fps is frame 5 of 8, column 1 of row 1.
        Material m = sheet.GetComponent<Renderer>().sharedMaterial;
        // The scale is one tile, 1/4 by 1/2, and the offset is column 1 times 0.25 and row 1 times
        // 0.5.
        Assert.Equal((new Vector2(0.25f, 0.5f), new Vector2(0.25f, 0.5f)), (m.GetTextureOffset("_MainTex"), m.GetTextureScale("_MainTex")));
        m = fixedUv.GetComponent<Renderer>().sharedMaterial;
        Assert.Equal((new Vector2(0.5f, 0.5f), new Vector2(2, 1)), (m.GetTextureOffset("_MainTex"), m.GetTextureScale("_MainTex")));
        Assert.Equal((Color.red, Color.red), (tinted.GetComponent<Renderer>().sharedMaterial.color, tinted.GetComponent<Renderer>().sharedMaterial.GetColor("_TintColor")));
        // Once it has tinted both the main colour and _TintColor, the holder has removed itself.
        Assert.Null(tinted.GetComponent<MaterialColorHolder>());
        // The particle system's shape takes its mesh renderer from the parent object.
        Assert.Same(body.GetComponent<MeshRenderer>(), ps.shape.meshRenderer);
    }

    [Fact]
    public void O4_DataHolderToLua_reads_numbers_text_and_a_child_by_its_stored_name()
    {
        GameHost.Start();
        var npc = new GameObject("npc");
        Transform head = Child(Child(npc.transform, "body"), "head");
        var holder = npc.AddComponent<DataHolder>();
        var data = new DataHolder.StringDic { ["hp"] = "120", ["speed"] = "2.5", ["title"] = "guard", ["top"] = "body/head", ["none"] = "" };
        Set(holder, "strData", data);
        // pcall turns the exception raised by GetInt on "guard" into ok = false and an error
        // message.
        GameHost.Lua($"D, holder = WelveZo.DataHolderToLua, {ComHandle(holder)} ok, err = pcall(D.GetInt, holder, 'title')");
        Assert.Equal((120.0, 2.5, "guard"), (Num("D.GetInt(holder, 'hp')"), Convert.ToDouble(GameHost.Eval("D.GetFloat(holder, 'speed')")), GameHost.Eval("D.GetStr(holder, 'title')") as string));
        // An empty value or a missing key gives 0, 0.0 and nil.
        Assert.Equal((0.0, 0.0, null), (Num("D.GetInt(holder, 'none')"), Convert.ToDouble(GameHost.Eval("D.GetFloat(holder, 'missing')")), GameHost.Eval("D.GetStr(holder, 'missing')") as string));
        // GetChild follows the stored path "body/head" from the holder's own object.
        Assert.Same(head.gameObject, GameHost.Eval("WelveZo.GameObjectToLua.GetGameObject(D.GetChild(holder, 'top'))"));
        Assert.Equal(0.0, Num("D.GetChild(holder, 'none')"));
        // int.Parse's FormatException, as a Lua error.
        Assert.Equal((false, Assert.Throws<FormatException>(() => int.Parse("guard")).Message), ((bool)GameHost.Eval("ok"), GameHost.Eval("err") as string));
    }

    // A walkable square from (0, 0, 0) to (10, 0, 10).
    static void Floor() => UnityEngine.AI.NavMesh.Triangulation = new UnityEngine.AI.NavMeshTriangulation
    {
        vertices = new[] { new Vector3(0, 0, 0), new Vector3(10, 0, 0), new Vector3(10, 0, 10), new Vector3(0, 0, 10) },
        indices = new[] { 0, 1, 2, 0, 2, 3 },
    };

    [Fact]
    public void O6_NavMeshAgentToLua_moves_an_agent_to_its_destination_and_reports_it_stopped()
    {
        GameHost.Start();
        Floor();
        var agent = new GameObject("walker").AddComponent<UnityEngine.AI.NavMeshAgent>();
        // SetPosition is given y = 3, and the agent is placed on the mesh at y = 0.
        GameHost.Lua($"N, agent = WelveZo.NavMeshAgentToLua, {ComHandle(agent)} N.Init(agent) N.SetPosition(agent, {{x=1,y=3,z=1}})");
        Assert.Equal(new Vector3(1, 0, 1), agent.transform.position);
        // SetDestination returns the destination it actually chose.
        Near(new Vector3(6, 0, 1), Vector("N.SetDestination(agent, {x=6,y=0,z=1})"));
        Engine.Step();
        Assert.Equal(1.0, Num("N.IsMoving(agent)"));
        Assert.True(Engine.RunUntil(() => Num("N.IsMoving(agent)") == 0, 30));
        // The agent halts about 0.3 units short of the target, not on it.
        Assert.InRange(Vector3.Distance(agent.transform.position, new Vector3(6, 0, 1)), 0.29f, 0.31f);
    }

    [Fact]
    public void NavMeshAgentToLua_stops_targets_at_the_border_and_samples_paths_onto_the_mesh()
    {
        GameHost.Start();
        Floor();
        var agent = new GameObject("walker").AddComponent<UnityEngine.AI.NavMeshAgent>();
        GameHost.Lua($"N, agent = WelveZo.NavMeshAgentToLua, {ComHandle(agent)} N.SetPosition(agent, {{x=5,y=0,z=5}})");
        // A target outside the square is cut at the border, x = 10.
        Near(new Vector3(10, 0, 5), Vector("N.SetDestination(agent, {x=15,y=0,z=5})"));
        Near(new Vector3(5, 0, 10), Vectors("N.CalculatePath(agent, {x=5,y=0,z=19})").Last());
        // A target 9 units beyond the edge is pulled onto it, while one 11 units beyond gives nil.
        Assert.Null(GameHost.Eval("N.CalculatePath(agent, {x=5,y=0,z=21})"));
        // Across open floor the path is just its two ends.
        Assert.Equal(new[] { new Vector3(1, 0, 1), new Vector3(9, 0, 9) }, Vectors("N.CalculatePathStartToTarget({x=1,y=0,z=1}, {x=9,y=0,z=9})"));
        // Standing at the border, the target where the line leaves is slid along the edge by WarpPosOffset, a script's setting.
        GameHost.Lua("N.SetPosition(agent, {x=9.9,y=0,z=5})");
        // The line from (9.9,0,5) to (12,0,7) rises 20/21 in z per unit of x, so it leaves at x =
        // 10 after 2/21 in z; the offset of 1 is then added along the edge.
        Near(new Vector3(10, 0, 5 + 2 / 21f + 1), Vector("N.SetDestination(agent, {x=12,y=0,z=7})"));
        GameHost.Lua("N.WarpPosOffset = N.WarpPosOffset / 2");
        Near(new Vector3(10, 0, 5 + 2 / 21f + 0.5f), Vector("N.SetDestination(agent, {x=12,y=0,z=7})"));
        // Restores the value that the first SetDestination above produced.
        GameHost.Lua("N.WarpPosOffset = 1");
        Engine.Step();
        GameHost.Lua("N.StopMove(agent)");
        // After the agent has moved for a frame, StopMove makes IsMoving report 0.
        Assert.Equal(0.0, Num("N.IsMoving(agent)"));
    }

    [Fact]
    public void SceneEditorMainRoleCon_walks_the_role_camera_relative_to_the_border_and_the_camera_follows()
    {
        Engine.Reset();
        Floor();
        var role = new GameObject("role", typeof(Animator)).AddComponent<UnityEngine.AI.NavMeshAgent>();
        role.transform.position = new Vector3(5, 0, 5);
        var controller = new RuntimeAnimatorController();
        controller.AddParameter("state", AnimatorControllerParameterType.Int);
        role.GetComponent<Animator>().runtimeAnimatorController = controller;
        var cam = new GameObject("cam").transform;
        cam.position = new Vector3(5, 10, 0);
        // Yawed 90 degrees, the camera looks along +x, so pushing the stick up walks the role
        // toward +x.
        cam.eulerAngles = new Vector3(0, 90, 0);
        Transform root = new GameObject("root").transform, stick = Child(root, "stick");
        var go = new GameObject("joystick", typeof(UIEventListener));
        // Kept inactive while its fields are assigned, so that the controller sees them when it is
        // enabled.
        go.SetActive(false);
        var con = go.AddComponent<SceneEditorMainRoleCon>();
        (con.m_Camera, con.m_Listener, con.m_StickShow, con.m_Root) = (cam, go.GetComponent<UIEventListener>(), stick, root);
        go.SetActive(true);
        stick.localPosition = new Vector3(0, 50, 0);
        // 20 frames at 1/30 s is two thirds of a second.
        Engine.Run(20); // 10 units a second: 6.7 units, of which the mesh allows 5
        Near(new Vector3(10, 0, 5), role.transform.position);
        // The camera moves by the same 5 units along x as the role.
        Near(new Vector3(10, 10, 0), cam.position);
        Assert.Equal(1, role.GetComponent<Animator>().GetInteger("state"));
        stick.localPosition = Vector3.zero;
        Engine.Step();
        // With the stick back at the centre, one frame sets state back to 0.
        Assert.Equal(0, role.GetComponent<Animator>().GetInteger("state"));
    }

    // A role with a wing mount and a skeleton, and a weapon whose skinned mesh is bound to its own bones.
    static (RoleCombine role, Transform back, Transform[] skeleton, SkinnedMeshRenderer weapon, Transform[] weaponBones) Role(string name)
    {
        var role = new GameObject(name).AddComponent<RoleCombine>();
        Transform back = Child(role.transform, "back"), root = Child(role.transform, "skeleton");
        Transform hip = Child(root, "hip"), hand = Child(hip, "hand");
        // The wing entry attaches whole objects to back; the weapon entry binds skinned meshes to
        // the skeleton root.
        Set(role, "combineObjs", new[]
        {
            new RoleCombine.CombineData { key = "wing", root = back.gameObject, type = RoleCombine.CombeineType.Attach },
            new RoleCombine.CombineData { key = "weapon", root = root.gameObject, type = RoleCombine.CombeineType.Skinned },
        });
        var weapon = new GameObject("sword");
        Transform wHip = Child(weapon.transform, "hip"), wHand = Child(wHip, "hand");
        var smr = Child(weapon.transform, "mesh").gameObject.AddComponent<SkinnedMeshRenderer>();
        // The weapon's own bones, in the order hand then hip, with hip as root bone.
        smr.bones = new[] { wHand, wHip };
        smr.rootBone = wHip;
        return (role, back, new[] { root, hip, hand }, smr, new[] { wHand, wHip });
    }

    [Fact]
    public void O5_RoleCombine_attaches_rebinds_skinned_bones_by_name_and_restores_them_on_Clear()
    {
        GameHost.Start();
        var (role, back, skeleton, weapon, own) = Role("hero");
        int com = ComHandle(role);
        Assert.Equal(true, GameHost.Eval($"WelveZo.ComponentToLua_RoleCombine.GetCom({com}) ~= nil"));
        // GetCom gives nil for a handle of any other component type.
        Assert.Equal(true, GameHost.Eval($"WelveZo.ComponentToLua_RoleCombine.GetCom({ComHandle(back.gameObject.AddComponent<BoxCollider>())}) == nil"));

        var wing = new GameObject("wing");
        wing.transform.position = new Vector3(3, 3, 3);
        // The weapon handle is the sword object, the parent of the skinned mesh.
        GameHost.Lua($"local R = WelveZo.RoleCombineToLua R.ChangeWing({com}, {Handle(wing)}) R.ChangeWeapon({com}, {Handle(weapon.transform.parent.gameObject)})");
        Assert.Same(back, wing.transform.parent);
        // The wing is moved onto the mount as well as re-parented.
        Assert.Equal(back.position, wing.transform.position);
        Assert.Same(role.transform, weapon.transform.parent.parent);
        // Bones are matched by name to the role's hand and hip, while the root bone becomes the
        // weapon entry's root, not the matching hip.
        Assert.Equal(new[] { skeleton[2], skeleton[1] }, weapon.bones);
        Assert.Same(skeleton[0], weapon.rootBone);

        GameHost.Lua($"WelveZo.RoleCombineToLua.Clear({com})");
        // Clear puts back the weapon's own bone array and root bone.
        Assert.Equal(own, weapon.bones);
        Assert.Same(own[1], weapon.rootBone);
    }

    [Fact]
    public void O7_Lua_RenderTextureCreatorToLua_shows_a_model_in_a_UITexture_through_a_pooled_camera_rig()
    {
        // Only Setup, not Start, so the bundle file and the prefab exist before the boot scene
        // runs.
        GameHost.Setup();
        string bundle = Path.Combine(Application.streamingAssetsPath, "AssetBundle", "uimodel", "modelcamera.prefab");
        Directory.CreateDirectory(bundle);
        File.WriteAllText(Path.Combine(bundle, "ModelCamera.prefab"), "");
        // Appends a line for the new bundle to the AssetBundle listing.
        File.AppendAllText(Path.Combine(Application.streamingAssetsPath, "AssetBundle", "AssetBundle"), "\nuimodel/modelcamera.prefab h1\n");
        Engine.RegisterPrefab("ModelCamera", rig =>
        {
            Child(rig.transform, "camera").gameObject.AddComponent<Camera>();
            Child(rig.transform, "role");
            Child(rig.transform, "Light").gameObject.AddComponent<Light>();
            rig.AddComponent<RenderTextureQuality>();
            // The rig carries a camera, a "role" slot for models, a light, a quality component and
            // a pool strategy.
            Set(rig.AddComponent<PoolStrategyComponent>(), "Data", new GameObjectPool.PoolStrategy(0, -1, -1));
        });
        Engine.Start(Program.BootScene);
        Assert.True(Engine.RunUntil(() => LuaManager.Singleton() != null && LuaManager.Singleton().GetFunction("print") != null, 300));
        bool pooled = false;
        // The rig pool is registered ahead of use; a null error in the callback marks success,
        // awaited for up to 30 frames.
        GameObjectPool.Singleton().RegisterPool(RenderCamerHolder.GetRenderCamera(), true, error => pooled = error == null);
        Assert.True(Engine.RunUntil(() => pooled, 30));

        var ui = new GameObject("portrait", typeof(BoxCollider));
        var texture = ui.AddComponent<UITexture>();
        var hero = new GameObject("hero");
        var skin = Child(hero.transform, "body").gameObject.AddComponent<SkinnedMeshRenderer>();
        skin.receiveShadows = false;
        GameHost.Lua($@"local R = CALNORIX.RenderTextureCreatorToLua
            rt = R.create({Handle(ui)}, 'role', {{x=256,y=512}}, 2)
            R.SetRenderTextureParam(rt, 2, 0, 24, 1, 0)
            R.SetCameraParam(rt, 30, 50, 20, 100)
            R.ShowModel(rt, {Handle(hero)}, 'hero', 0, 2)
            clicks = 0 R.ClickEvent(rt, function() clicks = clicks + 1 end)");
        var rt = Assert.IsType<RenderTexture>(texture.mainTexture);
        Assert.Equal((256, 512, 24, 2, TextureWrapMode.Clamp, FilterMode.Point), (rt.width, rt.height, rt.depth, rt.antiAliasing, rt.wrapMode, rt.filterMode));
        Transform rigRoot = hero.transform.parent.parent;
        Camera camera = rigRoot.Find("camera").GetComponent<Camera>();
        // The model is placed under the rig's "role" child, and the camera culls only layer 20.
        Assert.Equal(("role", 30f, 50f, 1 << 20), (hero.transform.parent.name, camera.fieldOfView, camera.farClipPlane, camera.cullingMask));
        Assert.Same(rt, camera.targetTexture);
        // The model and its children are moved to layer 20, and shadows are turned on for its
        // skinned mesh.
        Assert.Equal((20, 20, true), (hero.layer, skin.gameObject.layer, skin.receiveShadows));
        Assert.Equal(new Rect(0.1f, 0, 0.8f, 1), texture.uvRect);
        UICamera.Touch(ui, Vector2.zero, new Vector2(100, 0));
        // A horizontal drag of 100 on the texture turns the model to 150 degrees about y.
        Assert.Equal(150, hero.transform.localEulerAngles.y, 2);
        UICamera.Touch(ui, Vector2.zero);
        // A touch without movement counts as one click.
        Assert.Equal(1L, Convert.ToInt64(GameHost.Eval("clicks")));
        // A model deleted by name leaves the models that ChangeShowModel switches between.
        GameHost.Lua($"CALNORIX.RenderTextureCreatorToLua.ShowModel(rt, {Handle(new GameObject("pet"))}, 'pet', 0, 2)");
        ui.GetComponent<RenderTextureCreator>().DelModel("pet");
        Engine.Step();
        GameHost.Lua("CALNORIX.RenderTextureCreatorToLua.ChangeShowModel(rt, 'hero')");
        // After pet is deleted by name, switching to hero shows it again.
        Assert.True(hero.activeSelf);

        GameHost.Lua("CALNORIX.RenderTextureCreatorToLua.DestoryModelCamera(rt)");
        Assert.False(rigRoot.gameObject.activeSelf);
        Assert.Null(camera.targetTexture);
        // Releasing the rig deactivates it, clears the camera's target and returns the rig to the
        // pool, whose next Get gives this same rig.
        Assert.Same(rigRoot.gameObject, GameObjectPool.Singleton().Get(RenderCamerHolder.GetRenderCamera(), (Transform)null));
        // Released once more as its texture is destroyed, or released without a rig: the rig another user took stays
        // with that user, and the shared layer count is not lowered again.
        int layers = RenderCamerHolder.now_layer;
        GameHost.Lua($@"WelveZo.GameObjectToLua.Destroy({Handle(ui)})
            CALNORIX.RenderTextureCreatorToLua.DestoryModelCamera(CALNORIX.RenderTextureCreatorToLua.create({Handle(new GameObject("blank", typeof(UITexture)))}, 'role', {{x=8,y=8}}, 0))");
        Engine.Step();
        // The rig taken back above stays active, and now_layer keeps its value.
        Assert.Equal((true, layers), (rigRoot.gameObject.activeSelf, RenderCamerHolder.now_layer));
        // The next Get gives a different rig, so neither release put this rig back in the pool.
        Assert.NotSame(rigRoot.gameObject, GameObjectPool.Singleton().Get(RenderCamerHolder.GetRenderCamera(), (Transform)null));
    }
}
