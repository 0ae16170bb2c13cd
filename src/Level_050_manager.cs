/*
 * Plays the right-answer sound and finishes the level on the first coin click; isCoinClicked makes
 * any later click do nothing.
 */
using UnityEngine;

public class Level_050_manager : Level
{
    private bool isCoinClicked;

    public void OnCoinClick()
    {
        if (isCoinClicked)
            return;
        isCoinClicked = true;
        mainLevelManager.audioManager.PlaySound(mainLevelManager.audioManager.rightAnswerSFX);
        mainLevelManager.LevelFinished(false, ShowAnswerReason());
    }
}
