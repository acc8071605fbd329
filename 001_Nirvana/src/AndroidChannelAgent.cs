/*
 * Bridges the game to a Java-side channel SDK through Unity's JNI wrappers. Every request gets one
 * cached Java accessor object and calls a method on it by name, and results return through a proxy
 * listener registered on that same object. Most requests first push user info to Java through
 * OnUserInfoGet, which lets the game refresh ChannelAgent.UserData and then copies it across.
 * Incoming Java events become C# data objects that reach the callbacks stored on ChannelAgent,
 * always posted through ToMainThread.
 */
namespace Nirvana
{
    using UnityEngine;
    internal static class AndroidChannelAgent
    {
        /// <summary>
        /// Filled on first use by GetActivity; the methods below declare a local of the same name
        /// that shadows it and get their value from GetActivity.
        /// </summary>
        static AndroidJavaObject activity;
        /// <summary>
        /// Latest result built by onLogin; the posted task reads this field when it runs, so it
        /// delivers whatever the most recent onLogin stored, not a copy taken at post time.
        /// </summary>
        static LoginData loginData;
        /// <summary>
        /// Latest result from onCharge, read by its posted task at run time in the same way as
        /// loginData.
        /// </summary>
        static ChargeData chargeDate;

        /// <summary>
        /// Kept so the main-thread task posted by onInit can read the result string.
        /// </summary>
        static string initResult;


        /// <summary>
        /// Single proxy that Java calls back into; GetActivity registers it when the accessor is
        /// first fetched.
        /// </summary>
        static ChannelAgentEventListener javaListener = new ChannelAgentEventListener();

        /// <summary>
        /// The outcome arrives later through onInit and is delivered only if an init callback was
        /// set beforehand.
        /// </summary>
        internal static void Init()
        {
            AndroidJavaObject activity = GetActivity();
            activity.Call("Init");
        }

        internal static void Charge(string orderid, string productId, int count = 1)
        {
            // Sends refreshed user info to Java first, so Java handles the charge with current
            // user data; the result returns through onCharge.
            OnUserInfoGet();
            AndroidJavaObject activity = GetActivity();
            activity.Call("Charge", orderid, productId, count);
        }

        /// <summary>
        /// Copies the request's properties into a new Java PayRequest through its setters, then
        /// hands that object to Java; the outcome returns through onPay.
        /// </summary>
        internal static void Pay(PayRequest request)
        {
            OnUserInfoGet();

            AndroidJavaObject javaRequest = new AndroidJavaObject("com.nirvana.channelagent.PayRequest");
            AndroidJavaObject activity = GetActivity();

            javaRequest.Call("SetOrderId", request.OrderId);
            javaRequest.Call("SetProductId", request.ProductId);
            javaRequest.Call("SetProductName", request.ProductName);
            javaRequest.Call("SetProductDescription", request.ProductDescription);
            javaRequest.Call("SetCount", request.Count);
            javaRequest.Call("SetMoneyAmount", request.MoneyAmount);
            javaRequest.Call("SetCurrencyAmount", request.CurrencyAmount);
            javaRequest.Call("SetCurrencyName", request.CurrencyName);


            activity.Call("Pay", javaRequest);
        }

        internal static void Login()
        {
            OnUserInfoGet();
            AndroidJavaObject activity = GetActivity();
            activity.Call("Login");
        }

        internal static void Logout()
        {
            OnUserInfoGet();
            AndroidJavaObject activity = GetActivity();
            activity.Call("Logout");
        }
        internal static string GetAgentId()
        {
            AndroidJavaObject activity = GetActivity();
            return activity.Call<string>("AgentId");
        }

        internal static string GetAccountVariant()
        {
            AndroidJavaObject activity = GetActivity();
            return activity.Call<string>("AccountVariant");
        }

        internal static void BehaviourTrigger(BehaviourType behaviour)
        {
            OnUserInfoGet();
            AndroidJavaObject activity = GetActivity();
            activity.Call("OnBehaviourTrigger", behaviour.ToString());
        }

        internal static void BehaviourTriggerParam(BehaviourType behaviour, params string[] arg)
        {
            OnUserInfoGet();
            Debug.Log("BehaviourTriggerParam arg = " + arg);
            AndroidJavaObject activity = GetActivity();
            // The behaviour goes across by its enum name, and arg follows as one Java String[]
            // argument.
            activity.Call("BehaviourTriggerParam", behaviour.ToString(), arg);
        }

