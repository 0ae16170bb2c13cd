/*
 * The same plus/minus counter puzzle as level 66, but the accepted answer is a fixed 3. A wrong
 * confirm shows an error at a fixed point and resets the counter to zero.
 */
using RTLTMPro;
using UnityEngine;

public class Level_070_manager : Level
{
    public RTLTextMeshPro txtAnswer;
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
        if (answer == 3)
        {
            // This class does not override ShowAnswerReason, so the base Level version is used.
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
