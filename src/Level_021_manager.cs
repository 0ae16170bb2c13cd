/*
 * Boxes must be clicked in order 0 to 4: each correct click hides that box and the fifth finishes
 * the level, while a wrong click errs, restores every box and restarts from box 0.
 */
using UnityEngine;

public class Level_021_manager : Level
{
    public GameObject[] boxes;

    int clicked;

    public void OnBoxClick(int order)
    {
        if (isFinished)
            return;

        if (clicked == order)
        {
            boxes[clicked].SetActive(false);
            clicked = clicked + 1;

            if (clicked == 5)
            {
                // Set here so clicks after the win return early.
                isFinished = true;
                mainLevelManager.LevelFinished(false, ShowAnswerReason());
            }
        }
        else
        {
            mainLevelManager.Show_error(Vector2.zero);
            clicked = 0;
            foreach (GameObject box in boxes)
            {
                box.SetActive(true);
            }
        }
    }
}
