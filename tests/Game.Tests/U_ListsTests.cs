/*
 * Drives list, table, grid, scroll-view and input components through Lua source strings run by
 * GameHost.Lua, then checks transforms, panel positions and Lua globals read back with Num or
 * GameHost.Eval. Each test first calls GameHost.Start, or Engine.Reset when no Lua is used. It
 * builds objects with the Widget and View helpers and passes integer handles from ComHandle or
 * Handle into the Lua text. Springing and animated results are awaited with Engine.Step or
 * Engine.Run, and input is simulated with UICamera.Touch.
 */
using System.Linq;
using CALNORIX;
using UnityEngine;
using WelveZo;
using Xunit;
using static GameHost;

public class U_ListsTests
{
    /// <summary>
    /// Creates a named object under parent, or at the root when parent is null, and adds T to it.
    /// Width and height, 100 by default, are applied only when the added component is a UIWidget;
    /// other components keep whatever size they start with.
    /// </summary>
    static T Widget<T>(string name, Transform parent = null, int w = 100, int h = 100) where T : Component
    {
        var go = new GameObject(name);
        // Passing false keeps the new object's local position at zero relative to its parent
        // instead of preserving a world position.
        go.transform.SetParent(parent, false);
        T c = go.AddComponent<T>();
        if (c is UIWidget widget) widget.SetDimensions(w, h);
        return c;
    }

    // A clipped panel with a scroll view: the list's view, 300 wide and `height` high.
    static UIScrollView View(string name, int height, UIScrollView.Movement movement)
    {
        var panel = new GameObject(name).AddComponent<UIPanel>();
        panel.clipping = UIDrawCall.Clipping.SoftClip;
        panel.baseClipRegion = new Vector4(0, 0, 300, height);
        var view = panel.gameObject.AddComponent<UIScrollView>();
        view.movement = movement;
        return view;
    }

    [Fact]
    public void U2_Lua_lays_a_table_out_in_rows_reads_its_height_and_cleans_the_generated_rows()
    {
        GameHost.Start();
        // The inactive template is the table's first child, yet the assertions below show a in the
        // first cell, so Reposition skips it; CleanWidget must also leave it in place.
        var table = Widget<UITable>("table");
        table.columns = 2;
        var template = new GameObject("template");
        template.transform.SetParent(table.transform, false);
        template.SetActive(false);
        int clean = ComHandle(table.gameObject.AddComponent<WidgetsClean>());
        var cells = new[] { Widget<UIWidget>("a", table.transform, 40, 20), Widget<UIWidget>("b", table.transform, 60, 30),
            Widget<UIWidget>("c", table.transform, 50, 10) };
        // Trace with two columns: a and c share column 0, which is max(40, 50) = 50 wide, and b
        // sits in column 1, 60 wide. Row 0 holds a and b and is 30 high; row 1 holds c and is 10
        // high. A 40×20 widget centred in the cell's top-left corner lands at (20, -10), and the
        // total height is 30 + 10 = 40.
        GameHost.Lua($"WelveZo.UITableToLua.Reposition({ComHandle(table)}) height = WelveZo.UITableToLua.GetHeight({ComHandle(table)})");
        // Columns 50 and 60 wide, rows 30 and 10 high; each cell's widget at its cell's top-left.
        Assert.Equal(new[] { new Vector3(20, -10), new Vector3(80, -15), new Vector3(25, -35) }, cells.Select(c => c.transform.localPosition));
        Assert.Equal(40, Num("height"));
        // Afterwards only the template should remain: the rows a, b and c are gone and the
        // template is still child 0.
        GameHost.Lua($"WelveZo.WidgetsCleanToLua.CleanWidget({clean})");
        Assert.Equal(template.transform, table.transform.GetChild(0));
        Assert.Equal(1, table.transform.childCount);
    }

