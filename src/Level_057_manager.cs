/*
 * Elevator puzzle in which the button works only while the device is tilted. Update adds up time
 * while the accelerometer y reading is at least 0.8 and marks the device tilted after 0.1 seconds.
 * Clicking the button collider while tilted sets the floor text, plays the elevator sound and
 * finishes the level after one second. Clicking it while not tilted shows an error at the button.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using RTLTMPro;

public class Level_057_manager : Level
{
    public RTLTextMeshPro txtFloor;
    public Collider2D button;
    private float tiltingTime = 0;
    private bool isTilted = false;

    private void Update()
    {
        if(isPaused || isFinished)
        {
            return;
        }

        if(Input.acceleration.y >= 0.8f)
        {
            tiltingTime += Time.deltaTime;
            if(tiltingTime >= 0.1f)
            {
                isTilted = true;
            }
        }
        else
        {
            // A single frame below 0.8 restarts the 0.1-second count.
            isTilted = false;
            tiltingTime = 0;
        }

        Vector2 touchPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);

        if (Input.GetMouseButtonDown(0)) 
        {
            if(button == Physics2D.OverlapPoint(touchPos))
            {
                if(!isTilted)
                {
                    mainLevelManager.Show_error(button.transform.localPosition);
                }
                else
                {
                    txtFloor.text = mainLevelManager.coinManager.getPersianNumberFormat(1);

                    mainLevelManager.audioManager.PlaySound(mainLevelManager.audioManager.elevator);
                    
                    StartCoroutine(LevelFinished());
                }
            }


        }
    }

    IEnumerator LevelFinished()
    {
        yield return new WaitForSeconds(1f);
        mainLevelManager.LevelFinished(false, ShowAnswerReason());
    }
}
