/*
 * Tree-shaking puzzle with a counter answer. Update counts strong accelerations, and after ten
 * with gaps of at most a second it plays the tree's shaken animation and, half a second later, an
 * apple drop sound. The plus, minus and confirm buttons work as a counter, and confirm wins only
 * when the answer is 7 and the tree was shaken.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using RTLTMPro;

public class Level_020_manager : Level
{
    public RTLTextMeshPro txtAnswer;
    public GameObject noGuessing;
    public float shakeDetectionThreshold;
    public Animator appleTreeAnimator;

    bool isShaked;
    float sqrShakeDetectionThreshold;
    float lastShakeTime;
    int shakedCount;
    int answer;

    // Start is called before the first frame update
    void Start()
    {
        // Squared once so Update can compare sqrMagnitude without a square root; e.g. a threshold
        // of 2 gives 4.
        sqrShakeDetectionThreshold = Mathf.Pow(shakeDetectionThreshold, 2);
    }

    // Update is called once per frame
    void Update()
    {
        if (isPaused || isFinished)
            return;

        if (!isShaked)
        {
                if (Input.acceleration.sqrMagnitude >= sqrShakeDetectionThreshold)
                {
                    // A gap of more than one second since the last strong reading restarts the
                    // run, so the ten readings must come close together. Strong readings on
                    // consecutive frames each count.
                    if (Time.unscaledTime > lastShakeTime + 1f)
                    {
                        shakedCount = 0;
                    }
                    shakedCount++;
                    lastShakeTime = Time.unscaledTime;
                    // Reaching exactly ten sets isShaked, which stops further counting.
                    if (shakedCount == 10)
                    {
                        isShaked = true;
                        appleTreeAnimator.SetInteger("shaked", 1);
                        StartCoroutine(PlayDropSound());
                    }
                }
        }
    }

    IEnumerator PlayDropSound()
    {
        yield return new WaitForSeconds(.5f);
        mainLevelManager.audioManager.PlaySound(mainLevelManager.audioManager.appleDrop);
    }

    #region player input controls
    public void onAddButtonClick()
    {
        answer = answer + 1;
        txtAnswer.text = mainLevelManager.coinManager.getPersianNumberFormat(answer);
    }

    public void onMinusButtonClick()
    {
        answer = answer - 1;
        txtAnswer.text = mainLevelManager.coinManager.getPersianNumberFormat(answer);
    }

    public void onConfirmButtonClick()
    {
        if (answer == 7 && isShaked)
        {
            mainLevelManager.LevelFinished(true);
        }
        else
        {
            mainLevelManager.Show_error(Vector2.zero);

            // A wrong answer other than 0 or 3 before shaking also shows the noGuessing object.
            if (!isShaked && answer != 3 && answer != 0)
            {
                noGuessing.SetActive(true);
            }
        }
    }
    #endregion
}
