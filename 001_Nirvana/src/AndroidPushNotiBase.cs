/*
 * Schedules, clears and queries local notifications through a Java adapter, exchanging
 * NotificationData as JSON.
 */
using UnityEngine;
using System;

namespace Nirvana
{
    public class AndroidPushNotiBase : PushBehaviour
    {
        AndroidJavaObject localNotificationAdapter;

        public AndroidPushNotiBase()
        {
            localNotificationAdapter = new AndroidJavaObject("com.nirvana.nativeaccess.LocalNotification.locaNotificationAdapter");
            // The adapter's static init runs once per instance, before any add, clear or query.
            localNotificationAdapter.CallStatic("init");
        }

        /// <summary>
        /// 添加推送通知
        /// </summary>
        ///<param name="data">推送通知数据</param>
        /// <returns>添加是否成功</returns>
        public bool add(NotificationData data)
        {
            // A past time is moved forward by the whole days elapsed, plus 1 for everyDay; everyWeek
            // gains the next whole number of weeks, so it keeps its weekday. For example, a daily time
            // 10 days 5 hours ago gains 11 days and lands 19 hours ahead, a weekly one gains 14 days,
            // while a once time stays 5 hours in the past.
            if (data.time < System.DateTime.Now)
            {
                var tmpTime = System.DateTime.Now - data.time;
                int addDay = 0;
                if (data.type.Equals(NotificationType.everyDay.ToString()))
                    addDay = 1;
                else if (data.type.Equals(NotificationType.everyWeek.ToString()))
                    addDay = 7 - tmpTime.Days % 7;
                var tmpS = new TimeSpan(tmpTime.Days + addDay, 0, 0, 0);
                data.time = data.time + tmpS;
            }

            // Filled only when zero, as seconds since the Unix epoch taken in local time.
            // JsonUtility does not write DateTime fields, so timeStamp is how the time reaches
            // Java.
            if (data.timeStamp == 0)
            {
                var startTime = TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1));
                data.timeStamp = (uint)(data.time - startTime).TotalSeconds;
            }

            var dataAndroid = JsonUtility.ToJson(data);
            return localNotificationAdapter.CallStatic<bool>("add", dataAndroid);
        }

        /// <summary>
        /// 清除已有推送
        /// </summary>
        public void clear()
        {
            localNotificationAdapter.CallStatic("clear");
        }

        /// <summary>
        /// 查询添加了的推送通知数据
        /// </summary>
        /// <returns></returns>
        public NotificationData[] query()
        {
            var jsonInfos = localNotificationAdapter.CallStatic<string[]>("query");

            // A null from Java gives null, not an empty array.
            if (jsonInfos == null)
                return null;

            NotificationData[] infos = new NotificationData[jsonInfos.Length];
            for (int i = 0; i < jsonInfos.Length; i++)
            {
                infos[i] = JsonUtility.FromJson<NotificationData>(jsonInfos[i]);
            }

            return infos;
        }

        /// <summary>
        /// 增加推送处理函数
        /// </summary>
        public void finish()
        {
            localNotificationAdapter.CallStatic("finish");
        }
    }
}
