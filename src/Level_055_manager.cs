/*
 * Finishes the level by showing the answer match and reporting completion to the main manager.
 */
using UnityEngine;

public class Level_055_manager : Level
{
    public GameObject answerMatch;

    public void LevelFinished()
    {
        answerMatch.SetActive(true);
        mainLevelManager.LevelFinished(false, ShowAnswerReason());
    }
}
