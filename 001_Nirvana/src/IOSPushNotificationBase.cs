/*
 * Schedules, cancels and lists local notifications with Unity's iOS NotificationServices, mapping
 * NotificationData to LocalNotification and back. The constructor asks for alert and sound
 * permission before anything is scheduled.
 */
using UnityEngine;
using UnityEngine.iOS;
using System;

namespace Nirvana
{
    public class IOSPushNotificationBase : PushBehaviour
    {
        public IOSPushNotificationBase()
        {
            NotificationServices.RegisterForNotifications(
                UnityEngine.iOS.NotificationType.Alert |
                UnityEngine.iOS.NotificationType.Sound);
        }

        /// <summary>
        /// 添加推送通知
        /// </summary>
        ///<param name="data">推送通知数据</param>
        /// <returns>添加是否成功</returns>
        public bool add(NotificationData data)
        {
            // A past time is moved forward by the elapsed whole days, plus 1 for everyDay; everyWeek
            // gains the next whole number of weeks, so it keeps its weekday. A once time only gains
            // the whole days, so it can stay in the past.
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
            LocalNotification notif = new LocalNotification();
            notif.alertBody = data.body;

            // The title goes into alertAction, and query reads it back from there.
            notif.alertAction = data.title;
            notif.fireDate = data.time;
            notif.soundName = LocalNotification.defaultSoundName;
            // A once type leaves repeatInterval at its default value.
            if (data.type.Equals(NotificationType.everyDay.ToString()))
                notif.repeatInterval = CalendarUnit.Day;
            else if (data.type.Equals(NotificationType.everyWeek.ToString()))
                notif.repeatInterval = CalendarUnit.Week;
            notif.repeatCalendar = CalendarIdentifier.ISO8601Calendar;
            NotificationServices.ScheduleLocalNotification(notif);
            // Always returns true; scheduling failures are not reported here.
            return true;
        }

        /// <summary>
        /// 清除已有推送
        /// </summary>
        public void clear()
        {
            // Cancels every scheduled local notification of the app, not only the ones added
            // through this class.
            NotificationServices.CancelAllLocalNotifications();
        }

        /// <summary>
        /// 查询添加了的推送通知数据
        /// </summary>
        /// <returns></returns>
        public NotificationData[] query()
        {
            // Reads the app's scheduled local notifications from NotificationServices.
            var tmpNotifications = NotificationServices.localNotifications;
            int notiCount = tmpNotifications.Length;
            NotificationData[] datas = new NotificationData[notiCount];
            for (int i = 0; i < notiCount; i++)
            {
                datas[i] = new NotificationData();
                datas[i].body = tmpNotifications[i].alertBody;
                datas[i].title = tmpNotifications[i].alertAction;
                datas[i].time = tmpNotifications[i].fireDate;
                // Only daily and weekly repeats map back. Other intervals leave type null, and
                // timeStamp is never filled.
                switch (tmpNotifications[i].repeatInterval)
                {
                    case CalendarUnit.Day:
                        datas[i].type = NotificationType.everyDay.ToString();
                        break;
                    case CalendarUnit.Week:
                        datas[i].type = NotificationType.everyWeek.ToString();
                        break;
                }
            }
            return datas;
        }

        /// <summary>
        /// 增加推送处理函数
        /// </summary>
        public void finish()
        {

        }
    }
}
