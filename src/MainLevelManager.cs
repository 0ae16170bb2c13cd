/*
 * Runs the level flow. At start it reads the saved completion flags and orders the levels:
 * finished ones first, then the first unfinished one, which it opens, then the locked rest. It
 * copies each level's selector item, prefab, clue, solution and prices into parallel arrays, then
 * destroys the scene Level objects. StartLevel spawns a fresh instance from a stored prefab;
 * LevelFinished plays a clap and then LoadNextLevel saves progress and advances current_level;
 * Show_error spends a life and shows a timed error marker. All these arrays and current_level use
 * the sorted position, and the selector arrays have one extra trailing slot.
 */
using System.Collections;
using UnityEngine;
using BayatGames.SaveGameFree;

public class MainLevelManager : MonoBehaviour
{
    public MainMenuManager mainMenuManager;
    public LevelSelectorManager levelSelectorManager;
    public AudioManager audioManager;
    public Level[] levels; //we should pass these to levelSelectorManager.items
    public GameObject levelsContainer;
    public GameObject winHandClap;
    public float reasonSkipTime = 5f;
    public GameObject errorObject;
    public GameObject errorFingerLeft;
    public GameObject errorFingerRight;
    public Animator levelsShakeAnimator;
    /// <summary>
    /// Index into the sorted levels array, not a level number. It is -1 until Initialize runs, and
    /// becomes levels.Length when no unfinished level remains, which is the trailing updateIsComing
    /// slot of the selector arrays.
    /// </summary>
    public int current_level; //i++ for change it
    public CoinManager coinManager;
    public LifeManager lifeManager;
    public ClueAndSolutionManager clueAndSolutionManager;
    public GameObject clueButton;
    public LevelSelectorItem updateIsComing;
    public SpinWheelManager spinWheelManager;
    /// <summary>
    /// When set, Start wipes every SaveGame entry before Initialize reads the completion flags, so
    /// all levels load as unfinished.
    /// </summary>
    public bool deleteSaves;
    /// <summary>
    /// Treats every level as done only for this session's ordering and states; nothing is written
    /// to the save.
    /// </summary>
    public bool allLevelsOpen;
    AnalyticsManager analyticsManager;
    FreeCoinManager freeCoinManager;
    /// <summary>
    /// Handle of the running HideError coroutine, kept so that a new error can stop the previous
    /// display.
    /// </summary>
    Coroutine errorDisplay;

    [HideInInspector]
    public GameObject[] levelPrefabs;
    [HideInInspector]
    public IEnumerator errorFinishedTask;
    [HideInInspector]
    public System.Action errorFinishedAction;

    void Start() {
        analyticsManager = GetComponent<AnalyticsManager>();
        freeCoinManager = GetComponent<FreeCoinManager>();
        clueButton.SetActive(false);
        if (deleteSaves) {
            SaveGame.DeleteAll();
        }
        // The clue and prefab arrays get one entry per level, while the selector arrays get
        // levels.Length + 1 so that updateIsComing can sit after the last level.
        levelPrefabs = new GameObject[levels.Length];
        clueAndSolutionManager.levelClues = new GameObject[levels.Length];
        clueAndSolutionManager.levelSolutions = new GameObject[levels.Length];
        clueAndSolutionManager.cluePrices = new int[levels.Length];
        clueAndSolutionManager.solutionPrices = new int[levels.Length];
        levelSelectorManager.itemsCollider = new Collider2D[levels.Length + 1];
        levelSelectorManager.items = new LevelSelectorItem[levels.Length + 1];
        // Sentinel that Initialize replaces: either the index of the opened level or
        // levels.Length.
        current_level = -1;
        Initialize();
    }

