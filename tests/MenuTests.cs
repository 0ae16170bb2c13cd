// Main menu, carousel, progress and pause, played through the start's scene.
using System.Linq;
using BayatGames.SaveGameFree;
using TapsellPlusSDK;
using UnityEngine;
using Xunit;

/// <summary>
/// Host taps and drags use world positions, and the carousel's centre item sits at the origin.
/// </summary>
public class MenuTests : Play
{
    /// <summary>
    /// 0 is the first item and 1 the last.
    /// </summary>
    static float Scroll => Scene.Selector.scrollRect.horizontalNormalizedPosition;
    /// <summary>
    /// The distance between neighbouring items: n items leave n - 1 gaps, so 11 items give a step
    /// of 0.1.
    /// </summary>
    static float Step => 1f / (Scene.Selector.items.Length - 1);
    /// <summary>
    /// A tap here lands on the item just left of the centre.
    /// </summary>
    static readonly Vector2 Left = new Vector2(-3.5f, 0);

    /// <summary>
    /// Escape is the Android back key; the frame lets the menu handle it.
    /// </summary>
    static void Back() { Host.Key(KeyCode.Escape); Host.Frame(); }

    /// <summary>Opens the carousel and lets it settle on its centre item (a tap while it moves is a drag).</summary>
    static void OpenAndSettle() { OpenCarousel(); Host.Wait(0.5f); }

    /// <summary>
    /// Marks each given number as done, then restarts so the game reorders its levels from the
    /// saves.
    /// </summary>
    static void Restart(params string[] done)
    {
        foreach (string n in done) SaveGame.Save("lvl" + n, true);
        Start(keepSaves: true);
    }

    /// <summary>Taps the centre item (level 006) and answers it right.</summary>
    static void PlayAndWin006()
    {
        // The centre item is tapped at the origin, so the carousel must already have settled.
        Host.Tap(Vector2.zero);
        Assert.Equal(MenuState.Levels, Menu.menuState);
        var l = (Level_006_manager)Current;
        Assert.True(l.isStarted);
        l.onCherryClick(); l.onPineappleClick(); l.onConfirmClick();
    }

    [Fact]
    public void BannerIsRequestedThenShownOnlyOnAndroidOnlineWithoutAdFree()
    {
        TapsellPlus.HostReset();
        OpenCarousel();
        // Off Android no banner call is made at all.
        Assert.Empty(TapsellPlus.HostCalls);
        Start(android: true);
        // This reset drops the calls made on start, so only the carousel's calls are counted.
        TapsellPlus.HostReset();
        int Banners() => TapsellPlus.HostCalls.Count(c => c.StartsWith("showBannerAd"));
        OpenCarousel(); Back();
        OpenCarousel(); Back();
        // Each opening of the carousel shows one banner.
        Assert.Equal(2, Banners());
        Application.internetReachability = NetworkReachability.NotReachable;
        // Offline, opening the carousel adds no banner.
        OpenCarousel(); Back();
        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        // The saved ad-free flag stops the banner.
        SaveGame.Save("ad_removed", true);
        OpenCarousel();
        Assert.Equal(2, Banners());
    }

    [Fact]
    public void CarouselDragSnapsOrSpringsBackSideTapCentresLockedShakesDoneStarts()
    {
        Restart("001");
        OpenAndSettle();
        // With 001 done, the carousel settles on item 1.
        Assert.Equal(Step, Scroll, 4);
        Host.Drag(Vector2.zero, new Vector2(-5, 0));
        Host.Wait(0.5f);
        // A drag of 5 to the left snaps exactly one item on.
        Assert.Equal(2 * Step, Scroll, 4);
        Host.Tap(Vector2.zero);
        // Item 2 is locked, so a tap shakes its lock and the menu stays on the carousel.
        Assert.Contains("shake", Scene.Selector.items[2].levelLock.triggers);
        Assert.Equal(MenuState.levelSelection, Menu.menuState);
        // Two taps on the left item bring item 0 to the centre.
        Host.Tap(Left); Host.Wait(0.5f);
        Host.Tap(Left); Host.Wait(0.5f);
        Host.Drag(Vector2.zero, new Vector2(2, 0)); Host.Wait(0.5f); // past the first item
        Assert.Equal(0, Scroll, 4);
        // 001 is done, so tapping it starts it.
        Host.Tap(Vector2.zero);
        Assert.Equal("001", Current.levelNumber);
        Assert.True(Current.isStarted);
    }

