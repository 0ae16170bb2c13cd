/*
 * Tracks whether the two small breads were merged and which side became the big bread, then checks
 * option clicks against that. A pos of -1 is the word button, and 0 and 1 are the two sides.
 */
using UnityEngine;

public class Level_071_manager : Level
{
    public GameObject breadLeft;
    public GameObject breadRight;
    public GameObject bigBreadLeft;
    public GameObject bigBreadRight;
    public GameObject breadWordButton;

    private bool isMerged;
    private int mergedPos;

    public void OnOptionsClick(int pos)
    {
        if (pos == -1)
        {
            mainLevelManager.Show_error(breadWordButton.transform.localPosition);
        }
        else if (isMerged && pos == mergedPos)
        {
            mainLevelManager.LevelFinished(true);
        }
        else
        {
            // A wrong side, or any side before the merge, shows the error on that side's big
            // bread.
            if (pos == 0)
                mainLevelManager.Show_error(bigBreadLeft.transform.localPosition);
            else if (pos == 1)
                mainLevelManager.Show_error(bigBreadRight.transform.localPosition);
        }
    }

    public void OnBreadMerged(int pos)
    {
        // Dragging piece 0 shows the big bread on the right and records 1 as the answer. Piece 1
        // does the reverse.
        if (pos == 0)
        {
            breadLeft.SetActive(false);
            breadRight.SetActive(false);
            bigBreadRight.SetActive(true);
            isMerged = true;
            mergedPos = 1;
        }
        else if (pos == 1)
        {
            breadLeft.SetActive(false);
            breadRight.SetActive(false);
            bigBreadLeft.SetActive(true);
            isMerged = true;
            mergedPos = 0;
        }
    }
}