    //sort levels: put the done levels first, then the open level and then the locked levels
    void Initialize()
    {
        for (int i = 0; i < levels.Length; i++)
        {
            // The key is "lvl" plus levelNumber, the same key LoadNextLevel writes; a missing key
            // loads as false.
            bool isLevelFinished = SaveGame.Load<bool>("lvl" + levels[i].levelNumber, false);

            if (allLevelsOpen)
            {
                isLevelFinished = true;
            }

            if (isLevelFinished)
            {
                levels[i].levelSelecorItem.levelState = LevelSelectorItem.LevelState.Done;
            }
            else
            {
                levels[i].levelSelecorItem.levelState = LevelSelectorItem.LevelState.Locked;
            }
        }

        Level[] sortedLevels = new Level[levels.Length];

        // j counts the filled sorted slots and carries over into the locked pass. Example: with
        // levels A, B, C where only B is done, B goes to slot 0 and j becomes 1; then A becomes
        // Open at slot 1 with current_level = 1, and C stays Locked at slot 2.
        int j = 0;
        for (int i = 0; i < levels.Length; i++)
        {
            if (levels[i].levelSelecorItem.levelState == LevelSelectorItem.LevelState.Done)
            {
                sortedLevels[j] = levels[i];
                j++;
            }
        }
        bool isOpenLevelPending = true;
        for (int i = 0; i < levels.Length; i++)
        {
            if (levels[i].levelSelecorItem.levelState == LevelSelectorItem.LevelState.Locked)
            {
                if (isOpenLevelPending)
                {
                    levels[i].levelSelecorItem.levelState = LevelSelectorItem.LevelState.Open;
                    isOpenLevelPending = false;
                    // At this point j equals the number of done levels, so the single opened level
                    // sits directly after them.
                    current_level = j;
                }
                sortedLevels[j] = levels[i];
                j++;
            }
        }

        levels = sortedLevels;

        // Still -1 means every level was done, so current_level points one past the last level.
        if(current_level == -1)
        {
            current_level = levels.Length;
        }

        for (int i = 0; i < levels.Length; i++)
        {
            levelSelectorManager.itemsCollider[i] = levels[i].levelSelecorItem.GetComponent<Collider2D>();
            levelSelectorManager.items[i] = levels[i].levelSelecorItem;
            levelSelectorManager.items[i].gameObject.SetActive(true);
            // The prefab is kept because the Level itself is destroyed at the end of this method.
            levelPrefabs[i] = levels[i].prefab;

            clueAndSolutionManager.levelClues[i] = levels[i].clue;
            clueAndSolutionManager.levelSolutions[i] = levels[i].solution;
            clueAndSolutionManager.cluePrices[i] = levels[i].cluePrice;
            clueAndSolutionManager.solutionPrices[i] = levels[i].solutionPrice;
        }
        // The extra slot takes the updateIsComing item, after all real levels.
        levelSelectorManager.itemsCollider[levels.Length] = updateIsComing.GetComponent<Collider2D>();
        levelSelectorManager.items[levels.Length] = updateIsComing;
        levelSelectorManager.items[levels.Length].gameObject.SetActive(true);

        foreach (Level level in levels)
        {
            // Destroy is deferred to the end of the frame. The levels array keeps references that
            // Unity's implicit bool reports as false once destroyed, which StartLevel relies on.
            Destroy(level.gameObject);
        }
    }

    /// <summary>
    /// Called by a level on success. If loadNextLevel is false, reasonTask, if given, runs after
    /// the clap instead of advancing; with neither, the flow stops after the clap.
    /// </summary>
    public void LevelFinished(bool loadNextLevel = true, IEnumerator reasonTask = null)
    {
        freeCoinManager.inGameFreeCoin.SetActive(false);
        clueButton.SetActive(false);
        winHandClap.SetActive(true);
        levels[current_level].FinishLevel();
        clueAndSolutionManager.LevelFinished();
        StartCoroutine(HideHandClap(loadNextLevel, reasonTask));
    }

    IEnumerator HideHandClap(bool loadNextLevel, IEnumerator reasonTask)
    {
        // Waits for the clap sound to end when PlaySound reports it played, otherwise a fixed 2
        // seconds of scaled time.
        if (audioManager.PlaySound(audioManager.handClapSfx)) {
            yield return new WaitUntil(() => !audioManager.handClapSfx.isPlaying);
        }
        else {
            yield return new WaitForSeconds(2f);
        }
        winHandClap.SetActive(false);
        if (loadNextLevel) {
            LoadNextLevel();
        }
        else if (reasonTask != null) {
            StartCoroutine(reasonTask);
        }
    }

    public void LoadNextLevel()
    {
        // Progress is counted only the first time a level is finished, so replaying a done level
        // changes neither the flag nor the counter.
        bool wasDoneBefore = SaveGame.Load<bool>("lvl" + levels[current_level].levelNumber, false);
        if (!wasDoneBefore) {
            SaveGame.Save<bool>("lvl" + levels[current_level].levelNumber, true);
            int count = SaveGame.Load<int>("lvl_done_cnt", 0) + 1;
            SaveGame.Save<int>("lvl_done_cnt", count);
            // The counter counts distinct finished levels. Example: going from 9 to 10 gives 10 %
            // 10 == 0 and grants one spin; 11 through 19 grant nothing.
            if (count % 10 == 0) {
                spinWheelManager.AddAvailableSpin();
                analyticsManager.ResourcesStatus(true, ResourceCurrency.spin, 1, ResourceType.gift,
                                                    "10levelGift");
            }
        }
        analyticsManager.LevelFinished(levels[current_level].levelNumber, !wasDoneBefore);
        // Removes the played instance; StartLevel will build a new one from levelPrefabs.
        Destroy(levels[current_level].gameObject);
        clueButton.SetActive(false);
        freeCoinManager.inGameFreeCoin.SetActive(false);
        levelsContainer.SetActive(false);
        levelSelectorManager.gameObject.SetActive(true);
        mainMenuManager.menuState = MenuState.levelSelection;
        // Both branches advance current_level. After the last level it becomes levels.Length, and
        // the animation call gets false instead of the first-completion flag.
        if (current_level + 1 < levels.Length)
        {
            current_level++;
            StartCoroutine(levelSelectorManager.AnimateAndLoadNextLevel(!wasDoneBefore));
        }
        else
        {
            current_level++;
            StartCoroutine(levelSelectorManager.AnimateAndLoadNextLevel(false));
        }
    }

