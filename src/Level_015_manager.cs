/*
 * Decides a flame tilt by flame position: the middle flame lights one neighbour and wins, while an
 * end flame tilting toward the middle lights all three and errs. In both cases every flame is
 * deactivated, so no further tilts are reported, and the outcome runs after 0.6 s. The error path
 * resets to the lit match.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Level_015_manager : Level
{
    public GameObject matchStick;
    public GameObject[] flames;

    public void flameTilt(int pos, bool isTiltingRight)
    {
        if (pos == 1)
        {
            if (isTiltingRight)
                flames[2].SetActive(true);
            else
                flames[0].SetActive(true);

            foreach (GameObject f in flames)
            {
                f.GetComponent<Level_015_flame>().isActive = false;
            }
            Invoke("levelFinished", 0.6f);
        }
        else if ((pos == 0 && isTiltingRight) || (pos == 2 && !isTiltingRight))
        {
            foreach (GameObject f in flames)
            {
                f.SetActive(true);
                f.GetComponent<Level_015_flame>().isActive = false;
            }
            Invoke("showError", 0.6f);
        }
    }

    void showError()
    {
        mainLevelManager.Show_error(Vector2.zero, resetLevel());
    }

    void levelFinished()
    {
        mainLevelManager.LevelFinished(false, ShowAnswerReason());
    }

    /// <summary>
    /// Handed to Show_error; when run, it hides all flames and brings back the match so the candle
    /// can be lit again.
    /// </summary>
    IEnumerator resetLevel()
    {
        foreach (GameObject f in flames)
        {
            f.SetActive(false);
        }

        matchStick.SetActive(true);
        yield return null;
    }
}
