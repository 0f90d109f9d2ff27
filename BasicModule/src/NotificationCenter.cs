/*
 * Broadcasts keyed notifications through one shared delegate on a single lazily created instance.
 * NCConst holds the keys in use.
 */
using System;

namespace BasicModule
{
    /// <summary>
    /// 通知中心
    /// </summary>
    public class NotificationCenter
    {
        private static NotificationCenter _center;

        public delegate void AcceptNotificationLiserHandler(String key, params object[] obj);
        /// <summary>
        /// A public field, not an event, so assigning with = replaces all earlier listeners, while
        /// += adds one more.
        /// </summary>
        public AcceptNotificationLiserHandler AcceptNotificationLiser;

        public static NotificationCenter GetInstance()
        {
            if (_center == null)
            {
                _center = new NotificationCenter();
            }

            return _center;
        }

        public void AddNotification(string key, params object[] objs)
        {
            if (AcceptNotificationLiser != null)
            {
                // Listeners run on the caller's thread before AddNotification returns. With no
                // listener attached, the notification is simply dropped.
                AcceptNotificationLiser(key, objs);
            }
        }
    }

    public class NCConst
    {
        /// <summary>
        /// 消息已读
        /// </summary>
        public const string MESSAGEISREAD = "MessageIsRead";

        /// <summary>
        /// 修改HeightWeight
        /// </summary>
        public const string EDITHEIGHTWEIGHT = "EditHeightWeight";

        /// <summary>
        /// 复制评价
        /// </summary>
        public const string COPYEVALUATION = "CopyEvaluation";
    }
}
