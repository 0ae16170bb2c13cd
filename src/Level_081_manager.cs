/*
 * A copy-and-paste level driven by long presses. Before copying, holding the donut still for
 * pressTime seconds locks it and opens the copy popup on its side; OnCopyButtonClick then sets
 * isCopied and unlocks it. After that, holding either place opens the paste popup on the side
 * opposite the donut. OnPasteButtonClick then shows a pasted donut on that side, makes both
 * children smile and finishes the level after one second. OnDonutPlaceChanged, called by the donut
 * after a drop, swaps which child cries.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Level_081_manager : Level
{
    public Collider2D donut;
    public Collider2D placeLeft;
    public Collider2D placeRight;
    public GameObject girlCry;
    public GameObject girlSmile;
    public GameObject boyCry;
    public GameObject boySmile;
    public GameObject leftCopy;
    public GameObject leftPaste;
    public GameObject rightCopy;
    public GameObject rightPaste;
    public GameObject leftDonutPasted;
    public GameObject rightDonutPasted;
    public SpriteRenderer girlTearLeft;
    public SpriteRenderer girlTearRight;
    public SpriteRenderer boyTearLeft;
    public SpriteRenderer boyTearRight;
    public float pressTime = 2f;
    public bool isDonutOnRight = true;
    public float tearingSpeed = 2f;

    private bool isCopied;
    private bool isPressed;
    private bool isDonutPressed;
    private bool isLeftPlacePressed;
    private float timePassedSincePress;
    private bool isCopyPasteShowing;
    private Vector2 firstTouch;


    private void Start()
    {
        donut.GetComponent<MovableCollider>().OnStartMoveEvent = OnDonutMove;
    }

    void Update()
    {
        if (isPaused || isFinished)
            return;

        // All four tears share the left girl tear's height, which grows by tearingSpeed per
        // second. On reaching 12.56 it jumps back to 6.28, so it loops between those heights. The
        // tears keep moving while a popup is open, because the popup check comes after this step.
        float newTearingHeight = girlTearLeft.size.y + Time.deltaTime * tearingSpeed;
        if (newTearingHeight >= 12.56f)
            newTearingHeight = 6.28f;

        girlTearLeft.size = new Vector2(.45f, newTearingHeight);
        girlTearRight.size = new Vector2(.45f, newTearingHeight);
        boyTearLeft.size = new Vector2(.45f, newTearingHeight);
        boyTearRight.size = new Vector2(.45f, newTearingHeight);

        if (isCopyPasteShowing)
            return;

        Vector2 touchPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);

        // Because of the else-if chain, the frame in which a press starts is never tested for drag
        // distance.
        if (Input.GetMouseButtonDown(0))
        {
            firstTouch = touchPos;

            if (!isCopied)
            {
                if (donut == Physics2D.OverlapPoint(touchPos))
                {
                    timePassedSincePress = 0f;
                    isPressed = true;
                    isDonutPressed = true;
                }
            }
            else
            {
                if (placeLeft == Physics2D.OverlapPoint(touchPos))
                {
                    timePassedSincePress = 0f;
                    isPressed = true;
                    isDonutPressed = false;
                    isLeftPlacePressed = true;
                }
                else if (placeRight == Physics2D.OverlapPoint(touchPos))
                {
                    timePassedSincePress = 0f;
                    isPressed = true;
                    isDonutPressed = false;
                    isLeftPlacePressed = false;
                }
            }
        }
        else if (isPressed && Input.GetMouseButton(0))
        {
            // Moving 0.1 world units or more from where the press began cancels the long press, so
            // a drag is not taken for a hold.
            float dist = Vector2.Distance(touchPos, firstTouch);
            if(dist >= .1f)
            {
                isPressed = false;
                isDonutPressed = false;
                timePassedSincePress = 0f;
            }
        }
        else if (Input.GetMouseButtonUp(0))
        {
            if (isPressed)
            {
                isPressed = false;
                isDonutPressed = false;
                timePassedSincePress = 0f;
            }
        }

        // The timer runs only while a press is live. With pressTime 2, the popup opens on the
        // first frame the still press reaches two seconds, and the press is then used up.
        if (isPressed)
        {
            timePassedSincePress += Time.deltaTime;
            if (timePassedSincePress >= pressTime)
            {
                timePassedSincePress = 0f;

                if (!isCopied)
                {
                    donut.GetComponent<Level_081_donut>().canMove = false;
                    if (isDonutOnRight)
                        rightCopy.SetActive(true);
                    else
                        leftCopy.SetActive(true);
                }
                else
                {
                    donut.GetComponent<Level_081_donut>().canMove = false;
                    // The paste popup appears on the side without the donut, whichever place was
                    // held.
                    if (isDonutOnRight)
                        leftPaste.SetActive(true);
                    else
                        rightPaste.SetActive(true);
                }
                isCopyPasteShowing = true;
                isPressed = false;
            }
        }
    }

    void OnDonutMove()
    {
        // Starting to drag the donut before copying drops any long press that is under way on it.
        if (!isCopied && isDonutPressed)
        {
            isPressed = false;
            isDonutPressed = false;
        }
    }

    public void OnDonutPlaceChanged(int placeNumber)
    {
        // Digit 0 is treated as the left side (girl cries, boy smiles) and 1 as the right side
        // (the reverse); any other digit changes nothing.
        if (placeNumber == 0)
        {
            girlSmile.SetActive(false);
            girlCry.SetActive(true);
            boyCry.SetActive(false);
            boySmile.SetActive(true);
            isDonutOnRight = false;
        }
        else if (placeNumber == 1)
        {
            girlSmile.SetActive(true);
            girlCry.SetActive(false);
            boyCry.SetActive(true);
            boySmile.SetActive(false);
            isDonutOnRight = true;
        }
    }

    public void OnCopyButtonClick()
    {
        donut.GetComponent<Level_081_donut>().canMove = true;
        leftCopy.SetActive(false);
        rightCopy.SetActive(false);
        isCopied = true;
        isCopyPasteShowing = false;
    }

    public void OnPasteButtonClick()
    {
        leftPaste.SetActive(false);
        rightPaste.SetActive(false);

        if (isDonutOnRight)
            leftDonutPasted.SetActive(true);
        else
            rightDonutPasted.SetActive(true);

        isFinished = true;
        girlSmile.SetActive(true);
        girlCry.SetActive(false);
        boyCry.SetActive(false);
        boySmile.SetActive(true);
        StartCoroutine(LevelFinished());
    }

    IEnumerator LevelFinished()
    {
        yield return new WaitForSeconds(1f);
        mainLevelManager.LevelFinished(true);
    }
}
