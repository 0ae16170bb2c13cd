/*
 * Drives the menus and their input. Awake configures the SaveGame library before any load:
 * encoding with a password extended by up to ten characters of the device id, plus the binary
 * serializer. It then compares the stored version with the running one to decide on an update
 * gift. Update routes Escape by menuState and the top of a dialog stack, and turns clicks on three
 * decorative colliders into animations and sounds. The button handlers move between main menu,
 * level selection and a running level, pause through Time.timeScale, and call into
 * MainLevelManager through its current_level index.
 */
using UnityEngine;
using BayatGames.SaveGameFree;
using BayatGames.SaveGameFree.Serializers;
using System.Collections.Generic;

public class MainMenuManager : MonoBehaviour
{
    public MainLevelManager mainLevelManager;
    public LevelSelectorManager levelSelectorManager;
    public AdManager adManager;
    public MenuState menuState;
    public GameObject mainMenu;
    public GameObject levelsContainer;
    /// <summary>
    /// Set in the inspector; Awake appends the device id prefix before handing it to SaveGame.
    /// </summary>
    public string encodePassword;
    public GameObject pauseLevelDialog;
    public GameObject exitDialog;
    public SelletixAndroidHelper selletixAndroidHelper;
    public GameObject aboutUsDialog;
    public Collider2D mosquitoFly;
    public Collider2D elephant;
    public Collider2D jalebShodMark;
    public GameObject newUpdateDialog;
    public float mosquitoMoveSpeed = 1;
    public float mosquitoFallSpeed = 1;
    [HideInInspector]
    public bool isWatchingAds;
    [HideInInspector]
    public bool isPurchasing;

    AnalyticsManager analyticsManager;
    bool isStartButtonClickedBefore;
    int mosquitoHitCount;
    bool isNewUpdateInstalled;
    /// <summary>
    /// Stack of open dialogs: assigning dialogState pushes, DialogStateClosed pops, and the getter
    /// reads the top. Each dialog that pushes must pop exactly once, or Escape and auto-pause keep
    /// seeing it.
    /// </summary>
    List<DialogState> dialogStateList = new List<DialogState>();

    /// <summary>
    /// Returns None when the stack is empty. Assigning the same state twice pushes two entries,
    /// which need two pops.
    /// </summary>
    public DialogState dialogState{ get{
            if(dialogStateList.Count > 0){
                return dialogStateList[dialogStateList.Count - 1];
            }
            else{ return DialogState.None;}
        }
        set {
            dialogStateList.Add(value);
        }
    }

    public void DialogStateClosed(){
        // Popping an empty stack is ignored.
        if(dialogStateList.Count > 0){
            dialogStateList.RemoveAt(dialogStateList.Count - 1);
        }
    }

    /// <summary>
    /// Awake runs before any Start in the scene, so the SaveGame settings below apply before
    /// MainLevelManager.Start reads the saved level flags.
    /// </summary>
    void Awake() {
        analyticsManager = GetComponent<AnalyticsManager>();
        Time.timeScale = 1;
        menuState = MenuState.Main;
        mainMenu.SetActive(true);
        levelSelectorManager.gameObject.SetActive(false);
        levelsContainer.SetActive(false);
        string id = SystemInfo.deviceUniqueIdentifier;
        // Device ids shorter than 11 characters are appended whole.
        if (id.Length > 10) {
            id = id.Substring(0, 10);
        }
        encodePassword += id;
        SaveGame.EncodePassword = encodePassword;
        SaveGame.Encode = true;
        SaveGame.Serializer = new SaveGameBinarySerializer();
        SaveGame.LogError = false;
        mosquitoFly.GetComponent<Animator>().SetTrigger("idle");
        string lastVersionInstalled = SaveGame.Load<string>("lastVersionInstalled", "");
        Debug.Log("last: "+lastVersionInstalled+", now: "+Application.version);
        // On a first install the current version is saved and no gift is offered.
        if(lastVersionInstalled == "")
        {
            SaveGame.Save<string>("lastVersionInstalled", Application.version);
            return;
        }
        if(lastVersionInstalled != Application.version)
        {
            // The gift is flagged only when upgrading from one of the three listed versions. The
            // new version is stored only when the gift is claimed, so an unclaimed gift is offered
            // again at the next launch.
            if(lastVersionInstalled == "1.0" || lastVersionInstalled == "1.1" || lastVersionInstalled == "1.2")
            {
                isNewUpdateInstalled = true;
            }
        }
    }

