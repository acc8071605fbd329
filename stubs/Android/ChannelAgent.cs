// Stand-in for the Java side of the channel SDK (sign-in and billing) that AndroidChannelAgent reaches through
// the Android bridge: com.nirvana.channelagent.Accessor and its agent, PayRequest, UserInfo, the listener
// interface, and the result objects its callbacks carry. Every answer comes at once through the listener.
// Login answers the test account that a test or the Player sets; pay and charge always answer unpaid, with an
// error text. The SDK asks for a user-info refresh or an exit only when RequestUserInfoRefresh/RequestExit is
// called. Every call that has no answer is kept, as "Method(arguments)", in Calls.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace com.nirvana.channelagent
{
    /// <summary>Java interface implemented by the game's proxy: onInit, onLogin, onPay, onCharge, onLogout, onRefreshUserInfo, onRequestExit.</summary>
    public interface IEventListener { }

    public static class Accessor
    {
        // ---- settings (tests and the Player set them) ----
        public static string InitResult = "success";
        public static string TestAccountId = "test-account";
        public static string TestUserName = "Tester";
        public static string LoginError = "";
        public static string[] LoginDynamicParams = new string[0];
        public static Dictionary<string, string> LoginCustom = new Dictionary<string, string>();
        public static string LogoutReason = "logout";
        public static string UnpaidError = "unpaid: billing is not available";
        public static string AgentId = "dev";
        public static string AccountVariant = "";
        public static bool HasUpdate;
        public static bool HotCloud;
        public static SdkInfo Info = new SdkInfo();

        // ---- what the SDK was told ----
        public static readonly List<string> Calls = new List<string>();
        public static UserInfo LastUserInfo;

        static readonly Agent s_Agent = new Agent();
        public static Agent Singleton() => s_Agent;

        /// <summary>The SDK asks the game for fresh user info (onRefreshUserInfo).</summary>
        public static void RequestUserInfoRefresh() { s_Agent.Listener?.CallFromJava("onRefreshUserInfo", new UserInfo()); }
        /// <summary>The SDK asks the game to exit (onRequestExit).</summary>
        public static void RequestExit() { s_Agent.Listener?.CallFromJava("onRequestExit"); }

        internal static string Now() => DateTimeOffset.UtcNow.ToUnixTimeSeconds().ToString();
        internal static void Record(string call) { lock (Calls) Calls.Add(call); }
    }

    public sealed class Agent
    {
        int m_Session;
        internal AndroidJavaProxy Listener { get; private set; }

        public void SetEventListener(AndroidJavaProxy listener) { Listener = listener; }
        public void Init() { Listener?.CallFromJava("onInit", Accessor.InitResult); }

        public void Login()
        {
            var custom = new java.util.HashMap();
            foreach (var kv in Accessor.LoginCustom) custom.put(kv.Key, kv.Value);
            string account = Accessor.TestAccountId, time = Accessor.Now();
            Listener?.CallFromJava("onLogin", new LoginResult
            {
                AccountId = account, UserName = Accessor.TestUserName, Error = Accessor.LoginError, TimeStamp = time,
                Token = string.IsNullOrEmpty(Accessor.LoginError) ? "token-" + account + "-" + time : "",
                DynamicParams = Accessor.LoginDynamicParams, Custom = custom,
            });
        }

        public void Logout() { Listener?.CallFromJava("onLogout", Accessor.LogoutReason); }

        public void Charge(string orderId, string productId, int count)
        {
            Accessor.Record("Charge(" + orderId + "," + productId + "," + count + ")");
            Listener?.CallFromJava("onCharge", new ChargeResult
            {
                OrderId = orderId, ProductId = productId, SessionId = "session-" + ++m_Session, TimeStamp = Accessor.Now(), Error = Accessor.UnpaidError,
            });
        }

        public void Pay(PayRequest request)
        {
            Accessor.Record("Pay(" + request.OrderId + "," + request.ProductId + "," + request.MoneyAmount + ")");
            Listener?.CallFromJava("onPay", new PayResult
            {
                SessionId = "session-" + ++m_Session, TimeStamp = Accessor.Now(), Error = Accessor.UnpaidError, UserData = request.OrderId,
            });
        }

        public string AgentId() => Accessor.AgentId;
        public string AccountVariant() => Accessor.AccountVariant;
        public bool SDKHasUpdateVoid() => Accessor.HasUpdate;
        public bool NeedHotCloud() => Accessor.HotCloud;
        public SdkInfo GetSdkInfo() => Accessor.Info;
        public void OnUserInfoGet(UserInfo info) { Accessor.LastUserInfo = info; }
        public void OnBehaviourTrigger(string behaviour) { Accessor.Record("OnBehaviourTrigger(" + behaviour + ")"); }
        public void BehaviourTriggerParam(string behaviour, string[] args) { Accessor.Record("BehaviourTriggerParam(" + behaviour + "," + string.Join(",", args ?? new string[0]) + ")"); }
        public void OpenWebView(string url) { Accessor.Record("OpenWebView(" + url + ")"); }
        public void FacebookActive(string type) { Accessor.Record("FacebookActive(" + type + ")"); }
        public void ConnectSdkGM() { Accessor.Record("ConnectSdkGM()"); }
        public void SdkShared(string type) { Accessor.Record("SdkShared(" + type + ")"); }
        public void SetSdkNotify(string type, bool on) { Accessor.Record("SetSdkNotify(" + type + "," + (on ? "true" : "false") + ")"); }
    }

    public sealed class PayRequest
    {
        public string OrderId, ProductId, ProductName, ProductDescription, CurrencyName;
        public int Count, MoneyAmount, CurrencyAmount;
        public void SetOrderId(string v) { OrderId = v; }
        public void SetProductId(string v) { ProductId = v; }
        public void SetProductName(string v) { ProductName = v; }
        public void SetProductDescription(string v) { ProductDescription = v; }
        public void SetCurrencyName(string v) { CurrencyName = v; }
        public void SetCount(int v) { Count = v; }
        public void SetMoneyAmount(int v) { MoneyAmount = v; }
        public void SetCurrencyAmount(int v) { CurrencyAmount = v; }
    }

    public sealed class UserInfo
    {
        public int RoleId, RoleLevel, ZoneId, Currency, Diamond, Vip;
        public string RoleName, Profession, ZoneName, PartyName, Sign, AccountId, LoginUrl, ChargeUrl, IP, RoleCreateTime;
        public void SetRoleId(int v) { RoleId = v; }
        public void SetRoleLevel(int v) { RoleLevel = v; }
        public void SetZoneId(int v) { ZoneId = v; }
        public void SetCurrency(int v) { Currency = v; }
        public void SetDiamond(int v) { Diamond = v; }
        public void SetVip(int v) { Vip = v; }
        public void SetRoleName(string v) { RoleName = v; }
        public void SetProfession(string v) { Profession = v; }
        public void SetZoneName(string v) { ZoneName = v; }
        public void SetPartyName(string v) { PartyName = v; }
        public void SetSign(string v) { Sign = v; }
        public void SetAccountId(string v) { AccountId = v; }
        public void SetLoginUrl(string v) { LoginUrl = v; }
        public void SetChargeUrl(string v) { ChargeUrl = v; }
        public void SetIP(string v) { IP = v; }
        public void SetRoleCreateTime(string v) { RoleCreateTime = v; }
    }

    public sealed class SdkInfo
    {
        public int FacebookShow, MorePayShow, FacebookEffectShow, EvalShow;
        public string ZoneId = "";
        public bool Ready = true;
        public int GetFacebookShow() => FacebookShow;
        public int GetMorePayShow() => MorePayShow;
        public int GetFacebookEffectShow() => FacebookEffectShow;
        public int GetEvalShow() => EvalShow;
        public string GetSDKInfoZoneId() => ZoneId;
        public bool GetSDKInfoReady() => Ready;
    }

    public sealed class LoginResult
    {
        internal string AccountId, Token, UserName, Error, TimeStamp;
        internal string[] DynamicParams;
        internal java.util.HashMap Custom;
        public string GetAccountId() => AccountId;
        public string GetToken() => Token;
        public string GetUserName() => UserName;
        public string GetError() => Error;
        public string GetTimeStamp() => TimeStamp;
        public string[] GetDynamicParams() => DynamicParams;
        public java.util.HashMap GetCustomArray() => Custom;
    }

    public sealed class PayResult
    {
        internal string SessionId, TimeStamp, Error, UserData;
        public string GetSessionId() => SessionId;
        public string GetTimeStamp() => TimeStamp;
        public string GetError() => Error;
        public string GetUserData() => UserData;
    }

    public sealed class ChargeResult
    {
        internal string OpenId = "", OpenKey = "", PayToken = "", Pf = "", PfKey = "", SessionId = "", SessionType = "", TimeStamp = "", Url = "", Error = "", OrderId = "", ProductId = "";
        public string GetOpenId() => OpenId;
        public string GetOpenKey() => OpenKey;
        public string GetPayToken() => PayToken;
        public string GetPf() => Pf;
        public string GetPfKey() => PfKey;
        public string GetSessionId() => SessionId;
        public string GetSessionType() => SessionType;
        public string GetTimeStamp() => TimeStamp;
        public string GetUrl() => Url;
        public string GetError() => Error;
        public string GetOrderId() => OrderId;
        public string GetProductId() => ProductId;
        public string[] GetDynamicParams() => new string[0];
    }
}

namespace java.util
{
    /// <summary>Stand-in for java.util.HashMap with String keys and values.</summary>
    public sealed class HashMap
    {
        readonly Dictionary<string, string> m_Map = new Dictionary<string, string>();
        /// <summary>
        /// Unlike java.util.HashMap, which accepts a null key and returns the previous value, this
        /// put returns nothing and throws ArgumentNullException for a null key, because it writes
        /// to a Dictionary.
        /// </summary>
        public void put(string key, string value) { m_Map[key] = value; }
        /// <summary>
        /// containsKey and get treat a null key as absent, which in Java is true only while no null
        /// key has been put.
        /// </summary>
        public bool containsKey(string key) => key != null && m_Map.ContainsKey(key);
        public string get(string key) => key != null && m_Map.TryGetValue(key, out string v) ? v : null;
    }
}
