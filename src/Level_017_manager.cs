/*
 * Runs a two-finger puzzle in which the mother's and the wife's hands must both be held at their
 * top at once. The first two touches are tracked separately, each latched to one hand when it
 * begins, and the second touch cannot take the hand the first touch holds. Moves go through
 * touchMoves, which clamps the hand's height and sets the saved flags. On release, if both hands
 * are saved the win coroutine runs; otherwise touchFinished drops the hands and errs for a hand
 * that was raised.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Level_017_manager : Level
{
    public Collider2D motherHand;
    public Collider2D wifeHand;
    public GameObject gamePlay;
    public GameObject bothSavedAndHappy;

    Vector2 motherFirstPos;
    Vector2 wifeFirstPos;
    bool isLevelFinished;
    /// <summary>
    /// Down marks a touch that grabbed a hand, and OnMother records which hand it holds.
    /// </summary>
    bool isTouch1Down;
    bool isTouch2Down;
    bool isTouch1OnMother;
    bool isTouch2OnMother;
    /// <summary>
    /// True only while that hand sits at its exact top, 0.6 above its start; lowering it clears the
    /// flag again.
    /// </summary>
    bool isMotherSaved;
    bool isWifeSaved;

    // Start is called before the first frame update
    void Start()
    {
        motherFirstPos = motherHand.transform.localPosition;
        wifeFirstPos = wifeHand.transform.localPosition;
    }

    // Update is called once per frame
    void Update()
    {
        if (isPaused || isLevelFinished)
            return;

        // Only the first two touches are read; any further touches are ignored.
        if (Input.touchCount > 0)
        {
            Touch t = Input.GetTouch(0);

            Vector2 touchPos = Camera.main.ScreenToWorldPoint(t.position);

            switch (t.phase)
            {
                case TouchPhase.Began:
                    // OverlapPoint reports a single collider, so the hand must be the collider
                    // found at the touch point.
                    if (motherHand == Physics2D.OverlapPoint(touchPos))
                    {
                        isTouch1Down = true;
                        isTouch1OnMother = true;
                    }
                    else if (wifeHand == Physics2D.OverlapPoint(touchPos))
                    {
                        isTouch1Down = true;
                        isTouch1OnMother = false;
                    }
                    break;

                case TouchPhase.Moved:
                    if (isTouch1Down)
                    {
                        touchMoves(isTouch1OnMother, touchPos);
                    }
                    break;

                case TouchPhase.Ended:

                    if (isTouch1Down)
                    {
                        // Both hands must be at the top when a holding finger lifts; that is the
                        // only way to win.
                        if (isWifeSaved && isMotherSaved)
                        {
                            StartCoroutine(levelFinished());
                        }
                        else
                        {
                            // Calls touchFinished for the hand of each touch, so a raised hand
                            // errs and both go back toward their start.
                            touchFinished(isTouch1OnMother);
                            touchFinished(isTouch2OnMother);
                        }
                    }
                    
                    // Ending the first touch clears both touch flags, so the second finger must
                    // touch again to keep moving a hand.
                    isTouch1Down = false;
                    isTouch2Down = false;

                    break;
            }

            if (Input.touchCount > 1)
            {
                Touch t2 = Input.GetTouch(1);

                Vector2 touchPos2 = Camera.main.ScreenToWorldPoint(t2.position);

                switch (t2.phase)
                {
                    case TouchPhase.Began:

                        if (motherHand == Physics2D.OverlapPoint(touchPos2))
                        {
                            // The second touch takes the mother only if the first touch is not
                            // down or holds the wife, so both fingers never hold one hand.
                            if ((isTouch1Down && !isTouch1OnMother) || !isTouch1Down)
                            {
                                isTouch2Down = true;
                                isTouch2OnMother = true;
                            }
                        }
                        else if (wifeHand == Physics2D.OverlapPoint(touchPos2))
                        {
                            // Same rule for the wife: allowed only if the first touch is not down
                            // or holds the mother.
                            if ((isTouch1Down && isTouch1OnMother) || !isTouch1Down)
                            {
                                isTouch2Down = true;
                                isTouch2OnMother = false;
                            }
                        }
                        break;

                    case TouchPhase.Moved:
                        if (isTouch2Down)
                        {
                            touchMoves(isTouch2OnMother, touchPos2);
                        }
                        break;

                    case TouchPhase.Ended:

                        if (isTouch2Down)
                        {
                            if (isWifeSaved && isMotherSaved)
                            {
                                isTouch1Down = false;
                                StartCoroutine(levelFinished());
                            }
                            else
                            {
                                touchFinished(isTouch1OnMother);
                                touchFinished(isTouch2OnMother);
                            }
                            
                        }

                        isTouch1Down = false;
                        isTouch2Down = false;

                        break;
                }
            }

        }
    }

    /// <summary>
    /// Hides the gameplay, shows both hands saved and, one second later, reports the finish with
    /// the answer reason. Setting isLevelFinished stops Update from reading further touches.
    /// </summary>
    IEnumerator levelFinished()
    {
        if (isLevelFinished)
            yield return null;
        isLevelFinished = true;
        gamePlay.SetActive(false);
        bothSavedAndHappy.SetActive(true);
        yield return new WaitForSeconds(1f);
        mainLevelManager.LevelFinished(false, ShowAnswerReason());
    }

    void touchMoves(bool isOnMother, Vector2 touchPos)
    {
        if (isOnMother)
        {
            // The hand keeps its start x and follows only the touch's y, kept within 0.6 above its
            // start; e.g. with start y -1, a touch at -0.7 stays -0.7 and one at -0.2 clamps to
            // -0.4, the top.
            Vector2 handPos = motherFirstPos;
            handPos.y = touchPos.y;
            handPos.y = Mathf.Clamp(handPos.y, motherFirstPos.y, motherFirstPos.y + 0.6f);

            motherHand.transform.localPosition = handPos;

            // The exact comparison matches because Clamp returns the upper bound itself when the
            // touch is above it.
            if (handPos.y == motherFirstPos.y + 0.6f)
            {
                isMotherSaved = true;
            }
            else
            {
                isMotherSaved = false;
            }
        }
        else if (!isOnMother)
        {
            // Same rule for the wife's hand, measured from its own start position.
            Vector2 handPos = wifeFirstPos;
            handPos.y = touchPos.y;
            handPos.y = Mathf.Clamp(handPos.y, wifeFirstPos.y, wifeFirstPos.y + 0.6f);

            wifeHand.transform.localPosition = handPos;

            if (handPos.y == wifeFirstPos.y + 0.6f)
            {
                isWifeSaved = true;
            }
            else
            {
                isWifeSaved = false;
            }
        }
    }

    /// <summary>
    /// Releasing a hand returns it to its start. If it had been raised, the release is a failure:
    /// an error shows at the hand, its saved flag and both touch flags clear, and the other hand
    /// also goes back to its start.
    /// </summary>
    void touchFinished(bool isOnMother)
    {
        if (isOnMother)
        {
            if (isMotherSaved)
            {
                mainLevelManager.Show_error(motherHand.transform.position);
                isMotherSaved = false;
                isTouch1Down = false;
                isTouch2Down = false;
                wifeHand.transform.localPosition = wifeFirstPos;
            }

            motherHand.transform.localPosition = motherFirstPos;
        }
        else if (!isOnMother)
        {
            if (isWifeSaved)
            {
                mainLevelManager.Show_error(wifeHand.transform.position);
                isWifeSaved = false;
                isTouch1Down = false;
                isTouch2Down = false;
                motherHand.transform.localPosition = motherFirstPos;
            }

            wifeHand.transform.localPosition = wifeFirstPos;
        }
    }

}
