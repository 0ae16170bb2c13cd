/*
 * Runs a dice puzzle: shaking the device steps both dice through a fixed cycle of faces, a long
 * press on a die shows a copy button, and a later long press on the screen shows a paste button.
 * Confirm finishes the level only after a paste while both dice show six. Update counts
 * accelerometer shakes and tracks presses each frame. ShakeDices starts the shake animations, and
 * RandomDiceAfterShake swaps the sprites once shakeAnimTime has passed. The flags isShaking,
 * isShowingError and isCopyPasteShowing make Update ignore input until the coroutine, the error
 * callback, or the copy or paste click handler clears them.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Level_084_manager : Level
{
    public Collider2D diceLeft;
    public Collider2D diceRight;
    public Collider2D screenCollider;
    public Animator dice_06_pasted;
    public Sprite dice_05;
    public Sprite dice_06;
    public GameObject leftCopy;
    public GameObject rightCopy;
    public GameObject pasteButton;

    /// <summary>
    /// Squared form of shakeDetectionThreshold, compared against sqrMagnitude so no square root is
    /// needed; the default threshold of 2 gives 4.
    /// </summary>
    private float sqrShakeDetectionThreshold;
    public float shakeDetectionThreshold = 2f;
    public float shakeAnimTime = 0.5f;
    private float lastShakeTime;
    public int neededShakeCount = 5;
    private bool isBothSix;
    private bool isShowingError;
    private int shakedCount;
    private bool isShaking;
    private int diceRandomizedCount;

    private bool isCopied;
    private bool isPasted;
    private bool isPressed;
    private bool isDicePressed;
    public float pressTime = 2f;
    private float timePassedSincePress;
    private bool isCopyPasteShowing;
    public float pastePosMargin = 0.8f;
    private Vector2 firstTouch;

    void Start()
    {
        // Computed only once, so changes to shakeDetectionThreshold after Start have no effect.
        sqrShakeDetectionThreshold = Mathf.Pow(shakeDetectionThreshold, 2);
    }

    void Update()
    {
        if (isPaused || isFinished || isShowingError || isShaking)
            return;

        if (isCopyPasteShowing)
            return;

        if (Input.acceleration.sqrMagnitude >= sqrShakeDetectionThreshold)

        {
            // A gap of more than one second since the last qualifying frame restarts the count.
            // Every frame above the threshold counts once, so neededShakeCount such frames must
            // follow each other within a second.
            if (Time.unscaledTime > lastShakeTime + 1)
                shakedCount = 0;
            shakedCount++;
            lastShakeTime = Time.unscaledTime;
            this.mainLevelManager.audioManager.PlaySound(this.mainLevelManager.audioManager.mouseClickSFX);
            // The check is for equality, and ShakeDices sets the count back to 0, so one burst
            // triggers one shake.
            if (shakedCount == neededShakeCount)
            {
                ShakeDices();
            }
        }

        Vector2 touchedPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);

        if (Input.GetMouseButtonDown(0))
        {
            firstTouch = touchedPos;
            if (!isCopied && diceLeft == Physics2D.OverlapPoint(touchedPos))
            {
                // The left die accepts a press only when the counter is 1 (after the shake that
                // shows left six, right five) or 3 (after the both-sixes shake).
                if (diceRandomizedCount == 1 || diceRandomizedCount == 3)
                {
                    timePassedSincePress = 0;
                    isPressed = true;
                    isDicePressed = true;
                }
            }
            else if (!isCopied && diceRight == Physics2D.OverlapPoint(touchedPos) && (diceRandomizedCount == 0 || diceRandomizedCount == 2 || diceRandomizedCount == 3))
            {
                timePassedSincePress = 0;
                isPressed = true;
                isDicePressed = true;
            }
            else if (isCopied && !isPasted && screenCollider == Physics2D.OverlapPoint(touchedPos))
            {
                timePassedSincePress = 0;
                isPressed = true;
                isDicePressed = false;
            }
        }
        else if (isPressed && Input.GetMouseButton(0))
        {
            // Moving 0.2 world units or more from the first touch cancels the long press, so a
            // drag never opens the buttons.
            if (Vector2.Distance(touchedPos, firstTouch) >= 0.2f)
            {
                isPressed = false;
                isDicePressed = false;
                timePassedSincePress = 0;
            }
        }
        else if (Input.GetMouseButtonUp(0) && isPressed)
        {
            isPressed = false;
            isDicePressed = false;
            timePassedSincePress = 0;
        }

        if (isPressed)
        {
            timePassedSincePress += Time.deltaTime;
            // With the default pressTime of 2, the button appears after about two seconds of
            // steady holding.
            if (timePassedSincePress >= pressTime)
            {
                timePassedSincePress = 0;
                if (!isCopied)
                {
                    // The sign of the touch's world x chooses the side: a positive x shows
                    // rightCopy, and zero or negative shows leftCopy.
                    if (firstTouch.x > 0)
                        rightCopy.SetActive(true);
                    else
                        leftCopy.SetActive(true);
                }
                else
                {
                    pasteButton.SetActive(true);
                    // Places the button above the touch point. For example, a touch at (1, -2)
                    // with a margin of 0.8 puts it at (1, -1.2).
                    pasteButton.transform.localPosition = firstTouch + new Vector2(0, pastePosMargin);
                }
                // Freezes Update until OnCopyButtonClick or OnPasteButtonClick clears this flag.
                isCopyPasteShowing = true;
                isPressed = false;
            }
        }
    }

    public void ShakeDices()
    {
        // Blocks shake counting and presses until RandomDiceAfterShake finishes. Any press in
        // progress is dropped below.
        isShaking = true;
        shakedCount = 0;
        diceLeft.GetComponent<Animator>().SetTrigger("shake");
        diceRight.GetComponent<Animator>().SetTrigger("shake");
        dice_06_pasted.SetTrigger("shake");
        isPressed = false;
        isDicePressed = false;
        timePassedSincePress = 0;
        StartCoroutine(RandomDiceAfterShake());
    }

    IEnumerator RandomDiceAfterShake()
    {
        yield return new WaitForSeconds(shakeAnimTime);
        diceLeft.GetComponent<Animator>().SetTrigger("normal");
        diceRight.GetComponent<Animator>().SetTrigger("normal");
        dice_06_pasted.SetTrigger("normal");

        // Cycles through three states. The first shake gives left 6 / right 5 and the counter
        // becomes 1. The second gives 5 / 6 and the counter becomes 2. The third gives 6 / 6 and
        // the counter becomes 3. The fourth resets the counter to 0, shows 6 / 5 again, and the
        // counter becomes 1.
        if (diceRandomizedCount == 3)
            diceRandomizedCount = 0;
        if (diceRandomizedCount == 0)
        {
            diceLeft.GetComponent<SpriteRenderer>().sprite = dice_06;
            diceRight.GetComponent<SpriteRenderer>().sprite = dice_05;
            isBothSix = false;
        }
        else if (diceRandomizedCount == 1)
        {
            diceLeft.GetComponent<SpriteRenderer>().sprite = dice_05;
            diceRight.GetComponent<SpriteRenderer>().sprite = dice_06;
            isBothSix = false;
        }
        else if (diceRandomizedCount == 2)
        {
            diceLeft.GetComponent<SpriteRenderer>().sprite = dice_06;
            diceRight.GetComponent<SpriteRenderer>().sprite = dice_06;
            isBothSix = true;
        }

        diceRandomizedCount++;
        isShaking = false;
    }

    public void OnConfirmButtonClick()
    {
        // Winning needs both a paste and the both-sixes state. Anything else shows an error and
        // pauses Update until OnErrorFinished runs.
        if (isPasted && isBothSix)
        {
            mainLevelManager.LevelFinished();
            return;
        }
        isShowingError = true;
        mainLevelManager.Show_error(Vector2.zero, OnErrorFinished);
    }

    void OnErrorFinished()
    {
        isShowingError = false;
    }

    public void OnCopyButtonClick()
    {
        // Both copy buttons are hidden, whichever one was shown.
        leftCopy.SetActive(false);
        rightCopy.SetActive(false);
        isCopied = true;
        isCopyPasteShowing = false;
    }

    public void OnPasteButtonClick()
    {
        pasteButton.SetActive(false);
        dice_06_pasted.gameObject.SetActive(true);
        // The pasted die appears where the paste long press began.
        dice_06_pasted.transform.localPosition = firstTouch;
        isCopyPasteShowing = false;
        isPasted = true;

    }
}
