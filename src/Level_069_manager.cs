/*
 * Two counters, one for each button, count up to ten and show their values in Persian digits. A
 * click past ten shakes that counter instead. After either click the code checks both counters,
 * and the level finishes when both reach ten. Tapping the title only shows an error.
 */
using RTLTMPro;
using UnityEngine;

public class Level_069_manager : Level
{
    public RTLTextMeshPro txtBigButtonCount;
    public RTLTextMeshPro txtSmallButtonCount;
    public Animator bigButtonCountAnimator;
    public Animator smallButtonCountAnimator;
    public Transform title;

    private int bigButtonClick;
    private int smallButtonClick;


    public void OnBigButtonClick()
    {
        // Example: at 10 a click tests 11 <= 10, which fails, so the counter shakes.
        if (bigButtonClick + 1 <= 10)
        {
            bigButtonClick++;
            txtBigButtonCount.text = mainLevelManager.coinManager.getPersianNumberFormat(bigButtonClick);
            if (bigButtonClick == 10 && smallButtonClick == 10)
                mainLevelManager.LevelFinished(true);
        }
        else
        {
            bigButtonCountAnimator.SetTrigger("shake");
        }
    }

    public void OnSmallButtonClick()
    {
        // The small counter's object is activated on every small-button click, so it shows from
        // the first one.
        smallButtonCountAnimator.gameObject.SetActive(true);
        if (smallButtonClick + 1 <= 10)
        {
            smallButtonClick++;
            txtSmallButtonCount.text = mainLevelManager.coinManager.getPersianNumberFormat(smallButtonClick);
            if (bigButtonClick == 10 && smallButtonClick == 10)
                mainLevelManager.LevelFinished(true);
        }
        else
        {
            smallButtonCountAnimator.SetTrigger("shake");
        }
    }

    public void OnTitleClick()
    {
        mainLevelManager.Show_error(title.localPosition);
    }
}
