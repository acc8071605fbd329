/*
 * Carries the outcome of a login. AndroidChannelAgent's onLogin fills it field by field from a
 * Java object, while CreateByJson builds one from JSON with Unity's JsonUtility. Custom values
 * live in a dictionary keyed by LoginKey; JsonUtility does not handle dictionaries, so JSON
 * carries them as two parallel string arrays that CreateByJson pairs up, and the Java path
 * converts a Java map through SetCustomArray.
 */
namespace Nirvana
{
    using UnityEngine;
    using System.Collections.Generic;

    [System.Serializable]
    public class LoginData
    {
        #region Field

        /// <summary>
        /// SerializeField lets JsonUtility fill these private fields by their field names.
        /// </summary>
        [SerializeField] private string accountId = string.Empty;
        [SerializeField] private string token = string.Empty;
        [SerializeField] private string userName = string.Empty;
        [SerializeField] private string error = string.Empty;
        [SerializeField] private string timeStamp = string.Empty;
        /// <summary>
        /// Parallel arrays: the key at each index names a LoginKey, and the value at the same index
        /// belongs to it.
        /// </summary>
        [SerializeField] public string[] customKeyArray;
        [SerializeField] public string[] customValueArray;

        /// <summary>
        /// 自定义参数。
        /// </summary>
        private Dictionary<LoginKey, string> custom = new Dictionary<LoginKey, string>();

        /// <summary>
        /// 不推荐使用。
        /// </summary>
        [System.Obsolete]
        private string notNeedPhp = string.Empty;

        /// <summary>
        /// 不推荐使用。
        /// </summary>
        [System.Obsolete]
        private string accountType = string.Empty;

        /// <summary>
        /// 不推荐使用。
        /// </summary>
        [System.Obsolete]
        private string fcmFlag = string.Empty;

        #endregion

        public LoginData()
        { }

        /// <summary>
        /// Parses the JSON, then adds one dictionary entry per index up to the length of the
        /// shorter array. Example: three keys and two values give two entries, and the third key is
        /// ignored. Enum.Parse throws ArgumentException for a key that is not a LoginKey name, and
        /// Dictionary.Add throws on a repeated key; either one aborts the whole call. If either
        /// array is missing, no entries are added.
        /// </summary>
        internal static LoginData CreateByJson(string jsonData)
        {
            LoginData logindata = JsonUtility.FromJson<LoginData>(jsonData);         
            if (logindata.customKeyArray != null && logindata.customValueArray != null)
            {
                for (int i = 0; i < logindata.customKeyArray.Length && i < logindata.customValueArray.Length; i++)
                {                   
                    LoginKey lkey = (LoginKey)System.Enum.Parse(typeof(LoginKey), logindata.customKeyArray[i]);                  
                    string value = logindata.customValueArray[i];
                    logindata.custom.Add(lkey, value);
                }
            }
            return logindata;          
        }

        /// <summary>
        /// Lists the scalar fields and the lengths of the two custom arrays, giving 0 for a null
        /// array.
        /// </summary>
        public override string ToString()
        {
            return string.Format(
                 "Nirvana.LoginData:\n" +
                 "accountId={0}\n" +
                 "token={1}\n" +
                 "userName={2}\n" +
                 "error={3}\n" +
                 "timeStamp={4}\n" +
                 "customArrayCount={5}\n" +
                 "customArrayCount={6}"
                 ,
                 accountId,
                 token,
                 userName,
                 error,
                 timeStamp,
                 customKeyArray != null ? customKeyArray.Length : 0,
                 customValueArray != null ? customValueArray.Length : 0);
                
        }


        #region Property

        /// <summary>
        /// 自定义参数。
        /// </summary>
        public Dictionary<LoginKey, string> CustomArray
        {
            get { return custom; }
            internal set { this.custom = value; }
        }
              
        /// <summary>
        /// Builds a new dictionary without touching this object; the caller assigns the result to
        /// CustomArray. It casts each integer from 0 up to, but not including, LoginKey.count to
        /// LoginKey and asks the Java map for that name with containsKey and get. Example: with
        /// count at 3, values 0, 1 and 2 are looked up; names missing from the map are left out,
        /// and other map keys are never read.
        /// </summary>
        internal Dictionary<LoginKey, string> SetCustomArray(AndroidJavaObject map)
        {
			Dictionary<LoginKey, string> custom = new Dictionary<LoginKey, string>();

            for (int i = 0; i < (int)LoginKey.count; i++)
            {
                if (map.Call<bool>("containsKey", ((LoginKey)i).ToString()) == true)
                {
                    custom.Add((LoginKey)i, map.Call<string>("get", ((LoginKey)i).ToString()));
                }
            }
            return custom;
        }


        /// <summary>
        /// 登录的第三方帐号ID，开发者可基于此ID 同游戏账号ID 或服务器端账号ID 进行绑定和管理。不得为空。
        /// </summary>
        public string AccountId
        {
            get { return accountId; }
            internal set { this.accountId = value; }
        }

        /// <summary>
        /// 用于标识登录状态的验证码，开发者可基于此验证码 与第三方游戏服务器进行交互。
        /// </summary>
        public string Token
        {
            get { return token; }
            internal set { this.token = value; }
        }

        /// <summary>
        /// 玩家在平台上的昵称或账号。 
        /// </summary>
        public string UserName
        {
            get { return userName; }
            internal set { this.userName = value; }
        }

        /// <summary>
        /// 登录操作是否成功的标识，若返回错误信息首先确认SDK 配置是否正确，返回值为空则登录成功，
        /// 若接入应用则确认自有账号系统是否正确创建 信息，且此信息返回给SDK，详细信息请参考常见错误Code。
        /// </summary>
        public string Error
        {
            get { return error; }
            internal set { this.error = value; }
        }

        /// <summary>
        /// 登录操作返回的时间戳。
        /// </summary>
        public string TimeStamp
        {
            get { return timeStamp; }
            internal set { this.timeStamp = value; } 
        }

        /// <summary>
        /// 不推荐使用。
        /// </summary>
        [System.Obsolete]
        public string NotNeedPhp
        {
            get { return notNeedPhp; }
            internal set { this.notNeedPhp = value; }
        }

        /// <summary>
        /// 不推荐使用。
        /// </summary>
        [System.Obsolete]
        public string AccountType
        {
            get { return accountType; }
            internal set { this.accountType = value; }
        }

        /// <summary>
        /// 不推荐使用。
        /// </summary>
        [System.Obsolete]
        public string FcmFlag
        {
            get { return fcmFlag; }
            internal set { fcmFlag= value; }
        }

        /// <summary>
        /// Stays null unless onLogin assigns it; CreateByJson never fills it, because JsonUtility
        /// does not serialize properties.
        /// </summary>
        public string[] DynamicParams
        {
            get;
            internal set;
        }

        #endregion

    }
}
