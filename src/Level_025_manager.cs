/*
 * Runs a counting puzzle: the plus and minus buttons change an integer shown in Persian digits,
 * and confirm checks it against the flag the draggable birds set.
 */
using RTLTMPro;
using UnityEngine;

public class Level_025_manager : Level
{
    public RTLTextMeshPro txtAnswer;
    int answer;
    public bool isBirdsMoved;
    public GameObject notGuessing;
    public GameObject thereIsNot4;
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
    /// <summary>
    /// Checks run in this order: 4 always shows the thereIsNot4 hint, any value above 4 before the
    /// birds were dragged shows notGuessing, and only then does 9 win. For example, 9 with
    /// isBirdsMoved false stops at the second branch.
    /// </summary>
    public void OnConfirmButtonClick()
    {        
        if(answer == 4)
        {
            thereIsNot4.SetActive(true);
            mainLevelManager.Show_error(Vector2.zero);
            return;
        }
        else if(!isBirdsMoved && answer > 4)
        {
            notGuessing.SetActive(true);
            mainLevelManager.Show_error(Vector2.zero);
            return;
        }
        if(answer == 9)
            mainLevelManager.LevelFinished(true);
        else
            mainLevelManager.Show_error(Vector2.zero);
    }
}
