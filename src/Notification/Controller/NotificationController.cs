/*
 * Keeps a single NotificationController in instance; a second one throws in Awake.
 */
using UnityEngine;

namespace Zenlavio.Notification.Controller
{
    /// <summary>
    /// 消息通知控制器。
    /// </summary>
    public class NotificationController : MonoBehaviour
    {
        public static NotificationController instance = null;

        void Awake()
        {
            if (instance != null)
            {
                throw new System.Exception("NotificationController must be singleton");
            }
            instance = this;
        }
    }
}
