// Stand-in for Assets.SimpleAndroidNotifications (Android plug-in, not in the repo): keeps and prints the scheduled notifications.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.SimpleAndroidNotifications
{
    public enum NotificationIcon
    {
        Bell
    }

    public class NotificationParams
    {
        public int Id;
        public TimeSpan Delay;
        public string Title, Message, Ticker, LargeIcon;
        public bool Sound, Vibrate, Light;
        public NotificationIcon SmallIcon;
        public Color SmallIconColor;
    }

    public static class NotificationManager
    {
        public static readonly List<NotificationParams> scheduled = new List<NotificationParams>();

        /// <summary>
        /// This stub only records and prints the notification, whereas the plug-in schedules an
        /// Android notification to appear after Delay.
        /// </summary>
        public static void SendCustom(NotificationParams notificationParams)
        {
            scheduled.Add(notificationParams);
            EngineLoop.Device("notification scheduled: " + notificationParams.Title + " in " + notificationParams.Delay.TotalHours + " h");
        }

        public static void CancelAll()
        {
            scheduled.Clear();
            EngineLoop.Device("notifications cancelled");
        }
    }
}
