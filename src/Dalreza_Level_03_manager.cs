/*
 * Reports an error at a clicked wrong option, while the answer click finishes the level, passing
 * false and the text from ShowAnswerReason.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class Dalreza_Level_03_manager : Level
{
    public void onWrongOptionsClick(Transform obj)
    {
        mainLevelManager.Show_error(obj.position);
    }

    public void onAnswerClick()
    {
        mainLevelManager.LevelFinished(false, ShowAnswerReason());
    }
}
