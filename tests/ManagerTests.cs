// The shared managers: hearts, coins, guide, free coin, spin wheel and the store offer.
using System.Linq;
using BayatGames.SaveGameFree;
using TapsellPlusSDK;
using Unity.Notifications.Android;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test gets a fresh install from the base constructor; values saved before a later
/// Start(keepSaves: true) are what the game reads on that start.
/// </summary>
public class ManagerTests : Play
{
    static LifeManager Life => Shared<LifeManager>();
    static ClueAndSolutionManager Guide => Shared<ClueAndSolutionManager>();
    /// <summary>
    /// Tests only read this object's activeSelf, which is how the free coin shows or hides in a
    /// level.
    /// </summary>
    static GameObject FreeCoin => Shared<FreeCoinManager>().inGameFreeCoin;
    static int Spins => Shared<SpinWheelManager>().GetAvailableSpin();
    /// <summary>
    /// This is the text on the coin counter, not the stored count, so assertions on it also check
    /// the digit formatting.
    /// </summary>
    static string Hud => Shared<CoinManager>().txtCoinNumber.text;

    /// <summary>A wrong answer in level 006 (it must be the current level), and the error display's end.</summary>
    static void Miss()
    {
        // The cast throws if another level is current, which enforces the precondition in the
        // summary.
        var l = (Level_006_manager)Current;
        // Carrot and then confirm is level 006's wrong answer.
        l.onCarrotClick(); l.onConfirmClick();
        // Two seconds is enough for the error object to close; the first test checks this
        // directly.
        Host.Wait(2);
    }

    /// <summary>Wins level 006 and waits until the carousel has moved on.</summary>
    static void Win006()
    {
        var l = StartLevel<Level_006_manager>();
        // Cherry and pineapple and then confirm is level 006's right answer.
        l.onCherryClick(); l.onPineappleClick(); l.onConfirmClick();
        // Twelve seconds covers the win display and the carousel's move to whatever comes next.
        Host.Wait(12);
    }

    /// <summary>
    /// The guide sells the next item in order, clue and then solution, when coins allow; the frame
    /// lets the dialogs update.
    /// </summary>
    static void PauseAndGuide()
    {
        Menu.OnNavigationMainButtonClick();
        Menu.OnPauseDialogGuideButtonClick();
        Host.Frame();
    }

    /// <summary>
    /// Toasts are seen only through the host log, so a line must hold both the Android makeText
    /// call and the expected text.
    /// </summary>
    static bool Toasted(string text) => Host.Log.Any(s => s.Contains("Toast.makeText") && s.Contains(text));

    // ---- uses ----

