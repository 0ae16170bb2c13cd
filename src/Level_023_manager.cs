/*
 * Mosquito level: tapping the insect killer or the mosquito errs, while holding on empty ground
 * for half a second draws the flying mosquito toward the pointer. If the mosquito reaches the
 * pointer it bites and errs; when the killer reports a kill, the mosquito drops to the floor and
 * the level finishes. Releasing returns the mosquito to its start.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Level_023_manager : Level
{
    public GameObject mosquitoFlying;
    public GameObject mosquitoBite;
    public GameObject insectKiller;
    public Collider2D insectKillerClickCollider;
    public Collider2D mosquitoFlyingCollider;
    public float flySpeed = 20;

    bool isMosquitoKilled;
    bool isTouchOnGround;
    Vector2 mosquitoFirstPos;
    float timePassedTouch;

    // Start is called before the first frame update
    void Start()
    {
        mosquitoFirstPos = mosquitoFlying.transform.localPosition;
    }

    // Update is called once per frame
    void Update()
    {
        if (isPaused || isFinished || isMosquitoKilled)
            return;

        Vector2 touchPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);

        if (Input.GetMouseButtonDown(0))
        {
            if (insectKillerClickCollider == Physics2D.OverlapPoint(touchPos))
            {
                mainLevelManager.Show_error(touchPos);
            }
            else if (mosquitoFlyingCollider == Physics2D.OverlapPoint(touchPos))
            {
                TouchMosquito(touchPos);
            }
            else
            {
                // A press on neither collider starts a ground hold and resets its timer.
                isTouchOnGround = true;
                timePassedTouch = 0;
            }
        }
        else if (isTouchOnGround && Input.GetMouseButton(0))
        {
            // While holding, the mosquito reaching the pointer counts as a bite: the hold ends and
            // the mosquito goes back to its start.
            if (mosquitoFlyingCollider == Physics2D.OverlapPoint(touchPos))
            {
                isTouchOnGround = false;
                TouchMosquito(touchPos);
                mosquitoFlying.transform.localPosition = mosquitoFirstPos;
            }
        }
        else if (Input.GetMouseButtonUp(0))
        {
            isTouchOnGround = false;
            mosquitoFlying.transform.localPosition = mosquitoFirstPos;
        }

        if (isTouchOnGround)
        {
            timePassedTouch = timePassedTouch + Time.deltaTime;

            // The mosquito moves only after the hold has lasted 0.5 s.
            if (timePassedTouch >= 0.5f)
            {
                Vector2 newPos = mosquitoFlying.transform.localPosition;
                // Each frame it covers flySpeed × deltaTime of the remaining gap, so it slows as
                // it nears; e.g. at 20 and 60 fps that is a third of the gap per frame.
                newPos = newPos + new Vector2((touchPos.x - mosquitoFlying.transform.localPosition.x) * flySpeed * Time.deltaTime, (touchPos.y - mosquitoFlying.transform.localPosition.y) * flySpeed * Time.deltaTime);
                mosquitoFlying.transform.localPosition = newPos;
            }
        }
    }

    public void MosquitoKilled()
    {
        // Stops a second trigger hit from restarting the fall and the sound.
        if (isMosquitoKilled)
            return;

        isMosquitoKilled = true;
        StartCoroutine(AnimateMosqutioFall());
        mainLevelManager.audioManager.PlaySound(mainLevelManager.audioManager.bugZapSFX);
    }

    IEnumerator AnimateMosqutioFall()
    {
        // distance is the drop from the current y to -2.8, split into 40 steps about 0.01 s apart;
        // e.g. from y 1.2 each step falls 0.1.
        float distance = mosquitoFlying.transform.localPosition.y + 2.8f;
        float xPos = mosquitoFlying.transform.localPosition.x;
        float yPos = mosquitoFlying.transform.localPosition.y;

        for (int i = 1; i <= 40; i++)
        {
            mosquitoFlying.transform.localPosition = new Vector2(xPos, yPos - i * distance / 40f);
            yield return new WaitForSeconds(0.01f);
        }

        // Sets the final y exactly to -2.8, so rounding in the steps cannot leave it slightly off.
        mosquitoFlying.transform.localPosition = new Vector2(xPos, -2.8f);

        mainLevelManager.LevelFinished(false, ShowAnswerReason());
    }

    /// <summary>
    /// Not an iterator itself, so the killer is hidden at the moment this is called, which is when
    /// LevelFinished's argument is built.
    /// </summary>
    protected override IEnumerator ShowAnswerReason()
    {
        insectKiller.SetActive(false);
        return base.ShowAnswerReason();
    }

    /// <summary>
    /// Shows the bite, hides the flying mosquito and the killer, and hands Show_error ErrorFinished
    /// to bring the three back.
    /// </summary>
    void TouchMosquito(Vector2 pos)
    {
        mosquitoBite.SetActive(true);
        mosquitoFlying.SetActive(false);
        insectKiller.SetActive(false);
        mainLevelManager.Show_error(pos, ErrorFinished());
    }

    IEnumerator ErrorFinished()
    {
        mosquitoBite.SetActive(false);
        mosquitoFlying.SetActive(true);
        insectKiller.SetActive(true);
        yield return null;
    }
}
