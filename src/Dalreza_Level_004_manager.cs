/*
 * Runs a level where a crying girl's sounds loop until the device is held tilted, after which two
 * transforms slide to their end positions and the level is won. Update reads the accelerometer and
 * the pointer each frame. A held tilt calls Rotated, and a press and release on the girl counts an
 * error that can pause the level behind a guide dialog. Clearing isCrying in Rotated ends the cry
 * loop and all further input handling.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;

public class Dalreza_Level_004_manager : Level
{
    public Transform dooghDroping;
    public Transform dropped;
    public Collider2D girlCollider;
    public GameObject guideDialog;
    public float finishSpeed = 20;
    public float droppedEndPos;
    public float dooghDropingEndPos;

    bool isCrying = true;
    bool isStopingToCry;
    float tiltingTime;
    /// <summary>
    /// Set only when a press lands on the girl's collider, so a release counts as an error only
    /// after such a press, and the error is shown at the press position.
    /// </summary>
    bool clickedOnGirl;
    Vector2 clickedPos;
    int errors;
    Animator dropingAnimator;
    Animator droppedAnimator;
    private void Start()
    {
        dropingAnimator = dooghDroping.GetComponent<Animator>();
        droppedAnimator = dropped.GetComponent<Animator>();
        StartCoroutine(PlayCrySound());
    }

    IEnumerator PlayCrySound()
    {
        // Plays the cry clips in turn, waiting for each to stop before the next and wrapping after
        // the last, e.g. with three clips the order is 0, 1, 2, 0; the loop condition is checked
        // only between clips.
        int index = 0;
        while (isCrying && !isPaused)
        {
            mainLevelManager.audioManager.PlaySound(mainLevelManager.audioManager.girlCrySounds[index]);
            yield return new WaitUntil(() => mainLevelManager.audioManager.girlCrySounds[index].isPlaying == false);
            index++;
            if (index == mainLevelManager.audioManager.girlCrySounds.Length)
            {
                index = 0;
            }
        }
    }

    private void OnDisable()
    {
        StopAllSounds();
    }

    public override void PauseLevel()
    {
        base.PauseLevel();
        StopAllSounds();
    }

    public override void ContinueLevel()
    {
        base.ContinueLevel();
        StartCoroutine(PlayCrySound());
    }

    void StopAllSounds()
    {
        foreach(AudioSource sound in mainLevelManager.audioManager.girlCrySounds)
        {
            if (sound)
            {
                sound.Stop();
            }
        }
    }

    private void Update()
    {
        if (isPaused || isFinished)
        {
            return;
        }
        if (!isCrying)
        {
            // it is finished and you can not do anything
            return;
        }
        if (!isStopingToCry)
        {
            // A y reading of 0.8 or more counts as tilted. Any untilted frame resets the timer and
            // re-enables the animations, so the tilt must be held for one unbroken second.
            if (Input.acceleration.y >= 0.8f)
            {
                // Tilting
                dropingAnimator.enabled = false;
                droppedAnimator.enabled = false;
                tiltingTime += Time.deltaTime;
                if (tiltingTime >= 1)
                {
                    Rotated();
                }
            }
            else
            {
                dropingAnimator.enabled = true;
                droppedAnimator.enabled = true;
                tiltingTime = 0;
            }
        }
        Vector2 mousePosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        if(Input.GetMouseButtonDown(0))
        {
            if (girlCollider == Physics2D.OverlapPoint(mousePosition))
            {
                clickedOnGirl = true;
                clickedPos = mousePosition;
            }
        }
        else if(Input.GetMouseButtonUp(0))
        {
            if (clickedOnGirl)
            {
                mainLevelManager.Show_error(clickedPos,()=>CheckForShowGuide());
                errors++;
                clickedOnGirl = false;
            }
        }
    }

    /// <summary>
    /// Setting isStopingToCry keeps Update from calling this again on later tilted frames.
    /// </summary>
    public void Rotated()
    {
        dropingAnimator.enabled = false;
        droppedAnimator.enabled = false;
        isStopingToCry = true;
        isCrying = false;
        StopAllSounds();
        StartCoroutine(AnimateFinishing());
    }

    IEnumerator AnimateFinishing()
    {
        // Each step moves a transform by its distance to the end divided by finishSpeed, for
        // finishSpeed steps 20 ms apart. A distance of 4 with finishSpeed 20 gives 0.2 per step
        // over about 0.4 s; dooghDroping rises and dropped falls.
        float dooghPart = Mathf.Abs(dooghDropingEndPos - dooghDroping.localPosition.y) / finishSpeed;
        float droppedPart = Mathf.Abs(droppedEndPos - dropped.localPosition.y) / finishSpeed;
        for (int i = 0; i < finishSpeed; i++)
        {
            dooghDroping.localPosition = new Vector2(dooghDroping.localPosition.x, dooghDroping.localPosition.y + dooghPart);
            dropped.localPosition = new Vector2(dropped.localPosition.x, dropped.localPosition.y - droppedPart);
            yield return new WaitForSeconds(0.020f);
        }

        // Snapping to the exact end values removes any drift, including an extra step when
        // finishSpeed is not a whole number.
        dooghDroping.localPosition = new Vector2(dooghDroping.localPosition.x, dooghDropingEndPos);
        dropped.localPosition = new Vector2(dropped.localPosition.x, droppedEndPos);
        StartCoroutine(LevelFinished());
    }

    void CheckForShowGuide()
    {
        // Shows the guide at 3, 8 or 14 errors while any hearts remain, or at 4, 9 or 15 errors
        // when exactly four hearts remain.
        if ((errors == 3 && mainLevelManager.lifeManager.GetHearts() > 0)
            || (errors == 4 && mainLevelManager.lifeManager.GetHearts() == 4)
            || (errors == 8 && mainLevelManager.lifeManager.GetHearts() > 0)
            || (errors == 9 && mainLevelManager.lifeManager.GetHearts() == 4)
            || (errors == 14 && mainLevelManager.lifeManager.GetHearts() > 0)
            || (errors == 15 && mainLevelManager.lifeManager.GetHearts() == 4))
        {
            // Hiding the girl's collider keeps presses from counting errors while the dialog is
            // up; both dialog handlers turn it back on.
            PauseLevel();
            girlCollider.gameObject.SetActive(false);
            guideDialog.SetActive(true);
            mainLevelManager.mainMenuManager.dialogState = DialogState.Guide;
        }
    }

    public void OnGuideDialogSkip()
    {
        guideDialog.SetActive(false);
        girlCollider.gameObject.SetActive(true);
        ContinueLevel();
        mainLevelManager.mainMenuManager.DialogStateClosed();
    }

    public void OnGuideDialogHintButtonClick()
    {
        guideDialog.SetActive(false);
        mainLevelManager.mainMenuManager.DialogStateClosed();
        girlCollider.gameObject.SetActive(true);
        // The guide continues the level once it is shown.
        mainLevelManager.clueAndSolutionManager.OnGuideButtonClick();
    }

    IEnumerator LevelFinished()
    {
        yield return new WaitForSeconds(1f);
        mainLevelManager.audioManager.PlaySound(mainLevelManager.audioManager.girlLaugh);
        yield return new WaitForSeconds(1f);
        mainLevelManager.LevelFinished(true, null);
    }
}
