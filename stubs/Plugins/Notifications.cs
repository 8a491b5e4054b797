// Stand-in for local notifications through the Android native plugin (AndroidNotificationManager,
// AndroidNotificationBuilder): no device here. The scheduled notifications are kept and printed. The notification
// that launched the app is the id in the environment variable NOTIFICATION_LAUNCH_ID (0 when unset), until it is
// cancelled.
using System;
using System.Collections.Generic;
using UnityEngine;

public class AndroidNotificationBuilder
{
    public readonly int id, time;
    public readonly string title, message;
    public string icon, sound;
    public bool vibration;

    public AndroidNotificationBuilder(int id, string title, string message, int time)
    {
        this.id = id; this.title = title; this.message = message; this.time = time;
    }
    public void SetIconName(string name) => icon = name;
    public void SetSoundName(string name) => sound = name;
    public void SetVibration(bool value) => vibration = value;
}

public class AndroidNotificationManager : SA_Singleton<AndroidNotificationManager>
{
    internal static bool launchCleared;
    public readonly List<AndroidNotificationBuilder> scheduled = new List<AndroidNotificationBuilder>();
    public event Action<int> OnNotificationIdLoaded;

    static int LaunchId => int.TryParse(Environment.GetEnvironmentVariable("NOTIFICATION_LAUNCH_ID"), out int id) ? id : 0;

    public void ScheduleLocalNotification(AndroidNotificationBuilder builder)
    {
        scheduled.RemoveAll(n => n.id == builder.id);
        scheduled.Add(builder);
        Debug.Log("Notification " + builder.id + " in " + builder.time + " s: " + builder.title + " - " + builder.message);
    }

    public void LocadAppLaunchNotificationId()
    {
        OnNotificationIdLoaded?.Invoke(launchCleared ? 0 : LaunchId);
    }

    public void CancelLocalNotification(int id, bool clearFromDevice)
    {
        scheduled.RemoveAll(n => n.id == id);
        if (id == LaunchId) launchCleared = true;
    }

    public void CancelAllLocalNotifications()
    {
        scheduled.Clear();
        Debug.Log("Notifications cancelled");
    }
}
