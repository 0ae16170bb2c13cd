/*
 * A pinch-to-shrink level. Two touches that both begin on pinchCollider shrink the view as they
 * come closer; spreading the fingers never enlarges it. Start caches the starting scale, and the
 * pinch then changes it frame by frame. Once the x scale reaches destinationScale, the view snaps
 * to that size, its animator is enabled, and the level finishes after waitTimeForFinish seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Level_083_manager : Level
{
    public Collider2D pinchCollider;
    public Transform view;
    public Animator viewAnimator;
    public float waitTimeForFinish = 1.5f;
    public float destinationScale = .5f;
    public float pinchScaleSpeed = 4f;

    private bool isTouch1Down;
    private bool isTouch2Down;
    private float firstDistance;
    private bool isViewScaledDown;
    private float scaleX;
    private float scaleY;

    // Start is called before the first frame update
    void Start()
    {
        scaleX = view.localScale.x;
        scaleY = view.localScale.y;
    }

    // Update is called once per frame
    void Update()
    {
        if (isPaused || isFinished)
            return;

        if (Input.touchCount > 0 && !isViewScaledDown)
        {
            Touch touch1 = Input.GetTouch(0);
            Vector2 touch1Pos = Camera.main.ScreenToWorldPoint(touch1.position);
            switch (touch1.phase)
            {
                case TouchPhase.Began:
                    if(pinchCollider == Physics2D.OverlapPoint(touch1Pos))
                        isTouch1Down = true;
                    break;
                case TouchPhase.Ended:
                    isTouch1Down = false;
                    // Lifting either finger clears both flags, so the pinch must start again with
                    // two new touches.
                    if (isTouch2Down)
                        isTouch2Down = false;
                    break;
            }

            if (Input.touchCount > 1)
            {
                Touch touch2 = Input.GetTouch(1);
                Vector2 touch2Pos = Camera.main.ScreenToWorldPoint(touch2.position);
                switch (touch2.phase)
                {
                    case TouchPhase.Began:
                        if (pinchCollider == Physics2D.OverlapPoint(touch2Pos))
                        {
                            isTouch2Down = true;
                            // The distance is sampled when the second touch begins. Scaling
                            // happens later only if the first touch also began on the collider.
                            firstDistance = Vector2.Distance(touch1Pos, touch2Pos);
                        }
                        break;
                    case TouchPhase.Ended:
                        isTouch2Down = false;
                        if (isTouch1Down)
                            isTouch1Down = false;
                        break;
                    case TouchPhase.Moved:
                        if (isTouch1Down && isTouch2Down)
                        {
                            float distance = Vector2.Distance(touch1Pos, touch2Pos);
                            // firstDistance tracks the widest spread seen, so only closing in from
                            // that widest point shrinks the view; moving apart just raises the
                            // baseline.
                            if (firstDistance < distance)
                                firstDistance = distance;

                            distance -= firstDistance;
                            // Each Moved frame of the second touch applies this fraction to the
                            // current scale, so the shrink builds up over frames. Example:
                            // firstDistance 4, distance 3 and pinchScaleSpeed 4 give -0.0625,
                            // which turns a scale of 1 into 0.9375.
                            float scaleChange = distance / firstDistance;

                            scaleChange /= pinchScaleSpeed;
                            if (scaleChange >= -1f && scaleChange <= 0)
                            {
                                scaleX += scaleChange * scaleX;
                                scaleY += scaleChange * scaleY;
                                view.localScale = new Vector2(scaleX, scaleY);

                                Debug.Log(scaleX);
                                // Only the x scale is tested. Snapping both axes to
                                // destinationScale removes any overshoot from the last step.
                                if (scaleX <= destinationScale)
                                {
                                    isTouch1Down = false;
                                    isTouch2Down = false;
                                    isViewScaledDown = true;
                                    view.localScale = new Vector2(destinationScale, destinationScale);
                                    viewAnimator.enabled = true;
                                    isFinished = true;
                                    StartCoroutine(LevelFinished());
                                }
                            }
                        }
                        break;
                }
            }
        }
    }

    IEnumerator LevelFinished()
    {
        yield return new WaitForSeconds(waitTimeForFinish);
        mainLevelManager.LevelFinished(true);
    }
}
