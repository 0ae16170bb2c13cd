/*
 * Lights a match by rubbing: the trigger callbacks watch the other collider tagged "title", switch
 * its animator between "spark" and "normal", and record contact, while Update follows that
 * collider's local x for as long as contact lasts. Each move widens the range between the smallest
 * and largest x seen. If x stays unchanged for timeForIdleState seconds, the range collapses to
 * the current point, so the rubbing has to keep going. Once the range reaches xDistanceToMove, the
 * level manager's shared isMatchLighted flag is set, and every callback here returns early from
 * then on.
 */
using UnityEngine;

public class Level_054_matchBox : MonoBehaviour
{
    public Level_054_manager levelManager;
    public float timeForIdleState = 0.5f;
    public float xDistanceToMove = 1.2f;
    public GameObject matchFlame;

    /// <summary>
    /// Records which animator trigger was sent last, so "spark" and "normal" are sent only when the
    /// state changes, not every frame.
    /// </summary>
    private bool isMatchInNormalMode = true;
    private float timeFromLastMove;
    private float minPosX;
    private float maxPosX;
    private float lastPosX;
    private bool isInTrigger;
    private Collider2D mCollision;

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (levelManager.isMatchLighted)
        {
            return;
        }

        if (collision.tag == "title")
        {
            collision.GetComponent<Animator>().SetTrigger("spark");
            isMatchInNormalMode = false;

            // Seeds the range at the entry point. Entering at x 0.5 and rubbing out to 1.7 gives a
            // range of 1.2, which meets the default xDistanceToMove.
            minPosX = collision.transform.localPosition.x;
            maxPosX = collision.transform.localPosition.x;
            lastPosX = collision.transform.localPosition.x;
            timeFromLastMove = 0;

        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        if (levelManager.isMatchLighted)
        {
            return;
        }

        if (collision.tag == "title")
        {
            if (!isMatchInNormalMode)
            {
                collision.GetComponent<Animator>().SetTrigger("normal");
                isMatchInNormalMode = true;
            }

            // Stops Update from reading mCollision after contact ends; OnTriggerStay2D sets the
            // flag again while contact continues.
            isInTrigger = false;
        }
    }

    private void OnTriggerStay2D(Collider2D collision)
    {
        if(levelManager.isMatchLighted || collision.tag != "title")
        {
            return;
        }

        // Update reads mCollision, so it is refreshed every frame the match's contact lasts.
        isInTrigger = true;
        mCollision = collision;
    }

    private void Update()
    {
        // detect if match stayed in idle state
        if(isInTrigger)
        {
            // Uses exact float equality, so any change in x, however small, counts as movement and
            // restarts the idle timer.
            if(lastPosX == mCollision.transform.localPosition.x)
            {
                timeFromLastMove += Time.deltaTime;

                // if match collider in idle state for some time, reset the progress
                if(timeFromLastMove >= timeForIdleState)
                {
                    //move match back to normal
                    if (!isMatchInNormalMode)
                    {
                        mCollision.GetComponent<Animator>().SetTrigger("normal");
                        isMatchInNormalMode = true;
                    }

                    // Collapsing the range means the full distance has to be rubbed again from
                    // this point.
                    minPosX = lastPosX;
                    maxPosX = lastPosX;

                    return;
                }
            }
            else
            {
                //move match
                if (isMatchInNormalMode)
                {
                    mCollision.GetComponent<Animator>().SetTrigger("spark");
                    isMatchInNormalMode = false;
                }

                timeFromLastMove = 0;
                lastPosX = mCollision.transform.localPosition.x;

                //check to see if match reaches to limit
                if (lastPosX < minPosX)
                {
                    minPosX = lastPosX;
                }

                if (lastPosX > maxPosX)
                {
                    maxPosX = lastPosX;
                }

                // Example: a minimum of 0.2 and a maximum of 1.4 give 1.2, which meets the default
                // threshold.
                if (Mathf.Abs(maxPosX - minPosX) >= xDistanceToMove)
                {
                    //win
                    levelManager.isMatchLighted = true;
                    // Clearing isInTrigger stops Update from running this block again in later
                    // frames.
                    isInTrigger = false;
                    matchFlame.SetActive(true);
                    mCollision.GetComponent<Animator>().SetTrigger("normal");


                    levelManager.mainLevelManager.audioManager.PlaySound(levelManager.mainLevelManager.audioManager.sizzle);
                }
            }
        }
    }
}
