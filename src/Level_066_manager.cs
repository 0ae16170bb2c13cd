/*
 * A counter puzzle: plus and minus buttons step an integer answer shown in Persian digits, and
 * confirm accepts it only when it equals five plus the current heart count from the life manager.
 * A wrong guess shows an error at a fixed point and resets the counter to zero. Nothing bounds the
 * counter, so minus can take it below zero.
 */
using System.Collections;
using System.Collections.Generic;
using RTLTMPro;
using UnityEngine;

public class Level_066_manager : Level
{
    public RTLTextMeshPro txtAnswer;
    public RTLTextMeshPro txtReason;
    private int answer;

    public void onAddButtonClick()
    {
        answer++;
        txtAnswer.text = mainLevelManager.coinManager.getPersianNumberFormat(answer);
    }

    public void onMinusButtonClick()
    {
        answer--;
        txtAnswer.text = mainLevelManager.coinManager.getPersianNumberFormat(answer);
    }

    public void onConfirmButtonClick()
    {
        // Example: with 3 hearts left the accepted answer is 8.
        if (answer == 5 + mainLevelManager.lifeManager.GetHearts())
        {
            mainLevelManager.LevelFinished(false, ShowAnswerReason());
        }
        else
        {
            mainLevelManager.Show_error(new Vector2(-0.58f, -2.59f));
            answer = 0;
            txtAnswer.text = mainLevelManager.coinManager.getPersianNumberFormat(answer);
        }
    }


    protected override IEnumerator ShowAnswerReason()
    {
        reason.SetActive(true);
        // The reason text puts the current heart count in front of a fixed Persian sentence.
        txtReason.text = mainLevelManager.lifeManager.GetHearts() + " دونه دیگه هم اونجاست";
        yield return new WaitForSeconds(mainLevelManager.reasonSkipTime);
        // If the player skipped the reason during the wait, the next level is not loaded here.
        if (!skipped)
            mainLevelManager.LoadNextLevel();
    }
}
