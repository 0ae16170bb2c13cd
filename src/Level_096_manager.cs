/*
 * Spins a fast clock face and asks the player to enter the device's real current time as four
 * digits, HH then MM. Each full sweep of the second hand turns the minute hand 6° and the hour
 * hand 0.5°. Each digit wraps within 0–9. On confirm, the minutes must match exactly, and the hour
 * may be entered in either 12- or 24-hour form.
 */
using System;
using RTLTMPro;
using UnityEngine;


public class Level_096_manager : Level
{
    public Transform hourTrans;
    public Transform minTrans;
    public Transform secTrans;
    public RTLTextMeshPro[] txtNumbers;


    int[] numbers = new int[4];

    float sec;
    public float clockSpeed = 400;
	// Update is called once per frame
	void Update ()
    {
        if (isPaused || isFinished)
        {
            return;
        }
        // sec is the second hand's angle, growing by clockSpeed degrees per second. Negative z
        // angles turn the hands clockwise.
        sec += clockSpeed * Time.deltaTime;
        if (sec>= 360)
        {
            // Resetting to 0 instead of subtracting 360 drops the overshoot of each sweep.
            sec = 0;
            minTrans.eulerAngles -= new Vector3(0, 0, 6);
            hourTrans.eulerAngles -= new Vector3(0, 0, 0.5f);
        }
        secTrans.eulerAngles = new Vector3(0, 0, -sec);
        
	}

    public void onAddButtonClick(int index)
    {
        numbers[index]++;
        if (numbers[index]>9)
        {
            numbers[index] = 0;
        }
        txtNumbers[index].text = numbers[index] + "";
    }

    public void onMinusButtonClick(int index)
    {
        numbers[index]--;
        if (numbers[index]<0)
        {
            numbers[index] = 9;
        }
        txtNumbers[index].text = numbers[index] + "";
    }

    public void onConfirmButtonClick()
    {
        DateTime currentTime = DateTime.Now;
        Debug.Log(currentTime.Hour + ":" + currentTime.Minute);

        // Digits 0–1 form the hour and digits 2–3 the minutes. Digits 1, 5, 0, 7 give hour 15 and
        // minute 7.
        int hourResult = numbers[0] * 10 + numbers[1];
        int minResult = numbers[2] * 10 + numbers[3];

        bool isWin = false;
        if (minResult == currentTime.Minute)
        {
            // Before noon, both the real hour and the same hour plus 12 are accepted. At midnight,
            // entries of 00 and 12 both win.
            if (currentTime.Hour < 12)
            {
                if (currentTime.Hour == hourResult || currentTime.Hour == hourResult - 12)
                {
                    isWin = true;
                }
            }
            else if (currentTime.Hour >= 12)
            {
                // From noon on, the 12-hour form is accepted too. At 15:07, both 1507 and 0307
                // win, and at noon 12 and 00 both do.
                if (currentTime.Hour == hourResult || currentTime.Hour == hourResult + 12)
                {
                    isWin = true;
                }
            }
        }

        if (isWin)
        {
            mainLevelManager.LevelFinished(false, ShowAnswerReason());
        }
        else
        {
            mainLevelManager.Show_error(Vector2.zero);
        }
    }
}
