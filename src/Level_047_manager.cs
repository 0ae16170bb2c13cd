/*
 * Finishes the level when the true answer is clicked, and shows an error at a wrong option's local
 * position.
 */
using UnityEngine;

public class Level_047_manager : Level
{
    public void OnTrueAnswerClick () {
        mainLevelManager.LevelFinished (false, ShowAnswerReason());
    }
    public void OnWrongOptionClick (Transform option) {
        mainLevelManager.Show_error(option.localPosition);
    }
}