    public void StartLevel(int level)
    {
        // Clears every live level instance, including one left hidden by GoBackToLevelSelection,
        // so only the new instance remains.
        foreach(Level lev in levels)
        {
            if (lev)
            {
                Destroy(lev.gameObject);
            }
        }
        // Any index at or past levels.Length, such as the trailing slot after all levels are done,
        // shows level selection instead.
        if (level < levels.Length)
        {
            levelsContainer.SetActive(true);
            clueButton.SetActive(true);
            if (levels[level])
            {
                Destroy(levels[level].gameObject);
            }
            // Spawned at the origin under levelsContainer and stored back into levels[level], so
            // levels[current_level] refers to the running instance from here on.
            GameObject lvl = Instantiate(levelPrefabs[level], Vector2.zero, Quaternion.identity, levelsContainer.transform);
            levels[level] = lvl.GetComponent<Level>();
            // Back-reference the Level uses to report back, for example through LevelFinished or
            // Show_error.
            levels[level].mainLevelManager = this;
            levels[level].gameObject.SetActive(true);
            levels[level].StartLevel();
            clueAndSolutionManager.LevelStarted();
            lifeManager.CheckIfPlayerHasHeart();
            // level is the sorted index, so the in-game free coin needs at least four entries
            // before it, not a level number of at least 4; the level with number "021" never shows
            // it.
            if (freeCoinManager.IsFreeCoinReady() && level >= 4 && levels[level].levelNumber != "021") {
                freeCoinManager.inGameFreeCoin.SetActive(true);
            }
            else {
                freeCoinManager.inGameFreeCoin.SetActive(false);
            }
            freeCoinManager.GetOnlineAdSettings();
        }
        else
        {
            levelSelectorManager.gameObject.SetActive(true);
            mainMenuManager.menuState = MenuState.levelSelection;
            Debug.Log("level does not exist");
        }
    }

    /// <summary>
    /// The three shorter overloads only fill the missing callbacks with null and forward to the
    /// full one.
    /// </summary>
    public void Show_error(Vector2 pos)
    {
        Show_error(pos, null, null);
    }

    public void Show_error(Vector2 pos, System.Action errorFinishedAction)
    {
        Show_error(pos, null, errorFinishedAction);
    }

    public void Show_error(Vector2 pos, IEnumerator errorFinishedTask)
    {
        Show_error(pos, errorFinishedTask, null);
    }

    public void Show_error(Vector2 pos, IEnumerator errorFinishedTask, System.Action errorFinishedAction)
    {
        // When DecreaseLife returns false, nothing is shown and the callbacks are not stored, so
        // neither will run.
        bool hasLife = lifeManager.DecreaseLife();
        if (!hasLife) {
            return;
        }
        this.errorFinishedTask = errorFinishedTask;
        this.errorFinishedAction = errorFinishedAction;
        // A tap left of x = 0 shows the right finger, any other tap shows the left one; x exactly
        // 0 counts as the right half.
        if (pos.x < 0)
        {
            errorFingerRight.SetActive(true);
            errorFingerLeft.SetActive(false);
        }
        else
        {
            errorFingerLeft.SetActive(true);
            errorFingerRight.SetActive(false);
        }
        // Translates by the offset from the current position to pos; with no rotation this places
        // the marker on pos, and z is unchanged because the Vector2 converts with z = 0.
        errorObject.transform.Translate(new Vector2(pos.x - errorObject.transform.position.x,
                                                    pos.y - errorObject.transform.position.y));
        errorObject.SetActive(true);
        // A new error restarts the display, so its callbacks run once, after its own sound.
        if (errorDisplay != null) {
            StopCoroutine(errorDisplay);
        }
        errorDisplay = StartCoroutine(HideError());
        levelsShakeAnimator.SetTrigger("shake");
        // Passes whether this error used up the last heart.
        clueAndSolutionManager.PlayerHadError(lifeManager.GetHearts() == 0);
        analyticsManager.ResourcesStatus(false, ResourceCurrency.heart, 1, ResourceType.error,
                                            "wrongAnswer");
        analyticsManager.WrongAnswer(levels[current_level].levelNumber);
    }

    IEnumerator HideError()
    {
        // Wait for the error sound to end if it played, otherwise wait a fixed second.
        if (audioManager.PlaySound(audioManager.errorSFX)) {
            yield return new WaitUntil(() => !audioManager.errorSFX.isPlaying);
        }
        else {
            yield return new WaitForSeconds(1f);
        }
        errorObject.SetActive(false);
        // The stored coroutine starts first, then the action runs; both use whatever the latest
        // Show_error stored.
        if (errorFinishedTask != null) {
            StartCoroutine(errorFinishedTask);
        }
        errorFinishedAction?.Invoke();
    }
}
