/*
 * A timed swipe level. Within totalTime seconds the player must make totalMoves correct horizontal
 * swipes that start on touchCollider. Each prompt is an arrow plus a title: the according title
 * asks for a swipe in the arrow's direction, the opposite title for the reverse, and the arrow's
 * colour plays no part. A wrong swipe, or the timer reaching zero, sets isFailed and shows an
 * error. The error's callback hides the prompt and shows the retry button. StartAgain, run from
 * Start, restores the timer, the count and a fixed first prompt.
 */
using RTLTMPro;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Level_082_manager : Level
{
    public GameObject accordingTitle;
    public GameObject oppositeTitle;
    public GameObject redArrowRight;
    public GameObject greenArrowRight;
    public GameObject redArrowLeft;
    public GameObject greenArrowLeft;
    public RTLTextMeshPro txtTimer;
    public GameObject retryButton;
    public GameObject timer;
    public Collider2D touchCollider;
    public float totalTime = 15f;
    public float minSwipeDist = 1f;
    public int totalMoves = 6;

    private bool shouldSwipeRight = true;
    private float timeRemaining;
    private bool isFailed;
    private int correctCount;
    private bool isTouchDown;
    private Vector2 firstTouchPos;

    private void Start()
    {
        StartAgain();
    }

    void Update()
    {
        if (isPaused || isFinished || isFailed)
            return;

        // UpdateTimer clamps a negative remainder to exactly 0, which is why the equality test
        // that follows catches the timer running out.
        timeRemaining -= Time.deltaTime;
        UpdateTimer();

        if(timeRemaining == 0)
        {
            isTouchDown = false;
            isFailed = true;
            mainLevelManager.Show_error(Vector2.zero, OnErrorFinished);
            return;
        }

        Vector2 touchPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);

        if (Input.GetMouseButtonDown(0))
        {
            if(touchCollider == Physics2D.OverlapPoint(touchPos))
            {
                isTouchDown = true;
                firstTouchPos = touchPos;
            }
        }
        else
        {
            if (Input.GetMouseButtonUp(0))
            {
                if (isTouchDown)
                {
                    isTouchDown = false;
                    // Releases shorter than minSwipeDist are ignored rather than failed, so a tap
                    // costs only time.
                    if(Vector2.Distance(firstTouchPos, touchPos) >= minSwipeDist)
                    {
                        Vector2 offset = touchPos - firstTouchPos;
                        // Vector2.Angle is unsigned (0 to 180 degrees), so upward and downward
                        // tilt count the same. For example, offset (2, 0.5) gives about 14 degrees
                        // and passes as a right swipe. Offset (-1, 1) gives 135 degrees and fails
                        // as a left swipe, since left needs 155 or more.
                        float angle = Vector2.Angle(Vector2.right, offset);
                        Debug.Log(angle);
                        bool result = false;

                        if (shouldSwipeRight)
                        {
                            if (angle <= 25f)
                            {
                                result = true;
                            }
                            else
                            {
                                result = false;
                            }
                        }
                        else
                        {
                            if (angle >= 155f)
                            {
                                result = true;
                            }
                            else
                            {
                                result = false;
                            }
                        }

                        if (result)
                        {
                            correctCount++;
                            // With totalMoves at 6, the sixth correct swipe ends the level instead
                            // of showing a new prompt.
                            if(correctCount < totalMoves)
                            {
                                StartCoroutine(RandomizeNext());
                            }
                            else
                            {
                                greenArrowRight.SetActive(false);
                                accordingTitle.SetActive(false);
                                oppositeTitle.SetActive(false);
                                redArrowLeft.SetActive(false);
                                redArrowRight.SetActive(false);
                                greenArrowLeft.SetActive(false);
                                isFinished = true;
                                mainLevelManager.LevelFinished(true);
                            }
                        }
                        else
                        {
                            isFailed = true;
                            mainLevelManager.Show_error(Vector2.zero, OnErrorFinished);
                        }
                    }
                }
            }
        }
    }

    IEnumerator RandomizeNext()
    {
        greenArrowRight.SetActive(false);
        accordingTitle.SetActive(false);
        oppositeTitle.SetActive(false);
        redArrowLeft.SetActive(false);
        redArrowRight.SetActive(false);
        greenArrowLeft.SetActive(false);
        // For this tenth of a second no prompt is visible, but shouldSwipeRight still holds the
        // previous answer, so a swipe released now is judged against it.
        yield return new WaitForSeconds(.1f);

        // Integer Random.Range excludes the upper bound, so this gives 0 to 3. The checks below
        // treat 0 and 1 as right-pointing arrows and 2 and 3 as left-pointing ones.
        int arrowIndex = Random.Range(0, 4);
        switch (arrowIndex)
        {
            case 0:
                greenArrowRight.SetActive(true);
                break;
            case 1:
                redArrowRight.SetActive(true);
                break;
            case 2:
                greenArrowLeft.SetActive(true);
                break;
            case 3:
                redArrowLeft.SetActive(true);
                break;
        }

        // Example: arrow index 3 with the opposite title sets shouldSwipeRight to true.
        int titleIndex = Random.Range(0, 2);
        if(titleIndex == 0)
        {
            accordingTitle.SetActive(true);
            if (arrowIndex == 0 || arrowIndex == 1)
            {
                shouldSwipeRight = true;
            }
            else
            {
                shouldSwipeRight = false;
            }
        }
        else
        {
            oppositeTitle.SetActive(true);
            if (arrowIndex == 0 || arrowIndex == 1)
            {
                shouldSwipeRight = false;
            }
            else
            {
                shouldSwipeRight = true;
            }
        }
    }

    void OnErrorFinished()
    {
        retryButton.SetActive(true);
        greenArrowRight.SetActive(false);
        accordingTitle.SetActive(false);
        oppositeTitle.SetActive(false);
        redArrowLeft.SetActive(false);
        redArrowRight.SetActive(false);
        greenArrowLeft.SetActive(false);
        timer.SetActive(false);
    }

    public void StartAgain()
    {
        retryButton.SetActive(false);
        // The first prompt is always the green right arrow with the according title, so the first
        // swipe must go right.
        timeRemaining = totalTime;
        greenArrowRight.SetActive(true);
        accordingTitle.SetActive(true);
        oppositeTitle.SetActive(false);
        redArrowLeft.SetActive(false);
        redArrowRight.SetActive(false);
        greenArrowLeft.SetActive(false);
        timer.SetActive(true);
        isFailed = false;
        correctCount = 0;
        shouldSwipeRight = true;
        UpdateTimer();
    }

    void UpdateTimer()
    {
        // Clamping here keeps the display from showing a negative time.
        if(timeRemaining < 0f)
        {
            timeRemaining = 0f;
        }

        string t = "";
        // Seconds and hundredths are padded to two places. Hundredths come from the fraction: 12.5
        // shows 12:50, 3.25 shows 03:25 and 12.05 shows 12:05.
        if (timeRemaining < 10)
            t += 0;

        t += mainLevelManager.coinManager.getPersianNumberFormat((int)timeRemaining) + ":";

        // The int casts truncate, so 7.999 seconds shows 07:99 rather than rounding up.
        if ((timeRemaining % 1) * 100 < 10)
            t += 0;

        t += mainLevelManager.coinManager.getPersianNumberFormat((int)((timeRemaining % 1) * 100));

        txtTimer.text = t;
    }
}