    void Update()
    {
        // Escape closes only the exit dialog; with any other dialog on top, or during a level, it
        // does nothing.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if(menuState == MenuState.Main)
            {
                if(dialogState == DialogState.None)
                {
                    ShowExitDialog();
                }
                else if (dialogState == DialogState.Exit)
                {
                    OnExitDialogCloseButtonClick();
                }
            }
            else if (menuState == MenuState.levelSelection)
            {
                // Ignored while the selector animates to the next level, so the screen cannot be
                // left halfway through.
                if (dialogState == DialogState.None && !levelSelectorManager.isAnimatingNextLevel) {
                    BackToMainMenu();
                }
            }
        }

        if (Input.GetMouseButtonDown(0))
        {
            Vector2 mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            // OverlapPoint returns a single collider, so at most one of the three branches handles
            // a click.
            if (mosquitoFly == Physics2D.OverlapPoint(mousePos))
            {
                // First hit: the mosquito wakes and flies to mosquitoSecondPos. Second hit,
                // accepted only after that flight ends: it falls to mosquitoThirdPos. Later hits
                // do nothing.
                if (mosquitoHitCount == 0)
                {
                    mosquitoHitCount++;
                    mosquitoFly.GetComponent<Animator>().SetTrigger("alive");

                    float distX = mosquitoSecondPos.x - mosquitoFly.transform.localPosition.x;
                    float distY = mosquitoSecondPos.y - mosquitoFly.transform.localPosition.y;
                    // The offset is split into per-step parts. Example: a distance of 1 with
                    // mosquitoMoveSpeed 5 gives 0.2 per step over 5 steps of 0.02 s.
                    xPart = distX / mosquitoMoveSpeed;
                    yPart = distY / mosquitoMoveSpeed;
                    isMosquitoMoving = true;
                    mainLevelManager.audioManager.PlaySound(mainLevelManager.audioManager.mosquitoFly);
                    StartCoroutine(AnimateMosquito(false));
                    analyticsManager.CustomEvent("main:mosquitoClick");
                }
                else if (mosquitoHitCount == 1 && !isMosquitoMoving)
                {
                    mosquitoHitCount++;
                    float distX = mosquitoThirdPos.x - mosquitoFly.transform.localPosition.x;
                    float distY = mosquitoThirdPos.y - mosquitoFly.transform.localPosition.y;
                    xPart = distX / mosquitoFallSpeed;
                    yPart = distY / mosquitoFallSpeed;
                    isMosquitoMoving = true;

                    mosquitoFly.GetComponent<Animator>().SetTrigger("dead");
                    mainLevelManager.audioManager.PlaySound(mainLevelManager.audioManager.punch[1]);
                    StartCoroutine(AnimateMosquito(true));
                    analyticsManager.CustomEvent("main:mosquitoKill");
                }
            }
            else if (elephant == Physics2D.OverlapPoint(mousePos))
            {
                // First click, or any click at least 2 seconds after the last accepted one. The
                // analytics event is sent only on the very first click.
                if (!isElephantClicked || elephantClickedTime >= 2)
                {
                    if (!isElephantClicked)
                    {
                        analyticsManager.CustomEvent("main:elephantClick");
                    }
                    isElephantClicked = true;
                    elephantClickedTime = 0f;
                    elephant.GetComponent<Animator>().SetTrigger("click");
                    mainLevelManager.audioManager.PlaySound(mainLevelManager.audioManager.elephant);
                }
            }
            else if (jalebShodMark == Physics2D.OverlapPoint(mousePos))
            {
                // Same pattern as the elephant, with a 1 second cooldown.
                if (!isJalebShodMarkClicked || jalebShodMarkClickedTime >= 1)
                {
                    if (!isJalebShodMarkClicked)
                    {
                        analyticsManager.CustomEvent("main:markClick");
                    }
                    isJalebShodMarkClicked = true;
                    jalebShodMarkClickedTime = 0f;
                    jalebShodMark.GetComponent<Animator>().SetTrigger("click");
                    mainLevelManager.audioManager.PlaySound(mainLevelManager.audioManager.boing);
                }
            }
        }

