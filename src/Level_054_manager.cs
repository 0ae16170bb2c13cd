/*
 * Plays the match box's reveal animation and finishes the level once the candle is lit.
 */
using UnityEngine;

public class Level_054_manager : Level
{
    public Animator matchBox;
    [HideInInspector]
    public bool isMatchLighted;

    public void CandleIsLighted()
    {
        matchBox.SetTrigger("reveal");
        mainLevelManager.LevelFinished(false,ShowAnswerReason());
    }
    
}
