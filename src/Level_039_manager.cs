/*
 * Opens the curtains with a two-finger spread that starts on the curtain collider. As the fingers
 * move apart, each curtain slides by half of the horizontal gain and the dark overlay fades. Past
 * openDistance, the curtains snap to their final positions and the level is won a second later.
 * Lifting either finger before that puts the curtains and overlay back.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Level_039_manager : Level
{
    public GameObject sleepFace;

    public GameObject awakeFace;

    public Image blackBackground;

    public Collider2D curtainCollider;

    public Transform leftCurtain;

    public Transform rightCurtain;

    public float openDistance;

    public float leftFinalPos;

    public float rightFinalPos;

    private bool isTouch1Down;

    private bool isTouch2Down;

    private Vector2 leftFirstPos;

    private Vector2 rightFirstPos;

    private float firstDistance;

    private bool isCurtainOpen;

    private void Start()
    {
        // The start positions are the origin for every slide and the target for every reset.
        leftFirstPos = leftCurtain.localPosition;
        rightFirstPos = rightCurtain.localPosition;
    }

    private void Update()
    {
        if (isPaused || isFinished || isCurtainOpen)
        {
            return;
        }

        if (Input.touchCount > 0)
        {
            Touch touch1 = Input.GetTouch(0);
            // Touch 0 only marks the first finger down and undoes the pose on release. All
            // movement is driven by touch 1's Moved phase.
            Vector2 touch1Pos = Camera.main.ScreenToWorldPoint(touch1.position);

            switch (touch1.phase)
            {
                case TouchPhase.Began:
                    {
                        if (curtainCollider == Physics2D.OverlapPoint(touch1Pos))
                        {
                            isTouch1Down = true;
                        }
                        break;
                    }

                case TouchPhase.Ended:
                    {
                        isTouch1Down = false;
                        // The pose is reset only if the second finger was also down. Otherwise
                        // nothing has moved.
                        if (isTouch2Down)
                        {
                            isTouch2Down = false;
                            leftCurtain.localPosition = leftFirstPos;
                            rightCurtain.localPosition = rightFirstPos;
                            Color blackColor = blackBackground.color;
                            blackColor.a = 0.92f;
                            blackBackground.color = blackColor;
                        }
                        break;
                    }
            }

            if (Input.touchCount > 1)
            {
                Touch touch2 = Input.GetTouch(1);
                Vector2 touch2Pos = Camera.main.ScreenToWorldPoint(touch2.position);
                switch (touch2.phase)
                {
                    case TouchPhase.Began:
                        {
                            if (curtainCollider == Physics2D.OverlapPoint(touch2Pos))
                            {
                                isTouch2Down = true;
                                // The y values are made equal so that only horizontal spread is
                                // measured.
                                touch2Pos.y = touch1Pos.y;
                                firstDistance = Vector2.Distance(touch1Pos, touch2Pos);
                            }
                            break;
                        }

                    case TouchPhase.Moved:
                        {
                            if (isTouch1Down && isTouch2Down)
                            {
                                touch1Pos.y = touch2Pos.y;
                                float distance = Vector2.Distance(touch1Pos, touch2Pos);
                                // If the fingers come closer than at the start, the baseline drops
                                // with them. Only widening beyond the narrowest gap then counts.
                                if (firstDistance > distance)
                                {
                                    firstDistance = distance;
                                }

                                distance -= firstDistance;
                                if (distance > 0)
                                {
                                    leftCurtain.localPosition = new Vector2(leftFirstPos.x - (distance / 2), leftFirstPos.y);
                                    rightCurtain.localPosition = new Vector2(rightFirstPos.x + (distance / 2), rightFirstPos.y);
                                    Color blackColor = blackBackground.color;
                                    // The alpha scales from 0.92 down to 0. With openDistance 2
                                    // and a gain of 1, alpha is 0.46 and each curtain has moved
                                    // 0.5.
                                    blackColor.a = (1 - (distance / openDistance)) * 0.92f;
                                    blackBackground.color = blackColor;
                                    if (distance > openDistance)
                                    {
                                        // Both flags are cleared and isCurtainOpen is set so that
                                        // no later touch can undo the finished pose.
                                        isTouch1Down = false;
                                        isTouch2Down = false;
                                        blackColor.a = 0;
                                        blackBackground.color = blackColor;
                                        leftCurtain.localPosition = new Vector2(leftFinalPos, leftFirstPos.y);
                                        rightCurtain.localPosition = new Vector2(rightFinalPos, rightFirstPos.y);
                                        isCurtainOpen = true;
                                        mainLevelManager.audioManager.PlaySound(mainLevelManager.audioManager.rightAnswerSFX);
                                        sleepFace.SetActive(false);
                                        awakeFace.SetActive(true);
                                        StartCoroutine(LevelFinished());
                                    }
                                }
                            }
                            break;
                        }

                    case TouchPhase.Ended:
                        {
                            isTouch2Down = false;
                            if (isTouch1Down)
                            {
                                isTouch1Down = false;
                                leftCurtain.localPosition = leftFirstPos;
                                rightCurtain.localPosition = rightFirstPos;
                                Color blackColor = blackBackground.color;
                                blackColor.a = 0.92f;
                                blackBackground.color = blackColor;
                            }
                            break;
                        }
                }
            }
        }
    }

    private IEnumerator LevelFinished()
    {
        yield return new WaitForSeconds(1f);
        mainLevelManager.LevelFinished(true);
    }
}
