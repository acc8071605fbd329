/*
 * Tests of the tween components and their Lua bindings. DoTweenPosition, DoTweenAlpha,
 * DoTweenRotate and DoTweenScale are played forward, in reverse, looped, ping-ponged, paused,
 * killed and auto-killed. The DoTweenToLua helpers tween objects by GameObject handle, and
 * CurverMove flies an object along a curve to a target. Each test builds objects in C# and starts
 * tweens from Lua through component handles or directly in C#. It then steps Engine and checks
 * positions, alpha, angles and completion counters kept as Lua globals. The frame counts assume a
 * step of about 1/30 s: a 0.5 s tween is still moving after 14 steps and done on the 15th.
 */
using CALNORIX;
using UnityEngine;
using WelveZo;
using Xunit;
using static GameHost;

public class T_TweensTests
{
    /// <summary>
    /// Reads a Lua value as a long so that callback counters compare with integer literals.
    /// </summary>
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
        // Runs 14 of the 15 frames a 0.5 s tween needs, so the object is mid-way with no callback
        // yet. The next step completes the tween.
        Engine.Run(14);
        Assert.InRange(go.transform.localPosition.x, 1, 89);
        Assert.Equal(0, Lua("done"));
        Engine.Step();
        Assert.Equal(90, go.transform.localPosition.x, 3);
        Assert.Equal(1, Lua("done"));

        // Playing in reverse also fires the complete callback, taking done from 1 to 2.
        move.PlayReverse();
        Engine.Run(15);
        Assert.Equal(0, go.transform.localPosition.x, 3);
        Assert.Equal(2, Lua("done"));

        // PingPong takes 15 frames out to 90 and another 15 back to 0.
        move.style = DoTweener.Style.PingPong;
        move.PlayForward();
        Engine.Run(15);
        Assert.Equal(90, go.transform.localPosition.x, 3);
        Engine.Run(15);
        Assert.Equal(0, go.transform.localPosition.x, 3);

        var sprite = new GameObject("icon").AddComponent<UISprite>();
        var fade = sprite.gameObject.AddComponent<DoTweenAlpha>();
        // Only the start alpha is set, and the assertions show the fade ends at 0.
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
        // The tween is paused before play, so for 10 frames the object stays at From (y = 10)
        // until Play resumes it.
        GameHost.Lua($@"P, com = CALNORIX.DoTweenPositionToLua, {ComHandle(move)}
            P.SetCompleteCallBack(com, OnDone)
            P.SetPause(com, 1)
            P.PlayForward(com)");
        Engine.Run(10);
        Assert.Equal(10, go.transform.localPosition.y, 3);

        GameHost.Lua("P.Play(com)");
        Engine.Run(5);
        Assert.InRange(go.transform.localPosition.y, 11, 39);
        // Kill with 1 jumps to To (y = 40) and fires the callback at once. The 40 frames after it
        // add no second call.
        GameHost.Lua("P.Kill(com, 1)");
        Assert.Equal(40, go.transform.localPosition.y, 3);
        Assert.Equal(1, Lua("done"));
        Engine.Run(40);
        Assert.Equal(1, Lua("done"));
    }

