/*
 * Contract shared by the Android, iOS and editor notification classes. NotificationInterface
 * creates one of them per platform and forwards add, clear, query and finish to it.
 */
namespace Nirvana
{
    public interface PushBehaviour
    {
        /// <summary>
        /// 添加推送通知
        /// </summary>
        ///<param name="data">推送通知数据</param>
        /// <returns></returns>
        bool add(NotificationData data);
        /// <summary>
        /// 清除发送已有推送
        /// </summary>
        void clear();
        /// <summary>
        /// 查询上次起动应用时，用户点击了哪些推送
        /// </summary>
        /// <returns></returns>
        NotificationData[] query();
        /// <summary>
        /// 增加推送处理函数 iOS不需 Android适用
        /// </summary>
        void finish();
    }
}
