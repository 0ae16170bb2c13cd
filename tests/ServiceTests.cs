// Ads, reminders and the rating dialog, played through the start's scene on the services' stand-ins.
using System.Linq;
using BayatGames.SaveGameFree;
using TapsellPlusSDK;
using Unity.Notifications.Android;
using UnityEngine;
using Xunit;

/// <summary>
/// Ads and reminders run only when Start gets android: true; tests read their effects from the
/// host's call lists and log.
/// </summary>
public class ServiceTests : Play
{
    static AdManager Ads => Shared<AdManager>();
    static NotificationManager Reminders => Shared<NotificationManager>();
    static AskForVote Vote => Shared<AskForVote>();
    /// <summary>
    /// This is the network AdManager picked most recently; LINQ's Last throws if nothing was
    /// picked.
    /// </summary>
    static string Chosen => Host.Log.Last(l => l.StartsWith("selected "));
    /// <summary>
    /// Counts only the requests made since the last TapsellPlus reset, which Start performs.
    /// </summary>
    static int Requests => TapsellPlus.HostCalls.Count(c => c.StartsWith("requestRewardedVideo"));
    static bool Online { set => Application.internetReachability = value ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable; }

    static void SetPriority(int network, string text)
    {
        // Priorities change through the same controls a player uses: the dropdown picks the
        // network index, the field holds the text, and the button applies them.
        Ads.adNetworkDropdown.value = network;
        Ads.inputPriority.text = text;
        Ads.OnChangePriorityButtonClick();
    }

    /// <summary>Sends the app to the background and back; returns the gifts of the reminders it scheduled.</summary>
    static string[] PauseAndResume()
    {
        Host.ApplicationPause(true);
        // The gifts are read before resuming, because resuming cancels every scheduled reminder.
        string[] gifts = AndroidNotificationCenter.HostNotifications.Values.Select(n => n.Notification.IntentData).ToArray();
        Host.ApplicationPause(false);
        Assert.Empty(AndroidNotificationCenter.HostNotifications);
        return gifts;
    }

    /// <summary>Sends the app to the background, then opens it again from its first reminder.</summary>
    static void ReopenFromReminder()
    {
        Host.ApplicationPause(true);
        // Opening from the first reminder and then restarting while keeping saves plays a launch
        // from a notification.
        AndroidNotificationCenter.HostOpenAppFrom(AndroidNotificationCenter.HostNotifications.Keys.First());
        Start(android: true, keepSaves: true);
    }

    // ---- uses ----

    [Fact]
    public void LevelStartAsksForAVideoThatRewardsAndClosesAndTheBannerGoesWithTheAdFreeFlag()
    {
        Start(android: true);
        TapsellPlus.HostAdAvailable = true;
        Ads.testDropdown.value = 2;
        // Test dropdown value 2 selects zone 2, which the request line below shows.
        Ads.OnTPlusTestDropdownChanged();
        OpenCarousel(); Host.Wait(0.5f);
        // Online on Android with no ad-free flag, the carousel shows the banner.
        Assert.True(TapsellPlus.HostBannerShown);
        Host.Tap(Vector2.zero); // the level starts online
        Assert.Equal("requestRewardedVideo YOUR_TAPSELL_ZONE_ID_2", TapsellPlus.HostCalls.Last());
        Host.Frame();
        // With property02 saved as 1, watching the ad brings the hearts back to full.
        SaveGame.Save("property02", 1);
        Shared<LifeManager>().OnWatchAdButtonClick();
        Host.Frame();
        Assert.Equal(Scene.MaxHearts, Hearts);
        Assert.Equal(3, Requests); // the reward and the close each ask for the next video

        SaveGame.Save("ad_removed", true);
        // The saved ad-free flag makes this call hide the banner.
        Ads.AdRemovedByPurchase();
        Assert.False(TapsellPlus.HostBannerShown);
    }