    [Fact]
    public void T1_DoTweenAlpha_loops_until_Kill_pingpongs_a_label_replays_after_auto_kill_or_Kill_and_keeps_its_direction()
    {
        GameHost.Start("done = 0 function OnDone() done = done + 1 end");
        var sprite = new GameObject("icon").AddComponent<UISprite>();
        var loop = sprite.gameObject.AddComponent<DoTweenAlpha>();
        loop.StartAlpha = 1;
        loop.style = DoTweener.Style.Loop;
        GameHost.Lua($"F, a = CALNORIX.DoTweenAlphaToLua, {ComHandle(loop)} F.SetTime(a, 0.5) F.PlayForward(a)");
        // 22 frames is 15 for one 0.5 s fade plus 7 into the next, which starts from alpha 1
        // again.
        Engine.Run(22);
        Assert.InRange(sprite.alpha, 0.1f, 0.9f); // the second fade, again from 1
        // Kill with 0 freezes alpha where it is, and it stays unchanged over the next 30 frames.
        GameHost.Lua("F.Kill(a, 0)");
        float alpha = sprite.alpha;
        Engine.Run(30);
        Assert.Equal(alpha, sprite.alpha);

        var label = new GameObject("title").AddComponent<UILabel>();
        var pingPong = label.gameObject.AddComponent<DoTweenAlpha>();
        pingPong.StartAlpha = 1;
        pingPong.style = DoTweener.Style.PingPong;
        GameHost.Lua($"local com = {ComHandle(pingPong)} F.SetTime(com, 0.5) F.PlayForward(com)");
        Engine.Run(15);
        Assert.Equal(0, label.alpha, 3);
        Engine.Run(15);
        Assert.Equal(1, label.alpha, 3);

        var once = new GameObject("badge").AddComponent<UISprite>();
        var fade = once.gameObject.AddComponent<DoTweenAlpha>();
        fade.StartAlpha = 1;
        // With auto-kill on, the tween can still be replayed, and each full 15-frame replay fires
        // OnDone again.
        GameHost.Lua($"b = {ComHandle(fade)} F.SetTime(b, 0.5) F.SetIsAutoKill(b, 1) F.SetComleteCallBack(b, OnDone) F.PlayForward(b)");
        Engine.Run(15);
        Assert.Equal(1, Lua("done"));
        GameHost.Lua("F.PlayForward(b)");
        Engine.Run(7);
        Assert.InRange(once.alpha, 0.1f, 0.9f);
        Engine.Run(8);
        Assert.Equal(2, Lua("done"));
        GameHost.Lua("F.PlayForward(b)");
        Engine.Run(5);
        // Kill(b, 0) mid-way adds no callback. The PlayForward after it runs the full fade, so
        // done reaches 3 only through that replay's completion.
        GameHost.Lua("F.Kill(b, 0) F.PlayForward(b)");
        Engine.Run(15);
        Assert.Equal(0, once.alpha, 3);
        Assert.Equal(3, Lua("done"));

        var back = new GameObject("mask").AddComponent<UISprite>();
        var reverse = back.gameObject.AddComponent<DoTweenAlpha>();
        reverse.StartAlpha = 1;
        reverse.durtion = 0.5f;
        // The duration is set through durtion directly rather than SetTime. Reversing a tween
        // never played forward leaves alpha at StartAlpha (1), and the later forward and reverse
        // plays go 1 to 0 to 1.
        reverse.PlayReverse();
        Engine.Run(15);
        Assert.Equal(1, back.alpha, 3);
        GameHost.Lua($"F.PlayForward({ComHandle(reverse)})");
        Engine.Run(15);
        Assert.Equal(0, back.alpha, 3);
        reverse.PlayReverse();
        Engine.Run(15);
        Assert.Equal(1, back.alpha, 3);
        Assert.Empty(GameHost.Errors);
    }

