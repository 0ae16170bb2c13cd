/*
 * Counts clicks on a button and on the title separately, each capped at 10. The counts are shown
 * as Persian numerals. The level ends when both reach 10, and clicks past the cap shake the
 * matching counter.
 */
using RTLTMPro;
using UnityEngine;

public class Level_043_manager : Level
{
    public RTLTextMeshPro txtButtonCount;

    public RTLTextMeshPro txtTitleCount;

    public Animator buttonCountAnimator;

    public Animator titleCountAnimator;

    private int buttonClick;

    private int titleClick;

    public void OnButtonClick()
    {
        if (buttonClick + 1 <= 10)
        {
            buttonClick++;
            txtButtonCount.text = mainLevelManager.coinManager.getPersianNumberFormat(buttonClick);
            // This check sits in both handlers because either one may bring its counter to 10
            // last.
            if (buttonClick == 10 && titleClick == 10)
            {
                mainLevelManager.LevelFinished(false, ShowAnswerReason());
            }
        }
        else
        {
            buttonCountAnimator.SetTrigger("shake");
        }
    }

    public void OnTitleClick()
    {
        // The title counter stays hidden until the title is first clicked.
        titleCountAnimator.gameObject.SetActive(true);

        if (titleClick + 1 <= 10)
        {
            titleClick++;
            txtTitleCount.text = mainLevelManager.coinManager.getPersianNumberFormat(titleClick);
            if (buttonClick == 10 && titleClick == 10)
            {
                mainLevelManager.LevelFinished(false, ShowAnswerReason());
            }
        }
        else
        {
            titleCountAnimator.SetTrigger("shake");
        }
    }
}
