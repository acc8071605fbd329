using System;
using UnityEngine;

namespace Nirvana
{
    [SerializeField]
    public class NotificationData
    {
        /// <summary>
        /// 推送间隔类型
        /// </summary>
        [SerializeField]
        public string type;
        /// <summary>
        /// 推送时间
        /// </summary>
        public DateTime time;
        /// <summary>
        /// 推送内容
        /// </summary>
        [SerializeField]
        public string body;
        /// <summary>
        /// 推送标题
        /// </summary>
        [SerializeField]
        public string title;
        /// <summary>
        /// 推送时间戳
        /// </summary>
        [SerializeField]
        public uint timeStamp;
    }


    public class NotificationInterface
    {
        static private PushBehaviour behaviour;

        static PushBehaviour singleton()
        {
            if (behaviour == null)
            {
#if UNITY_ANDROID && !UNITY_EDITOR
                behaviour = new AndroidPushNotiBase();
#elif UNITY_IOS && !UNITY_EDITOR
                behaviour = new IOSPushNotificationBase();
#elif UNITY_EDITOR
                behaviour = new EditorPushNotiBase();
#endif
            }
            return behaviour;
        }
        /// <summary>
        /// 添加推送通知
        /// </summary>
        ///<param name="data">推送通知数据</param>
        /// <returns></returns>
        static public int setNotification(NotificationData[] data)
        {
            int failCount = 0;
            int len = data.Length;
            for (int i = 0; i < len; i++)
            {
                if (!singleton().add(data[i]))
                {
                    failCount++;
                }
            }
            return failCount;
        }
        /// <summary>
        /// 清除发送已有推送
        /// </summary>
        static public void clear()
        {
            singleton().clear();
        }
        /// <summary>
        /// 查询上次起动应用时，用户点击了哪些推送
        /// </summary>
        /// <returns></returns>
        static public NotificationData[] query()
        {
            return singleton().query();
        }
        /// <summary>
        /// 增加推送处理函数 iOS不需 Android适用
        /// </summary>
        static public void finish()
        {
            singleton().finish();
        }

        static public DateTime stamp2date(string stamp)
        {
            var startTime = TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1));
            long lTime = long.Parse(stamp + "0000000");
            TimeSpan toNow = new TimeSpan(lTime);
            return startTime.Add(toNow);
        }

    }


}
