/*
 * Keypad puzzle: digit buttons append to a string of at most nine characters, and delete removes
 * the last character. Confirm compares the string with a fixed answer; a match finishes the level,
 * otherwise the input is cleared and an error is shown. The overridden answer reveal hides the
 * keypad and the matches, shows the reason, and after reasonSkipTime loads the next level unless
 * the player skipped.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using RTLTMPro;

public class Level_061_manager : Level
{
    public RTLTextMeshPro txtAnswer;
    private string answer = "";
    public GameObject matches;
    public GameObject inputPanel;

    public void OnNumbersClick(int number)
    {
        if(answer.Length < 9)
        {
            // Appending an int adds its decimal text, so a multi-digit argument would add several
            // characters.
            answer += number;
            txtAnswer.text = answer;
        }
    }

    public void OnDeleteClick()
    {
        if(answer.Length != 0)
        {
            answer = answer.Substring(0, answer.Length - 1);
            txtAnswer.text = answer;
        }
    }

    public void OnConfirmClick()
    {
        if(answer == "51181")
        {
            mainLevelManager.LevelFinished(false, ShowAnswerReason());
        }
        else
        {
            answer = "";
            txtAnswer.text = answer;
            mainLevelManager.Show_error(Vector2.zero);
        }

    }

    protected override IEnumerator ShowAnswerReason()
    {
        inputPanel.SetActive(false);
        matches.SetActive(false);        
        reason.SetActive(true);
        yield return new WaitForSeconds(mainLevelManager.reasonSkipTime);

        if (!skipped)
        {
            mainLevelManager.LoadNextLevel();
        }
    }
}