        // The timers run every frame once the first click happens, and accepted clicks reset them
        // to 0.
        if (isElephantClicked)
        {
            elephantClickedTime += Time.deltaTime;
        }
        if (isJalebShodMarkClicked)
        {
            jalebShodMarkClickedTime += Time.deltaTime;
        }
    }
    /// <summary>
    /// Set when a flight starts and cleared by AnimateMosquito, which blocks the second hit
    /// mid-flight.
    /// </summary>
    bool isMosquitoMoving = false;
    public Vector2 mosquitoSecondPos;
    public Vector2 mosquitoThirdPos;
    float xPart, yPart;

    float elephantClickedTime;
    float jalebShodMarkClickedTime;
    bool isElephantClicked;
    bool isJalebShodMarkClicked;
    /// <summary>
    /// Moves the mosquito from its starting position by the precomputed xPart and yPart once per
    /// step. The speed value works as a step count: steps i = 1 up to floor(speed), so a
    /// whole-number speed ends exactly on the target. The waits use scaled time, so a timeScale of
    /// 0 suspends the movement.
    /// </summary>
    System.Collections.IEnumerator AnimateMosquito(bool isDead)
    {
        Vector2 firstPos = mosquitoFly.transform.localPosition;
        float speed = mosquitoMoveSpeed;
        if (isDead)
        {
            speed = mosquitoFallSpeed;
        }

        for (int i = 1; i <= speed; i++)
        {
            mosquitoFly.transform.localPosition = new Vector2(firstPos.x + (i * xPart), firstPos.y + (i * yPart));
            yield return new WaitForSeconds(0.02f);
        }
        // After the wake-up flight it returns to idle and the looping fly sound stops; after the
        // fall it stays dead.
        if (!isDead)
        {
            mosquitoFly.GetComponent<Animator>().SetTrigger("idle");
            mainLevelManager.audioManager.mosquitoFly.Stop();
        }
        isMosquitoMoving = false;
    }

    public void OnStartButtonClick()
    {
        mainMenu.SetActive(false);
        levelSelectorManager.gameObject.SetActive(true);
        menuState = MenuState.levelSelection;
        levelSelectorManager.Initialize();

        // Shown once per launch, because the flag is cleared here; the dialog pushes FreeCoin onto
        // the dialog stack.
        if (isNewUpdateInstalled)
        {
            isNewUpdateInstalled = false;
            dialogState = DialogState.FreeCoin;
            newUpdateDialog.SetActive(true);
        }


        //box adv
        if (!adManager.IsAdDisabledByPurchase())
        {
            if (!isStartButtonClickedBefore)
            {
                isStartButtonClickedBefore = true;
                if (selletixAndroidHelper.IsPlayerOnline())
                {
                    adManager.RequestBannerAd();
                }
            }
            else
            {
                if (selletixAndroidHelper.IsPlayerOnline())
                {
                    adManager.ShowBannerAd();
                }
            }
        }
    }

    /// <summary>
    /// timeScale 0 also freezes coroutines waiting on scaled time. This does not push a dialog
    /// state.
    /// </summary>
    void ShowPauseDialog()
    {
        Time.timeScale = 0;
        pauseLevelDialog.SetActive(true);
        mainLevelManager.levels[mainLevelManager.current_level].PauseLevel();
    }

    public void LevelOpened()
    {
    }

    public void OnNavigationMainButtonClick()
    {
        if (menuState == MenuState.Levels)
        {
            // The level numbered "092", once its start is clicked and while it isn't paused by its
            // own button, uses its own pause handler instead of the shared dialog.
            if (mainLevelManager.levels[mainLevelManager.current_level].levelNumber == "092" &&
                mainLevelManager.levels[mainLevelManager.current_level].GetComponent<Level_092_manager>().isStartClicked
                && !mainLevelManager.levels[mainLevelManager.current_level].GetComponent<Level_092_manager>().isPauseButtonClicked)
            {
                mainLevelManager.levels[mainLevelManager.current_level].GetComponent<Level_092_manager>().OnPauseButtonClick();                
            }
            else
            {
                ShowPauseDialog();
            }
        }
        else if (menuState == MenuState.levelSelection)
        {
            BackToMainMenu();
        }
    }

    public void BackToMainMenu()
    {
        adManager.HideBannerAd();
        mainMenu.SetActive(true);
        levelSelectorManager.gameObject.SetActive(false);
        menuState = MenuState.Main;
        // The mosquito animator gets the trigger matching whether it was killed, so it shows the
        // right pose when the menu reappears.
        if (mosquitoHitCount == 2)
        {
            mosquitoFly.GetComponent<Animator>().SetTrigger("dead");
        }
        else
        {
            mosquitoFly.GetComponent<Animator>().SetTrigger("idle");
        }
    }

    /// <summary>
    /// The running level instance is only hidden here; StartLevel destroys it the next time a level
    /// starts.
    /// </summary>
    public void GoBackToLevelSelection()
    {
        levelsContainer.SetActive(false);
        mainLevelManager.clueButton.SetActive(false);
        levelSelectorManager.RefreshItemsState();
        levelSelectorManager.gameObject.SetActive(true);
        menuState = MenuState.levelSelection;
    }

    public void OnPauseDialogCloseButtonClick()
    {
        // timeScale is restored before the level resumes, so its scaled-time waits continue.
        Time.timeScale = 1;
        pauseLevelDialog.SetActive(false);
        mainLevelManager.levels[mainLevelManager.current_level].ContinueLevel();
    }
    public void OnPauseDialogRetryButtonClick()
    {
        Time.timeScale = 1;
        pauseLevelDialog.SetActive(false);
        // Restarts the same sorted index; StartLevel destroys the old instance and builds a new
        // one.
        mainLevelManager.StartLevel(mainLevelManager.current_level);
        analyticsManager.RestartButtonClicked();
    }

    public void OnPauseDialogHomeButtonClick()
    {
        Time.timeScale = 1;
        pauseLevelDialog.SetActive(false);
        // The level numbered "067" is resumed and then handles Home itself instead of returning
        // straight to level selection.
        if(mainLevelManager.levels[mainLevelManager.current_level].levelNumber == "067")
        {
            mainLevelManager.levels[mainLevelManager.current_level].ContinueLevel();
            mainLevelManager.levels[mainLevelManager.current_level].GetComponent<Level_067_manager>().OnHomeButtonClick();
        }
        else
        {
            GoBackToLevelSelection();
        }
    }

    public void OnPauseDialogGuideButtonClick()
    {
        // timeScale is left at 0 here; the guide is opened through the clue manager.
        pauseLevelDialog.SetActive(false);
        mainLevelManager.clueAndSolutionManager.OnGuideButtonClick();
    }

    void ShowExitDialog()
    {
        // Pauses the game and pushes Exit, which Update's Escape branch checks to close it again.
        Time.timeScale = 0;
        exitDialog.SetActive(true);
        dialogState = DialogState.Exit;
    }

    public void OnExitDialogCloseButtonClick()
    {
        Time.timeScale = 1;
        exitDialog.SetActive(false);
        DialogStateClosed();
    }

    public void OnExitDialogConfirm()
    {
        // Quits only on Android; on other platforms confirming does nothing.
        if(Application.platform == RuntimePlatform.Android)
        {
            Application.Quit();
        }
    }

    public void OnAboutUsButtonClick()
    {
        // The bounds check matters because current_level equals levels.Length once every level is
        // done. While the level numbered "098" is started, this button returns to that level and
        // calls its sound handler with 5 instead of opening the dialog.
        if(mainLevelManager.current_level < mainLevelManager.levels.Length && mainLevelManager.levels[mainLevelManager.current_level].levelNumber == "098" && mainLevelManager.levels[mainLevelManager.current_level].isStarted)
        {
            mainMenu.SetActive(false);
            levelsContainer.SetActive(true);
            menuState = MenuState.Levels;
            mainLevelManager.levels[mainLevelManager.current_level].GetComponent<Level_098_manager>().OnSoundsButtonClick(5);
        }else
        {
            dialogState = DialogState.AboutUs;
            aboutUsDialog.SetActive(true);
            analyticsManager.CustomEvent("AboutUs");
        }
    }

    public void OnAboutUsCloseButtonClick()
    {
        DialogStateClosed();
        aboutUsDialog.SetActive(false);
    }

    public void OnAboutUsInstagramButtonClick(bool isFromAboutUs)
    {
        selletixAndroidHelper.OpenWebPage("http://instagram.com/_u/selletix.studio");
        // The same link is logged under a different event depending on which screen it came from.
        if (isFromAboutUs)
        {
            analyticsManager.CustomEvent("instagram");
        }
        else
        {
            analyticsManager.CustomEvent("giftCode:instagram");
        }
    }
    public void OnAboutUsTelegramButtonClick()
    {
        selletixAndroidHelper.OpenWebPage("https://t.me/selletix");
        analyticsManager.CustomEvent("telegram");
    }
    public void OnAboutUsWebsiteButtonClick()
    {
        selletixAndroidHelper.OpenWebPage("http://selletix.com");
        analyticsManager.CustomEvent("website");
    }
    public void OnAboutUsOtherAppsButtonClick()
    {
        selletixAndroidHelper.OpenBazaarDeveloperPage("selletix");
        analyticsManager.CustomEvent("otherApps");
    }

    public void OnNewUpdateDialogClaimButtonClick()
    {
        // Adds 50 coins through the CoinManager on this same object.
        GetComponent<CoinManager>().AddCoin(50, true);
        // Records this version, so the gift is not offered again at the next launch.
        SaveGame.Save<string>("lastVersionInstalled", Application.version);
        mainLevelManager.audioManager.PlaySound(mainLevelManager.audioManager.coinCollectSFX);
        DialogStateClosed();
        newUpdateDialog.SetActive(false);
        analyticsManager.ResourcesStatus(true, ResourceCurrency.coin, 50, ResourceType.gift,
                                            "newUpdate");
        analyticsManager.CustomEvent("NewUpdate:V"+Application.version);
    }

    void OnApplicationPause(bool pause) {
        // Auto-pauses only inside a level, and not during ads, purchases or any open dialog, so
        // those flows are not interrupted by the pause dialog.
        if (pause && menuState == MenuState.Levels && !isWatchingAds && !isPurchasing && dialogState == DialogState.None)
        {
            ShowPauseDialog();
        }
    }

}
