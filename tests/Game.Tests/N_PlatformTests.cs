/*
 * Tests of the platform layer (the channel agent, device info, dialogs, image picker, local
 * notifications and posting work to the main thread), run mostly through Lua chunks inside the
 * started game, with results read back as Lua globals through GameHost.Eval. Before each call the
 * tests set static fields on the aliased Java-side classes to choose what those classes answer,
 * and they search Accessor.Calls for the calls those classes record. Answers that arrive
 * asynchronously are checked twice: once to see that nothing has arrived yet, and again after
 * Engine.Step. Tests that need no Lua begin with Engine.Reset instead of GameHost.Start.
 */
using System;
using System.Linq;
using System.Threading;
using Accessor = com.nirvana.channelagent.Accessor;
using Nirvana;
using UnityEngine;
using Xunit;
using JavaDialogs = com.nirvana.nativeaccess.DialogManager;
using JavaPicker = com.nirvana.nativeaccess.ImagePicker;

public class N_PlatformTests
{
    // The program runs; Lua hands the SDK its user info on each refresh.
    static void Begin()
    {
        GameHost.Start();
        // Cleared after Start, so calls made while the game boots cannot satisfy the Contains
        // checks below.
        Accessor.Calls.Clear();
        GameHost.Lua("Nirvana.ChannelAgent.SetUserInfoRefreshAction(function(info) refreshed = info end)");
    }

    [Fact]
    public void N1_Init_answers_the_sdk_result_on_the_main_thread()
    {
        Begin();
        GameHost.Lua("Nirvana.ChannelAgent.SetInitCallBack(function(r) result = r end) Nirvana.ChannelAgent.Init()");
        // The callback has not run yet, so the Lua global is still nil and comes back as null; the
        // answer is delivered on the next frame.
        Assert.Null(GameHost.Eval("result"));
        Engine.Step();
        // One Engine.Step is enough for the queued answer to reach the Lua callback.
        Assert.Equal(Accessor.InitResult, GameHost.Eval("result"));
    }