    [Fact]
    public void RemindersAreScheduledOnPauseCancelledOnResumeAndOneOpensItsGiftOnce()
    {
        Start(android: true);
        Host.ApplicationPause(true);
        var sent = AndroidNotificationCenter.HostNotifications.Values.ToArray();
        // Two reminders fire about 23 and 47 hours ahead, rounded to whole hours.
        Assert.Equal(new[] { 23, 47 }, sent.Select(n => (int)System.Math.Round((n.Notification.FireTime - System.DateTime.Now).TotalHours)));
        int code = SaveGame.Load<int>("notif_gift_code", -1);
        // The first reminder carries the code saved as notif_gift_code, which the game uses to
        // tell a gift already claimed.
        Assert.Equal("{\"coin\": \"50\", \"heart\": \"5\", \"code\": \"" + code + "\"}", sent[0].Notification.IntentData);
        Host.ApplicationPause(false);
        Assert.Empty(AndroidNotificationCenter.HostNotifications);

        SaveGame.Save("property02", 1);
        ReopenFromReminder();
        Assert.True(Reminders.returnToGameDialog.activeSelf);
        Assert.Equal("50", Reminders.txtCoinNumber.text);
        Assert.Equal("5", Reminders.txtHeartNumber.text);
        Reminders.OnReturnToGameClaimClick();
        Assert.Equal(50, Coins);
        // Claiming adds 50 coins, fills the hearts and returns to the carousel.
        Assert.Equal(Scene.MaxHearts, Hearts);
        Assert.False(Reminders.returnToGameDialog.activeSelf);
        Assert.True(Scene.Selector.gameObject.activeSelf);

        Start(android: true, keepSaves: true); // opened again from the same reminder
        Assert.False(Reminders.returnToGameDialog.activeSelf);
    }

    [Fact]
    public void AfterPlace25TheVoteOpensStarsLightByTapAndDragAndFiveStarsVoteThenContinue()
    {
        // 24 other levels are done, so winning 006 makes the 25th, and the rating dialog opens in
        // place of the carousel.
        foreach (Level l in Main.levels.Where(l => l.levelNumber != "006").Take(24)) SaveGame.Save("lvl" + l.levelNumber, true);
        Start(keepSaves: true);
        OpenCarousel(); Host.Wait(0.5f);
        Host.Tap(Vector2.zero);
        var level = (Level_006_manager)Current;
        level.onCherryClick(); level.onPineappleClick(); level.onConfirmClick();
        Host.Wait(10);
        Assert.True(Vote.gameObject.activeSelf);
        Assert.False(Scene.Selector.gameObject.activeSelf);
        Assert.Equal(MenuState.levelSelection, Menu.menuState);

        Tap(Vote.starsCollider[2]); Host.Wait(4);
        // A tap on the third star lights three gold stars and leaves the fourth gray.
        Assert.Equal(new[] { "gold", "gold", "gold", "gray" }, Vote.starsCollider.Select(s => s.GetComponent<Animator>().triggers.Last()).Take(4));
        Assert.Equal(new[] { 2 }, Enumerable.Range(0, 5).Where(i => Vote.moods[i].activeSelf));
        // Mood 2 shows, and the vote button stays hidden below five stars.
        Assert.False(Vote.btnVoteDouble.activeSelf);
        Drag(Vote.starsCollider[0], Vote.starsCollider[4]); Host.Wait(2);
        // Dragging from the first star to the fifth lights all five, shows mood 4 and brings up
        // the vote button.
        Assert.Equal(new[] { 4 }, Enumerable.Range(0, 5).Where(i => Vote.moods[i].activeSelf));
        Assert.True(Vote.btnVoteDouble.activeSelf);

        Vote.OnVoteButtonClick();
        Assert.Contains("OpenURL: https://cafebazaar.ir/app/com.example.puzzle", Host.Log);
        Vote.OnContinueButtonClick();
        Assert.False(Vote.gameObject.activeSelf);
        Assert.True(Scene.Selector.gameObject.activeSelf);
    }

    [Fact]
    public void TheRatingStageOutlivesARestartOnTheSameSavesButNotAFreshInstall()
    {
        // Each completed rating moves the saved stage on one; a fresh install starts again at
        // stage01.
        Assert.Equal("stage01", Rate());
        Start(keepSaves: true);
        Assert.Equal("stage02", Rate());
        Start();
        Assert.Equal("stage01", Rate());
    }

    /// <summary>Opens the rating dialog, gives it one star and continues; returns the stage it reports.</summary>
    static string Rate()
    {
        Vote.gameObject.SetActive(true);
        Tap(Vote.starsCollider[0]); Host.Wait(1.2f);
        Vote.OnContinueButtonClick();
        // The substring takes seven characters after the prefix, the length of "stage01".
        return Host.Log.Last(l => l.StartsWith("Analytics: Vote:")).Substring("Analytics: Vote:".Length, "stage01".Length);
    }

    // ---- rules ----

