/*
 * Finishes the level once the accelerometer z reading has stayed between tiltThreshold and 1.1 for
 * a full second of accumulated frame time; any frame outside that band resets the timer. isTilted
 * latches after success, so the tilt check stops running. Separately, clicking the titleElephant
 * collider shows the notThisElephant object.
 */
using UnityEngine;

public class Level_058_manager : Level
{
    public Collider2D titleElephant;
    public GameObject notThisElephant;
    public float tiltThreshold = 0.85f;
    private float tiltingTime = 0;
    private bool isTilted = false;

    private void Update()
    {
        if (isPaused || isFinished)
        {
            return;
        }

        if (!isTilted)
        {
            var dir = Input.acceleration;

            if (dir.z >= tiltThreshold)
            {
                // Readings above 1.1 are handled like readings below the threshold, so a jolt
                // restarts the count.
                if(dir.z <= 1.1f)
                {
                    tiltingTime += Time.deltaTime;
                    if (tiltingTime >= 1f)
                    {
                        isTilted = true;
                        mainLevelManager.LevelFinished(false, ShowAnswerReason());
                    }
                }
                else
                {
                    isTilted = false;
                    tiltingTime = 0;
                }
            }
            else
            {
                isTilted = false;
                tiltingTime = 0;
            }

        }

        Vector2 touchPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);

        if (Input.GetMouseButtonDown(0))
        {
            if (titleElephant == Physics2D.OverlapPoint(touchPos))
            {
                notThisElephant.SetActive(true);
            }
        }
    }
}