    [Fact]
    public void U2_UIDownUpView_appends_items_from_Lua_and_springs_the_view_to_the_bottom()
    {
        GameHost.Start();
        UIScrollView view = View("chat", 200, UIScrollView.Movement.Vertical);
        var table = Widget<UITable>("Table", view.transform);
        table.columns = 1;
        int h = ComHandle(view.gameObject.AddComponent<UIDownUpView>());
        // Builds one Lua chunk with n AddItem calls, creating a 280×60 top-left-pivot line for
        // each call before the chunk runs.
        string Add(int n) => string.Concat(Enumerable.Range(0, n).Select(i =>
        {
            var line = Widget<UIWidget>("line", table.transform, 280, 60);
            line.pivot = UIWidget.Pivot.TopLeft;
            return $"CALNORIX.UIDownUpViewToLua.AddItem({h}, {Handle(line.gameObject)}) ";
        }));
        UIPanel panel = view.panel;
        GameHost.Lua(Add(5));
        // Sixty frames give the spring time to settle before positions are read.
        Engine.Run(60);
        // Five lines of 60 fill 300; the view (200 high) shows the last 200 of them.
        Assert.Equal(100f, panel.transform.localPosition.y);
        Transform last = table.GetChildList().Last();
        // With a top-left pivot the line's position is its top edge, so subtracting its 60 height
        // gives its bottom edge in panel space. The clip centre minus half the 200 view height is
        // the view's bottom edge, and the assertion requires the two to meet.
        float bottom = panel.transform.InverseTransformPoint(last.position).y - 60;
        Assert.Equal(panel.finalClipRegion.y - 100, bottom, 3);
        GameHost.Lua(Add(1));
        Engine.Run(60);
        // Six lines are 360 high, and 360 - 200 leaves the panel at 160.
        Assert.Equal(160f, panel.transform.localPosition.y);
    }