    [Fact]
    public void MistakeCostsAKeptHeartAndTheLastOpensTheDialogThatRecoversFreeOnEarlyLevels()
    {
        var l = StartLevel<Level_006_manager>();
        l.onCarrotClick(); l.onConfirmClick();
        // One wrong answer costs one heart from a full count.
        Assert.Equal(Scene.MaxHearts - 1, Hearts);
        Assert.True(Main.errorObject.activeSelf);
        Host.Wait(2);
        Assert.False(Main.errorObject.activeSelf);
        // Once the error display ends, the level shows the carrot's name as its own recovery.
        Assert.True(l.txtCarrotName.activeSelf); // the level's own recovery
        // A restart that keeps saves shows the lost heart was stored.
        Start(keepSaves: true);
        Assert.Equal(Scene.MaxHearts - 1, Hearts);
        StartLevel<Level_006_manager>();
        // The loop runs MaxHearts - 1 times and spends the hearts still left; with 5 hearts that
        // is 4 misses, taking the count from 4 to 0.
        for (int i = 1; i < Scene.MaxHearts; i++) Miss();
        Assert.True(Life.heartsFinishedDialog.activeSelf);
        Assert.True(Current.isPaused);
        Assert.Equal(0, Time.timeScale);
        // The free text shows because level 006 is early in both senses: its index is below 10 and
        // fewer than 10 levels are done.
        Assert.True(Life.txtRecoverFree.activeSelf);
        // A fresh install has no coins, so this recovery to full hearts is the free one.
        Life.OnPayAndRecoverButtonClick();
        Assert.Equal(Scene.MaxHearts, Hearts);
        Assert.False(Life.heartsFinishedDialog.activeSelf);
        Assert.False(Current.isPaused);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void CoinsComeFromGiftsShowInPersianDigitsAndAreKept()
    {
        // An older saved version makes the carousel open the update gift dialog after the restart.
        SaveGame.Save("lastVersionInstalled", "1.2");
        Start(keepSaves: true);
        OpenCarousel();
        Menu.OnNewUpdateDialogClaimButtonClick();
        Host.Wait(1);
        Assert.Equal("۵۰", Hud);
        // Calling OnLevelDone directly adds 100 coins: 50 + 100 = 150.
        StartLevel<Level_010_manager>().OnLevelDone();
        Assert.Equal(150, Coins);
        Start(android: true, keepSaves: true);
        Assert.Equal("۱۵۰", Hud);
        // Pausing on Android schedules the reminders, and the app is then opened from the first
        // one.
        Host.ApplicationPause(true);
        AndroidNotificationCenter.HostOpenAppFrom(AndroidNotificationCenter.HostNotifications.Keys.First());
        Start(android: true, keepSaves: true);
        Shared<NotificationManager>().OnReturnToGameClaimClick();
        Host.Wait(1);
        // The reminder gift adds 20 coins at this balance: 150 + 20 = 170.
        Assert.Equal("۱۷۰", Hud);
    }

    [Fact]
    public void GuideSellsClueThenSolutionAndHidesAtTheNextLevel()
    {
        // 70 coins pay for the clue (70 → 50) and then the solution (50 → 10).
        Shared<CoinManager>().AddCoin(70);
        StartLevel<Level_006_manager>();
        GameObject clue = Guide.levelClues[Main.current_level], solution = Guide.levelSolutions[Main.current_level];
        PauseAndGuide();
        Assert.True(clue.activeSelf);
        Assert.False(solution.activeSelf);
        Assert.Equal(50, Coins);
        // Time runs again after a purchase, so the guide ends the pause.
        Assert.Equal(1, Time.timeScale);
        PauseAndGuide();
        Assert.True(solution.activeSelf);
        Assert.Equal(10, Coins);
        StartLevel<Level_007_manager>();
        // The clue and solution objects were captured for 006's index, so this shows they hide
        // once 007 starts.
        Assert.False(clue.activeSelf || solution.activeSelf);
        PauseAndGuide(); // too few coins for 007's clue
        Assert.Equal(10, Coins);
        Assert.False(Guide.levelClues[Main.current_level].activeSelf);
    }

    [Fact]
    public void FreeCoinShowsInALevelWhenOnlineAndHidesWhenItEnds()
    {
        var l = StartLevel<Level_006_manager>();
        // The host is online by default, so the free coin shows.
        Assert.True(FreeCoin.activeSelf);
        l.onCherryClick(); l.onPineappleClick(); l.onConfirmClick();
        // The coin hides on the right answer itself, before the win display ends.
        Assert.False(FreeCoin.activeSelf);
    }

    [Fact]
    public void TwentiethFirstWinAddsASpinAndTheCarouselOpensTheWheel()
    {
        // A stored count of 19 makes this first win the twentieth.
        SaveGame.Save("lvl_done_cnt", 19);
        Win006();
        Assert.Equal(1, Spins);
        Assert.True(Shared<SpinWheelManager>().spinWheel.activeSelf);
        // The wheel opens in place of the next level, so no level is started.
        Assert.False(Current.isStarted);
    }

    // ---- rules ----

    [Fact]
    public void RecoveryIsPaidUnlessBothEarlyAndNothingHappensWhenCoinsAreShort()
    {
        // With property02 saved as 0, the level opens with zero hearts and the hearts-finished
        // dialog showing.
        SaveGame.Save("property02", 0);
        StartLevel<Level_016_manager>(); // fewer than 10 done, but index 10 or more
        Assert.True(Life.heartsFinishedDialog.activeSelf);
        // Recovery is free only when the index is below 10 and fewer than 10 levels are done; here
        // the index fails that test.
        Assert.False(Life.txtRecoverFree.activeSelf);
        Life.OnPayAndRecoverButtonClick();
        // With no coins, paying changes nothing and the dialog stays open.
        Assert.Equal(0, Hearts);
        Assert.True(Life.heartsFinishedDialog.activeSelf);
        Life.OnDialogCloseButtonClick();
        Assert.True(Scene.Selector.gameObject.activeSelf);
        // Closing the dialog returns to the carousel and opens the special offer.
        Assert.True(Shared<InAppStore>().specialOfferDialog.activeSelf);
        Shared<InAppStore>().OnSpecialOfferDialogCloseButtonClick();
        Assert.False(Shared<InAppStore>().specialOfferDialog.activeSelf);

        SaveGame.Save("lvl_done_cnt", 10);
        // 60 coins cover the recovery price: 60 - 50 = 10.
        Shared<CoinManager>().AddCoin(60);
        StartLevel<Level_006_manager>(); // index below 10, but 10 done
        Assert.True(Life.recoverPriceBtn.activeSelf);
        Life.OnPayAndRecoverButtonClick();
        Assert.Equal(Scene.MaxHearts, Hearts);
        Assert.Equal(10, Coins);
        // MaxHearts misses from full hearts empty them and reopen the dialog.
        for (int i = 0; i < Scene.MaxHearts; i++) Miss();
        Life.OnWatchAdButtonClick(); // off Android the game grants it at once
        Assert.Equal(Scene.MaxHearts, Hearts);
        Assert.False(Life.heartsFinishedDialog.activeSelf);
    }

    [Fact]
    public void OnAndroidTheAdRecoversOnlyWhenOneIsLoadedElseAToast()
    {
        Start(android: true);
        SaveGame.Save("lvl_done_cnt", 10);
        SaveGame.Save("property02", 0);
        StartLevel<Level_006_manager>();
        // With no ad loaded, the button only shows a toast.
        Life.OnWatchAdButtonClick();
        Assert.True(Toasted("تبلیغ نداریم"));
        Application.internetReachability = NetworkReachability.NotReachable;
        Life.OnWatchAdButtonClick();
        // Offline it shows a different toast, and the hearts stay at 0.
        Assert.True(Toasted("اینترنت وصل نیست"));
        Assert.Equal(0, Hearts);
        Life.OnDialogCloseButtonClick();

        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        TapsellPlus.HostAdAvailable = true;
        StartLevel<Level_006_manager>(); // the level's free coin asks for a video
        Life.OnWatchAdButtonClick();
        // The frame lets the ad's reward arrive.
        Host.Frame();
        Assert.Equal(Scene.MaxHearts, Hearts);
        Assert.False(Life.heartsFinishedDialog.activeSelf);
    }

    [Fact]
    public void FreeCoinNeverOnTheFirstFourPlacesNorOnLevel021NorOffline()
    {
        StartLevel<Dalreza_Level_025_manager>();
        // Index 3 is the last of the first four places (0 to 3), where the free coin never shows.
        Assert.Equal(3, Main.current_level);
        Assert.False(FreeCoin.activeSelf);
        StartLevel<Level_021_manager>();
        Assert.False(FreeCoin.activeSelf);
        Application.internetReachability = NetworkReachability.NotReachable;
        // Level 007 shows the coin when online, so only the lost connection hides it here.
        StartLevel<Level_007_manager>();
        Assert.False(FreeCoin.activeSelf);
    }

    [Fact]
    public void SpinOnlyForATenthWinThatIsAFirstWin()
    {
        // A count of 10 before the win makes it 11, which is not a tenth win, so the carousel
        // starts 007.
        SaveGame.Save("lvl_done_cnt", 10);
        Win006();
        Assert.Equal(0, Spins);
        Assert.Equal("007", Current.levelNumber);
        Assert.True(Current.isStarted);
        SaveGame.Save("lvl_done_cnt", 9);
        // 006 is already done from the first win, so this replay leaves the count at 9 and gives
        // no spin.
        Win006(); // a replay
        Assert.Equal(9, SaveGame.Load<int>("lvl_done_cnt", 0));
        Assert.Equal(0, Spins);
    }
}
