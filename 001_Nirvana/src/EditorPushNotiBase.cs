/*
 * Used in the Unity editor, where every call only logs. add applies the same roll-forward of past
 * times as the device classes, so its result can be checked in the log.
 */
using UnityEngine;
using System;

namespace Nirvana
{
    public class EditorPushNotiBase : PushBehaviour
    {
        public EditorPushNotiBase()
        {

        }

        /// <summary>
        /// 添加推送通知
        /// </summary>
        ///<param name="data">推送通知数据</param>
        /// <returns>添加是否成功</returns>
        public bool add(NotificationData data)
        {
            var log = "addNotification_body=" + data.body + "_dateTime=" + data.time.ToString() + "_type=" + (data.type);
            Debug.Log(log);
            // Same rule as on devices: whole elapsed days, plus 1 for everyDay, the next whole number
            // of weeks for everyWeek, and nothing more for once.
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
            Debug.Log("NewDateTime=" + data.time.ToString());
            // Always reports success; nothing is scheduled.
            return true;
        }

        /// <summary>
        /// 清除已有推送
        /// </summary>
        public void clear()
        {
            Debug.Log("clearNotification");
        }

        /// <summary>
        /// 查询添加了的推送通知数据
        /// </summary>
        /// <returns></returns>
        public NotificationData[] query()
        {
            Debug.Log("queryNotification");
            // Always null, so callers must handle a null result.
            return null;
        }

        /// <summary>
        /// 增加推送处理函数
        /// </summary>
        public void finish()
        {
            Debug.Log("finishNotification");
        }
    }
}
