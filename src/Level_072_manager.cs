/*
 * A two-finger spread on the curtain collider opens the curtains. Both touches must start on the
 * collider, and the growth of their horizontal gap beyond the starting gap moves each curtain
 * outwards by half that amount. Passing openDistance snaps both curtains to their final x
 * positions. Once the curtains are open, a timer runs to timeForSunrise; then the level is marked
 * finished and the sunrise trigger fires. The animation end wakes the face and finishes the level
 * a second later. Errors from the three draggable objects reset the gesture state, and when the
 * error ends the curtains return to their start positions.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Level_072_manager : Level
{
    public GameObject sleepFace;
    public GameObject awakeFace;
    public Collider2D curtainCollider;
    public Transform leftCurtain;
    public Transform rightCurtain;
    public MovableCollider waterBucket;
    public MovableCollider baseballBat;
    public MovableCollider sleepGirl;
    public Animator levelSunriseAnimator;

    public float openDistance;
    public float leftFinalPos;
    public float rightFinalPos;
    public float timeForSunrise;

    private bool isTouch1Down;
    private bool isTouch2Down;
    private Vector2 leftFirstPos;
    private Vector2 rightFirstPos;
    private float firstDistance;
    private bool isCurtainOpen;
    private float timeSinceOpening;

    /// <summary>
    /// Captures the curtains' start positions. Every reset uses them, and the spread is measured
    /// from them.
    /// </summary>
    private void Start()
    {
        leftFirstPos = leftCurtain.localPosition;
        rightFirstPos = rightCurtain.localPosition;

        // The girl, the bucket and the bat share the same two handlers, so an error on any of them
        // resets the curtains.
        sleepGirl.OnErrorFinishedEvent = OnErrorFinishedEvent;
        waterBucket.OnErrorFinishedEvent = OnErrorFinishedEvent;
        baseballBat.OnErrorFinishedEvent = OnErrorFinishedEvent;

        sleepGirl.OnErrorEvent = OnErrorEvent;
        waterBucket.OnErrorEvent = OnErrorEvent;
        baseballBat.OnErrorEvent = OnErrorEvent;
    }


    void OnErrorEvent()
    {
        timeSinceOpening = 0;
        isCurtainOpen = false;
        isTouch2Down = false;
        isTouch1Down = false;
    }

    void OnErrorFinishedEvent()
    {
        leftCurtain.localPosition = leftFirstPos;
        rightCurtain.localPosition = rightFirstPos;
    }

    /// <summary>
    /// Jumps straight to the open state without the gesture. The sunrise timer then starts counting
    /// on the next Update.
    /// </summary>
    public void TestCurtainOpen()
    {
        leftCurtain.localPosition = new Vector2(leftFinalPos, leftFirstPos.y);
        rightCurtain.localPosition = new Vector2(rightFinalPos, rightFirstPos.y);
        isCurtainOpen = true;
    }

    void Update()
    {
        if (isPaused || isFinished)
            return;
        if (!isCurtainOpen && Input.touchCount > 0)
        {
            Touch touch1 = Input.GetTouch(0);
            var touch1Pos = (Vector2)Camera.main.ScreenToWorldPoint(touch1.position);
            // For the first touch, only the Began and Ended phases matter. Lifting it while the
            // second touch is down cancels the spread and returns the curtains.
            switch (touch1.phase)
            {
                case TouchPhase.Began:
                    if (curtainCollider == Physics2D.OverlapPoint(touch1Pos))
                        isTouch1Down = true;
                    break;
                case TouchPhase.Ended:
                    isTouch1Down = false;
                    if (isTouch2Down)
                    {
                        isTouch2Down = false;
                        leftCurtain.localPosition = leftFirstPos;
                        rightCurtain.localPosition = rightFirstPos;
                    }

                    break;
            }

            if (Input.touchCount > 1)
            {
                Touch touch2 = Input.GetTouch(1);
                var touch2Pos = (Vector2)Camera.main.ScreenToWorldPoint(touch2.position);
                switch (touch2.phase)
                {
                    case TouchPhase.Began:
                        if (curtainCollider == Physics2D.OverlapPoint(touch2Pos))
                        {
                            isTouch2Down = true;
                            // The y coordinates are made equal, so only the horizontal gap counts.
                            touch2Pos.y = touch1Pos.y;
                            // This starting gap is the baseline that Moved subtracts.
                            firstDistance = Vector2.Distance(touch1Pos, touch2Pos);
                        }

                        break;
                    case TouchPhase.Moved:
                        if (isTouch1Down && isTouch2Down)
                        {
                            // The first touch takes the second touch's y here, so again only
                            // horizontal distance counts.
                            touch1Pos.y = touch2Pos.y;
                            var curDistance = Vector2.Distance(touch1Pos, touch2Pos);
                            // If the fingers come closer than at the start, the baseline drops to
                            // that gap, so a later spread is measured from the smallest gap.
                            if (firstDistance > curDistance)
                                firstDistance = curDistance;

                            curDistance -= firstDistance;
                            if (curDistance > 0)
                            {
                                // Example: a baseline of 2 and a current gap of 3 give 1, so the
                                // left curtain moves 0.5 left and the right curtain 0.5 right of
                                // their starts.
                                leftCurtain.localPosition =
                                    new Vector2(leftFirstPos.x - curDistance / 2, leftFirstPos.y);
                                rightCurtain.localPosition =
                                    new Vector2(rightFirstPos.x + curDistance / 2, rightFirstPos.y);
                                if (curDistance > openDistance)
                                {
                                    isTouch1Down = false;
                                    isTouch2Down = false;
                                    leftCurtain.localPosition = new Vector2(leftFinalPos, leftFirstPos.y);
                                    rightCurtain.localPosition = new Vector2(rightFinalPos, rightFirstPos.y);
                                    isCurtainOpen = true;
                                }
                            }
                        }

                        break;
                    case TouchPhase.Ended:
                        isTouch2Down = false;
                        if (isTouch1Down)
                        {
                            isTouch1Down = false;
                            leftCurtain.localPosition = leftFirstPos;
                            rightCurtain.localPosition = rightFirstPos;
                        }

                        break;
                }
            }
        }

        // Setting isFinished makes the next Update return early, so the sunrise trigger fires only
        // once.
        if (isCurtainOpen)
        {
            timeSinceOpening += Time.deltaTime;
            if (timeSinceOpening >= timeForSunrise)
            {
                isFinished = true;
                levelSunriseAnimator.SetTrigger("sunrise");
            }
        }
    }

    public void OnSunriseAnimateFinished()
    {
        mainLevelManager.audioManager.PlaySound(mainLevelManager.audioManager.rightAnswerSFX);
        sleepFace.SetActive(false);
        awakeFace.SetActive(true);
        StartCoroutine(LevelFinished());
    }

    /// <summary>
    /// Waits one second after the face changes before reporting the level as won.
    /// </summary>
    IEnumerator LevelFinished()
    {
        yield return new WaitForSeconds(1);
        mainLevelManager.LevelFinished(true);
    }
}
