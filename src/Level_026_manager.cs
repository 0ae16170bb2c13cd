/*
 * Counts burst balloons, and on the third burst moves the first intact balloon in the array to the
 * local origin and ends the level. Setting isFinished stops balloon input during the 0.5 second
 * wait before the reason screen.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Level_026_manager : Level 
{
    public Level_026_balloon[] balloons;
    int blastedCount;
    // Start is called before the first frame update
    void Start()
    {
    }
    public void OnBalloonBurst(int number)
    {
        blastedCount++;
        mainLevelManager.audioManager.PlaySound(mainLevelManager.audioManager.balloonBurstSFX);
        if(blastedCount == 3)
        {
            foreach(Level_026_balloon balloon in balloons)
            {
                // If every balloon in the array has already burst, no balloon matches and the
                // level does not finish here.
                if(!balloon.isBursted)
                {
                    balloon.transform.localPosition = Vector2.zero;
                    isFinished = true;
                    StartCoroutine(ShowFinishLevel());
                    break;
                }
            }
        }
    }

    IEnumerator ShowFinishLevel()
    {
        yield return new WaitForSeconds(0.5f);
        mainLevelManager.LevelFinished(false, ShowAnswerReason());
    }
}
