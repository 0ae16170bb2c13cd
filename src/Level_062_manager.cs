/*
 * Chocolate-stealing puzzle: each frame Update scans all touches and notes whether any touch is on
 * the eyes collider (began, stationary or moved) and whether a touch has just begun on the
 * chocolate. Starting a touch on the chocolate while another finger covers the eyes hides the
 * chocolate, plays "surprise" and finishes the level. Starting it without covering the eyes plays
 * "angry" and shows an error whose callback returns the skeleton to "normal"; ContinueLevel also
 * resets the animator to "normal".
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Level_062_manager : Level
{
    public Animator skeletonAnimator;
    public Collider2D eyes;
    public Collider2D chocolate;
    private bool isStolen = false;
    
    // Update is called once per frame
    void Update()
    {
        if(isStolen || isPaused || isFinished)
        {
            return;
        }

        if (Input.touchCount > 0)
        {
            bool eyesTrigger = false;
            bool chocolateTrigger = false;

            for (int i = 0; i < Input.touchCount; ++i)
            {
                Touch touch1 = Input.GetTouch(i);
                Vector2 touchPos1 = Camera.main.ScreenToWorldPoint(touch1.position);

                switch (touch1.phase)
                {

                    case TouchPhase.Began:
                        
                        // OverlapPoint returns one collider for the point, and the else-if checks
                        // the chocolate only when the eyes did not match, so one touch never
                        // counts for both.
                        if (eyes == Physics2D.OverlapPoint(touchPos1))
                        {
                            eyesTrigger = true;
                        }
                        else if (chocolate == Physics2D.OverlapPoint(touchPos1))
                        {
                            chocolateTrigger = true;
                        }

                        break;

                    case TouchPhase.Stationary:

                        if (eyes == Physics2D.OverlapPoint(touchPos1))
                        {
                            eyesTrigger = true;
                        }

                        break;

                    case TouchPhase.Moved:

                        if (eyes == Physics2D.OverlapPoint(touchPos1))
                        {
                            eyesTrigger = true;
                        }

                        break;
                }
            }

            // Only a Began touch sets chocolateTrigger, so the chocolate touch must start while
            // the eyes are already covered, or in the same frame. Holding the chocolate first and
            // then covering the eyes does not win.
            if(eyesTrigger && chocolateTrigger)
            {
                isStolen = true;
                chocolate.gameObject.SetActive(false);
                skeletonAnimator.SetTrigger("surprise");
                mainLevelManager.LevelFinished(false, ShowAnswerReason());
            }
            else if(!eyesTrigger && chocolateTrigger)
            {
                skeletonAnimator.SetTrigger("angry");
                mainLevelManager.Show_error(chocolate.transform.localPosition - new Vector3(0, 1, 0), BackSkeletonToNormal());
                
            }
            
        }
    }

    IEnumerator BackSkeletonToNormal()
    {
        skeletonAnimator.SetTrigger("normal");
        yield return null;
    }

    public override void ContinueLevel()
    {
        base.ContinueLevel();
        skeletonAnimator.SetTrigger("normal");
    }
}
