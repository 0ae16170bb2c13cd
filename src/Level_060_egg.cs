/*
 * A draggable egg that replaces the inherited touch handling with its own. It remembers the index
 * of the touch that began on its collider, moves only with that touch, and shows its face while
 * dragged. Any touch that ends while moving is still allowed resets both eggs, so lifting either
 * finger drops both. When egg number 1 collides while both eggs can still move, it cracks, locks
 * both eggs, sets the manager's isEggCracked flag and starts the delayed finish. That flag then
 * stops both eggs' Update.
 */
using UnityEngine;

public class Level_060_egg : MovableCollider
{
    public Level_060_manager mLevelManager;
    public GameObject face;
    public GameObject egg;
    public GameObject cracked;
    public Level_060_egg otherEgg;
    public int eggNumber;
    private int touchIndex = -1;

    private void OnCollisionEnter2D(Collision2D collision)
    {
        // Only egg number 1 handles the collision, so the crack runs once even though both eggs
        // receive the event.
        if(eggNumber == 1)
        {
            if(moveAllowed && otherEgg.moveAllowed)
            {
                mLevelManager.isEggCracked = true;
                moveAllowed = false;
                otherEgg.moveAllowed = false;

                egg.SetActive(false);
                mLevelManager.mainLevelManager.audioManager.PlaySound(mLevelManager.mainLevelManager.audioManager.eggCrack);
                cracked.SetActive(true);
                mLevelManager.LevelFinished();
            }
        }
    }

    public override void Update()
    {
        if (mLevelManager.isPaused || mLevelManager.isFinished || mLevelManager.isEggCracked)
        {
            return;
        }

        if (Input.touchCount > 0)
        {
            // The stored index can exceed the current touch count after a finger lifts, so it is
            // range-checked before GetTouch.
            if (touchIndex >= 0 && touchIndex < Input.touchCount)
            {
                Touch touch1 = Input.GetTouch(touchIndex);
                Vector2 touchPos1 = Camera.main.ScreenToWorldPoint(touch1.position);

                switch (touch1.phase)
                {
                    case TouchPhase.Moved:

                        if (moveAllowed && canMove)
                        {
                            if (!haveMoveThreshold || moveImmediateFlag || Vector2.Distance(touchPos1, firstTouch) >= moveThreshold)
                            {
                                if (!moveImmediateFlag)
                                {
                                    OnFirstMove();
                                    face.SetActive(true);
                                }
                                OnMove(touchPos1);
                            }
                        }

                        break;
                }
            }

            for (int i = 0; i < Input.touchCount; ++i)
            {
                Touch touch1 = Input.GetTouch(i);
                Vector2 touchPos1 = Camera.main.ScreenToWorldPoint(touch1.position);

                switch (touch1.phase)
                {
                    case TouchPhase.Began:

                        if (GetComponent<Collider2D>() == Physics2D.OverlapPoint(touchPos1))
                        {
                            OnStartTouch(touchPos1);
                            // Stores this touch's index so the Moved case above follows only the
                            // finger that began on this egg.
                            touchIndex = i;
                        }

                        break;

                    case TouchPhase.Ended:

                        if (moveAllowed)
                        {
                            ResetEgg(touchPos1);
                            otherEgg.ResetEgg(touchPos1);
                        }

                        break;
                }
            }
        }
    }

    public void ResetEgg(Vector2 touchPos1)
    {
        // Clearing the index stops this egg from following any touch until a new one begins on it.
        touchIndex = -1;
        OnMoveCancelled(touchPos1);
        face.SetActive(false);
    }
}
