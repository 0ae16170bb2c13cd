using System.Collections;
using UnityEngine;

/// <summary>
/// Base of every level manager. MainLevelManager sets mainLevelManager on a fresh copy of the
/// prefab and then calls StartLevel. Subclasses declare their own Start and Update.
/// </summary>
public abstract class Level : MonoBehaviour
{
    public string levelNumber;
    public LevelSelectorItem levelSelecorItem;
    public GameObject prefab;
    public GameObject clue;
    public GameObject solution;
    public int cluePrice;
    public int solutionPrice;
    public MainLevelManager mainLevelManager;
    public GameObject reason;

    [HideInInspector]
    public bool isStarted;
    [HideInInspector]
    public bool isPaused;
    [HideInInspector]
    public bool isFinished;
    [HideInInspector]
    public bool skipped;

    public virtual void StartLevel()
    {
        isStarted = true;
    }

    public virtual void PauseLevel()
    {
        isPaused = true;
    }

    public virtual void ContinueLevel()
    {
        isPaused = false;
    }

    /// <summary>
    /// Many levels set isFinished themselves before reporting the win, so this only sets it again.
    /// </summary>
    public void FinishLevel()
    {
        isFinished = true;
    }

    /// <summary>
    /// Shows why the answer is right and moves on after reasonSkipTime, unless the player skipped.
    /// </summary>
    protected virtual IEnumerator ShowAnswerReason()
    {
        reason.SetActive(true);
        yield return new WaitForSeconds(mainLevelManager.reasonSkipTime);
        if (!skipped)
        {
            mainLevelManager.LoadNextLevel();
        }
    }

    /// <summary>
    /// Called by the skip button on the reason.
    /// </summary>
    public virtual void skipShowReason()
    {
        if (skipped)
            return;

        skipped = true;
        mainLevelManager.LoadNextLevel();
    }
}
