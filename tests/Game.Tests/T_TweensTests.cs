using CALNORIX;
using UnityEngine;
using WelveZo;
using Xunit;
using static GameHost;

public class T_TweensTests
{
    static long Lua(string expression) => System.Convert.ToInt64(GameHost.Eval(expression));

    [Fact]
    public void T1_DoTweenPosition_ends_calls_back_reverses_and_pingpongs_DoTweenAlpha_fades()
    {
        GameHost.Start("done = 0 function OnDone() done = done + 1 end");
        var go = new GameObject("panel");
        var move = go.AddComponent<DoTweenPosition>();
        move.To = new Vector3(90, 0, 0);
        GameHost.Lua($@"local P, com = CALNORIX.DoTweenPositionToLua, {ComHandle(move)}
            P.SetTime(com, 0.5)
            P.SetCompleteCallBack(com, OnDone)
            P.PlayForward(com)");
        Engine.Run(14);
        Assert.InRange(go.transform.localPosition.x, 1, 89);
        Assert.Equal(0, Lua("done"));
        Engine.Step();
        Assert.Equal(90, go.transform.localPosition.x, 3);
        Assert.Equal(1, Lua("done"));

        move.PlayReverse();
        Engine.Run(15);
        Assert.Equal(0, go.transform.localPosition.x, 3);
        Assert.Equal(2, Lua("done"));

        move.style = DoTweener.Style.PingPong;
        move.PlayForward();
        Engine.Run(15);
        Assert.Equal(90, go.transform.localPosition.x, 3);
        Engine.Run(15);
        Assert.Equal(0, go.transform.localPosition.x, 3);

        var sprite = new GameObject("icon").AddComponent<UISprite>();
        var fade = sprite.gameObject.AddComponent<DoTweenAlpha>();
        fade.StartAlpha = 1;
        GameHost.Lua($"local F, com = CALNORIX.DoTweenAlphaToLua, {ComHandle(fade)} F.SetTime(com, 0.5) F.PlayForward(com)");
        Engine.Run(7);
        Assert.InRange(sprite.alpha, 0.01f, 0.99f);
        Engine.Run(8);
        Assert.Equal(0, sprite.alpha, 3);
        Assert.Empty(GameHost.Errors);
    }

    [Fact]
    public void T1_a_paused_tween_waits_for_Play_and_Kill_with_finish_ends_it_and_calls_back()
    {
        GameHost.Start("done = 0 function OnDone() done = done + 1 end");
        var go = new GameObject("panel");
        var move = go.AddComponent<DoTweenPosition>();
        move.From = new Vector3(0, 10, 0);
        move.To = new Vector3(0, 40, 0);
        GameHost.Lua($@"P, com = CALNORIX.DoTweenPositionToLua, {ComHandle(move)}
            P.SetCompleteCallBack(com, OnDone)
            P.SetPause(com, 1)
            P.PlayForward(com)");
        Engine.Run(10);
        Assert.Equal(10, go.transform.localPosition.y, 3);

        GameHost.Lua("P.Play(com)");
        Engine.Run(5);
        Assert.InRange(go.transform.localPosition.y, 11, 39);
        GameHost.Lua("P.Kill(com, 1)");
        Assert.Equal(40, go.transform.localPosition.y, 3);
        Assert.Equal(1, Lua("done"));
        Engine.Run(40);
        Assert.Equal(1, Lua("done"));
    }

    [Fact]
    public void T2_Lua_DoLocalMove_eases_to_its_target_and_calls_back_KillAll_stops_a_tween()
    {
        GameHost.Start();
        var a = new GameObject("a");
        var b = new GameObject("b");
        GameHost.Lua($@"
            a, b = {Handle(a)}, {Handle(b)}
            WelveZo.DoTweenToLua.DoLocalMove(a, {{x=0,y=0,z=0}}, {{x=0,y=50,z=0}}, 1, nil, function() moved = true end, 27, 1.70158)");
        Engine.Run(21);
        Assert.True(a.transform.localPosition.y > 52, "OutBack overshoots its target");
        Assert.Null(GameHost.Eval("moved"));
        Engine.Run(9);
        Assert.Equal(50, a.transform.localPosition.y, 3);
        Assert.Equal(true, GameHost.Eval("moved"));

        GameHost.Lua("WelveZo.DoTweenToLua.DoMove(b, {x=0,y=0,z=0}, {x=30,y=0,z=0}, 1, nil, function() killed_moved = true end, 1, 0)");
        Engine.Run(10);
        GameHost.Lua("WelveZo.DoTweenToLua.DoKillAll()");
        float x = b.transform.position.x;
        Assert.Equal(10, x, 3);
        Engine.Run(30);
        Assert.Equal(x, b.transform.position.x);
        Assert.Null(GameHost.Eval("killed_moved"));
    }

    [Fact]
    public void T2_Lua_rotate_modes_path_alpha_and_scale_end_where_told()
    {
        GameHost.Start();
        var spin = new GameObject("spin");
        var path = new GameObject("path");
        var widget = new GameObject("widget").AddComponent<UIWidget>();
        GameHost.Lua($@"
            local z = {{x=0,y=0,z=0}}
            WelveZo.DoTweenToLua.DoRotate({Handle(spin)}, z, {{x=0,y=0,z=450}}, 1, nil, nil, 1, 0)
            WelveZo.DoTweenToLua.DoLocalMovePath({Handle(path)}, z, {{x=50,y=50,z=0}}, {{x=100,y=0,z=0}}, 1, nil, nil, 1, 0)
            WelveZo.DoTweenToLua.DoAlpha({Handle(widget.gameObject)}, 1, 0.25, 1, nil, nil, 1, 0)
            WelveZo.DoTweenToLua.DoScale({Handle(widget.gameObject)}, z, {{x=2,y=2,z=2}}, 1, nil, nil, 1, 0)");
        Engine.Run(15);
        Assert.InRange(spin.transform.localEulerAngles.z, 300, 350); // FastBeyond360 went past a full turn
        Assert.InRange(path.transform.localPosition.y, 30, 60);      // the spline bends up through the middle point
        Engine.Run(15);
        Assert.Equal(90, spin.transform.localEulerAngles.z, 2);
        Assert.Equal(new Vector3(100, 0, 0), path.transform.localPosition);
        Assert.Equal(0.25f, widget.alpha, 3);
        Assert.Equal(new Vector3(2, 2, 2), widget.transform.localScale);
    }

    [Fact]
    public void T3_CurverMove_curves_to_its_target_and_calls_its_function_once()
    {
        GameHost.Start("arrived = 0 function OnArrive() arrived = arrived + 1 end");
        var coin = new GameObject("coin");
        var target = new GameObject("bag");
        target.transform.localPosition = new Vector3(300, 0, 0);
        GameHost.Lua($@"local C, com = CALNORIX.CurverMoveToLua, {ComHandle(coin.AddComponent<CurverMove>())}
            C.SetTime(com, 1)
            C.SetRandY(com, {{x=60,y=60}})
            C.SetPos(com, {Handle(target)}, OnArrive)");
        Engine.Run(5);
        Assert.True(coin.transform.localPosition.y > 1, "the path bends away from the straight line");
        Assert.True(Engine.RunUntil(() => Lua("arrived") == 1, 60));
        Vector3 end = coin.transform.localPosition;
        Assert.True(Vector3.Distance(end, target.transform.localPosition) <= 10);
        Engine.Run(30);
        Assert.Equal(1, Lua("arrived"));
        Assert.Equal(end, coin.transform.localPosition);
    }
}
