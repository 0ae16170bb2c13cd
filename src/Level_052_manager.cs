/*
 * Counts apple moves and unlocks the confirm button at the second move. Confirm accepts only
 * exactly two moves that leave every required place full. Any other outcome shows an error with a
 * routine that restarts the level through StartLevel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Level_052_manager : Level
{
    public Level_052_place[] placesToFill;
    public Button btnConfirm;
    public GameObject only2Moves;
    private int moveCnt;

    private void Start()
    {
        btnConfirm.interactable = false;
    }

    public void OnResetButtonClick()
    {
        mainLevelManager.StartLevel(mainLevelManager.current_level);
    }

    public void OnConfirmButtonClick()
    {
        bool allPlacesFull = true;
        // An empty placesToFill counts as all full.
        foreach (Level_052_place place in placesToFill)
        {
            if (!place.isFull)
                allPlacesFull = false;
        }
        if (moveCnt == 2)
        {
            if (allPlacesFull)
                mainLevelManager.LevelFinished(false, ShowAnswerReason());
            else
                mainLevelManager.Show_error(Vector2.zero,ResetLevel());
        }
        else
        {
            // More than two moves is possible, because the button stays enabled after the second
            // move; that case shows the two-move hint as well.
            only2Moves.SetActive(true);
            mainLevelManager.Show_error(Vector2.zero,ResetLevel());
        }
        
    }

    public void AppleMoved()
    {
        moveCnt++;
        if (moveCnt == 2)
            btnConfirm.interactable = true;
    }

    private IEnumerator ResetLevel()
    {
        OnResetButtonClick();
        yield return null;
    }
}
