/*
 * A dice level. Shaking the device neededShakeCount times in quick succession rolls both dice.
 * Confirm wins only if the left die has been dragged and the latest roll shows two sixes. Start
 * hooks the left die's move-start event and squares the threshold. ShakeDices plays the shake
 * animations, and the coroutine then sets the faces in a fixed three-roll cycle. Meanwhile
 * isShaking and isShowingError stop Update from counting more shakes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Level_080_manager : Level
{
    public float shakeDetectionThreshold = 2.0f;
    public float shakeAnimTime = 0.5f;
    public SpriteRenderer diceLeft;
    public SpriteRenderer diceRight;
    public int neededShakeCount = 5;
    public Animator dice_01;
    public Sprite dice_05;
    public Sprite dice_06;

    private float sqrShakeDetectionThreshold;
    private float lastShakeTime;
    private bool isDiceMoved;
    private bool isBothSix;
    private bool isShowingError;
    private int shakedCount = 0;
    private bool isShaking;
    private int diceRandomizedCount;

    // Start is called before the first frame update
    void Start()
    {
        diceLeft.GetComponent<MovableCollider>().OnStartMoveEvent = OnDiceMoved;
        sqrShakeDetectionThreshold = Mathf.Pow(shakeDetectionThreshold, 2.0f);
    }

    // Update is called once per frame
    void Update()
    {
        if (isPaused || isFinished || isShowingError || isShaking)
            return;

        Vector3 acceleration = Input.acceleration;

        if (acceleration.sqrMagnitude >= sqrShakeDetectionThreshold)
        {
            // Shakes must come within one unscaled second of each other, or the count starts over.
            // Every frame above the threshold adds one.
            if (Time.unscaledTime > lastShakeTime + 1f)
            {
                shakedCount = 0;
            }

            shakedCount++;
            lastShakeTime = Time.unscaledTime;
            mainLevelManager.audioManager.PlaySound(mainLevelManager.audioManager.mouseClickSFX);

            if (shakedCount == neededShakeCount)
            {
                ShakeDices();
            }
        }
    }

    public void ShakeDices()
    {
        isShaking = true;
        shakedCount = 0;
        diceLeft.GetComponent<Animator>().SetTrigger("shake");
        diceRight.GetComponent<Animator>().SetTrigger("shake");
        dice_01.SetTrigger("shake");
        StartCoroutine(RandomDiceAfterShake());
    }

    IEnumerator RandomDiceAfterShake()
    {
        yield return new WaitForSeconds(shakeAnimTime);
        diceLeft.GetComponent<Animator>().SetTrigger("normal");
        diceRight.GetComponent<Animator>().SetTrigger("normal");
        dice_01.SetTrigger("normal");

        // The faces follow a fixed cycle, not chance. Roll 1 gives 6 and 5, roll 2 gives 5 and 6,
        // and roll 3 gives two sixes. Roll 3 also sets the counter to -1, so the increment below
        // brings it back to 0.
        if (diceRandomizedCount == 0)
        {
            diceLeft.sprite = dice_06;
            diceRight.sprite = dice_05;
            isBothSix = false;
        }
        else if (diceRandomizedCount == 1)
        {
            diceLeft.sprite = dice_05;
            diceRight.sprite = dice_06;
            isBothSix = false;
        }
        else if (diceRandomizedCount == 2)
        {
            diceRandomizedCount = -1;
            diceLeft.sprite = dice_06;
            diceRight.sprite = dice_06;
            isBothSix = true;
        }

        diceRandomizedCount++;
        isShaking = false;
    }

    public void OnConfirmButtonClick()
    {
        // isBothSix keeps the result of the last roll, and isDiceMoved is never cleared. So
        // confirming at any time after a double-six roll wins, once the left die has been dragged.
        if (isDiceMoved && isBothSix)
            mainLevelManager.LevelFinished(true);
        else
        {
            isShowingError = true;
            mainLevelManager.Show_error(Vector2.zero, OnErrorFinished);
        }
    }

    void OnErrorFinished()
    {
        isShowingError = false;
    }

    void OnDiceMoved()
    {
        isDiceMoved = true;
    }
}
