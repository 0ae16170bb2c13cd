// Stand-in for the phone's notification service behind Unity's Mobile Notifications package for
// Android (Unity.Notifications.Android). It keeps the sent notifications: Scheduled until their
// FireTime has passed on the clock, then Delivered; cancelled ones are forgotten (Unknown). Each
// notification it is given or loses is logged (id, title, text, fire time), as the phone's list shows it.
using System;
using System.Collections.Generic;

namespace Unity.Notifications.Android
{
    public enum Importance { Default, High }

    public enum NotificationStatus { Unknown, Scheduled, Delivered }

    public struct AndroidNotification
    {
        public string Title { get; set; }
        public string Text { get; set; }
        public string SmallIcon { get; set; }
        public string LargeIcon { get; set; }
        public string IntentData { get; set; }
        public DateTime FireTime { get; set; }
    }

    public struct AndroidNotificationChannel
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public Importance Importance { get; set; }
    }

    public class AndroidNotificationIntentData
    {
        public int Id { get; set; }
        public string Channel { get; set; }
        public AndroidNotification Notification { get; set; }
    }

    public static class AndroidNotificationCenter
    {
        static readonly Dictionary<string, AndroidNotificationChannel> channels = new Dictionary<string, AndroidNotificationChannel>();
        static readonly Dictionary<int, AndroidNotificationIntentData> kept = new Dictionary<int, AndroidNotificationIntentData>();
        static AndroidNotificationIntentData openedFrom;
        static int lastId;

        public static void RegisterNotificationChannel(AndroidNotificationChannel channel)
        {
            channels[channel.Id] = channel;
        }

        public static int SendNotification(AndroidNotification notification, string channelId)
        {
            if (!channels.ContainsKey(channelId))
                throw new ArgumentException("notification channel not registered: " + channelId);
            int id = ++lastId;
            kept[id] = new AndroidNotificationIntentData { Id = id, Channel = channelId, Notification = notification };
            Log("added", kept[id]);
            return id;
        }

        public static NotificationStatus CheckScheduledNotificationStatus(int id)
        {
            if (!kept.TryGetValue(id, out var data))
                return NotificationStatus.Unknown;
            return Clock() < data.Notification.FireTime ? NotificationStatus.Scheduled : NotificationStatus.Delivered;
        }

        public static void CancelNotification(int id)
        {
            if (kept.Remove(id, out var data))
                Log("removed", data);
        }

        static void Log(string change, AndroidNotificationIntentData data)
        {
            UnityEngine.Debug.Log("Phone notification " + change + ": #" + data.Id + " \"" + data.Notification.Title + "\" \""
                + data.Notification.Text + "\" fires " + data.Notification.FireTime.ToString("yyyy-MM-dd HH:mm"));
        }

        // Null unless the app was opened from a notification.
        public static AndroidNotificationIntentData GetLastNotificationIntent()
        {
            return openedFrom;
        }

        // ---- Host part, not the package's API ----

        // The phone's clock that decides Scheduled or Delivered.
        public static Func<DateTime> Clock = () => DateTime.Now;

        // The notifications the service keeps, by id (for tests and the start to read).
        public static IReadOnlyDictionary<int, AndroidNotificationIntentData> HostNotifications => kept;

        // The player opens the app from the kept notification with this id; any other id (e.g. -1)
        // means the app is opened normally, and GetLastNotificationIntent returns null.
        public static void HostOpenAppFrom(int id)
        {
            kept.TryGetValue(id, out openedFrom);
        }

        // Clears all state: channels, notifications, ids, the opening notification and the clock.
        public static void HostReset()
        {
            channels.Clear();
            kept.Clear();
            openedFrom = null;
            lastId = 0;
            Clock = () => DateTime.Now;
        }
    }
}
