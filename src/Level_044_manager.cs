/*
 * The correct option finishes the level. A wrong option shows an error at its position.
 */
using UnityEngine;

public class Level_044_manager : Level
{
    public void OnTrueAnswerClick()
    {
        mainLevelManager.LevelFinished(false, ShowAnswerReason());
    }

    public void OnWrongOptionClick(Transform option)
    {
        mainLevelManager.Show_error(option.localPosition);
    }
}