    [Fact]
    public void N2_Login_gives_the_test_account_after_user_info_reached_the_sdk_and_Logout_the_reason()
    {
        Begin();
        Accessor.LoginCustom["LoginSpId"] = "sp7";
        // Reset so that the check below can only pass on user info sent during this Login.
        Accessor.LastUserInfo = null;
        // This refresh action replaces the one set in Begin and edits the info table before the
        // SDK receives it.
        GameHost.Lua(@"
            Nirvana.ChannelAgent.SetUserInfoRefreshAction(function(info) info.RoleName, info.RoleLevel = 'Hero', 12 name = info.RoleName end)
            Nirvana.ChannelAgent.SetLoginCallBack(function(data) login, account, token, err = data, data.AccountId, data.Token, data.Error end)
            Nirvana.ChannelAgent.SetLogoutCallBack(function(r) reason = r end)
            Nirvana.ChannelAgent.Login()");
        // User info reaches the SDK during the Login call itself, carrying the fields set by the
        // refresh action, while the login callback waits for the next frame.
        Assert.Equal(("Hero", 12), (Accessor.LastUserInfo.RoleName, Accessor.LastUserInfo.RoleLevel));
        Assert.Equal("Hero", GameHost.Eval("name"));
        Assert.Null(GameHost.Eval("login"));
        Engine.Step();
        // On success Error is the empty string, not nil.
        Assert.Equal((Accessor.TestAccountId, ""), (GameHost.Eval("account"), GameHost.Eval("err")));
        Assert.StartsWith("token-" + Accessor.TestAccountId, (string)GameHost.Eval("token"));
        // The login global holds the LoginData object itself, whose custom values are keyed by
        // LoginKey.
        Assert.Equal("sp7", ((LoginData)GameHost.Eval("login")).CustomArray[LoginKey.LoginSpId]);
        GameHost.Lua("Nirvana.ChannelAgent.Logout()");
        Engine.Step();
        Assert.Equal(Accessor.LogoutReason, GameHost.Eval("reason"));
    }

    [Fact]
    public void N3_Charge_answers_unpaid()
    {
        Begin();
        GameHost.Lua(@"
            Nirvana.ChannelAgent.SetChargeCallBack(function(c) order, err = c.OrderId, c.Error end)
            Nirvana.ChannelAgent.Charge('order-1', 'gem60', 2)");
        Engine.Step();
        // The charge callback echoes the order id it was given, together with
        // Accessor.UnpaidError.
        Assert.Equal(("order-1", Accessor.UnpaidError), (GameHost.Eval("order"), GameHost.Eval("err")));
    }

    [Fact]
    public void N4_Pay_from_a_Lua_request_answers_unpaid()
    {
        Begin();
        GameHost.Lua(@"
            Nirvana.ChannelAgent.SetPayCallBack(function(p) err, userData = p.Error, p.UserData end)
            local r = Nirvana.PayRequest.New()
            r.OrderId, r.ProductId, r.MoneyAmount = 'order-2', 'gem300', 30
            Nirvana.ChannelAgent.Pay(r)");
        Engine.Step();
        // The order id of the request comes back as the payment's UserData.
        Assert.Equal((Accessor.UnpaidError, "order-2"), (GameHost.Eval("err"), GameHost.Eval("userData")));
        // Accessor records Pay with the order, product and amount joined by commas.
        Assert.Contains("Pay(order-2,gem300,30)", Accessor.Calls);
    }

    [Fact]
    public void N5_Behaviour_events_reach_the_sdk()
    {
        Begin();
        GameHost.Lua(@"
            Nirvana.ChannelAgent.BehaviourTrigger(Nirvana.BehaviourType.RoleLogin)
            Nirvana.ChannelAgent.BehaviourTriggerParam(Nirvana.BehaviourType.LevelUp, '12', 'warrior')");
        // Behaviour triggers reach the SDK at once, with no frame stepped.
        Assert.Contains("OnBehaviourTrigger(RoleLogin)", Accessor.Calls);
        Assert.Contains("BehaviourTriggerParam(LevelUp,12,warrior)", Accessor.Calls);
    }

    [Fact]
    public void N6_Sdk_queries_and_actions()
    {
        Begin();
        Accessor.Info.ZoneId = "z9";
        Accessor.HotCloud = true;
        GameHost.Lua(@"
            local C = Nirvana.ChannelAgent
            agent, update, hot, zone = C.GetAgentId(), C.SDKHasUpdateVoid(), C.NeedHotCloud(), C.GetSDKInfo().ZoneId
            C.OpenWebView('http://127.0.0.1/notice')
            C.SetSdkNotify('push', true)
            C.SetDoExitAction(function() exit = true end)");
        Assert.Equal((Accessor.AgentId, false, true, "z9"), (GameHost.Eval("agent"), GameHost.Eval("update"), GameHost.Eval("hot"), GameHost.Eval("zone")));
        // OpenWebView ends up in Application.openedURLs, which the test reads.
        Assert.Equal("http://127.0.0.1/notice", Application.openedURLs.Last());
        Assert.Contains("SetSdkNotify(push,true)", Accessor.Calls);
        // The exit request comes from the SDK side, and the Lua exit action runs only after a
        // frame.
        Accessor.RequestExit();
        Engine.Step();
        Assert.Equal(true, GameHost.Eval("exit"));
    }

    [Fact]
    public void N7_Notifications_roll_past_times_forward_count_failures_and_come_back_from_query()
    {
        // Notification state is static, so it is cleared here so that entries from earlier tests
        // are not counted.
        Engine.Reset();
        NotificationInterface.clear();
        // daily lies 10 days 5 hours in the past and weekly 3 days 5 hours in the past; only the
        // "once" entry, 5 hours past, cannot be rolled forward.
        DateTime now = DateTime.Now, daily = now.AddDays(-10).AddHours(-5), weekly = now.AddDays(-3).AddHours(-5);
        var data = new[]
        {
            new NotificationData { type = "everyDay", title = "Daily", body = "Come back", time = daily },
            new NotificationData { type = "once", title = "Once", body = "Missed", time = now.AddHours(-5) },
            new NotificationData { type = "everyWeek", title = "Weekly", body = "Boss", time = now.AddHours(3) },
            new NotificationData { type = "everyWeek", title = "Raid", body = "Raid", time = weekly },
        };
        // The result of 1 is the single entry that was not kept, the one-off time already past.
        Assert.Equal(1, NotificationInterface.setNotification(data));
        NotificationData[] kept = NotificationInterface.query();
        Assert.Equal(new[] { "Come back", "Boss", "Raid" }, kept.Select(k => k.body));
        DateTime rolled = NotificationInterface.stamp2date(kept[0].timeStamp.ToString());
        // Rolling daily times forward by whole days: 10 days 5 hours ago plus 11 days is 19 hours
        // ahead, the first future occurrence, compared within a second.
        Assert.InRange((rolled - daily.AddDays(11)).TotalSeconds, -1, 1);
        // A weekly time rolls forward by whole weeks, so it keeps its weekday.
        rolled = NotificationInterface.stamp2date(kept[2].timeStamp.ToString());
        // Here 3 days 5 hours ago plus 7 days lands 3 days 19 hours ahead.
        Assert.InRange((rolled - weekly.AddDays(7)).TotalSeconds, -1, 1);
    }

    [Fact]
    public void N8_Device_info_comes_from_the_device()
    {
        GameHost.Start();
        com.nirvana.nativeaccess.DeviceTool.BatteryLevel = 42;
        com.nirvana.nativeaccess.DeviceTool.UniqueID = "dev-1";
        com.nirvana.nativeaccess.ApplicationNative.ProductName = "Game";
        GameHost.Lua("local D = Nirvana.DeviceTool id, uuid, battery, product = D.GetUniqueID(), D.GetUUID(), D.GetBatteryLevel(), Nirvana.PlatformNative.getProductName()");
        // GetUUID returns DeviceTool.UUID, a value separate from UniqueID.
        Assert.Equal(("dev-1", com.nirvana.nativeaccess.DeviceTool.UUID), (GameHost.Eval("id"), GameHost.Eval("uuid")));
        // The number can come back from Lua as a double, hence the conversion.
        Assert.Equal(42, Convert.ToInt32(GameHost.Eval("battery")));
        Assert.Equal("Game", GameHost.Eval("product"));
    }

    [Fact]
    public void N9_Dialogs_call_back_the_pressed_button()
    {
        GameHost.Start();
        // Press = 1 chooses the second button, so the "No" callback runs, and it runs during the
        // call with no frame stepped.
        JavaDialogs.Press = 1;
        GameHost.Lua("Nirvana.DialogManager.showConfirm('Quit', 'Leave?', 'Yes', function() pressed = 'yes' end, 'No', function() pressed = 'no' end)");
        Assert.Equal("no", GameHost.Eval("pressed"));
        JavaDialogs.Press = 0;
        GameHost.Lua("Nirvana.DialogManager.showMessage('Note', 'Saved', 'OK', function() pressed = 'ok' end)");
        Assert.Equal("ok", GameHost.Eval("pressed"));
    }

    [Fact]
    public void N10_Image_picker_answers_picked_and_scaled_paths_or_nulls_when_cancelled()
    {
        Engine.Reset();
        // Starting at "x" lets the checks tell a null passed to the callback from a callback that
        // never ran.
        string picked = "x", scaled = "x";
        JavaPicker.PickedPath = "/sdcard/a.jpg";
        JavaPicker.ScaledPath = "/sdcard/a_small.jpg";
        Nirvana.ImagePicker.PickFromCamera(1024, 256, (p, s) => { picked = p; scaled = s; });
        Assert.Equal(("/sdcard/a.jpg", "/sdcard/a_small.jpg"), (picked, scaled));
        JavaPicker.ScaledPath = null;
        Nirvana.ImagePicker.PickFromCamera(1024, 256, (p, s) => { picked = p; scaled = s; });
        // Without a scaled path the callback still runs, with the picked path and null.
        Assert.Equal(("/sdcard/a.jpg", null), (picked, scaled));
        JavaPicker.PickedPath = JavaPicker.ScaledPath = null;
        Nirvana.ImagePicker.PickFromPhoto(1024, 256, (p, s) => { picked = p; scaled = s; });
        // LastSource records which native entry point the last pick went through.
        Assert.Equal("photo", JavaPicker.LastSource);
        Assert.Null(picked);
        Assert.Null(scaled);
    }

    [Fact]
    public void N11_PostTask_from_another_thread_runs_on_the_main_thread()
    {
        Engine.Reset();
        Engine.Start("none");
        int mainThread = Thread.CurrentThread.ManagedThreadId, ranOn = -1;
        var worker = new Thread(() => ToMainThread.PostTask(() => ranOn = Thread.CurrentThread.ManagedThreadId));
        worker.Start();
        worker.Join();
        // The worker only queued the task, and the task has not run by the time Join returns.
        Assert.Equal(-1, ranOn);
        Engine.Step();
        // Engine.Step runs queued tasks on the thread that steps the engine.
        Assert.Equal(mainThread, ranOn);

        // A task that waits on a worker which posts meanwhile: the worker is not held up, and its task runs next frame.
        bool joined = false;
        ToMainThread.PostTask(() =>
        {
            var poster = new Thread(() => ToMainThread.PostTask(() => ranOn = -2));
            poster.Start();
            // The timed Join makes a poster that is held up fail the assertion instead of hanging
            // the test.
            joined = poster.Join(2000);
        });
        Engine.Step();
        Assert.True(joined);
        Engine.Step();
        // A task posted while queued tasks are being run waits for the following Step.
        Assert.Equal(-2, ranOn);
    }
}
