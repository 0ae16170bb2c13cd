/*
 * Runs an apple puzzle limited to three moves. AppleMoved counts snaps and enables Confirm at the
 * third. Confirm wins only if exactly three moves were made and every place in placesToFill is
 * full. Any other result shows an error whose callback restarts the level through StartLevel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Level_088_manager : Level
{
    public Level_088_place[] placesToFill;
    public Button btnConfirm;
    public GameObject only3Moves;
    int moveCnt;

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
        bool isAccepted = true;
        foreach (var place in placesToFill)
        {
            if (!place.isFull)
                isAccepted = false;
        }

        // Confirm becomes usable at three moves, but later moves keep counting. For example, after
        // four moves it shows the only-three-moves message and restarts.
        if (moveCnt == 3)
        {
            if (isAccepted)
            {
                mainLevelManager.LevelFinished();
            }
            else
            {
                // ResetLevel() only creates an iterator here. Its body, which restarts the level,
                // runs only when Show_error enumerates it.
                mainLevelManager.Show_error(Vector2.zero, ResetLevel());
            }
        }
        else
        {
            only3Moves.SetActive(true);
            mainLevelManager.Show_error(Vector2.zero, ResetLevel());
        }


    }

    public void AppleMoved()
    {
        moveCnt++;

        if(moveCnt ==3)
            btnConfirm.interactable = true;

    }

    IEnumerator ResetLevel()
    {
        OnResetButtonClick();
        yield return null;
    }
}
