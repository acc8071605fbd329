/*
 * Drives the scene-side code through GameHost and the stepped Engine, checking results from C# and
 * through Lua globals. SceneDataHolder is filled while inactive and then woken by Holder; the most
 * recent one is the singleton that the Lua accessors and touch handling use. The touch tests
 * register Lua callbacks that append to a global events table, feed mouse input one frame at a
 * time, and unregister the callbacks at the end. The remaining tests cover the Lua GM hook, XML
 * round trips of EditorSceneObjDataHolder properties, and CheckMethodTool lookups made from Lua.
 */
using System.Xml;
using CALNORIX;
using UnityEngine;
using UnityEngine.AI;
using WelveZo;
using Xunit;

public class SC_SceneTests
{
    /// <summary>
    /// The parent is set before the world position, so pos stays in world space even under a
    /// parent; scale is local.
    /// </summary>
    static GameObject Obj(string name, Vector3 pos, Vector3 scale, Transform parent = null)
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent);
        go.transform.position = pos;
        go.transform.localScale = scale;
        return go;
    }

    // A holder filled as the scene file holds it, then woken.
    static SceneDataHolder Holder(params (string key, GameObject obj)[] objects)
    {
        var go = new GameObject("SceneData");
        go.SetActive(false);
        var holder = go.AddComponent<SceneDataHolder>();
        foreach (var (key, obj) in objects) holder.AddGameObjectData(key, obj);
        // Each holder also gets a "born" vector of (1, 2, 3), which the first test reads back
        // through Lua.
        holder.AddVector3Data("born", new Vector3(1, 2, 3));
        go.SetActive(true);
        return holder;
    }

    [Fact]
    public void SC1_scene_data_answers_by_key_and_heights_come_from_grid_boxes_or_terrain_size()
    {
        GameHost.Start();
        LayerMask.SetLayerName(Layers.ColliderScene, "ColliderScene");
        // TerSize's y of 2.5 is the height given where neither grid nor box covers the point.
        var terSize = Obj("TerSize", new Vector3(0, 2.5f, 0), new Vector3(4, 1, 4));
        terSize.tag = "TerSize";
        var terHeight = Obj("TerHeight", Vector3.zero, Vector3.one);
        // This box is centred at (1, 3, 1) with scale 2 in x and z, so it covers x and z from 0 to
        // 2 at height 3.
        Obj("box", new Vector3(1, 3, 1), new Vector3(2, 1, 2), terHeight.transform);

        // The editor bakes the nav grid from a slope y = x / 2 over the terrain.
        Engine.SetEditMode(true);
        NavMesh.Triangulation = new NavMeshTriangulation
        {
            vertices = new[] { new Vector3(0, 0, 0), new Vector3(4, 2, 0), new Vector3(4, 2, 4), new Vector3(0, 0, 4) },
            indices = new[] { 0, 2, 1, 0, 3, 2 },
        };
        var nav = Obj("TerNavData", new Vector3(5, 5, 5), Vector3.one).AddComponent<TerrainNavData>();
        // CollectData runs in edit mode over the triangles set just above, a slope rising from y 0
        // at x 0 to y 2 at x 4.
        nav.CollectData();
        Engine.SetEditMode(false);

        var withGrid = Holder(("TerSize", terSize), ("TerHeight", terHeight), ("TerNavData", nav.gameObject));
        GameHost.Lua(@"local D = CALNORIX.SceneDataHolderToLua
            born, height = D.GetVector3Data('born'), D.GetGameObjectData('TerHeight')");
        Assert.Equal(new[] { 1.0, 2, 3 }, new[] { GameHost.Num("born.x"), GameHost.Num("born.y"), GameHost.Num("born.z") });
        Assert.Same(terHeight, LuaObjectPool.singleton().GetGameObject((int)GameHost.Num("height")));
        // A missing key is logged as an error (so read through Eval, which does not fail on it) and gives 0.
        Assert.Equal(0, GameHost.Num("CALNORIX.SceneDataHolderToLua.GetGameObjectData('missing')"));
        // The slope gives 1.2 at x 2.4, but the holder answers 1, so the height is taken from the
        // baked grid and not from the exact slope.
        Assert.Equal(1f, withGrid.GetSceneHeight(2.4f, 0.6f), 4);
        // (9, 9) lies outside the baked grid and gives 0.
        Assert.Equal(0f, withGrid.GetSceneHeight(9, 9));

        var withBoxes = Holder(("TerSize", terSize), ("TerHeight", terHeight));
        // The holder built last is the one singleton returns.
        Assert.Same(withBoxes, SceneDataHolder.singleton());
        // (0.5, 1.5) lies on the box's footprint and gives its height of 3; (3, 3) misses it and
        // falls back to TerSize's 2.5.
        Assert.Equal(3f, withBoxes.GetSceneHeight(0.5f, 1.5f));
        Assert.Equal(2.5f, withBoxes.GetSceneHeight(3, 3));

        // Int and string tables are saved with the scene, as the others are.
        withBoxes.AddIntData("floor", 3);
        withBoxes.AddStringData("music", "bgm");
        // JsonUtility writes each table as parallel keys and values arrays.
        string saved = JsonUtility.ToJson(withBoxes);
        Assert.Contains("\"m_IntDatas\":{\"keys\":[\"floor\"],\"values\":[3]}", saved);
        Assert.Contains("\"m_StringDatas\":{\"keys\":[\"music\"],\"values\":[\"bgm\"]}", saved);

        // A grid has a cell for each row and column once built, and again once built with other dimensions.
        var grid = new SceneGrid();
        grid.Build(2, 3);
        // HeightRB of a cell becomes the y of its RB position.
        grid.GetCell(1, 2).HeightRB = 2;
        Assert.Equal(new Vector3(1, 2, 1.5f), grid.GetCellPositionRB(1, 2));
        grid.Build(4, 4);
        // After the second Build, cell (3, 3) exists and, never given a height, has y 0.
        Assert.Equal(new Vector3(2, 0, 2), grid.GetCellPositionRB(3, 3));
    }

    /// <summary>
    /// Each callback logs its kind and the world point with one decimal, so the tests compare a
    /// single joined string.
    /// </summary>
    const string TouchLua = @"
events = {}
local function log(kind) return function(p) events[#events + 1] = string.format('%s %.1f %.1f %.1f', kind, p.x, p.y, p.z) end end
Touch = { down = log('down'), move = log('move'), up = log('up') }";
    /// <summary>
    /// Run at the end of each touch test so that no Lua callbacks stay registered for the tests
    /// that follow.
    /// </summary>
    const string NoTouch = "CALNORIX.SceneTouchDelegate.RegisterLuaEvent(nil, nil, nil)";

    // The game's touch callbacks, a scene holder, and a wall 10 units in front of the main camera.
    static GameObject TouchScene()
    {
        GameHost.Start(TouchLua);
        // RegisterLuaEvent takes the callbacks in the order up, down, move.
        GameHost.Lua("CALNORIX.SceneTouchDelegate.RegisterLuaEvent(Touch.up, Touch.down, Touch.move)");
        Holder(("TerSize", null), ("TerHeight", null), ("TerNavData", null));
        // The wall is 1 unit thick and centred at z 10, so its near face is at 9.5, the z in every
        // logged point.
        var wall = Obj("wall", new Vector3(0, 0, 10), Vector3.one);
        wall.layer = Layers.ColliderScene;
        wall.AddComponent<BoxCollider>().size = new Vector3(40, 40, 1);
        return wall;
    }

    static void Press(float x, bool down, int frames = 1)
    {
        // y stays at 360 and only x varies; each frame holds the same position and button state.
        Input.mousePosition = new Vector3(x, 360, 0);
        Input.SetMouseButton(0, down);
        for (int i = 0; i < frames; i++) Engine.Step();
    }

    [Fact]
    public void SC2_touch_down_move_and_up_over_a_collider_reach_lua_with_world_positions()
    {
        GameObject wall = TouchScene();
        // Pressing at x 640 hits the wall at world x 0.
        Press(640, true);
        Press(1280, true, 8);
        Press(1280, false);
        // The drag to x 1280 logs a move at world x 9.8, and the release logs its up at the same
        // point.
        Assert.Equal("down 0.0 0.0 9.5;move 9.8 0.0 9.5;up 9.8 0.0 9.5", GameHost.Eval("table.concat(events, ';')"));
        // The touched object comes back to Lua as a LuaObjectPool handle.
        int handle = (int)GameHost.Num("CALNORIX.SceneTouchDelegate.GetTouchObjectToLua()");
        Assert.Same(wall, LuaObjectPool.singleton().GetGameObject(handle));
        Assert.Empty(GameHost.Errors);
        GameHost.Lua(NoTouch);
    }

    [Fact]
    public void SceneTouch_ignores_ui_presses_and_short_moves_and_ends_a_touch_released_off_the_scene()
    {
        TouchScene();
        var uiRoot = new GameObject("UI Root");
        Obj("Camera", Vector3.zero, Vector3.one, uiRoot.transform).tag = "GuiCamera";
        new GameObject("PanelManager").AddComponent<PanelManager>();
        // A hovered object other than the UI root counts as UI, so this whole press logs nothing.
        UICamera.hoveredObject = new GameObject("button");
        Press(640, true);
        Press(640, false);
        UICamera.hoveredObject = uiRoot;    // the UI root itself is not UI
        Press(640, true);
        Press(700, true, 8);      // under 2 units from the down point
        Press(4000, false);       // released off the wall: up at the last point
        // A handle of 0 means no touch object is left after a release off the wall.
        Assert.Equal(0, GameHost.Num("CALNORIX.SceneTouchDelegate.GetTouchObjectToLua()"));
        Press(640, true);
        Press(640, false);
        Assert.Equal("down 0.0 0.0 9.5;up 0.0 0.0 9.5;down 0.0 0.0 9.5;up 0.0 0.0 9.5", GameHost.Eval("table.concat(events, ';')"));
        UICamera.hoveredObject = null;
        GameHost.Lua(NoTouch);
    }

    [Fact]
    public void SC3_DevHelper_SendGM_calls_lua_DevHelper_sendGM_with_the_command()
    {
        // The Lua DevHelper.sendGM stores its argument in the global gm.
        GameHost.Start("DevHelper = { sendGM = function(cmd) gm = cmd end }");
        DevHelper.Singleton().SendGM("additem 1001 5");
        Assert.Equal("additem 1001 5", GameHost.Eval("gm"));
        // The Lua DevHelper defines no function for this call, and an error naming SendLeaveFB is
        // expected in GameHost.Errors.
        DevHelper.Singleton().SendLeaveFB();
        Assert.Contains(GameHost.Errors, e => e.Contains("SendLeaveFB"));
    }

    [Fact]
    public void SC3_EditorSceneObjDataHolder_writes_properties_to_xml_and_reads_them_back()
    {
        Engine.Reset();
        EditorSceneObjDataHolder Make(out int[] notified)
        {
            var h = new GameObject("door").AddComponent<EditorSceneObjDataHolder>();
            // A one-element array lets the Init callback and the caller share one counter.
            var count = notified = new int[1];
            h.Init(default, () => count[0]++, null, null);
            h.AddProperty("hp", "HP", typeof(int), 5);
            h.AddProperty("name", "Name", typeof(string), "");
            h.AddProperty("open", "Open", typeof(bool), false);
            h.AddProperty("gui", "Gui", typeof(EditorSceneObjDataHolder.GuiType), EditorSceneObjDataHolder.GuiType.NotShow);
            return h;
        }
        string[] keys = { "hp", "name", "open", "gui" };
        var a = Make(out int[] aNotified);
        a.SetData("hp", 7);
        a.SetData("name", "gate");
        a.SetData("open", true);
        a.SetData("gui", EditorSceneObjDataHolder.GuiType.EditDisable);
        // Four SetData calls before one step produce a single notification.
        Engine.Step();
        Assert.Equal(1, aNotified[0]);

        var doc = new XmlDocument();
        XmlNode node = doc.AppendChild(doc.CreateElement("door"));
        foreach (string k in keys) a.WriteProperty(k, node);
        // The bool is written as 1 and the enum value as its number, 2.
        Assert.Equal("<door><hp>7</hp><name>gate</name><open>1</open><gui>2</gui></door>", node.OuterXml);

        var b = Make(out _);
        foreach (string k in keys) b.ReadProperty(k, node);
        Assert.Equal(7, b.GetInt("hp"));
        Assert.Equal("gate", b.GetString("name"));
        XmlNode copy = doc.CreateElement("door");
        foreach (string k in keys) b.WriteProperty(k, copy);
        // A holder read from the XML writes the same XML back.
        Assert.Equal(node.OuterXml, copy.OuterXml);

        // A string property may be cleared or start out null; it is written as empty text.
        b.SetData("name", null);
        Assert.Null(b.GetString("name"));
        b.AddProperty("note", "Note", typeof(string), null);
        XmlNode cleared = doc.CreateElement("door");
        b.WriteProperty("name", cleared);
        b.WriteProperty("note", cleared);
        Assert.Equal("<door><name></name><note></note></door>", cleared.OuterXml);
    }

    [Fact]
    public void EditorSceneObjDataHolder_keeps_the_first_definition_and_rejects_values_of_another_type()
    {
        Engine.Reset();
        var h = new GameObject("door").AddComponent<EditorSceneObjDataHolder>();
        h.AddProperty("hp", "HP", typeof(int), 5);
        // The second definition of "hp" is ignored: its type and display name stay int and "HP".
        h.AddProperty("hp", "Other", typeof(string), "x");
        // A string value for the int property is rejected, so hp keeps 5.
        h.SetData("hp", "7");
        Assert.Equal(5, h.GetInt("hp"));
        Assert.Equal("HP", h.GetDisplayName("hp"));
        // GetString on an int property returns null, and GetInt on an unknown key returns 0.
        Assert.Null(h.GetString("hp"));
        Assert.Equal(0, h.GetInt("none"));
    }

    [Fact]
    public void CheckMethodTool_finds_methods_and_members_of_the_classes_lua_uses()
    {
        GameHost.Start();
        GameHost.Lua(@"local C = CheckMethodTool
            found = {C.CheckHasMethodInClass('nirvana.channelagent', 'Login', nil), C.CheckHasMethodInClassByIndex(1, 'showConfirm', {typeof(Nirvana.PayRequest)}),
                C.CheckHasMethodInClassByIndex(8, 'Login', nil), C.CheckHasMemberInClass('Nirvana.Missing', 'Login'),
                C.CheckHasMemberNameInClassByIndex(0, 'LoginCallBack'), C.CheckHasKeyInEnum(typeof(Nirvana.BehaviourType), Nirvana.BehaviourType.LevelUp),
                C.CheckHasKeyInEnum(typeof(Nirvana.BehaviourType), 999)}");
        // Each result goes through tostring first, since table.concat raises an error on boolean
        // values.
        Assert.Equal("true|false|false|false|true|true|false", GameHost.Eval("table.concat((function() local t = {} for i, v in ipairs(found) do t[i] = tostring(v) end return t end)(), '|')"));
    }
}
