/*
 * Schedules Android reminder notifications when the app pauses or quits, cancels them when it
 * starts or resumes, and offers a coin and heart gift when the app is launched from one.
 * SetNotifications chooses the text and a JSON payload from saved progress, sends it twice on the
 * "reminder" channel, stores both returned ids in PlayerPrefs and saves a random code.
 * CheckIfNotificationOpened parses the launching notification's payload and shows the claim dialog
 * only when its code matches the saved one, then saves -1 so that the same payload no longer
 * matches. OnReturnToGameClaimClick applies the gift held in giftCoin and giftHeart. Everything
 * runs only on Android with SDK level 19 or higher.
 */
using SimpleJSON;
using BayatGames.SaveGameFree;
using RTLTMPro;
using System;
using Unity.Notifications.Android;
using UnityEngine;

public class NotificationManager : MonoBehaviour
{
    public MainMenuManager mainMenuManager;
    public MainLevelManager mainLevelManager;
    public CoinManager coinManager;
    public LifeManager lifeManager;
    public AnalyticsManager analyticsManager;

    public GameObject returnToGameDialog;
    public RTLTextMeshPro txtCoinNumber;
    public RTLTextMeshPro txtHeartNumber;

    /// <summary>
    /// Filled by CheckIfNotificationOpened and read by the claim click; both stay 0 when the app
    /// was not opened from a gift notification.
    /// </summary>
    int giftCoin;
    int giftHeart;

    void Start()
    {
        // The platform is checked first because getSDKInt relies on AndroidJavaClass.
        if (Application.platform == RuntimePlatform.Android && getSDKInt() >= 19)
        {
            // The channel is registered before anything is sent on it. Pending reminders are
            // cancelled after the launch intent has been read.
            RegisterNotificationChannel();
            CheckIfNotificationOpened();
            this.CancelNotification("reminderNotifID_01");
            this.CancelNotification("reminderNotifID_02");

        }
    }

    public void OnReturnToGameClaimClick()
    {
        returnToGameDialog.SetActive(false);
        mainMenuManager.DialogStateClosed();
        mainMenuManager.OnStartButtonClick();
        coinManager.AddCoin(this.giftCoin, true);
        mainLevelManager.audioManager.PlaySound(mainLevelManager.audioManager.coinCollectSFX);
        lifeManager.RecoverHearts(this.giftHeart, false);
        analyticsManager.ResourcesStatus(true, ResourceCurrency.coin, this.giftCoin, ResourceType.gift, "dailyNotification");
        analyticsManager.ResourcesStatus(true, ResourceCurrency.heart, this.giftHeart, ResourceType.gift, "dailyNotification");
    }

    private void SetNotifications()
    {
        // The completed-level count and the claimed-gift count both come from SaveGame and decide
        // which payload, if any, is sent.
        int completedPuzzlesCount = SaveGame.Load<int>("lvl_done_cnt", 0);
        int giftClaimCount = SaveGame.Load<int>("notif_gift_cnt", 0);

        AndroidNotification notification = new AndroidNotification();
        string[] titles = new string[] { "دلمون تنگ شد", "کجایی نیستی", "کم پیدایی", "یه سر بزن بهمون", "خبری ازت نیست" };
        notification.Title = titles[UnityEngine.Random.Range(0, titles.Length)];
        // Random.Range with int arguments excludes the maximum, so the code is between 0 and 1999.
        int code = UnityEngine.Random.Range(0, 2000);

        bool shouldPushNotifcation = false;
        // Under 5 claimed gifts: at most 40 levels done gives 50 coins when the player holds under
        // 90 coins, and otherwise 20. More levels done, still short of the last two, gives 20
        // coins. At 5 or more claims, the payload carries no gift.
        if (giftClaimCount < 5)
        {
            if (completedPuzzlesCount <= 40)
            {
                shouldPushNotifcation = true;
                int coins = coinManager.GetCoins();
                if (coins < 90)
                {
                    notification.Text = "سلام، بزن اینجا تا ۵۰ سکه و ۵ قلب هدیه بگیری و بتونی بازی رو ادامه بدی.";
                    notification.IntentData = "{\"coin\": \"50\", \"heart\": \"5\", \"code\": \"" + code + "\"}";
                }
                else
                {
                    notification.Text = "سلام، بزن اینجا تا ۲۰ سکه و ۵ قلب هدیه بگیری و بتونی بازی رو ادامه بدی.";
                    notification.IntentData = "{\"coin\": \"20\", \"heart\": \"5\", \"code\": \"" + code + "\"}";
                }
            }
            else if (completedPuzzlesCount < mainLevelManager.levels.Length - 2)
            {
                shouldPushNotifcation = true;
                notification.Text = "سلام، بزن اینجا تا ۲۰ سکه و ۵ قلب هدیه بگیری و بازی رو ادامه بدی.";
                notification.IntentData = "{\"coin\": \"20\", \"heart\": \"5\", \"code\": \"" + code + "\"}";
            }
        } else
        {
            if (completedPuzzlesCount < mainLevelManager.levels.Length - 2)
            {
                shouldPushNotifcation = true;
                // -1 matches the default that CheckIfNotificationOpened loads, but the zero coin
                // and heart values then stop any gift.
                code = -1;
                notification.Text = "سلام، بیا سکه رایگان بگیر و بقیه معماها رو حل کن.";
                notification.IntentData = "{\"coin\": \"0\", \"heart\": \"0\", \"code\": \"" + code + "\"}";
            }
        }

        if (shouldPushNotifcation)
        {
            notification.SmallIcon = "icon_small";
            notification.LargeIcon = "icon_large";

            // The same notification is sent for 23 and 47 hours from now, and the returned ids are
            // stored under the keys that CancelNotification reads.
            notification.FireTime = DateTime.Now.AddHours(23);
            PlayerPrefs.SetInt("reminderNotifID_01", AndroidNotificationCenter.SendNotification(notification, "reminder"));
            notification.FireTime = DateTime.Now.AddHours(47);
            PlayerPrefs.SetInt("reminderNotifID_02", AndroidNotificationCenter.SendNotification(notification, "reminder"));
            
            // The code is saved only when something was sent; otherwise the previously saved code
            // stays.
            SaveGame.Save("notif_gift_code", code);
        }
    }

