/*
 * Runs a table level with two balls. Tapping either ball first plays an "f_" drop animation. When
 * it ends, point becomes 1 and the retry dialog appears. A further ball tap hides the dialog and
 * plays the "s_" animation, whose end finishes the level. Animation events arrive through
 * Level_087_table, and isAnimating ignores taps while one plays.
 */
using UnityEngine;

public class Level_087_manager : Level
{
    public Collider2D redBall;
    public Collider2D blueBall;
    public Animator table;
    public GameObject blockerDialog;
    /// <summary>
    /// 0 before the first drop and 1 after it. Only OnRetryButtonClick sets it back to 0.
    /// </summary>
    int point;
    bool isAnimating;

    void Update()
    {
        if (isPaused || isFinished || isAnimating)
            return;

        Vector2 touchedPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);

        if (Input.GetMouseButtonDown(0))
        {
            if (redBall == Physics2D.OverlapPoint(touchedPos))
            {
                isAnimating = true;
                if(point == 0)
                {
                    table.SetTrigger("f_red");
                }
                else
                {
                    blockerDialog.SetActive(false);
                    table.SetTrigger("s_red");
                }
            }
            else if (blueBall == Physics2D.OverlapPoint(touchedPos))
            {
                isAnimating = true;
                if (point == 0)
                {
                    table.SetTrigger("f_blue");
                }
                else
                {
                    blockerDialog.SetActive(false);
                    table.SetTrigger("s_blue");
                }
            }
        }
    }

    public void OnRetryButtonClick()
    {
        // Resets the dialog through the base class, hides it, and returns the table to its
        // first-drop state.
        blockerDialog.GetComponent<Level_087_retryDialog>().OnMoveCancelled();
        blockerDialog.SetActive(false);
        point = 0;
        table.SetTrigger("normal");
        isAnimating = false;

    }

    public void FirstBallDroped()
    {
        isAnimating = false;
        point = 1;
        blockerDialog.SetActive(true);
        // Moves the dialog back to its starting spot and restores its opacity after any earlier
        // drag.
        blockerDialog.GetComponent<Level_087_retryDialog>().Restart();
    }

    public void SecondBallDroped()
    {
        // isAnimating is left set, so no more taps are handled.
        mainLevelManager.LevelFinished();
    }
}