    [Fact]
    public void SliderMovesTheCarouselSnapsToAnItemAndTheCounterFollowsAFingerDrag()
    {
        Restart(Main.levels.Take(40).Select(l => l.levelNumber).ToArray());
        OpenAndSettle();
        Scene.Selector.slider.value = 0.3f; // 29.4 items along
        Host.Wait(1);
        // 29.4 snaps to the nearest item, 29.
        Assert.Equal(29 * Step, Scroll, 4);
        // The counter shows the item index plus one: 29 gives "30".
        Assert.Equal("30/" + (Scene.Selector.items.Length - 1), Scene.Selector.txtLevelNumber.text);
        Host.MouseDown(Vector2.zero); Host.Frame();
        Host.MouseMove(new Vector2(-5, 0)); Host.Frame();
        // The counter follows the finger before release; 30.25 items along shows "31".
        Assert.Equal("31/" + (Scene.Selector.items.Length - 1), Scene.Selector.txtLevelNumber.text); // 30.25 items along
        Host.MouseUp(); Host.Wait(0.5f);
        Host.Tap(Vector2.zero);
        // After release the carousel settles on item 30, so this tap starts that level.
        Assert.Same(Main.levels[30], Current);
        Assert.True(Current.isStarted);
    }

    [Fact]
    public void DoneLevelsComeFirstAfterRestartAndAWinSavesMarksAndOpensTheNext()
    {
        Restart("001", "003", "004", "005", "007");
        // Done levels move to the front in saved order, and undone levels follow in their own
        // order.
        Assert.Equal(new[] { "001", "003", "004", "005", "007", "006", "008" }, Main.levels.Take(7).Select(l => l.levelNumber));
        OpenAndSettle();
        // 006 is the first undone level, at index 5, and the carousel settles there.
        Assert.Equal(5 * Step, Scroll, 4);
        PlayAndWin006();
        Host.Wait(7);
        Assert.True(Done("006"));
        Assert.Equal(1, SaveGame.Load<int>("lvl_done_cnt", 0));
        // The item at index 5 is also marked done on the carousel.
        Assert.Equal(LevelSelectorItem.LevelState.Done, Scene.Selector.items[5].levelState);
        Back(); // the carousel is animating: back waits
        Assert.Equal(MenuState.levelSelection, Menu.menuState);
        Host.Wait(2);
        // Once the carousel settles, the next undone level, 008 at index 6, starts.
        Assert.Equal("008", Current.levelNumber);
        Assert.True(Current.isStarted);
    }

    [Fact]
    public void AfterTheLastLevelTheCarouselStopsOnUpdateIsComing()
    {
        // Every level but 006 is done, so winning 006 finishes the game.
        Restart(Main.levels.Select(l => l.levelNumber).Where(n => n != "006").ToArray());
        OpenAndSettle();
        PlayAndWin006();
        Host.Wait(10);
        Assert.True(Done("006"));
        // The carousel ends at position 1, where the update-is-coming item sits, and no level
        // container is shown.
        Assert.Equal(1, Scroll, 4);
        Assert.Same(Main.updateIsComing, Scene.Selector.items[Main.current_level]);
        Assert.Equal(MenuState.levelSelection, Menu.menuState);
        Assert.False(Main.levelsContainer.activeSelf);
    }

