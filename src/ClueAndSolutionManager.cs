using UnityEngine;

/// <summary>
/// The guide for the current level: the first click buys its clue, the next its solution. The
/// arrays are filled by MainLevelManager, one entry per sorted level.
/// </summary>
public class ClueAndSolutionManager : MonoBehaviour
{
    public MainLevelManager mainLevelManager;
    public CoinManager coinManager;

    [HideInInspector]
    public GameObject[] levelClues;
    [HideInInspector]
    public GameObject[] levelSolutions;
    [HideInInspector]
    public int[] cluePrices;
    [HideInInspector]
    public int[] solutionPrices;

    int guideLevel = -1; // the level that clueBought and solutionBought belong to
    bool clueBought;
    bool solutionBought;

    /// <summary>
    /// Each click buys the next part the coins cover, and shows every part bought for this level
    /// (a retry keeps them).
    /// </summary>
    public void OnGuideButtonClick()
    {
        int level = mainLevelManager.current_level;
        if (level != guideLevel)
        {
            guideLevel = level;
            clueBought = false;
            solutionBought = false;
        }

        if (!clueBought)
            clueBought = coinManager.UseCoin(cluePrices[level], true);
        else if (!solutionBought)
            solutionBought = coinManager.UseCoin(solutionPrices[level], true);

        levelClues[level].SetActive(clueBought);
        levelSolutions[level].SetActive(solutionBought);

        // The pause dialog's guide button only hides the dialog: the guide shows over the level,
        // which goes on.
        Time.timeScale = 1;
        mainLevelManager.levels[level].ContinueLevel();
    }

    public void LevelStarted()
    {
        HideGuide();
    }

    public void LevelFinished()
    {
        HideGuide();
    }

    /// <summary>
    /// When the error used the last heart, the guide is hidden for the hearts dialog. A later click
    /// shows what was bought again, at no cost.
    /// </summary>
    public void PlayerHadError(bool noHeartLeft)
    {
        if (noHeartLeft)
            HideGuide();
    }

    void HideGuide()
    {
        foreach (GameObject clue in levelClues)
            clue.SetActive(false);
        foreach (GameObject solution in levelSolutions)
            solution.SetActive(false);
    }
}
