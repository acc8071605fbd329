/*
 * Public entry point for the channel SDK. Requests are forwarded to AndroidChannelAgent, and
 * results come back through the delegates stored here by the Set methods. Each Set method replaces
 * the stored delegate instead of adding to it, so one handler per event is kept, and it must be
 * set before the matching request, because events that arrive with no handler are dropped. The
 * shared UserData and SdkData objects are created once and then updated in place by the Android
 * side.
 */
using UnityEngine;

namespace Nirvana
{
    public static class ChannelAgent
    {
        public delegate void ChargeCallBack(ChargeData chargedata);
        public delegate void DoExitAction();
        public delegate void InitCallBack(string result);
       
        public delegate void LoginCallBack(LoginData loginData);
        public delegate void LogoutCallBack(string reason);
        public delegate void PayCallBack(PayData chargedata);
        public delegate void PayResultVerifyCallBack(string verifyData);
        public delegate void UserInfoRefreshAction(UserInfo userInfo);
        /// <summary>
        /// Read by the Java event listener in AndroidChannelAgent; each is null until its Set
        /// method is called.
        /// </summary>
        internal static LoginCallBack loginCallback;
        internal static LogoutCallBack logoutCallback;
        internal static UserInfoRefreshAction userInfoRefreshAction;
        internal static DoExitAction doExitAction;
        internal static ChargeCallBack chargeCallback;
        internal static PayCallBack payCallback;
        internal static InitCallBack initCallback;

        /// <summary>
        /// Both shared objects exist before any member is used, and the setters are private, so
        /// UserData and SdkData are never null when the Android side fills them.
        /// </summary>
        static ChannelAgent()
        {
            UserData = new UserInfo();
            SdkData = new SdkInfo();
        }
        /// <summary>
        /// On each OnUserInfoGet call this object is passed to the game's refresh action and then
        /// copied to Java.
        /// </summary>
        internal static UserInfo UserData
        {
            get;
            private set;
        }

        internal static SdkInfo SdkData
        {
            get;
            private set;
        }

        public static void Init()
        {
            AndroidChannelAgent.Init();
        }

        public static void Login()
        {
            AndroidChannelAgent.Login();
        }

        public static string GetAgentId()
        {
            return AndroidChannelAgent.GetAgentId();
        }

        public static void Logout()
        {
            AndroidChannelAgent.Logout();
        }

        public static void Charge(string orderid, string productId, int count = 1)
        {
            AndroidChannelAgent.Charge(orderid, productId, count);
        }

        public static void Pay(PayRequest request)
        {
            AndroidChannelAgent.Pay(request);
        }

        public static string GetProductId(string key)
        {
            return string.Empty;
        }

        public static void BehaviourTrigger(BehaviourType behaviour)
        {
            AndroidChannelAgent.BehaviourTrigger(behaviour);
        }

        public static void BehaviourTriggerParam(BehaviourType behaviour, params string[] arg)
        {
            AndroidChannelAgent.BehaviourTriggerParam(behaviour, arg);
        }

        public static bool SDKHasUpdateVoid()
        {
            return AndroidChannelAgent.SDKHasUpdateVoid();
        }

        public static bool NeedHotCloud()
        {
            return AndroidChannelAgent.NeedHotCloud();
        }

        /// <summary>
        /// Opens the URL through Unity's Application.OpenURL, not through
        /// AndroidChannelAgent.OpenWebView.
        /// </summary>
        public static void OpenWebView(string url)
        {
            Application.OpenURL(url);
        }

        public static void FacebookActive(string type)
        {
            AndroidChannelAgent.FacebookActive(type);
        }

        /// <summary>
        /// Refreshes SdkData from Java, then returns the same shared instance each time, so earlier
        /// references also see the new values.
        /// </summary>
        public static SdkInfo GetSDKInfo()
        {
            AndroidChannelAgent.GetSdkInfo();
            return SdkData;
        }

        public static void ConnectSdkGM()
        {
            AndroidChannelAgent.ConnectSdkGM();
        }

        public static void SdkShared(string sharedType)
        {
            AndroidChannelAgent.SdkShared(sharedType);
        }

        public static void SetSdkNotify(string notiType, bool needNoti)
        {
            AndroidChannelAgent.SetSdkNotify(notiType, needNoti);
        }

        public static void IOSPayVerifyResult(string verifyResult)
        {
         
        }

        public static void SetLoginCallBack(LoginCallBack loginCallback)
        {
            ChannelAgent.loginCallback = loginCallback;
        }

        public static void SetLogoutCallBack(LogoutCallBack logoutCallback)
        {
            ChannelAgent.logoutCallback = logoutCallback;
        }

        /// <summary>
        /// Login, Logout, Charge, Pay and both behaviour triggers invoke this action through
        /// OnUserInfoGet, so it needs to be set before any of them is called.
        /// </summary>
        public static void SetUserInfoRefreshAction(UserInfoRefreshAction userInfoRefreshAction)
        {
            ChannelAgent.userInfoRefreshAction = userInfoRefreshAction;
        }

        public static void SetDoExitAction(DoExitAction doExitAction)
        {
            ChannelAgent.doExitAction = doExitAction;
        }
        
        public static void SetChargeCallBack(ChargeCallBack chargeCallback)
        {
            ChannelAgent.chargeCallback = chargeCallback;
        }

        public static void SetPayCallBack(PayCallBack payCallback)
        {
            ChannelAgent.payCallback = payCallback;
        }

        public static void SetInitCallBack(InitCallBack initCallback)
        {
            ChannelAgent.initCallback = initCallback;
        }
    }
}
