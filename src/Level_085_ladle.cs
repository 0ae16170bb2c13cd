/*
 * Drives a ladle that the player can drag through the MovableCollider base, and that can also move
 * by itself. AnimatePick and AnimateEat turn off dragging and glide the ladle to pickPos or eatPos
 * at moveSpeed, then fire an Animator trigger. The animation-end events send it back to firstPos
 * and notify Level_085_manager. Arriving home with neither flag set turns dragging back on and
 * clears the manager's isLadleAnimating.
 */
using UnityEngine;

public class Level_085_ladle : MovableCollider
{
    Level_085_manager lvManager;
    bool isAutoMoving;
    Vector3 destination;

    public Vector2 pickPos;
    public float moveSpeed = 2f;

    public Vector2 eatPos;
    bool isPicking;
    bool isEating;

    public override void Start()
    {
        base.Start();
        lvManager = levelManager.GetComponent<Level_085_manager>();
    }

    public override void Update()
    {
        // Also skips base.Update, so the ladle cannot be dragged during the salt or intro
        // animation.
        if (lvManager.isSaltAnimating || lvManager.isFirstAnimating)
            return;

        if (isAutoMoving)
        {
            // MoveTowards lands exactly on the destination, so this comparison ends the glide.
            if (destination != this.transform.localPosition)
                IncrementPosition();
            else
            {
                isAutoMoving = false;
                if (isPicking)
                {
                    // The Animator stays disabled while gliding and is turned on only on arrival
                    // to play the trigger.
                    GetComponent<Animator>().enabled = true;
                    GetComponent<Animator>().SetTrigger("pick");
                    isPicking = false;
                }
                else if(isEating)
                {
                    GetComponent<Animator>().enabled = true;
                    lvManager.chefBlinking.SetActive(true);
                    GetComponent<Animator>().SetTrigger("eat");
                    isEating = false;
                }
                else
                {
                    // Neither flag is set, so this was the return trip to firstPos.
                    canMove = true;
                    resetPositionAfterCancel = true;
                    stopAnimate = true;
                    lvManager.isLadleAnimating = false;

                }
            }
        }
        base.Update();
    }

    public void AnimatePick()
    {
        lvManager.isLadleAnimating = true;
        canMove = false;
        resetPositionAfterCancel = false;
        stopAnimate = false;
        // Ends any drag in progress through the base class before the scripted move takes over.
        OnMoveCancelled();
        isPicking = true;
        destination = pickPos;
        isAutoMoving = true;
    }

    public void AnimateEat()
    {
        lvManager.isLadleAnimating = true;
        canMove = false;
        resetPositionAfterCancel = false;
        stopAnimate = false;
        OnMoveCancelled();
        GetComponent<Animator>().enabled = false;
        isEating = true;
        destination = eatPos;
        isAutoMoving = true;
    }

    public void OnPickAnimationFinished()
    {
        GetComponent<Animator>().enabled = false;
        destination = firstPos;
        isAutoMoving = true;
        lvManager.OnSoupPicked();
    }

    public void OnEatAnimationFinished()
    {
        GetComponent<Animator>().enabled = false;
        lvManager.chefBlinking.SetActive(false);
        destination = firstPos;
        isAutoMoving = true;
        lvManager.OnSoupEat();
    }

    void IncrementPosition()
    {
        // moveSpeed is in units per second. For example, 2 at 60 frames per second moves about
        // 0.033 units per frame.
        var increment = moveSpeed * Time.deltaTime;

        var newPosition = Vector3.MoveTowards(this.transform.localPosition, destination, increment);

        this.transform.localPosition = newPosition;
    }
}