    [Fact]
    public void U2_Lua_scrolls_a_WrapGrid_that_reuses_its_items_and_reports_the_moves()
    {
        GameHost.Start();
        UIScrollView view = View("list", 200, UIScrollView.Movement.Vertical);
        var grid = new GameObject("grid");
        grid.transform.SetParent(view.transform, false);
        for (int i = 0; i < 4; i++) Widget<UIWidget>("item", grid.transform, 300, 100);
        int h = ComHandle(grid.AddComponent<WrapGrid>());
        // The children keep their sibling order; only their names change, and each name is the
        // list index the item now shows.
        string Names() => string.Join(",", Enumerable.Range(0, 4).Select(i => grid.transform.GetChild(i).name));
        GameHost.Lua($@"local W = WelveZo.WrapGridToLua
            moves = 0
            W.InitGrid({h})
            W.MoveEvent({h}, function() moves = moves + 1 end)
            W.SetOffet({h}, 260)");
        // The view's centre is 310 down the list: the first two items jumped past the last two.
        Assert.Equal("4,5,2,3", Names());
        // The item renamed 5 sits at -500, so an item for index i is placed at -100·i.
        Assert.Equal(-500f, grid.transform.GetChild(1).localPosition.y);
        // Two items moved but the count is 1, so MoveEvent fires once per SetOffet call that moves
        // anything, not once per item.
        Assert.Equal(1, Num("moves"));
        GameHost.Lua($"WelveZo.WrapGridToLua.SetOffet({h}, 0)");
        Assert.Equal("0,1,2,3", Names());
        Assert.Equal(2, Num("moves"));
    }

    [Fact]
    public void U2_a_dragged_scroll_view_springs_back_into_bounds_and_centres_a_child_from_Lua()
    {
        GameHost.Start();
        UIScrollView view = View("list", 200, UIScrollView.Movement.Horizontal);
        var grid = Widget<UIGrid>("grid", view.transform);
        grid.arrangement = UIGrid.Arrangement.Vertical;
        grid.cellHeight = 100;
        var items = Enumerable.Range(0, 3).Select(i => Widget<UIWidget>("item", grid.transform, 200, 100)).ToArray();
        foreach (UIWidget item in items) item.gameObject.AddComponent<BoxCollider>().gameObject.AddComponent<UIDragScrollView>();
        int sv = ComHandle(view), centre = ComHandle(grid.gameObject.AddComponent<UICenterOnChild>());
        // The step runs before any Lua call, so the scroll view and its children have started
        // before their settings change.
        Engine.Step();
        GameHost.Lua($@"local S = WelveZo.UIScrollViewToLua
            started, finished = 0, 0
            S.SetMovement({sv}, 1) S.SetDragEffect({sv}, 2) S.ResetPosition({sv})
            S.SetOnDragStarted({sv}, function() started = started + 1 end)
            S.SetOnDragFinished({sv}, function() finished = finished + 1 end)");
        Transform panel = view.transform;
        Assert.Equal(50f, panel.localPosition.y);
        // Pulled 80 down past the top: the second 40 goes at half speed; released, it springs back.
        UICamera.Touch(items[0].gameObject, Vector2.zero, new Vector2(30, -40), new Vector2(0, -40));
        Assert.Equal(new Vector3(0, -10), panel.localPosition);
        // A single touch with movement fires both the started and the finished callback once.
        Assert.Equal((1, 1), ((int)Num("started"), (int)Num("finished")));
        Engine.Run(90);
        Assert.Equal(50f, panel.localPosition.y, 0);
        GameHost.Lua($@"centred = false
            WelveZo.UICenterOnChildToLua.OnFinished({centre}, function() centred = true end)
            WelveZo.UICenterOnChildToLua.CenterOn({centre}, {Handle(items[2].gameObject)})");
        Engine.Run(60);
        // Item 2's centre sits 200 below the first item's, so centring it puts the panel at 200
        // and the clip centre at -200.
        Assert.Equal(200f, panel.localPosition.y);
        Assert.Equal(-200f, view.panel.finalClipRegion.y);
        Assert.True((bool)GameHost.Eval("centred"));
    }

    [Fact]
    public void U2_UIGridToLua_arranges_cells_in_columns_and_closes_a_removed_childs_gap()
    {
        GameHost.Start();
        var grid = Widget<UIGrid>("grid");
        var cells = Enumerable.Range(0, 5).Select(i => new GameObject("cell" + i).transform).ToArray();
        foreach (Transform c in cells) c.SetParent(grid.transform, false);
        int g = ComHandle(grid);
        GameHost.Lua($@"local G = WelveZo.UIGridToLua
            G.SetArrangement({g}, 1) G.SetCellWidth({g}, 50) G.SetCellHeight({g}, 20) G.SetColumnLimit({g}, 2)
            G.Reposition({g})");
        // With arrangement 1 and a limit of 2, the cells fill downward in steps of 20 and start a
        // new column every two cells, 50 apart.
        Assert.Equal(new[] { new Vector3(0, 0), new Vector3(0, -20), new Vector3(50, 0), new Vector3(50, -20), new Vector3(100, 0) },
            cells.Select(c => c.localPosition));
        GameHost.Lua($"WelveZo.UIGridToLua.RemoveChild({g}, {Handle(cells[1].gameObject)})");
        // Removing cell 1 shifts cells 2 to 4 back one slot each, into positions 1 to 3.
        Assert.Equal(new[] { new Vector3(0, -20), new Vector3(50, 0), new Vector3(50, -20) }, cells.Skip(2).Select(c => c.localPosition));
    }

    [Fact]
    public void U3_slider_toggle_and_input_changes_reach_Lua()
    {
        GameHost.Start();
        var slider = Widget<UIWidget>("slider", null, 200, 20).gameObject;
        slider.AddComponent<BoxCollider>();
        int s = ComHandle(slider.AddComponent<UISlider>());
        var toggle = new GameObject("toggle", typeof(BoxCollider));
        int t = ComHandle(toggle.AddComponent<UIToggle>());
        var input = new GameObject("input").AddComponent<UIInput>();
        input.label = Widget<UILabel>("text");
        GameHost.Lua($@"local S = WelveZo.UISliderToLua
            S.OnChange({s}, function() slid = S.GetValue({s}) end)");
        // Dragged half the slider's width to the left, from full.
        UICamera.Touch(slider, Vector2.zero, new Vector2(-100, 0));
        Assert.Equal(0.5, Num("slid"), 3);
        // Setting the value from Lua also fires OnChange, because slid follows it to 0.25.
        GameHost.Lua($"WelveZo.UISliderToLua.SetValue({s}, 0.25)");
        Assert.Equal(0.25, Num("slid"), 3);

        // The toggle is given one frame to start before it is touched.
        Engine.Step();
        UICamera.Touch(toggle, Vector2.zero);
        Assert.Equal(1, Num($"WelveZo.UIToggleToLua.GetValue({t})"));
        GameHost.Lua($"WelveZo.UIToggleToLua.SetEnabled({t}, 0)");
        UICamera.Touch(toggle, Vector2.zero);
        // While disabled, a touch leaves the toggle's value unchanged.
        Assert.True(toggle.GetComponent<UIToggle>().value);

        int i = ComHandle(input);
        GameHost.Lua($@"local I = WelveZo.UIInputToLua
            I.SetonChange({i}, function() text = 'changed' end)
            I.SetText({i}, 'hello') got = I.GetText({i})");
        Assert.Equal(("hello", "hello", "changed"), ((string)GameHost.Eval("got"), input.label.text, (string)GameHost.Eval("text")));
    }

    [Fact]
    public void U3_clicks_presses_and_drags_reach_the_Lua_functions_with_the_objects_handle()
    {
        GameHost.Start();
        var button = new GameObject("button", typeof(BoxCollider));
        // Lua callbacks receive the object handle derived from the component handle, not the
        // component handle itself.
        int h = ComHandle(button.AddComponent<LuaUIEventFuncs>()), obj = LuaObjectPool.ObjHolder.comHandleToObjHandle(h);
        GameHost.Lua($@"local E = WelveZo.LuaUIEventFuncsToLua
            log = ''
            E.RegisterLuaEvent({h}, function(o) log = log .. 'click' .. o .. ' ' end, nil,
                function(o, d) log = log .. 'drag' .. o .. ':' .. d.x .. ',' .. d.y .. ' ' end)
            E.AddPressEvent({h}, function(o, down) log = log .. (down and 'down' or 'up') .. o .. ' ' end)");
        UICamera.Touch(button, Vector2.zero);
        UICamera.Touch(button, Vector2.zero, new Vector2(3, -4));
        GameHost.Lua($"WelveZo.LuaUIEventFuncsToLua.SetNeedClick({h}, 0)");
        UICamera.Touch(button, Vector2.zero);
        // Order traced: a plain touch gives down, up, click; a touch with a movement gives down,
        // drag with the delta (3, -4), up and no click; after SetNeedClick with 0 a plain touch
        // gives only down and up.
        Assert.Equal($"down{obj} up{obj} click{obj} down{obj} drag{obj}:3,-4 up{obj} down{obj} up{obj} ", GameHost.Eval("log"));
    }

    [Fact]
    public void U3_UIGameObjectToLua_greys_a_button_disables_its_collider_and_gives_the_touch_point()
    {
        GameHost.Start();
        var button = Widget<UISprite>("button");
        button.gameObject.AddComponent<BoxCollider>();
        var label = Widget<UILabel>("text", button.transform);
        label.effectColor = Color.green;
        int h = Handle(button.gameObject);
        GameHost.Lua($"WelveZo.UIGameObjectToLua.SetButtonEnabled({h}, 0)");
        Assert.Equal(Color.black, button.color);
        Assert.NotEqual(Color.green, label.effectColor);
        // Disabling turns the sprite black, replaces the label's effect colour and stops the
        // collider from taking touches; enabling restores white and the label's original green.
        Assert.False(UICamera.Touch(button.gameObject, Vector2.zero));
        GameHost.Lua($"WelveZo.UIGameObjectToLua.SetButtonEnabled({h}, 1)");
        Assert.Equal((Color.white, Color.green), (button.color, label.effectColor));
        Assert.True(UICamera.Touch(button.gameObject, new Vector2(Screen.width / 2f + 10, Screen.height / 2f - 5)));
        GameHost.Lua("touch = WelveZo.UIGameObjectToLua.GetTouchPoint()");
        // The touch was 10 right of and 5 below the screen centre, and GetTouchPoint returns
        // exactly that offset, (10, -5).
        Assert.Equal(new[] { 10.0, -5 }, new[] { Num("touch.x"), Num("touch.y") });
    }

    [Fact]
    public void U3_window_and_button_animators_set_their_animator_bools()
    {
        Engine.Reset();
        var animator = new GameObject("window").AddComponent<Animator>();
        var controller = new RuntimeAnimatorController();
        controller.AddParameter("open", AnimatorControllerParameterType.Bool);
        controller.AddParameter("pressed", AnimatorControllerParameterType.Bool);
        animator.runtimeAnimatorController = controller;
        // Adds the component while the object is inactive and writes its private animator and
        // stateName fields by reflection. Only then is the object activated, so the component's
        // start-up code sees the fields already set.
        T Scripted<T>(GameObject go, string state) where T : MonoBehaviour
        {
            go.SetActive(false);
            T c = go.AddComponent<T>();
            foreach (var (field, value) in new (string, object)[] { ("animator", animator), ("stateName", state) })
                typeof(T).GetField(field, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(c, value);
            go.SetActive(true);
            return c;
        }
        Scripted<OpenWindowAnimator>(new GameObject("opener"), "open");
        var button = new GameObject("button", typeof(BoxCollider));
        Scripted<UIEventFuncsAnimator>(button, "pressed");
        Engine.Step();
        Assert.True(animator.GetBool("open"));

        UICamera.Touch(button, Vector2.zero);
        // The first touch leaves pressed true and the second leaves it false.
        Assert.True(animator.GetBool("pressed"));
        UICamera.Touch(button, Vector2.zero);
        Assert.False(animator.GetBool("pressed"));
    }
}
