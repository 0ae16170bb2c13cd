/*
 * Finishes the level once two fingers hold the mark and the title at the same time. Up to two
 * touches are tracked in two slots indexed like Input.GetTouch. Each slot remembers which target
 * its finger holds and which hand image it turned on. A touch that lifts, is cancelled or slides
 * off both targets frees its slot through CancelTouch. When both targets are held at the end of a
 * frame, isFinished stops further input and a coroutine reports the win one second later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Level_048_manager : Level
{
    public Collider2D markCollider;
    public Collider2D titleCollider;
    public GameObject markHand;
    public GameObject titleHand;
    private GameObject[] touchObjects = new GameObject[2];
    private ToushState[] touchesState = new ToushState[2];
    private bool isTitleTouched;
    private bool isMarkTouched;
    private enum ToushState
    {
        None,
        OnTitle,
        OnMark,
    }

    void Update()
    {
        if (isPaused || isFinished)
            return;
        if (Input.touchCount > 0)
        {
            for (int i = 0; i < Input.touchCount; i++)
            {
                // Touches beyond the second are ignored.
                if(i >= 2)
                    break;
                Touch touch = Input.GetTouch(i);
                Vector2 touchPosition = Camera.main.ScreenToWorldPoint(touch.position);
                if (touch.phase == TouchPhase.Began)
                {
                    // A new touch in a slot that still holds a target only clears that slot and is
                    // not tested against the targets this frame.
                    if (touchesState[i] != ToushState.None) //if previous touch have nont been cancel
                    {
                        CancelTouch(i);
                        continue;
                    }
                    // Each target can be held by one finger only, and the mark is tested first.
                    if (!isMarkTouched && markCollider == Physics2D.OverlapPoint(touchPosition))
                    {
                        isMarkTouched = true;
                        touchesState[i] = ToushState.OnMark;
                        touchObjects[i] = markHand;
                        touchObjects[i].SetActive(true);
                    }
                    else if (!isTitleTouched && titleCollider == Physics2D.OverlapPoint(touchPosition))
                    {
                        isTitleTouched = true;
                        touchesState[i] = ToushState.OnTitle;
                        touchObjects[i] = titleHand;
                        touchObjects[i].SetActive(true);
                    }
                }
                else if (touch.phase == TouchPhase.Moved)
                {
                    // Sliding from one target onto the other keeps the slot as it was.
                    if(titleCollider != Physics2D.OverlapPoint(touchPosition) && markCollider != Physics2D.OverlapPoint(touchPosition))
                        CancelTouch(i);
                }
                else if(touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
                {
                    CancelTouch(i);
                }
            }
            if(isMarkTouched && isTitleTouched)
            {
                isFinished = true;
                StartCoroutine(LevelFinished());
            }
        }
    }

    private IEnumerator LevelFinished()
    {
        yield return new WaitForSeconds(1);
        mainLevelManager.LevelFinished(false, ShowAnswerReason());
    }

    private void CancelTouch(int i)
    {
        if(touchesState[i] == ToushState.OnTitle)
        {
            isTitleTouched = false;
            touchesState[i] = ToushState.None;
            touchObjects[i].SetActive(false);
            touchObjects[i] = null;
        }
        else if(touchesState[i] == ToushState.OnMark)
        {
            isMarkTouched = false;
            touchesState[i] = ToushState.None;
            touchObjects[i].SetActive(false);
            touchObjects[i] = null;
        }
        // When finger 0 ends while slot 1 still holds a target, slot 1 moves into slot 0, because
        // the remaining finger will be read through GetTouch(0) once the ended touch leaves the
        // list.
        if(i == 0 && touchesState[1] != ToushState.None && (Input.GetTouch(0).phase == TouchPhase.Ended || Input.GetTouch(0).phase == TouchPhase.Canceled))
        {
            touchesState[0] = touchesState[1];
            touchObjects[0] = touchObjects[1];
            touchesState[1] = ToushState.None;
            touchObjects[1] = null;
        }
    }
}
