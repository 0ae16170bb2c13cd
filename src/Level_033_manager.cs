/*
 * Counts taps down from 13. Reaching exactly zero finishes the level after a one-second wait, and
 * tapping past zero shows an error and then restores the count to 13 through the ResetLevel
 * coroutine passed to Show_error.
 */
using System.Collections;
using System.Collections.Generic;
using RTLTMPro;
using UnityEngine;

public class Level_033_manager : Level
{
    public RTLTextMeshPro txtCount;
    int remaining = 13;
    public void OnButtonClick()
    {
        remaining -= 1;
        if(remaining < 10)
            txtCount.text = mainLevelManager.coinManager.getPersianNumberFormat(remaining - 1);
        else
            txtCount.text = mainLevelManager.coinManager.getPersianNumberFormat(remaining);
        if(remaining == 0)
        {
            StartCoroutine(CheckFinishLevel());
        }
        if(remaining < 0)
        {
            mainLevelManager.Show_error(Vector2.zero, ResetLevel());
        }
    }   

    IEnumerator CheckFinishLevel()
    {
        yield return new WaitForSeconds(1);
        // Because the count is checked again after the wait, an extra tap during that second takes
        // it below zero and cancels the finish.
        if(remaining == 0)
            mainLevelManager.LevelFinished(false, ShowAnswerReason());
    }

    IEnumerator ResetLevel()
    {
        remaining = 13;
        txtCount.text = mainLevelManager.coinManager.getPersianNumberFormat(remaining);
        yield return null;
    }
}