    [Fact]
    public void PauseContinueRetryGuideHomeAndAppPause()
    {
        var l = StartLevel<Level_006_manager>();
        // An app pause opens the pause dialog, pauses the level and sets time scale to 0; closing
        // the dialog reverses all three.
        Host.ApplicationPause(true);
        Assert.True(Menu.pauseLevelDialog.activeSelf);
        Assert.True(l.isPaused);
        Assert.Equal(0, Time.timeScale);
        Menu.OnPauseDialogCloseButtonClick();
        Assert.False(Menu.pauseLevelDialog.activeSelf);
        Assert.False(l.isPaused);
        Assert.Equal(1, Time.timeScale);

        l.onCherryClick();
        Menu.OnNavigationMainButtonClick();
        Menu.OnPauseDialogRetryButtonClick();
        Host.Frame();
        // Retry destroys the level object, and Unity's overloaded == makes a destroyed object
        // equal null.
        Assert.True(l == null);
        // The new instance has its cherry name object active, so the earlier click is gone.
        Assert.True(((Level_006_manager)Current).txtCherryName.activeSelf);

        // Exactly the clue price leaves the balance at 0 after the purchase.
        Shared<CoinManager>().AddCoin(Scene.CluePrice);
        Menu.OnNavigationMainButtonClick();
        Menu.OnPauseDialogGuideButtonClick();
        Assert.True(Shared<ClueAndSolutionManager>().levelClues[Main.current_level].activeSelf);
        Assert.Equal(0, Coins);

        Menu.OnNavigationMainButtonClick();
        // Home returns to the carousel and hides the level container, the bought clue and the free
        // coin.
        Menu.OnPauseDialogHomeButtonClick();
        Host.Frame();
        Assert.True(Scene.Selector.gameObject.activeInHierarchy);
        Assert.False(Main.levelsContainer.activeSelf);
        Assert.False(Shared<ClueAndSolutionManager>().levelClues[Main.current_level].activeInHierarchy);
        Assert.False(Shared<FreeCoinManager>().inGameFreeCoin.activeInHierarchy);
        Assert.Equal(MenuState.levelSelection, Menu.menuState);
    }

    [Fact]
    public void Level092PausesItselfAndLevel067GoesHomeToItsWin()
    {
        var l92 = StartLevel<Level_092_manager>();
        l92.OnStartButtonClick();
        Menu.OnNavigationMainButtonClick();
        // After its start button, level 092 handles the navigation button itself: it sets its own
        // flag and shows no pause dialog.
        Assert.True(l92.isPauseButtonClicked);
        Assert.False(Menu.pauseLevelDialog.activeSelf);

        var l67 = StartLevel<Level_067_manager>();
        Menu.OnNavigationMainButtonClick();
        Menu.OnPauseDialogHomeButtonClick();
        // Level 067 treats the Home button as part of its puzzle: it shows its own home object and
        // the win is saved within 8 seconds.
        Assert.True(l67.home.activeSelf);
        AssertWon(l67, 8);
    }

    [Fact]
    public void BackKeyOpensAndClosesExitDialogAndLeavesTheCarousel()
    {
        Back();
        Assert.True(Menu.exitDialog.activeSelf);
        Menu.OnExitDialogConfirm();
        // Off Android, confirming exit does not quit.
        Assert.False(Host.QuitRequested);
        Back();
        // A second back closes the exit dialog.
        Assert.False(Menu.exitDialog.activeSelf);
        OpenCarousel();
        Back();
        // Back from the carousel returns to the main menu.
        Assert.True(Menu.mainMenu.activeSelf);
        Assert.False(Scene.Selector.gameObject.activeSelf);
        Start(android: true);
        Back();
        Menu.OnExitDialogConfirm();
        // On Android, confirming exit quits.
        Assert.True(Host.QuitRequested);
    }

