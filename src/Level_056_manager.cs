/*
 * Counter puzzle: the plus and minus buttons change an unbounded integer and display it through
 * the coin manager's formatter. Confirm finishes the level only when the value equals 13;
 * otherwise it shows an error at the origin.
 */
using UnityEngine;
using RTLTMPro;

public class Level_056_manager : Level
{
    public RTLTextMeshPro txtAnswer;
    private int answer = 0;
    public void OnAddButtonClick()
    {
        answer++;
        txtAnswer.text = mainLevelManager.coinManager.getPersianNumberFormat(answer);
    }

    public void OnMinusButtonClick()
    {
        answer--;
        txtAnswer.text = mainLevelManager.coinManager.getPersianNumberFormat(answer);
    }

    public void OnConfirmButtonClick()
    {
        if(answer == 13)
        {
            mainLevelManager.LevelFinished(false, ShowAnswerReason());
            return;
        }

        mainLevelManager.Show_error(Vector2.zero);
    }
}
