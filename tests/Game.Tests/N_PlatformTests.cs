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
    static void Begin()
    {
        Engine.Reset();
        Engine.Start("none");
        ChannelAgent.SetUserInfoRefreshAction(u => u.RoleName = "hero");
    }

    [Fact]
    public void N1_Init_answers_the_sdk_result_on_the_main_thread()
    {
        Begin();
        string result = null;
        ChannelAgent.SetInitCallBack(r => result = r);
        ChannelAgent.Init();
        Assert.Null(result);
        Engine.Step();
        Assert.Equal(Accessor.InitResult, result);
    }

    [Fact]
    public void N2_Login_gives_the_test_account_after_user_info_reached_the_sdk_and_Logout_the_reason()
    {
        Begin();
        LoginData login = null;
        string reason = null;
        Accessor.LoginCustom["LoginSpId"] = "sp7";
        ChannelAgent.SetLoginCallBack(d => login = d);
        ChannelAgent.SetLogoutCallBack(r => reason = r);
        ChannelAgent.Login();
        Assert.Equal("hero", Accessor.LastUserInfo.RoleName);
        Engine.Step();
        Assert.Equal(Accessor.TestAccountId, login.AccountId);
        Assert.Equal("", login.Error);
        Assert.Equal("sp7", login.CustomArray[LoginKey.LoginSpId]);
        ChannelAgent.Logout();
        Engine.Step();
        Assert.Equal(Accessor.LogoutReason, reason);
    }

    [Fact]
    public void N3_Charge_answers_unpaid()
    {
        Begin();
        ChargeData charge = null;
        ChannelAgent.SetChargeCallBack(c => charge = c);
        ChannelAgent.Charge("order-1", "gem60", 2);
        Engine.Step();
        Assert.Equal("order-1", charge.OrderId);
        Assert.Equal(Accessor.UnpaidError, charge.Error);
    }

    [Fact]
    public void N4_Pay_answers_unpaid()
    {
        Begin();
        PayData pay = null;
        ChannelAgent.SetPayCallBack(p => pay = p);
        ChannelAgent.Pay(new PayRequest { OrderId = "order-2", ProductId = "gem300", MoneyAmount = 30 });
        Engine.Step();
        Assert.Equal(Accessor.UnpaidError, pay.Error);
        Assert.Equal("order-2", pay.UserData);
        Assert.Contains("Pay(order-2,gem300,30)", Accessor.Calls);
    }

    [Fact]
    public void N5_Behaviour_events_reach_the_sdk()
    {
        Begin();
        ChannelAgent.BehaviourTrigger(BehaviourType.RoleLogin);
        ChannelAgent.BehaviourTriggerParam(BehaviourType.LevelUp, "12", "warrior");
        Assert.Contains("OnBehaviourTrigger(RoleLogin)", Accessor.Calls);
        Assert.Contains("BehaviourTriggerParam(LevelUp,12,warrior)", Accessor.Calls);
    }

    [Fact]
    public void N6_Sdk_queries_and_actions()
    {
        Begin();
        Accessor.Info.ZoneId = "z9";
        Accessor.Info.EvalShow = 1;
        Accessor.HotCloud = true;
        Assert.Equal(Accessor.AgentId, ChannelAgent.GetAgentId());
        Assert.False(ChannelAgent.SDKHasUpdateVoid());
        Assert.True(ChannelAgent.NeedHotCloud());
        SdkInfo info = ChannelAgent.GetSDKInfo();
        Assert.Equal("z9", info.ZoneId);
        Assert.Equal(1, info.EvalShow);
        ChannelAgent.OpenWebView("http://127.0.0.1/notice");
        ChannelAgent.SetSdkNotify("push", true);
        Assert.Equal("http://127.0.0.1/notice", Application.openedURLs.Last());
        Assert.Contains("SetSdkNotify(push,true)", Accessor.Calls);
        bool exit = false;
        ChannelAgent.SetDoExitAction(() => exit = true);
        Accessor.RequestExit();
        Engine.Step();
        Assert.True(exit);
    }

    [Fact]
    public void N7_Notifications_roll_past_times_forward_count_failures_and_come_back_from_query()
    {
        NotificationInterface.clear();
        DateTime now = DateTime.Now, daily = now.AddDays(-10).AddHours(-5);
        var data = new[]
        {
            new NotificationData { type = "everyDay", title = "Daily", body = "Come back", time = daily },
            new NotificationData { type = "once", title = "Once", body = "Missed", time = now.AddHours(-5) },
            new NotificationData { type = "everyWeek", title = "Weekly", body = "Boss", time = now.AddHours(3) },
        };
        Assert.Equal(1, NotificationInterface.setNotification(data));
        NotificationData[] kept = NotificationInterface.query();
        Assert.Equal(new[] { "Come back", "Boss" }, kept.Select(k => k.body));
        DateTime rolled = NotificationInterface.stamp2date(kept[0].timeStamp.ToString());
        Assert.InRange((rolled - daily.AddDays(11)).TotalSeconds, -1, 1);
    }

    [Fact]
    public void N8_Device_info_comes_from_the_device()
    {
        com.nirvana.nativeaccess.DeviceTool.BatteryLevel = 42;
        com.nirvana.nativeaccess.DeviceTool.UniqueID = "dev-1";
        com.nirvana.nativeaccess.ApplicationNative.ProductName = "Game";
        Assert.Equal("dev-1", Nirvana.DeviceTool.GetUniqueID());
        Assert.Equal(com.nirvana.nativeaccess.DeviceTool.UUID, Nirvana.DeviceTool.GetUUID());
        Assert.Equal(42, Nirvana.DeviceTool.GetBatteryLevel());
        Assert.Equal("Game", PlatformNative.getProductName());
    }

    [Fact]
    public void N9_Dialogs_call_back_the_pressed_button()
    {
        string pressed = null;
        JavaDialogs.Press = 1;
        Nirvana.DialogManager.showConfirm("Quit", "Leave?", "Yes", () => pressed = "yes", "No", () => pressed = "no");
        Assert.Equal("no", pressed);
        JavaDialogs.Press = 0;
        Nirvana.DialogManager.showMessage("Note", "Saved", "OK", () => pressed = "ok");
        Assert.Equal("ok", pressed);
    }

    [Fact]
    public void N10_Image_picker_answers_picked_and_scaled_paths_or_nulls_when_cancelled()
    {
        string picked = "x", scaled = "x";
        JavaPicker.PickedPath = "/sdcard/a.jpg";
        JavaPicker.ScaledPath = "/sdcard/a_small.jpg";
        Nirvana.ImagePicker.PickFromCamera(1024, 256, (p, s) => { picked = p; scaled = s; });
        Assert.Equal(("/sdcard/a.jpg", "/sdcard/a_small.jpg"), (picked, scaled));
        JavaPicker.PickedPath = JavaPicker.ScaledPath = null;
        Nirvana.ImagePicker.PickFromPhoto(1024, 256, (p, s) => { picked = p; scaled = s; });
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
        Assert.Equal(-1, ranOn);
        Engine.Step();
        Assert.Equal(mainThread, ranOn);
    }
}
