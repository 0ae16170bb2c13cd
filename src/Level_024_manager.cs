/*
 * Timed button puzzle: within 30 seconds the player must press green exactly three times, then
 * yellow five times. The fourth yellow press swaps yellow for a gray button for two seconds.
 * Pressing gray, a fourth green, or yellow before three greens, or running out of time, errs and
 * hands Show_error the ResetLevel coroutine. Update advances the timer and the gray countdown, and
 * UpdateTimer redraws the clock text and circle.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using RTLTMPro;
using UnityEngine.UI;

public class Level_024_manager : Level
{
    public RTLTextMeshPro txtGreenCount;
    public RTLTextMeshPro txtYellowCount;
    public RTLTextMeshPro txtTimer;
    public GameObject btnYellow;
    public GameObject btnGray;
    public Image timerCircle;

    public Sprite btnYellowNormal;
    public Sprite btnGrayNormal;

    /// <summary>
    /// greenCnt runs from 0 to 3; yellow presses count only once it is 3.
    /// </summary>
    int greenCnt;
    int yellowCnt;

    float timePassed;
    float timeForGrayBtn;
    bool isGrayBtnVisible;

    // Update is called once per frame
    void Update()
    {
        if (isPaused || isFinished)
            return;

        timePassed = timePassed + Time.deltaTime;

        // Past 30 seconds the level fails and restarts; the timer restarts now, so it errs once.
        if (timePassed > 30)
        {
            timePassed = 0f;
            mainLevelManager.Show_error(timerCircle.transform.localPosition, ResetLevel());

        }
        else
        {
            UpdateTimer();

            if (isGrayBtnVisible)
            {
                timeForGrayBtn = timeForGrayBtn + Time.deltaTime;

                // Gray stays up for two seconds, then yellow returns for the winning fifth press.
                if (timeForGrayBtn >= 2)
                {
                    isGrayBtnVisible = false;
                    btnGray.SetActive(false);
                    btnYellow.SetActive(true);
                }
            }
        }
    }

    public void OnGreenButtonClick(Transform trans)
    {
        if (isFinished)
            return;

        // A fourth green press is an error, not another count.
        if (greenCnt < 3)
        {
            greenCnt = greenCnt + 1;
            txtGreenCount.text = mainLevelManager.coinManager.getPersianNumberFormat(greenCnt);
        }
        else
        {
            mainLevelManager.Show_error(trans.localPosition, ResetLevel());
        }
    }

    public void OnYellowButtonClick(Transform trans)
    {
        if (isFinished)
            return;

        if (greenCnt != 3)
        {
            mainLevelManager.Show_error(trans.localPosition, ResetLevel());
        }
        else
        {
            yellowCnt = yellowCnt + 1;
            txtYellowCount.text = mainLevelManager.coinManager.getPersianNumberFormat(yellowCnt);
            // At four yellows gray stands in for two seconds; a fifth yellow press is only
            // possible after Update swaps yellow back.
            if (yellowCnt == 4)
            {
                btnGray.SetActive(true);
                btnYellow.SetActive(false);
                isGrayBtnVisible = true;
                timeForGrayBtn = 0;
            }
            else if (yellowCnt == 5)
            {
                mainLevelManager.LevelFinished(true);
            }
        }
    }

    public void OnGrayButtonClick(Transform trans)
    {
        if (isFinished)
            return;

        // isGrayBtnVisible is cleared at once, so the gray countdown stops before the reset runs.
        mainLevelManager.Show_error(trans.localPosition, ResetLevel());
        isGrayBtnVisible = false;
    }

    void UpdateTimer()
    {
        string timerText = "";

        // Adds a leading zero for single-digit seconds and hundredths, e.g. 7.25 s shows as 07:25
        // and 7.05 s as 07:05 in the number format.
        if (timePassed < 10)
        {
            timerText = timerText + mainLevelManager.coinManager.getPersianNumberFormat(0);
        }

        timerText = timerText + mainLevelManager.coinManager.getPersianNumberFormat((int)timePassed) + ":";

        // Hundredths come from the fractional part; e.g. 7.05 gives 5, which needs the leading
        // zero.
        if (timePassed % 1f * 100f < 10)
        {
            timerText = timerText + mainLevelManager.coinManager.getPersianNumberFormat(0);
        }

        timerText = timerText + mainLevelManager.coinManager.getPersianNumberFormat((int)(timePassed % 1f * 100f));

        txtTimer.text = timerText;
        // The circle fills over each 8-second span and starts over; e.g. 12 s gives 4/8, half
        // full.
        timerCircle.fillAmount = (timePassed % 8) / 8;
    }

    /// <summary>
    /// Zeroes both counts and the timer, shows yellow instead of gray and stops the gray countdown,
    /// returning the level to its starting state.
    /// </summary>
    IEnumerator ResetLevel()
    {
        greenCnt = 0;
        txtGreenCount.text = mainLevelManager.coinManager.getPersianNumberFormat(greenCnt);
        yellowCnt = 0;
        txtYellowCount.text = mainLevelManager.coinManager.getPersianNumberFormat(yellowCnt);
        btnYellow.SetActive(true);
        btnGray.SetActive(false);

        timePassed = 0f;
        UpdateTimer();

        isGrayBtnVisible = false;
        timeForGrayBtn = 0;
        yield return null;
    }
}
