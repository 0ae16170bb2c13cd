/*
 * Counter puzzle: plus and minus change an integer shown through the coin manager's number
 * formatter, and confirm wins only at 1. Any other value errs at a fixed point and resets the
 * count to 0.
 */
using UnityEngine;
using RTLTMPro;

public class Level_019_manager : Level
{
    public RTLTextMeshPro txtAnswer;

    /// <summary>
    /// Starts at 0 and has no bounds, so minus can take it below zero.
    /// </summary>
    int answer;

    public void onAddButtonClick()
    {
        answer = answer + 1;
        txtAnswer.text = mainLevelManager.coinManager.getPersianNumberFormat(answer);
    }

    public void onMinusButtonClick()
    {
        answer = answer - 1;
        txtAnswer.text = mainLevelManager.coinManager.getPersianNumberFormat(answer);
    }

    public void onConfirmButtonClick()
    {
        if (answer == 1)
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
}
