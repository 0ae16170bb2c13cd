/*
 * Holds two hidden flags set by the sliding colliders and finishes the level when both are set;
 * whichever report arrives second triggers the finish.
 */
using UnityEngine;

public class Level_059_manager : Level
{
    private bool isTitleHiden = false;
    private bool isElephantHiden = false;

    public void TitleIsHiden()
    {
        isTitleHiden = true;
        CheckIfWin();
    }

    public void ElephatIsHiden()
    {
        isElephantHiden = true;
        CheckIfWin();
    }

    public void CheckIfWin()
    {
        if(isTitleHiden && isElephantHiden)
        {
            mainLevelManager.LevelFinished(false, ShowAnswerReason());
        }
    }
}
