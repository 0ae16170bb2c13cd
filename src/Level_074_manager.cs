/*
 * A multi-touch colour puzzle. Holding the centre dot picks a random colour out of red, blue and
 * green, tints the dot with it, and shows the three options and a question. The player must tap
 * the matching option while still holding the dot. Letting go of the dot, or a wrong option once
 * its error ends, turns the dot black again and hides the options. Holding the big circle instead
 * only shows a press-closer hint, which hides when no touch covers the circle.
 */
using UnityEngine;

public class Level_074_manager : Level
{
    public Collider2D redOption;
    public Collider2D blueOption;
    public Collider2D greenOption;
    public Collider2D bigCircleCollider;
    public Collider2D centerDotCollider;

    public Color redColor;
    public Color blueColor;
    public Color greenColor;
    public Color blackColor;

    public GameObject pressCloser;
    public GameObject whatIsColor;

    private bool isDotPressed;
    private bool isBigCirclePressed;
    /// <summary>
    /// A value of -1 means no colour is chosen. The values 0, 1 and 2 are red, blue and green,
    /// matching the option checks below.
    /// </summary>
    private int selectedColor = -1;
    /// <summary>
    /// Blocks Update while an error shows. ResetLevel clears it and also serves as the error
    /// callback.
    /// </summary>
    private bool isShowingError;


    void Update()
    {
        if (isPaused || isFinished || isShowingError)
            return;
        if (Input.touchCount > 0)
        {
            // New presses are looked for only when neither the dot nor the circle is held.
            if (!isDotPressed && !isBigCirclePressed)
            {
                // Scans every touch but stops at the first one that begins on the dot or the
                // circle, so only one of them can start in a frame.
                for (int i = 0; i < Input.touchCount; i++)
                {
                    Touch touch = Input.GetTouch(i);
                    var touch1Pos = (Vector2)Camera.main.ScreenToWorldPoint(touch.position);

                    if (touch.phase == TouchPhase.Began)
                    {
                        if (centerDotCollider == Physics2D.OverlapPoint(touch1Pos))
                        {
                            isDotPressed = true;
                            redOption.gameObject.SetActive(true);
                            blueOption.gameObject.SetActive(true);
                            greenOption.gameObject.SetActive(true);
                            whatIsColor.SetActive(true);
                            // The integer overload of Random.Range excludes the upper bound, so
                            // the result is 0, 1 or 2.
                            selectedColor = Random.Range(0, 3);
                            switch (selectedColor)
                            {
                                case 0:
                                    centerDotCollider.GetComponent<SpriteRenderer>().color = redColor;
                                    break;
                                case 1:
                                    centerDotCollider.GetComponent<SpriteRenderer>().color = blueColor;
                                    break;
                                case 2:
                                    centerDotCollider.GetComponent<SpriteRenderer>().color = greenColor;
                                    break;
                            }

                            break;
                        }
                        else if (bigCircleCollider == Physics2D.OverlapPoint(touch1Pos))
                        {
                            isBigCirclePressed = true;
                            pressCloser.SetActive(true);
                            break;
                        }
                    }
                }
            }

            // The circle stays pressed while any touch covers it, not only the touch that started
            // the press.
            if (isBigCirclePressed)

            {
                bool isBigCircleTouched = false;
                for (int i = 0; i < Input.touchCount; i++)
                {
                    Touch touch = Input.GetTouch(i);
                    var touch1Pos = (Vector2)Camera.main.ScreenToWorldPoint(touch.position);
                    if (bigCircleCollider == Physics2D.OverlapPoint(touch1Pos))
                    {
                        isBigCircleTouched = true;
                        break;
                    }
                }

                if (!isBigCircleTouched)
                {
                    isBigCirclePressed = false;
                    pressCloser.SetActive(false);
                }
            }

            if (isDotPressed)
            {
                bool isDotTouched = false;
                // Each touch is checked both for still covering the dot and for a new tap on an
                // option, so one finger can hold the dot while another taps an option.
                for (int i = 0; i < Input.touchCount; i++)
                {
                    Touch touch = Input.GetTouch(i);
                    var touch1Pos = (Vector2)Camera.main.ScreenToWorldPoint(touch.position);
                    if (centerDotCollider == Physics2D.OverlapPoint(touch1Pos))
                        isDotTouched = true;
                    if (touch.phase == TouchPhase.Began)
                    {
                        if (redOption == Physics2D.OverlapPoint(touch1Pos))
                        {
                            // Hiding the other two options leaves only the tapped one visible
                            // while the result shows.
                            blueOption.gameObject.SetActive(false);
                            greenOption.gameObject.SetActive(false);
                            if (selectedColor == 0)
                            {
                                // Setting isFinished stops further Update work after the win.
                                isFinished = true;
                                mainLevelManager.LevelFinished(true);
                            }
                            else
                            {
                                isShowingError = true;
                                // ResetLevel runs when the error ends, which clears isShowingError
                                // so input resumes with a fresh dot.
                                mainLevelManager.Show_error(redOption.transform.localPosition, ResetLevel);
                            }
                        }
                        else if (blueOption == Physics2D.OverlapPoint(touch1Pos))
                        {
                            redOption.gameObject.SetActive(false);
                            greenOption.gameObject.SetActive(false);
                            if (selectedColor == 1)
                            {
                                isFinished = true;
                                mainLevelManager.LevelFinished(true);
                            }
                            else
                            {
                                isShowingError = true;
                                mainLevelManager.Show_error(blueOption.transform.localPosition, ResetLevel);
                            }
                        }
                        else if (greenOption == Physics2D.OverlapPoint(touch1Pos))
                        {
                            redOption.gameObject.SetActive(false);
                            blueOption.gameObject.SetActive(false);
                            if (selectedColor == 2)
                            {
                                isFinished = true;
                                mainLevelManager.LevelFinished(true);
                            }
                            else
                            {
                                isShowingError = true;
                                mainLevelManager.Show_error(greenOption.transform.localPosition, ResetLevel);
                            }
                        }
                    }
                }

                // If no touch covers the dot in this frame, the puzzle resets at once.
                if (!isDotTouched)
                {
                    ResetLevel();
                }
            }
        }
        else
        {
            // With no touches at all, a held dot resets and the circle hint hides.
            if (isDotPressed)
                ResetLevel();
            if (isBigCirclePressed)
            {
                isBigCirclePressed = false;
                pressCloser.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Clears the chosen colour, the black dot, the options and the question. The big-circle state
    /// is left alone and handled separately.
    /// </summary>
    void ResetLevel()
    {
        isShowingError = false;
        selectedColor = -1;
        centerDotCollider.GetComponent<SpriteRenderer>().color = blackColor;
        isDotPressed = false;
        redOption.gameObject.SetActive(false);
        blueOption.gameObject.SetActive(false);
        greenOption.gameObject.SetActive(false);
        whatIsColor.SetActive(false);
    }
}