    [Fact]
    public void ChoiceByPriorityTiesGoToTheLeastShownAndAFailureCostsFivePointsFadingOnePerChoice()
    {
        Start(android: true);
        TapsellPlus.HostAdAvailable = true;
        Ads.RequestVideo(true);
        // At first only TapsellPlus has a priority.
        Assert.Equal("selected TPLUS", Chosen); // the only network with a priority
        // Network index 1 is Tapligh, so the two networks now tie at priority 1.
        SetPriority(1, "1"); // Tapligh ties with TapsellPlus
        Host.Frame();
        Ads.ShowVideo(true, null, null);
        Host.Frame(); // TapsellPlus shown once
        Ads.RequestVideo(true); // Tapligh, shown less, is not set up yet: it fails and the request moves on
        // Both picks are logged: the failed Tapligh choice first, then TapsellPlus.
        Assert.Equal(new[] { "selected TAPLIGH", "selected TPLUS" }, Host.Log.Where(l => l.StartsWith("selected ")).TakeLast(2));
        for (int i = 0; i < 4; i++)
        {
            Ads.RequestVideo(true);
            // While the failure's penalty fades, TapsellPlus wins each of these four choices.
            Assert.Equal("selected TPLUS", Chosen);
        }
        Ads.RequestVideo(true);
        Assert.Equal("selected TAPLIGH", Chosen);
        // After that Tapligh is picked again and asks for a rewarded ad.
        Assert.Contains("LoadAd rewarded", Tapligh.Reward.HostCalls);
    }

    [Fact]
    public void AFailedRequestIsRetriedAtMostThreeTimesAndNotWhileOffline()
    {
        Start(android: true);
        Ads.RequestVideo(true);
        Host.Wait(1);
        // With no ad available, one request plus three retries makes 4.
        Assert.Equal(4, Requests);
        Online = false;
        Ads.RequestVideo(true);
        Host.Wait(1);
        // Offline, the request is sent once and not retried: 4 + 1 = 5.
        Assert.Equal(5, Requests);
    }

    [Fact]
    public void ABadPriorityInputChangesNothing()
    {
        Start(android: true);
        SetPriority(2, "none");
        // Neither a non-numeric priority nor an index with no network changes the choice.
        SetPriority(7, "5");
        Ads.RequestVideo(true);
        Assert.Equal("selected TPLUS", Chosen);
    }

    [Fact]
    public void TheReminderGiftFollowsCoinsAndLevelsDoneAndNeedsSdk19()
    {
        Start(android: true);
        SaveGame.Save("property01", 90);
        // 90 saved coins lower the reminder gift to 20 coins.
        Assert.StartsWith("{\"coin\": \"20\", \"heart\": \"5\"", PauseAndResume()[0]);
        SaveGame.Save("property01", 0);
        SaveGame.Save("lvl_done_cnt", 41);
        // 41 done levels also lower the gift to 20 coins.
        Assert.StartsWith("{\"coin\": \"20\", \"heart\": \"5\"", PauseAndResume()[0]);
        SaveGame.Save("lvl_done_cnt", Main.levels.Length - 2);
        // With the done count two short of all levels, no reminder is scheduled.
        Assert.Empty(PauseAndResume());
        SaveGame.Save("lvl_done_cnt", 0);
        Host.SdkInt = 18;
        // Below SDK 19 no reminder is scheduled.
        Assert.Empty(PauseAndResume());
    }

    [Fact]
    public void AReminderWithoutAGiftShowsNothing()
    {
        Start(android: true);
        // With notif_gift_cnt saved as 5, the reminder's gift is 0 coins, and opening from it
        // shows no dialog.
        SaveGame.Save("notif_gift_cnt", 5);
        ReopenFromReminder();
        Assert.StartsWith("{\"coin\": \"0\"", AndroidNotificationCenter.GetLastNotificationIntent().Notification.IntentData);
        Assert.False(Reminders.returnToGameDialog.activeSelf);
    }

    [Fact]
    public void ContinueNeedsAStarAndVoteOfflineShowsTheNoInternetDialog()
    {
        Vote.gameObject.SetActive(true);
        Vote.OpenAskForVote();
        Vote.OnContinueButtonClick();
        // Continue with no star shows the notice and keeps the dialog open.
        Assert.True(Vote.noAnswerNotice.activeSelf);
        Assert.True(Vote.gameObject.activeSelf);
        Online = false;
        Vote.OnVoteButtonClick();
        Assert.True(Vote.noInternetDialog.activeSelf);
        // Offline, voting shows the no-internet dialog and opens no URL.
        Assert.DoesNotContain(Host.Log, l => l.StartsWith("OpenURL"));
        Tap(Vote.starsCollider[0]); Host.Wait(1.2f);
        Vote.OnContinueButtonClick();
        // One star is enough for Continue to close the dialog and return to the carousel.
        Assert.False(Vote.gameObject.activeSelf);
        Assert.True(Scene.Selector.gameObject.activeSelf);
    }
}
