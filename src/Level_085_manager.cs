/*
 * Runs a soup-tasting level. Tapping the salt shaker plays its animation, and the salt being added
 * reveals the eat button. Eating succeeds only if the ladle dipped into the pot after the salt was
 * added. isFirstAnimating, isLadleAnimating and isSaltAnimating are public flags shared with the
 * ladle, and animation callbacks clear them. While any of them is set, taps are ignored. A failed
 * taste clears the salt and pick state and brings the shaker back.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Level_085_manager : Level
{
    public GameObject eatButton;
    public Collider2D saltShaker;
    public Level_085_ladle ladle;

    public GameObject msgTastless;
    public GameObject msgConfused;
    public GameObject msgYummy;

    public GameObject chefBlinking;
    public Transform chefMouth;

    /// <summary>
    /// Starts true and is cleared by the OnFirstAnimationEnd animation event.
    /// </summary>
    public bool isFirstAnimating = true;
    public bool isLadleAnimating;

    public bool isSaltAnimating;
    bool isSaltAdded;
    bool isPicked;

    void Update()
    {
        if (isPaused || isFinished || isFirstAnimating || isLadleAnimating || isSaltAnimating)
            return;

        Vector2 touchedPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);

        if (Input.GetMouseButtonDown(0))
        {
            if (saltShaker == Physics2D.OverlapPoint(touchedPos))
            {
                isSaltAnimating = true;
                saltShaker.GetComponent<Animator>().SetTrigger("add");
            }
        }
    }

    public void OnEatButtonClick()
    {
        eatButton.SetActive(false);
        // The button is hidden even when the ladle is busy and the call returns early.
        if (isLadleAnimating)
            return;
        isLadleAnimating = true;
        ladle.AnimateEat();
    }

    public void OnSoupEat()
    {
        if(isPicked && isSaltAdded)
        {
            isFinished = true;
            msgYummy.SetActive(true);
            // A negative y scale flips the mouth vertically.
            chefMouth.localScale = new Vector2(1f, -1f);
            // Waits one second before reporting the finish.
            StartCoroutine(LevelFinished());
        }
        else
        {
            msgConfused.SetActive(true);
            mainLevelManager.Show_error(Vector2.zero, OnErrorFinished);

        }
    }

    IEnumerator LevelFinished()
    {
        yield return new WaitForSeconds(1);
        mainLevelManager.LevelFinished();
    }

    public void OnSoupPicked()
    {
        // A dip made before the salt is ignored, so the order must be salt first, then the pot.
        if(isSaltAdded)
        {
            isPicked = true;
        }
    }

    public void OnSaltAdded()
    {
        isSaltAnimating = false;
        saltShaker.gameObject.SetActive(false);
        isSaltAdded = true;
        eatButton.SetActive(true);

    }

    public void OnFirstAnimationEnd()
    {
        msgTastless.SetActive(false);
        isFirstAnimating = false;
        GetComponent<Animator>().enabled = false;
    }

    /// <summary>
    /// Runs as the Show_error callback. The eat button stays hidden until the salt is added again.
    /// </summary>
    private void OnErrorFinished()
    {
        isSaltAdded = false;
        isPicked = false;
        msgConfused.SetActive(false);
        saltShaker.gameObject.SetActive(true);

    }

}
