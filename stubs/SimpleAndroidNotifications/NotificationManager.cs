// Stand-in for the Simple Android Notifications asset: keeps and logs the pending notifications.
using System.Collections.Generic;
using UnityEngine;

namespace Assets.SimpleAndroidNotifications
{
    public static class NotificationManager
    {
        private static readonly Dictionary<int, NotificationParams> s_pending = new Dictionary<int, NotificationParams>();

        public static IReadOnlyDictionary<int, NotificationParams> pending => s_pending;

        /// <summary>
        /// Only stored and logged; the asset schedules a real Android notification.
        /// </summary>
        public static void Send(NotificationParams p)
        {
            s_pending[p.Id] = p;
            Debug.Log("Notification " + p.Id + " in " + p.Delay + ": " + p.Message);
        }

        public static void Cancel(int id)
        {
            if (s_pending.Remove(id))
                Debug.Log("Notification " + id + " cancelled");
        }
    }
}
