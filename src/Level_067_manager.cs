/*
 * Tapping the grave or the coffin scares the skeleton. It switches to a scared sprite with its
 * animator off, flips to face a side set by the sign of its x scale, shows the matching shout,
 * pauses input and shows an error at the tapped object. The error callback starts Refresh, which
 * after one second unpauses and restores the idle look. The home button finishes the level: it
 * marks the level finished, shows the home object, plays the bye trigger and then hands the answer
 * reason to the level manager.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Level_067_manager : Level
{
    public SpriteRenderer skeleton;
    public Sprite skeletonIdle;
    public Sprite skeletonScared;
    public Collider2D grave;
    public Collider2D coffin;
    public GameObject home;
    public GameObject NooooRight;
    public GameObject NooooLeft;


    void Update()
    {
        if (isPaused || isFinished)
            return;
        var touchPos = (Vector2)Camera.main.ScreenToWorldPoint(Input.mousePosition);
        if (Input.GetMouseButtonDown(0))
        {
            if (grave == Physics2D.OverlapPoint(touchPos))
            {
                skeleton.sprite = skeletonScared;
                skeleton.GetComponent<Animator>().enabled = false;
                // A negative x scale flips the sprite horizontally. Grave taps force it negative
                // and coffin taps force it positive, and Refresh restores it to positive.
                skeleton.transform.localScale = new Vector3(-Mathf.Abs(skeleton.transform.localScale.x),
                    skeleton.transform.localScale.y, skeleton.transform.localScale.z);
                NooooLeft.SetActive(true);
                // While isPaused is set, Update ignores taps until Refresh clears it, so a second
                // tap cannot stack another error.
                isPaused = true;
                mainLevelManager.Show_error(grave.transform.localPosition, OnErrorFinished());
            }

            else if (coffin == Physics2D.OverlapPoint(touchPos))
            {
                skeleton.sprite = skeletonScared;
                skeleton.GetComponent<Animator>().enabled = false;
                skeleton.transform.localScale = new Vector3(Mathf.Abs(skeleton.transform.localScale.x),
                    skeleton.transform.localScale.y, skeleton.transform.localScale.z);
                NooooRight.SetActive(true);
                isPaused = true;
                mainLevelManager.Show_error(coffin.transform.localPosition, OnErrorFinished());
            }
        }
    }

    IEnumerator OnErrorFinished()
    {
        // The restore runs as its own coroutine on this component, which waits one second before
        // undoing the scared state.
        StartCoroutine(Refresh());
        yield return null;
    }

    IEnumerator Refresh()
    {
        yield return new WaitForSeconds(1);
        isPaused = false;
        skeleton.sprite = skeletonIdle;
        skeleton.GetComponent<Animator>().enabled = true;
        skeleton.transform.localScale = new Vector3(Mathf.Abs(skeleton.transform.localScale.x),
            skeleton.transform.localScale.y, skeleton.transform.localScale.z);
        NooooLeft.SetActive(false);
        NooooRight.SetActive(false);
    }

    public void OnHomeButtonClick()
    {
        isFinished = true;
        home.SetActive(true);
        StartCoroutine(OnFinishLevel());
    }

    IEnumerator OnFinishLevel()
    {
        // The level waits 0.3 s, fires the bye trigger, then waits 0.7 s more before finishing,
        // one second in total.
        yield return new WaitForSeconds(.3f);
        skeleton.GetComponent<Animator>().SetTrigger("bye");
        yield return new WaitForSeconds(.7f);
        mainLevelManager.LevelFinished(false, ShowAnswerReason());
    }
}
