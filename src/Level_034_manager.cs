/*
 * Plays the pieces' fallen animation when the level starts, then runs a counting puzzle whose
 * answer is 6. A wrong answer shows an error at the position of the answer text.
 */
using System.Collections;
using System.Collections.Generic;
using RTLTMPro;
using UnityEngine;

public class Level_034_manager : Level
{
    public RTLTextMeshPro txtAnswer;
    int answer;
    public Animator piecesAnimator;
    public GameObject underwear;
    public override void StartLevel()
    {
        base.StartLevel();
        piecesAnimator.SetTrigger("fallen");
    }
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
        // Any other value is an error, including the negative values the minus button can reach.
        if(answer == 6)
        {
            mainLevelManager.LevelFinished(false, ShowAnswerReason());
        }
        else
        {
            mainLevelManager.Show_error(txtAnswer.transform.localPosition);
        }
    }


    /// <summary>
    /// Hides the underwear object before showing the reason, then loads the next level after
    /// reasonSkipTime unless skipped was set during the wait.
    /// </summary>
    protected override IEnumerator ShowAnswerReason()
    {
        underwear.SetActive(false);
        reason.SetActive(true);
        yield return new WaitForSeconds(mainLevelManager.reasonSkipTime);
        if(!skipped)
        {
            mainLevelManager.LoadNextLevel();
        }
    }
}
