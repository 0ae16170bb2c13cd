/*
 * Runs a two-part puzzle: pulling a small price label off with a two-finger spread, and paying an
 * exact sum through option buttons. Before the cut, touches 0 and 1 must both start on
 * priceCollider and spread apart horizontally. The label slides with the spread and is cut once
 * the pull passes 0.5. After the cut, Update slides the label off to the right and finishes the
 * level if the paid value is already 24. OnOptionsClick adds to the paid value and shows it times
 * 1000. It finishes the level at exactly 24 once the cut is done, and shows an error with a reset
 * when the value goes past 24.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;

public class Level_049_manager : Level
{
    public RTLTMPro.RTLTextMeshPro txtValue;
    public Collider2D priceCollider;
    public Transform littlePrice;
    /// <summary>
    /// The paid amount in thousands; the display shows value * 1000.
    /// </summary>
    private int value;
    private bool isPriceCut;
    private bool isAnimatingCut;
    private bool isTouch1Down;
    private bool isTouch2Down;
    /// <summary>
    /// The label's rest position; at the cut it is set to the cut point, where the slide-off
    /// starts.
    /// </summary>
    private Vector2 littlePriceFirstPos;
    /// <summary>
    /// The smallest horizontal spread seen in this pinch; growth beyond it moves the label.
    /// </summary>
    private float firstDistance;
    /// <summary>
    /// The distance the label has slid since the cut, growing at 5 units per second.
    /// </summary>
    private float distancePassed;
    
    void Start()
    {
        littlePriceFirstPos = littlePrice.localPosition;
    }

    void Update()
    {
        if (isPaused || isFinished)
            return;

        if (!isPriceCut)
        {
            if (Input.touchCount > 0)
            {
                Touch touch1 = Input.GetTouch(0);
                Vector2 touchPos1 = Camera.main.ScreenToWorldPoint(touch1.position);
                switch (touch1.phase)
                {
                    case TouchPhase.Began:
                        if (priceCollider == Physics2D.OverlapPoint(touchPos1)) 
                            isTouch1Down = true;
                        break;

                    case TouchPhase.Stationary:
                        break;

                    // Lifting finger 0 during a pinch drops the pinch and snaps the label back.
                    case TouchPhase.Ended:
                        isTouch1Down = false;
                        if (isTouch2Down)
                        {
                            isTouch2Down = false;
                            littlePrice.localPosition = littlePriceFirstPos;
                        }
                        break;
                }
                if (Input.touchCount > 1)
                {
                    Touch touch2 = Input.GetTouch(1);
                    Vector2 touchPos2 = Camera.main.ScreenToWorldPoint(touch2.position);

                    switch (touch2.phase)
                    {
                        case TouchPhase.Began:
                            if (priceCollider == Physics2D.OverlapPoint(touchPos2))
                            {
                                isTouch2Down = true;
                                // Both points are given the same y, so only the horizontal spread
                                // counts.
                                touchPos2.y = touchPos1.y;
                                firstDistance = Vector2.Distance(touchPos1,touchPos2);
                            }
                            break;

                        case TouchPhase.Stationary:
                            break;

                        case TouchPhase.Moved:
                            if (isTouch1Down && isTouch2Down)
                            {
                                touchPos1.y = touchPos2.y;
                                float currentDistance = Vector2.Distance(touchPos1,touchPos2);
                                // The baseline follows the fingers inward, so the pull is measured
                                // from the closest they came; a baseline of 1.0 and a spread of
                                // 1.3 move the label 0.3 to the right.
                                if(firstDistance > currentDistance)
                                {
                                    firstDistance = currentDistance;
                                }
                                currentDistance -= firstDistance;
                                if (currentDistance > 0)
                                {
                                    littlePrice.localPosition = new Vector2(littlePriceFirstPos.x + currentDistance , littlePriceFirstPos.y);
                                    // A pull of more than 0.5 completes the cut; setting
                                    // isPriceCut stops the pinch branch from running again.
                                    if (currentDistance > .5f)
                                    {
                                        isTouch1Down = false;
                                        isTouch2Down = false;
                                        isPriceCut = true;
                                        isAnimatingCut = true;
                                        littlePriceFirstPos = littlePrice.localPosition;
                                    }
                                }
                            }
                            break;

                        case TouchPhase.Ended:
                            isTouch2Down = false;
                            if (isTouch1Down)
                            {
                                isTouch1Down = false;
                                littlePrice.localPosition = littlePriceFirstPos;
                            }
                            break;
                    }
                }

            }
        }
        else
        {
            if(isAnimatingCut)
            {
                distancePassed += 5 * Time.deltaTime;
                littlePrice.localPosition = new Vector2(littlePriceFirstPos.x + distancePassed,littlePriceFirstPos.y);
                // The slide stops once local x passes 6; the win here requires the value to be 24
                // already, and otherwise OnOptionsClick finishes the level when it reaches 24.
                if (littlePrice.localPosition.x > 6)
                {
                    isAnimatingCut = false;
                    if(value == 24)
                    {
                        mainLevelManager.LevelFinished(true);
                    }
                }
            }
        }
        
    }

    public void OnOptionsClick(int n)
    {
        // Clicks are ignored while the value is above 24, until ResetPaidValue sets it back to 0.
        if (value > 24 )
            return;
        value += n;
        txtValue.text = mainLevelManager.coinManager.getPersianNumberFormat(value * 1000);
        // Reaching exactly 24 finishes the level here only after the cut; before the cut, the
        // finish waits for the slide-off check in Update. Going past 24, for example 20 + 5 = 25,
        // shows an error and hands ResetPaidValue to Show_error.
        if(isPriceCut)
        {
            if(value > 24)
            {
                mainLevelManager.Show_error(new Vector2(0,-1.5f),ResetPaidValue());
            }
            else if(value == 24)
            {
                mainLevelManager.LevelFinished(true);
            }
        }
        else
        {
            if(value > 24)
            {
                mainLevelManager.Show_error(new Vector2(0,-1.5f),ResetPaidValue());
            }
        }
    }

    private IEnumerator WrongPricePaid()
    {
        yield return new WaitForSeconds(.5f);
    }

    private IEnumerator ResetPaidValue()
    {
        // Sets the paid value to 0 and displays it, so clicks are counted again.
        value = 0;
        txtValue.text = mainLevelManager.coinManager.getPersianNumberFormat(value);
        yield return null;
    }
}
