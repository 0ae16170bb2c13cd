/*
 * Collects up to nine digits from a keypad into a string and accepts only 909, which ends the
 * level with a custom reason screen. Any other entry clears the string and shows an error.
 */
using System.Collections;
using System.Collections.Generic;
using RTLTMPro;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Level_028_manager : Level
{
    public RTLTextMeshPro txtAnswer;
    string answer = "";
    public void OnNumbersClick(int number)
    {
        if(answer.Length < 9)
        {
            // Appending the int adds its decimal text, so pressing 9 when the entry is 90 gives
            // 909.
            answer += number;
            txtAnswer.text = answer;
        } 
    }

    public void OnDeleteClick()
    {
        if(answer.Length == 0)
            return;

        answer = answer.Substring(0, answer.Length - 1);
        txtAnswer.text = answer;
    }

    public void OnConfirmClick()
    {
        if(answer == "909")
            mainLevelManager.LevelFinished(false, ShowAnswerReason());
        else
        {
            answer = "";
            txtAnswer.text = answer;
            mainLevelManager.Show_error(Vector2.zero);
        }
    }
    public GameObject matches;
    public GameObject inputPanel;
    /// <summary>
    /// Hides the input panel and the matches so the reason shows alone, then loads the next level
    /// after reasonSkipTime unless the skipped flag was set during the wait.
    /// </summary>
    protected override IEnumerator ShowAnswerReason()
    {
        inputPanel.SetActive(false);
        matches.SetActive(false);
        reason.SetActive(true);
        yield return new WaitForSeconds(mainLevelManager.reasonSkipTime);
        if(!skipped)
        {
            mainLevelManager.LoadNextLevel();
        }
    }
}
