/*
 * Decides the result of dropping the match in level 097, using a trigger that tracks whether an
 * "object"-tagged collider is inside it. When the match's drag is cancelled, a full trigger snaps
 * the match to matchWinPos and asks the level manager to finish. Otherwise an error is shown and
 * the match returns to its start position.
 */
using UnityEngine;

public class Level_097_leftMatchTrigger : MonoBehaviour
{

    public Level_097_manager levelManager;

    /// <summary>
    /// This is a single flag, not a count: any "object"-tagged collider leaving clears it, even if
    /// another one is still inside.
    /// </summary>
    public bool isFull;
    public MovableCollider match;
    public Vector2 matchWinPos;
    private void Start()
    {
        // Plain assignment replaces any handler already attached to the event, unlike the += used
        // elsewhere.
        match.OnMoveCancelledEvent = OnMatchMoveCancelled;
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag=="object")
        {
            isFull = true;
        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.tag == "object")
        {
            isFull = false;
        }
    }

    void OnMatchMoveCancelled()
    {
        if (isFull)
        {
            match.transform.localPosition = matchWinPos;
            levelManager.LevelFinished();
        }
        else
        {
            levelManager.mainLevelManager.Show_error(match.transform.localPosition);
            match.transform.localPosition = match.firstPos;
        }
    }
}