    [Fact]
    public void AboutDialogOpensItsFourLinksAndCloses()
    {
        Menu.OnAboutUsButtonClick();
        Assert.True(Menu.aboutUsDialog.activeSelf);
        Back();
        // Back closes the about dialog first, without opening the exit dialog.
        Assert.False(Menu.exitDialog.activeSelf);
        Menu.OnAboutUsInstagramButtonClick(true);
        Menu.OnAboutUsTelegramButtonClick();
        Menu.OnAboutUsWebsiteButtonClick();
        Menu.OnAboutUsOtherAppsButtonClick();
        Assert.Equal(new[] { "http://instagram.com/_u/selletix.studio", "https://t.me/selletix", "http://selletix.com",
            "https://cafebazaar.ir/developer/selletix" }, Host.Log.Where(s => s.StartsWith("OpenURL: ")).Select(s => s.Substring(9)));
        Menu.OnAboutUsCloseButtonClick();
        Assert.False(Menu.aboutUsDialog.activeSelf);
        Back();
        // With the about dialog closed, back opens the exit dialog again.
        Assert.True(Menu.exitDialog.activeSelf);
    }

    [Fact]
    public void MosquitoFliesThenFallsElephantAndMarkReplayAfterCoolDown()
    {
        Transform mosquito = Named("mosquitoFly"), elephant = Named("elephant");
        Tap(mosquito);
        Tap(mosquito);
        Host.Wait(0.6f);
        // Named finds placeholders by field name, and the mosquito moves through the positions the
        // menu holds.
        Assert.True((Vector2)mosquito.localPosition == Menu.mosquitoSecondPos);
        Tap(mosquito);
        Host.Wait(0.6f);
        Assert.True((Vector2)mosquito.localPosition == Menu.mosquitoThirdPos);
        Tap(mosquito);
        // Four taps give four triggers, ending in "dead".
        Assert.Equal(new[] { "idle", "alive", "idle", "dead" }, mosquito.GetComponent<Animator>().triggers);

        Tap(elephant); Tap(Menu.jalebShodMark);
        Host.Wait(1);
        Tap(elephant); Tap(Menu.jalebShodMark);
        Host.Wait(1);
        Tap(elephant);
        // Three elephant taps give only two triggers, so a tap during the cool-down is ignored.
        Assert.Equal(2, elephant.GetComponent<Animator>().triggers.Count);
        Assert.Equal(2, Menu.jalebShodMark.GetComponent<Animator>().triggers.Count);
    }

    [Fact]
    public void UpdateGiftFromAnOldVersionIsClaimedOnceAndNeverOnAFreshInstall()
    {
        OpenCarousel();
        // A fresh install has no old version, so no gift dialog opens.
        Assert.False(Menu.newUpdateDialog.activeSelf);
        SaveGame.Save("lastVersionInstalled", "1.1");
        Start(keepSaves: true);
        OpenCarousel();
        Assert.True(Menu.newUpdateDialog.activeSelf);
        Back(); // the dialog is open: back waits
        Assert.Equal(MenuState.levelSelection, Menu.menuState);
        Menu.OnNewUpdateDialogClaimButtonClick();
        // One claim closes the dialog; after the next restart it does not open again, and the 50
        // coins stay.
        Assert.False(Menu.newUpdateDialog.activeSelf);
        Start(keepSaves: true);
        OpenCarousel();
        Assert.False(Menu.newUpdateDialog.activeSelf);
        Assert.Equal(50, Coins);
    }

    [Fact]
    public void TapPlaysTheClickSoundUnlessTaggedNoClickSfx()
    {
        AudioSource click = Shared<AudioManager>().newClickSFX;
        Host.Tap(new Vector2(0, 2));
        Host.Touch(0, TouchPhase.Began, new Vector2(0, 2));
        Host.Frame();
        // A tap at an empty spot and a raw touch each play the click once.
        Assert.Equal(2, click.playCount);
        Tap(Menu.mosquitoFly); Tap(Menu.elephant); Tap(Menu.jalebShodMark);
        // Taps on the three tagged objects play no click.
        Assert.Equal(2, click.playCount);
    }
}
