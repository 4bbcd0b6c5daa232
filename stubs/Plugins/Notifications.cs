// Stand-in for the notification manager of the Android notifications plug-in: there is no phone
// here, so a scheduled notification is kept and printed, and a cancelled one dropped.
using System.Collections.Generic;
using UnityEngine;

namespace Assets.SimpleAndroidNotifications
{
    public static class NotificationManager
    {
        public static readonly List<NotificationParams> scheduled = new List<NotificationParams>();

        public static int SendCustom(NotificationParams notificationParams)
        {
            scheduled.RemoveAll(n => n.Id == notificationParams.Id);
            scheduled.Add(notificationParams);
            Debug.Log("[Notification] " + notificationParams.Id + " in " + notificationParams.Delay + ": " + notificationParams.Title + " - " + notificationParams.Message);
            return notificationParams.Id;
        }

        public static void Cancel(int id)
        {
            scheduled.RemoveAll(n => n.Id == id);
            Debug.Log("[Notification] " + id + " cancelled");
        }
    }
}
