using System;
using UnityEngine;

namespace Nirvana
{
    [Serializable]
    public class UserInfo
    {
        // 角色Id
        [SerializeField]
        int roleId;
        // 角色Name
        [SerializeField]
        string roleName;
        // 角色等级
        [SerializeField]
        int roleLevel;
        // 职业
        [SerializeField]
        string profession;
        // 服务器Id
        [SerializeField]
        int zoneId;
        // 服务器Name
        [SerializeField]
        string zoneName;
        // 元宝
        [SerializeField]
        int currency;
        // 钻石
        [SerializeField]
        int diamond;
        // Vip等级
        [SerializeField]
        int vip;
        // 工会
        [SerializeField]
        string partyName;
        // 说明
        [SerializeField]
        string sign;
        // 账户Id
        [SerializeField]
        string accountId;
        // 登录Url
        [SerializeField]
        string loginUrl;
        // 充值Url
        [SerializeField]
        string chargeUrl;
        // IP地址
        [SerializeField]
        string ip;
        // 角色创建角色戳
        [SerializeField]
        string roleCreateTime;

        internal UserInfo() { }

        internal string ToJson()
        {
            return JsonUtility.ToJson(this);
        }

#if UNITY_ANDROID && !UNITY_EDITOR
		internal void FillAndroidDataSource(AndroidJavaObject javaUserInfo)
		{
            javaUserInfo.Call("SetRoleId", roleId);
            javaUserInfo.Call("SetRoleName", roleName);
            javaUserInfo.Call("SetRoleLevel", roleLevel);
            javaUserInfo.Call("SetProfession", profession);
            javaUserInfo.Call("SetZoneId", zoneId);
            javaUserInfo.Call("SetZoneName", zoneName);
            javaUserInfo.Call("SetCurrency", currency);
            javaUserInfo.Call("SetDiamond", diamond);
            javaUserInfo.Call("SetVip", vip);
            javaUserInfo.Call("SetPartyName", partyName);
            javaUserInfo.Call("SetSign", sign);
            javaUserInfo.Call("SetAccountId", accountId);
            javaUserInfo.Call("SetLoginUrl", loginUrl);
            javaUserInfo.Call("SetChargeUrl", chargeUrl);
            javaUserInfo.Call("SetIP", ip);
            javaUserInfo.Call("SetRoleCreateTime", roleCreateTime);
		}
#endif

        /* Getter|Setter */

        public int RoleId { get { return roleId; } set { roleId = value; } }
        public string RoleName { get { return roleName; } set { roleName = value; } }
        public int RoleLevel { get { return roleLevel; } set { roleLevel = value; } }
        public string Profession { get { return profession; } set { profession = value; } }
        public int ZoneId { get { return zoneId; } set { zoneId = value; } }
        public string ZoneName { get { return zoneName; } set { zoneName = value; } }
        public int Currency { get { return currency; } set { currency = value; } }
        public int Diamond { get { return diamond; } set { diamond = value; } }
        public int Vip { get { return vip; } set { vip = value; } }
        public string PartyName { get { return partyName; } set { partyName = value; } }
        public string Sign { get { return sign; } set { sign = value; } }
        public string AccountId { get { return accountId; } set { accountId = value; } }
        public string LoginUrl { get { return loginUrl; } set { loginUrl = value; } }
        public string ChargeUrl { get { return chargeUrl; } set { chargeUrl = value; } }
        public string IP { get { return ip; } set { ip = value; } }
        public string RoleCreateTime { get { return roleCreateTime; } set { roleCreateTime = value; } }
    }
}
