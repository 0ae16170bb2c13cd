/*
 * Requires the player to hold the pointer on the hot light for timeNeededToCheck seconds before
 * any answer counts. Sliding off the light or releasing restarts the timer. Once the hold
 * completes, the hint appears, a sizzle plays and Update stops. Before that, OnOptionsClick shows
 * a no-guessing hint; afterwards it accepts only option 2.
 */
using UnityEngine;

public class Level_053_manager : Level
{
    public Collider2D hotLightCollider;
    public GameObject ohTooHot;
    public GameObject noGuessing;
    private bool isLightChecked;
    public float timeNeededToCheck = 2;
    private float timeCheckingLight;
    private bool isTouchOnLight;

    void Update()
    {
        if (isPaused || isFinished || isLightChecked)
            return;
        Vector2 touchPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        if (Input.GetMouseButtonDown(0))
        {
            if(hotLightCollider == Physics2D.OverlapPoint(touchPos))
            {
                isTouchOnLight = true;
                timeCheckingLight = 0;
            }
        }    
        else if(isTouchOnLight && Input.GetMouseButton(0))
        {
            if (hotLightCollider == Physics2D.OverlapPoint(touchPos))
            {
                timeCheckingLight += Time.deltaTime;
                // The time is summed from frame times and must be continuous; at 60 fps the
                // default 2 s takes about 120 frames.
                if(timeCheckingLight >= timeNeededToCheck)
                {
                    isLightChecked = true;
                    ohTooHot.SetActive(true);
                    mainLevelManager.audioManager.PlaySound(mainLevelManager.audioManager.sizzle);
                }
            }
            else
            {
                isTouchOnLight = false;
                timeCheckingLight = 0f;
            }
        }
        else if(Input.GetMouseButtonUp(0) && isTouchOnLight)
        {
            isTouchOnLight = false;
            timeCheckingLight = 0f;
        }
        
    }

    public void OnOptionsClick(int number)
    {
        if (!isLightChecked)
        {
            mainLevelManager.Show_error(Vector2.zero);
            noGuessing.SetActive(true);
            return;
        }

        if (number == 2)
        {
            mainLevelManager.LevelFinished(true);
        }
        else
        {
            mainLevelManager.Show_error(Vector2.zero);
        }
        
    }
    
}
