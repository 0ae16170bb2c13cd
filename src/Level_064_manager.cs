/*
 * Ghost-chasing puzzle: the player presses inside the x and y limits but off the ghost, then keeps
 * the press down for five seconds while the ghost walks toward the clamped touch point. Each frame
 * the timer counts down and the ghost moves a fraction of the remaining distance. Releasing resets
 * the timer and the ghost. If the ghost reaches the touch point, or the press lands on the ghost,
 * the caught error is shown, and its callback restores the scene. Running the timer out finishes
 * the level.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using RTLTMPro;

public class Level_064_manager : Level
{
    public Transform ghost;
    public RTLTextMeshPro txtTimer;
    public GameObject ghostCaughtYou;
    
    public float speed;
    /// <summary>
    /// Each limit vector holds the minimum in x and the maximum in y.
    /// </summary>
    public Vector2 xLimit;
    public Vector2 yLimit;

    private Animator ghostAnimator;
    private Collider2D ghostCollider;

    private float time = 5;

    private bool isTimeFinished = false;
    private Vector2 mTouchPos;
    private bool isTouchStarted = false;

    // Start is called before the first frame update
    void Start()
    {
        ghostCollider = ghost.GetComponent<Collider2D>();
        ghostAnimator = ghost.GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        if (isPaused || isFinished || isTimeFinished)
        {
            return;
        }

        Vector2 touchPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);

        if (Input.GetMouseButtonDown(0))
        {
            // checking if touch is in limits or not
            if(touchPos.x >= xLimit.x && touchPos.x <= xLimit.y && touchPos.y >= yLimit.x && touchPos.y <= yLimit.y)
            {
                if (ghostCollider == Physics2D.OverlapPoint(touchPos))
                {
                    // player touched the ghost itself
                    ShowError(touchPos);
                }
                else
                {
                    isTouchStarted = true;
                    mTouchPos = touchPos;
                    ghostAnimator.SetTrigger("walk");
                }
            }
        }
        else if(isTouchStarted && Input.GetMouseButton(0))
        {
            // Once the press has started, positions outside the limits are clamped into them
            // instead of being ignored.
            mTouchPos.x = Mathf.Clamp(touchPos.x, xLimit.x, xLimit.y);
            mTouchPos.y = Mathf.Clamp(touchPos.y, yLimit.x, yLimit.y);
        }
        else if(Input.GetMouseButtonUp(0))
        {
            isTouchStarted = false;
            time = 5; // resset timer
            ghost.localPosition = Vector2.zero;
            ghostAnimator.SetTrigger("idle");
            // Turns the ghost at the origin to face the point (0, 6).
            ghost.up = new Vector2(0, 6) - new Vector2(ghost.localPosition.x, ghost.localPosition.y);
            ShowTimer();
        }

        if (isTouchStarted)
        {
            time -= Time.deltaTime;

            if (time <= 0)
            {
                // player won
                isTouchStarted = false;
                isTimeFinished = true;
                time = 0;
                ghost.localPosition = Vector2.zero;
                ghostAnimator.SetTrigger("idle");
                ghost.up = new Vector2(0, 6) - new Vector2(ghost.localPosition.x, ghost.localPosition.y);
                mainLevelManager.LevelFinished(false, ShowAnswerReason());
            }
            else
            {
                Vector2 pos = ghost.localPosition;
                // Moving by speed times frame time of the remaining gap slows the ghost as it
                // nears. With speed 2 at 60 frames per second it closes about 3.3% of the gap each
                // frame.
                pos += new Vector2((mTouchPos.x - ghost.localPosition.x) * speed * Time.deltaTime, (mTouchPos.y - ghost.localPosition.y) * speed * Time.deltaTime);

                ghost.localPosition = pos;
                ghost.up = mTouchPos - new Vector2(ghost.localPosition.x, ghost.localPosition.y);

                // Catching is tested at the touch point, so the player is caught once the ghost's
                // collider covers the finger.
                if(ghostCollider == Physics2D.OverlapPoint(mTouchPos))
                {
                    ShowError(mTouchPos);
                    isTouchStarted = false;
                }
            }

            ShowTimer();
        }
    }

    IEnumerator OnErrorFinished()
    {
        time = 5; // resset timer
        ghost.localPosition = Vector2.zero;
        ghostAnimator.SetTrigger("idle");
        ghost.up = new Vector2(0, 6) - new Vector2(ghost.localPosition.x, ghost.localPosition.y);

        //refreshing
        ShowTimer();
        txtTimer.gameObject.SetActive(true);
        ghost.gameObject.SetActive(true);
        ghostCaughtYou.SetActive(false);
        yield return null;
    }

    private void ShowTimer()
    {
        // Both parts truncate. Example: 4.25 gives "4." and 25, so "4.25"; 2.0625 gives hundredths
        // 6, padded to "2.06".
        string timerText = ((int)time) + ".";
        int hundredths = (int)(time * 100);
        hundredths %= 100;
        if (hundredths < 10)
        {
            timerText += "0";
        }

        timerText += hundredths;
        txtTimer.text = timerText;
    }

    private void ShowError(Vector2 touchPos)
    {
        ghost.gameObject.SetActive(false);
        ghostCaughtYou.SetActive(true);
        txtTimer.gameObject.SetActive(false);
        mainLevelManager.Show_error(touchPos, OnErrorFinished());
    }
}
