/*
 * The player disables six match buttons, and then confirm is unlocked. The answer counts as right
 * only if none of the picked indices is above 5. A wrong confirm shows the error, then gives back
 * every button and a fresh count of six.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Level_079_manager : Level
{
    public Button confirmButton;
    public Button[] matches;

    private int remained = 6;
    private bool isAnswerTrue = true;

    public override void StartLevel()
    {
        base.StartLevel();
        confirmButton.interactable = false;
    }

    public void OnMatchesClick(int number)
    {
        if (remained == 0)
            return;

        // Each button can be picked once because it is disabled below, so six picks that all stay
        // at or below 5 means exactly buttons 0 through 5.
        if(number > 5)
            isAnswerTrue = false;

        matches[number].interactable = false;
        remained -= 1;

        if (remained == 0)
            confirmButton.interactable = true;
    }

    public void OnConfirmButtonClick()
    {
        if (remained != 0)
            return;

        if (isAnswerTrue)
        {
            mainLevelManager.LevelFinished(true);
        }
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
        remained = 6;
        isAnswerTrue = true;
        confirmButton.interactable = true;
        confirmButton.interactable = false;

        foreach (Button b in matches)
            b.interactable = true;

        yield return null;
    }
}
