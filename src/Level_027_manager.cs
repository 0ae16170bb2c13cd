/*
 * Runs a match-removal puzzle: each click disables one match button and counts down from 8, and
 * confirm only becomes usable at zero. Clicking any match with an index above 7 marks the attempt
 * wrong, and a wrong confirm shows an error and restores every match.
 */
using System.Collections;
using System.Collections.Generic;
using RTLTMPro;
using UnityEngine;
using UnityEngine.UI;

public class Level_027_manager : Level
{
    public Button confirmButton;
    public Button[] matches;
    public RTLTextMeshPro txtRemainedCount;
    int remained = 8;
    bool isAnswerTrue = true;
    public override void StartLevel()
    {
        base.StartLevel();
        // Confirm stays disabled until all eight removals have been made.
        confirmButton.interactable = false;
    }
    public void OnMatchesClick(int number)
    {
        if(remained == 0)
            return;

        // Indices 0 to 7 are the correct matches; a single click on a higher index spoils the
        // whole attempt, even if every later click is correct.
        if(number > 7)
            isAnswerTrue = false;

        matches[number].interactable = false;
        remained--;
        txtRemainedCount.text = mainLevelManager.coinManager.getPersianNumberFormat(remained);
        if(remained == 0)
            confirmButton.interactable = true;
    }
    public void OnConfirmButtonClick()
    {
        if(remained != 0)
            return;
        
        if(isAnswerTrue)
            mainLevelManager.LevelFinished(true);
        else
        {
            mainLevelManager.Show_error(Vector2.zero);
            OnRefreshButtonClick();
        }
    }

    public void OnRefreshButtonClick()
    {
        StartCoroutine(Refresh());
    }

    IEnumerator Refresh()
    {
        // All the resetting happens before the only yield, so it is complete as soon as
        // StartCoroutine returns.
        remained = 8;
        txtRemainedCount.text = mainLevelManager.coinManager.getPersianNumberFormat(remained);
        isAnswerTrue = true;
        confirmButton.interactable = true;
        confirmButton.interactable = false;
        foreach(Button button in matches)
        {
            button.interactable = true;
        }
        yield return null;
    }
}
