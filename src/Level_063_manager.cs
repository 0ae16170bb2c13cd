/*
 * Shaking puzzle: the player must hold a finger on the baby collider while shaking the device.
 * Update tracks the hold through mouse input and plays a laugh, one at a time, when a hold starts.
 * It counts accelerometer readings whose squared magnitude reaches the squared threshold and
 * restarts the count after a gap of more than a second. On the tenth counted reading, the level
 * finishes if the baby is held. Otherwise the level pauses, and BabyShaked shows the confused
 * baby, waits for the cry, then reports an error.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Level_063_manager : Level
{
    public GameObject confusedBaby;
    public Collider2D baby;
    public Animator bottle;
    public float shakeDetectionThreshold;
    private bool isShaked = false;
    private float sqrShakeDetectionThreshold;
    private float lastShakeTime;
    private int shakedCount;

    private bool isBabyHeld;
    private bool babyShaked;
    private bool babyLaughPlaying;

    private void Start()
    {
        // Squaring once here lets Update compare against sqrMagnitude without taking a square root
        // every frame.
        sqrShakeDetectionThreshold = Mathf.Pow(shakeDetectionThreshold, 2);
    }
    private void Update()
    {
        if(isPaused || isFinished)
        {
            return;
        }

        if(!isShaked && !babyShaked)
        {
            
            Vector2 touchPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);

            if (Input.GetMouseButtonDown(0))
            {
                if(baby == Physics2D.OverlapPoint(touchPos))
                {
                    isBabyHeld = true;

                    if (!babyLaughPlaying)
                    {
                        StartCoroutine(PlayBabyLaugh());
                    }
                }
            }
            else if(isBabyHeld && Input.GetMouseButton(0))
            {
                // Dragging off the baby while pressed drops the hold, so the finger must stay on
                // it.
                if(baby != Physics2D.OverlapPoint(touchPos))
                {
                    isBabyHeld = false;
                }
            }
            else if (Input.GetMouseButtonUp(0))
            {
                isBabyHeld = false;
            }

            var dir = Input.acceleration;

            if (dir.sqrMagnitude >= sqrShakeDetectionThreshold)
            {
                // Example: readings 0.3 s apart keep counting, while after a 1.5 s gap the count
                // resets to 0 and this reading makes it 1.
                if (Time.unscaledTime > lastShakeTime + 1)
                    shakedCount = 0;
                shakedCount++;
                lastShakeTime = Time.unscaledTime;

                //play shake sound
                mainLevelManager.audioManager.PlaySound(mainLevelManager.audioManager.mouseClickSFX);

                if (shakedCount == 10)
                {
                    if (isBabyHeld)  // shake finished
                    {
                        isShaked = true;
                        bottle.SetTrigger("shaked");

                        baby.GetComponent<MovableCollider>().OnMoveCancelled(Vector2.zero);

                        mainLevelManager.LevelFinished(false, ShowAnswerReason());
                    }
                    else  // didn't hold the bottle,didn't shake
                    {
                        isPaused = true;
                        babyShaked = true;
                        StartCoroutine(BabyShaked());
                    }
                }
            }
        }
    }

    IEnumerator BabyShaked()
    {
        confusedBaby.SetActive(true);

        // If PlaySound reports the cry did not start, a fixed two-second wait is used instead of
        // waiting for the clip.
        if (mainLevelManager.audioManager.PlaySound(mainLevelManager.audioManager.babyCry))
        {
            yield return new WaitUntil(() => !mainLevelManager.audioManager.babyCry.isPlaying);
        }
        else
        {
            yield return new WaitForSeconds(2f); 

        }

        // With one heart left, no resume callback is passed, so the confused baby is hidden here
        // directly.
        if (mainLevelManager.lifeManager.GetHearts() == 1)
        {
            confusedBaby.SetActive(false);
            mainLevelManager.Show_error(baby.transform.localPosition);
        }
        else
        {
            mainLevelManager.Show_error(baby.transform.localPosition, HideBabyConfusedEffect());
        }
    }

    IEnumerator PlayBabyLaugh()
    {
        babyLaughPlaying = true;
        mainLevelManager.audioManager.PlaySound(mainLevelManager.audioManager.babyLaugh);
        yield return new WaitUntil(() => !mainLevelManager.audioManager.babyLaugh.isPlaying);
        babyLaughPlaying = false;
    }

    public override void ContinueLevel()
    {
        base.ContinueLevel();
        // Clearing babyShaked lets the shake-detection block run again once the level resumes.
        babyShaked = false;
    }

    IEnumerator HideBabyConfusedEffect()
    {
        confusedBaby.SetActive(false);
        babyShaked = false;
        // Unpausing here reverses the pause set when an unheld shake was detected.
        isPaused = false;
        yield return null;
    }
}