        /// <summary>
        /// Blocks on the JNI call and returns Java's boolean directly, with no callback.
        /// </summary>
        internal static bool SDKHasUpdateVoid()
        {
            AndroidJavaObject activity = GetActivity();
            return activity.Call<bool>("SDKHasUpdateVoid");
        }

        internal static bool NeedHotCloud()
        {
            AndroidJavaObject activity = GetActivity();
            return activity.Call<bool>("NeedHotCloud");
        }

        internal static void OpenWebView(string url)
        {
            AndroidJavaObject activity = GetActivity();
            activity.Call("OpenWebView", url);
        }

        internal static void FacebookActive(string activeType)
        {
            AndroidJavaObject activity = GetActivity();
            activity.Call("FacebookActive", activeType);
        }

        /// <summary>
        /// Copies the Java values into the shared ChannelAgent.SdkData instance, so code already
        /// holding that instance sees them.
        /// </summary>
        internal static void GetSdkInfo()
        {
            AndroidJavaObject activity = GetActivity();
            AndroidJavaObject javaSdkInfo = activity.Call<AndroidJavaObject>("GetSdkInfo");
            ChannelAgent.SdkData.FillAndroidDataSource(javaSdkInfo);
        }

        internal static void ConnectSdkGM()
        {
            AndroidJavaObject activity = GetActivity();
            activity.Call("ConnectSdkGM");
        }

        internal static void SdkShared(string sharedType)
        {
            AndroidJavaObject activity = GetActivity();
            activity.Call("SdkShared", sharedType);
        }

        internal static void SetSdkNotify(string notiType, bool needNoti)
        {
            AndroidJavaObject activity = GetActivity();
            activity.Call("SetSdkNotify", notiType, needNoti);
        }

        /// <summary>
        /// Lets the game update ChannelAgent.UserData through userInfoRefreshAction, copies the
        /// updated values into a new Java UserInfo and hands it to Java. The action has to run
        /// before FillAndroidDataSource, or Java would get the values from before the refresh.
        /// </summary>
        static void OnUserInfoGet()
        {
            AndroidJavaObject javaUserData = new AndroidJavaObject("com.nirvana.channelagent.UserInfo");
            ChannelAgent.userInfoRefreshAction(ChannelAgent.UserData);
            ChannelAgent.UserData.FillAndroidDataSource(javaUserData);

            AndroidJavaObject activity = GetActivity();
            activity.Call("OnUserInfoGet", javaUserData);
        }

        /// <summary>
        /// On the first call, fetches the Java accessor singleton and registers javaListener on it;
        /// later calls return the cached object, so the listener is registered once.
        /// </summary>
        static AndroidJavaObject GetActivity()
        {
            if (activity == null)
            {
                AndroidJavaClass accessorClass = new AndroidJavaClass("com.nirvana.channelagent.Accessor");
                activity = accessorClass.CallStatic<AndroidJavaObject>("Singleton");
                activity.Call("SetEventListener", javaListener);
            }
            return activity;
        }

        /// <summary>
        /// Java invokes these methods by name, possibly off Unity's main thread, so each handler
        /// posts its work through ToMainThread.PostTask. An event that arrives while its
        /// ChannelAgent callback is unset is dropped.
        /// </summary>
        class ChannelAgentEventListener : AndroidJavaProxy
        {
            public ChannelAgentEventListener() : base("com.nirvana.channelagent.IEventListener")
            {

            }

            void onInit(string result)
            {
                if (ChannelAgent.initCallback != null)
                {
                    AndroidChannelAgent.initResult = result;
                    ToMainThread.PostTask(() =>
                    {
                        ChannelAgent.initCallback(AndroidChannelAgent.initResult);
                    });
                }
            }

            /// <summary>
            /// All Java fields are read before posting, so the JNI reads happen on the calling
            /// thread; the task checks the callback again because it may have been cleared before
            /// the task runs.
            /// </summary>
            void onLogin(AndroidJavaObject javaLoginData)
            {
                if (ChannelAgent.loginCallback != null)
                {
                    AndroidChannelAgent.loginData = new LoginData();
                    AndroidChannelAgent.loginData.AccountId = javaLoginData.Call<string>("GetAccountId");
                    AndroidChannelAgent.loginData.Token = javaLoginData.Call<string>("GetToken");
                    AndroidChannelAgent.loginData.UserName = javaLoginData.Call<string>("GetUserName");
                    AndroidChannelAgent.loginData.Error = javaLoginData.Call<string>("GetError");
                    AndroidChannelAgent.loginData.DynamicParams = javaLoginData.Call<string[]>("GetDynamicParams");
                    AndroidChannelAgent.loginData.TimeStamp = javaLoginData.Call<string>("GetTimeStamp");


                    Debug.Log("onLogin SetCustomArray ");
                    AndroidJavaObject customArray = javaLoginData.Call<AndroidJavaObject>("GetCustomArray");
                    // Keeps only map entries whose key matches a LoginKey name.
                    AndroidChannelAgent.loginData.CustomArray = AndroidChannelAgent.loginData.SetCustomArray(customArray);


                    ToMainThread.PostTask(() =>
                    {
                        if (ChannelAgent.loginCallback != null)
                        {
                            ChannelAgent.loginCallback(AndroidChannelAgent.loginData);
                        }
                    });
                }
            }