    [Fact]
    public void T1_DoTweenRotate_loops_until_Kill_and_replays_after_auto_kill_DoTweenScale_replays_too()
    {
        GameHost.Start("done = 0 function OnDone() done = done + 1 end");
        var wheel = new GameObject("wheel");
        var spin = wheel.AddComponent<DoTweenRotate>();
        spin.toRotate = new Vector3(0, 0, 90);
        spin.style = DoTweener.Style.Loop;
        GameHost.Lua($"R, r = CALNORIX.DoTweenRotateToLua, {ComHandle(spin)} R.SetTime(r, 0.5) R.PlayForward(r)");
        // 15 frames for the first 90° turn plus 7 into the next, which starts from 0 again.
        Engine.Run(22);
        Assert.InRange(wheel.transform.localEulerAngles.z, 20, 70); // the second turn, again from 0
        GameHost.Lua("R.Kill(r, 0)");
        float z = wheel.transform.localEulerAngles.z;
        Engine.Run(30);
        Assert.Equal(z, wheel.transform.localEulerAngles.z);
        // The destroy takes effect on the following step, so the looping wheel is gone before the
        // next part.
        Object.Destroy(wheel);
        Engine.Step();

        var dial = new GameObject("dial");
        var turn = dial.AddComponent<DoTweenRotate>();
        turn.toRotate = new Vector3(0, 0, 90);
        GameHost.Lua($"t = {ComHandle(turn)} R.SetTime(t, 0.5) R.SetIsAutoKill(t, 1) R.SetCompleteCallBack(t, OnDone) R.PlayForward(t)");
        Engine.Run(15);
        GameHost.Lua("R.PlayForward(t)");
        Engine.Run(7);
        Assert.InRange(dial.transform.localEulerAngles.z, 20, 70);
        Engine.Run(8);
        Assert.Equal(90, dial.transform.localEulerAngles.z, 2);
        Assert.Equal(2, Lua("done"));
        // Repeatedly restarts from 0 rather than from the 90° where the last play ended.
        turn.style = DoTweener.Style.Repeatedly;
        turn.PlayForward();
        Engine.Run(7);
        Assert.InRange(dial.transform.localEulerAngles.z, 20, 70); // from 0, not from where it stood

        var badge = new GameObject("badge");
        var grow = badge.AddComponent<DoTweenScale>();
        grow.toScale = new Vector3(2, 2, 2);
        // Auto-kill and time are set from C# here. After a finished play, a second PlayForward is
        // mid-way after 7 frames.
        grow.isAutoKill = true;
        grow.SetTime(0.5f);
        grow.PlayForward();
        Engine.Run(15);
        grow.PlayForward();
        Engine.Run(7);
        Assert.InRange(badge.transform.localScale.x, 0.3f, 1.7f);
        grow.style = DoTweener.Style.PingPong;
        grow.PlayForward();
        Engine.Run(5);
        // Kill(false) stops a ping-pong mid-way without snapping to either end.
        grow.Kill(false);
        float x = badge.transform.localScale.x;
        Engine.Run(30);
        Assert.Equal(x, badge.transform.localScale.x);
        Assert.Empty(GameHost.Errors);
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
        // A 1 s duration is 30 frames. Ease 27 with overshoot 1.70158 carries y past 50 by frame
        // 21. The callback fires only when the tween settles at 50 on frame 30.
        Engine.Run(21);
        Assert.True(a.transform.localPosition.y > 52, "OutBack overshoots its target");
        Assert.Null(GameHost.Eval("moved"));
        Engine.Run(9);
        Assert.Equal(50, a.transform.localPosition.y, 3);
        Assert.Equal(true, GameHost.Eval("moved"));

        // With ease 1, progress is linear: after 10 of 30 frames, x = 30 × 10/30 = 10. DoKillAll
        // then freezes the tween, and its callback never fires.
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
        // The first checks are at the half-way frame, and the end checks come after all 30 frames.
        Engine.Run(15);
        Assert.InRange(spin.transform.localEulerAngles.z, 300, 350); // FastBeyond360 went past a full turn
        Assert.InRange(path.transform.localPosition.y, 30, 60);      // the spline bends up through the middle point
        Engine.Run(15);
        // The 450° turn reads back as 90 because the Euler angle wraps at 360 (450 − 360).
        Assert.Equal(90, spin.transform.localEulerAngles.z, 2);
        Assert.Equal(new Vector3(100, 0, 0), path.transform.localPosition);
        // DoAlpha and DoScale run together on the same widget, and each ends at its own target.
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
        // SetRandY's range bends the path away from the straight line, as the y check after 5
        // frames shows. SetPos takes the target as a GameObject handle and OnArrive as the
        // function to call.
        Engine.Run(5);
        Assert.True(coin.transform.localPosition.y > 1, "the path bends away from the straight line");
        // The coin must arrive within 60 steps and land within 10 units of the target at x = 300.
        // The 30 steps after that neither move it nor call OnArrive again.
        Assert.True(Engine.RunUntil(() => Lua("arrived") == 1, 60));
        Vector3 end = coin.transform.localPosition;
        Assert.True(Vector3.Distance(end, target.transform.localPosition) <= 10);
        Engine.Run(30);
        Assert.Equal(1, Lua("arrived"));
        Assert.Equal(end, coin.transform.localPosition);

        var late = new GameObject("late coin").AddComponent<CurverMove>();
        // 40 steps is more than the 30 of its 1 s journey. Yet one step after SetPos the coin is
        // still over 100 units from the target, so its timing starts at SetPos.
        Engine.Run(40); // woke up longer ago than its journey time
        GameHost.Lua($"local C, com = CALNORIX.CurverMoveToLua, {ComHandle(late)} C.SetTime(com, 1) C.SetPos(com, {Handle(target)}, nil)");
        Engine.Step();
        Assert.True(Vector3.Distance(late.transform.localPosition, target.transform.localPosition) > 100, "it sets off, not jumps");
    }
}