    void OnApplicationPause(bool pause)
    {
        if (Application.platform == RuntimePlatform.Android && getSDKInt() >= 19)
        {
            // Pausing schedules the reminders, and resuming cancels both stored ids.
            if (pause)
            {
                this.SetNotifications();
            }
            else
            {
                this.CancelNotification("reminderNotifID_01");
                this.CancelNotification("reminderNotifID_02");
            }
        }
    }

    void OnApplicationQuit()
    {
        if (Application.platform == RuntimePlatform.Android && getSDKInt() >= 19)
        {
            this.SetNotifications();
        }
    }

    private void CheckIfNotificationOpened()
    {
        // This is null when the app was not launched from a notification, and then nothing
        // happens.
        var notificationIntentData = AndroidNotificationCenter.GetLastNotificationIntent();

        if (notificationIntentData != null)
        {
            var notification = notificationIntentData.Notification;
            String gift = notification.IntentData;
            Debug.Log(gift);

            try
            {
                // The payload values are quoted strings, and AsInt converts them to numbers; a
                // malformed payload lands in the catch block.
                var N = JSON.Parse(gift);
                var coinGift = N["coin"].AsInt;
                var heartGift = N["heart"].AsInt;
                var givenCode = N["code"].AsInt;
                int code = SaveGame.Load<int>("notif_gift_code", -1);

                if (givenCode != code)
                {
                    Debug.Log("notification is opened before.");
                    return;
                }

                // A notification from the branch with 5 or more claims carries 0 for both values
                // and ends here.
                if (coinGift == 0 || heartGift == 0)
                {
                    Debug.Log("notification has no gift.");
                    return;
                }

                returnToGameDialog.SetActive(true);
                txtCoinNumber.text = "" + coinGift;
                txtHeartNumber.text = "" + heartGift;
                giftCoin = coinGift;
                giftHeart = heartGift;

                // The claim counter is increased and the code cleared when the dialog is shown,
                // not when the gift is claimed.
                mainMenuManager.dialogState = DialogState.FreeCoin;
                SaveGame.Save("notif_gift_code", -1);
                int giftClaimCount = SaveGame.Load<int>("notif_gift_cnt", 0);
                SaveGame.Save("notif_gift_cnt", giftClaimCount + 1);
                analyticsManager.CustomEvent("dailyNotificationOpened");
            }
            catch (Exception e)
            {
                Debug.Log(e.StackTrace);
            }

        }
    }

    private void RegisterNotificationChannel()
    {
        // The Id must match the "reminder" channel that SetNotifications passes to
        // SendNotification.
        var channel = new AndroidNotificationChannel()
        {
            Id = "reminder",
            Name = "Reminder Channel",
            Importance = Importance.High,
            Description = "Reminder notifications",
        };
        AndroidNotificationCenter.RegisterNotificationChannel(channel);
    }

    void CancelNotification(string key)
    {
        // -1 means no id is stored for this key.
        var lastNotificationID = PlayerPrefs.GetInt(key, -1);
        if (lastNotificationID != -1)
        {
            try
            {
                // The ids for Scheduled, Delivered and Unknown are all cancelled; for any other
                // status the id is only forgotten.
                if (AndroidNotificationCenter.CheckScheduledNotificationStatus(lastNotificationID) == NotificationStatus.Scheduled)
                {
                    AndroidNotificationCenter.CancelNotification(lastNotificationID);
                }
                else if (AndroidNotificationCenter.CheckScheduledNotificationStatus(lastNotificationID) == NotificationStatus.Delivered)
                {
                    AndroidNotificationCenter.CancelNotification(lastNotificationID);
                }
                else if (AndroidNotificationCenter.CheckScheduledNotificationStatus(lastNotificationID) == NotificationStatus.Unknown)
                {
                    AndroidNotificationCenter.CancelNotification(lastNotificationID);
                }

                // The key is reset so that the next call skips this id.
                PlayerPrefs.SetInt(key, -1);
            }
            catch (Exception e)
            {
                Debug.Log(e.StackTrace);
            }
        }
    }

    private static int getSDKInt()
    {
        // Reads android.os.Build.VERSION.SDK_INT through JNI; the using block disposes of the Java
        // class reference.
        using (var version = new AndroidJavaClass("android.os.Build$VERSION"))
        {
            return version.GetStatic<int>("SDK_INT");
        }
    }
}
