/*
 * The player keeps the bat asleep by tilting the device. While acceleration y stays between
 * tiltThreshold and 1.1, the bat gets the sleep trigger once and a timer grows; after timeForSleep
 * seconds the bat closes its eyes and the level finishes with its reason. Leaving that range
 * resets the timer and wakes the bat. When the device is not tilted, taps on the bat, its wings or
 * the tree show an error and block input until the error ends.
 */
using UnityEngine;

public class Level_073_manager : Level
{
    public Collider2D rightWingCldr;
    public Collider2D leftWingCldr;
    public Collider2D batCollider;
    public Collider2D treeCollider;
    public Animator batAnimator;

    public float tiltThreshold = .8f;
    public float timeForSleep = 2f;

    private float tiltingTime;
    private bool isTilted;
    private bool isTilting;
    private bool isShowingError;
    /// <summary>
    /// A value of 0 means awake and 1 means the sleep trigger was sent. This keeps the sleep and
    /// wakeup triggers from firing every frame.
    /// </summary>
    private int animateState;

    void Update()
    {
        if (isPaused || isFinished || isShowingError || isTilted)
            return;


        if (!isTilted)
        {
            Vector3 acceleration = Input.acceleration;
            // Example: with the default threshold of .8, a y of .9 counts and a y of 1.2 does not.
            if (acceleration.y >= tiltThreshold && acceleration.y <= 1.1f)
            {
                TiltPhone();
                if (tiltingTime >= timeForSleep)
                {
                    TimePassedAfterTilt();
                }
            }
            else
            {
                BackToNormalTilt();
            }
        }

        if (!isTilting)
        {
            var touchPos = (Vector2)Camera.main.ScreenToWorldPoint(Input.mousePosition);
            if (Input.GetMouseButtonDown(0))
            {
                if (batCollider == Physics2D.OverlapPoint(touchPos) ||
                    rightWingCldr == Physics2D.OverlapPoint(touchPos) || leftWingCldr == Physics2D.OverlapPoint(touchPos))
                {
                    isShowingError = true;
                    // The error is placed at whichever collider the tap hit, which may be a wing
                    // rather than the body.
                    mainLevelManager.Show_error(Physics2D.OverlapPoint(touchPos).transform.localPosition,
                        OnErrorFinished);
                    batAnimator.SetTrigger("error");
                }
                else if (treeCollider == Physics2D.OverlapPoint(touchPos))
                {
                    isShowingError = true;
                    // For the tree, the error is placed at the tap point itself.
                    mainLevelManager.Show_error(touchPos, OnErrorFinished);
                }
            }
        }
    }

    void OnErrorFinished()
    {
        isShowingError = false;
    }

    public void TiltPhone()
    {
        isTilting = true;
        tiltingTime += Time.deltaTime;
        if (animateState == 0)
        {
            animateState = 1;
            batAnimator.SetTrigger("sleep");
        }
    }

    public void TimePassedAfterTilt()
    {
        // Setting isTilted stops all later Update work, because the early return checks it.
        isTilted = true;
        batAnimator.SetTrigger("close_eye");
        mainLevelManager.audioManager.PlaySound(mainLevelManager.audioManager.rightAnswerSFX);
        mainLevelManager.LevelFinished(false, ShowAnswerReason());
    }

    public void BackToNormalTilt()
    {
        isTilting = false;
        isTilted = false;
        tiltingTime = 0;
        if (animateState == 1)
        {
            animateState = 0;
            batAnimator.SetTrigger("wakeup");
        }
    }
}
