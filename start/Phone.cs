// The phone the start runs the game on: its options (ads on offer, no internet) and the app closed
// and opened again on it, hours later on its clock.
using System;
using System.Linq;
using Unity.Notifications.Android;
using UnityEngine;

public static class Phone
{
    /// <summary>The app's launches so far; each seeds Random anew, as a new run of the app on a phone does.</summary>
    static int launches = 1;

    /// <summary>The start's arguments, which each launch applies again.</summary>
    static string[] options = new string[0];

    /// <summary>The start's options for the phone: the ad networks have ads to give (--ads), no internet (--offline).</summary>
    public static void Options(string[] args)
    {
        options = args;
        TapsellPlusSDK.TapsellPlus.HostAdAvailable = Tapligh.Reward.HostAdAvailable = TaplighNative.Native.HostAdAvailable = args.Contains("--ads");
        if (args.Contains("--offline")) Application.internetReachability = NetworkReachability.NotReachable;
    }

    /// <summary>
    /// Closes the app (its quit is sent) and opens it again on the same saves and phone, the hours
    /// later on the phone's clock: plainly, or from a delivered reminder as a player tapping it (or
    /// from the reminder it was last opened from, once more).
    /// </summary>
    public static void Reopen(float hours, int reminder)
    {
        Host.ApplicationQuit();
        TimeSpan later = AndroidNotificationCenter.Clock() - DateTime.Now + TimeSpan.FromHours(hours);
        AndroidNotificationCenter.Clock = () => DateTime.Now + later;
        Console.WriteLine("  the phone's clock: " + AndroidNotificationCenter.Clock().ToString("yyyy-MM-dd HH:mm"));
        if (reminder != AndroidNotificationCenter.GetLastNotificationIntent()?.Id)
        {
            if (reminder != -1 && AndroidNotificationCenter.CheckScheduledNotificationStatus(reminder) != NotificationStatus.Delivered)
            {
                Console.WriteLine("  no delivered reminder #" + reminder + ": the app opens plainly");
                reminder = -1;
            }
            AndroidNotificationCenter.HostOpenAppFrom(reminder);
        }
        // The ad services start again with the app; the phone's notifications stay.
        TapsellPlusSDK.TapsellPlus.HostReset();
        Tapligh.Reward.HostReset();
        TaplighNative.Native.HostReset();
        Scene.Build(Application.persistentDataPath, Application.platform == RuntimePlatform.Android);
        UnityEngine.Random.InitState(++launches);
        Options(options);
        Host.Frame();
    }
}