            /// <summary>
            /// A local PayData is captured, so each posted call delivers its own object; only these
            /// four fields are read from Java.
            /// </summary>
            void onPay(AndroidJavaObject javaPayData)
            {
                if (ChannelAgent.payCallback != null)
                {
                    PayData payData = new PayData();
                    payData.SessionId = javaPayData.Call<string>("GetSessionId");
                    payData.TimeStamp = javaPayData.Call<string>("GetTimeStamp");
                    payData.Error = javaPayData.Call<string>("GetError");
                    payData.UserData = javaPayData.Call<string>("GetUserData");

                    ToMainThread.PostTask(() =>
                    {
                        ChannelAgent.payCallback(payData);
                    });
                }
            }

            void onCharge(AndroidJavaObject javaChargeData)
            {
                if (ChannelAgent.chargeCallback != null)
                {
                    AndroidChannelAgent.chargeDate = new ChargeData();
                    AndroidChannelAgent.chargeDate.OpenId = javaChargeData.Call<string>("GetOpenId");
                    AndroidChannelAgent.chargeDate.OpenKey = javaChargeData.Call<string>("GetOpenKey");
                    AndroidChannelAgent.chargeDate.PayToken = javaChargeData.Call<string>("GetPayToken");
                    AndroidChannelAgent.chargeDate.Pf = javaChargeData.Call<string>("GetPf");
                    AndroidChannelAgent.chargeDate.PfKey = javaChargeData.Call<string>("GetPfKey");
                    AndroidChannelAgent.chargeDate.SessionId = javaChargeData.Call<string>("GetSessionId");
                    AndroidChannelAgent.chargeDate.SessionType = javaChargeData.Call<string>("GetSessionType");
                    AndroidChannelAgent.chargeDate.TimeStamp = javaChargeData.Call<string>("GetTimeStamp");
                    AndroidChannelAgent.chargeDate.Url = javaChargeData.Call<string>("GetUrl");
                    AndroidChannelAgent.chargeDate.Error = javaChargeData.Call<string>("GetError");
                    AndroidChannelAgent.chargeDate.OrderId = javaChargeData.Call<string>("GetOrderId");
                    AndroidChannelAgent.chargeDate.ProductId = javaChargeData.Call<string>("GetProductId");
                    AndroidChannelAgent.chargeDate.DynamicParams = javaChargeData.Call<string[]>("GetDynamicParams");
                    ToMainThread.PostTask(() =>
                    {
                        ChannelAgent.chargeCallback(AndroidChannelAgent.chargeDate);
                    });
                }
            }

            /// <summary>
            /// The two overloads let Java report the reason as an object or as a string; here the
            /// object is turned into text with its Java toString when the task runs, and null is
            /// passed through.
            /// </summary>
            void onLogout(AndroidJavaObject reason)
            {
                if (ChannelAgent.logoutCallback != null)
                {
                    ToMainThread.PostTask(() =>
                    {
                        ChannelAgent.logoutCallback(reason != null ? reason.Call<string>("toString") : null);
                    });
                }
            }

            void onLogout(string reason)
            {
                if (ChannelAgent.logoutCallback != null)
                {
                    ToMainThread.PostTask(() =>
                    {
                        ChannelAgent.logoutCallback(reason);
                    });
                }
            }

            /// <summary>
            /// The Java argument is not read; OnUserInfoGet runs on the main thread instead, which
            /// invokes the refresh action, so it runs only when that action is set.
            /// </summary>
            void onRefreshUserInfo(AndroidJavaObject userInfo)
            {
                if (ChannelAgent.userInfoRefreshAction != null)
                {
                    ToMainThread.PostTask(() =>
                    {
                        OnUserInfoGet();
                    });
                }
            }

            void onRequestExit()
            {
                if (ChannelAgent.doExitAction != null)
                {
                    ToMainThread.PostTask(() =>
                    {
                        ChannelAgent.doExitAction();
                    });
                }
            }
        }
    }
}
