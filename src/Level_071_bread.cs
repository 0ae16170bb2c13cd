/*
 * A draggable bread piece. It marks another tagged object it touches as in-trigger. A drag that
 * ends while this piece is marked reports a merge of its pos to the level manager; otherwise the
 * piece snaps back to its start.
 */
using UnityEngine;

public class Level_071_bread : MovableCollider
{
    public int pos;
    public bool isInTrigger;

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "object")
        {
            // The flag is set on the other object, not on this one, so each piece learns about the
            // overlap from its partner.
            collision.GetComponent<Level_071_bread>().isInTrigger = true;
        }
    }

    private void OnTriggerExit2D(Collider2D other)
    {
        if (other.tag == "object")
        {
            other.GetComponent<Level_071_bread>().isInTrigger = false;
        }
    }

    public override void OnMoveCancelled(Vector2 touchPos)
    {
        if (!isInTrigger)
        {
            base.OnMoveCancelled(touchPos);
            transform.localPosition = firstPos;
        }
        else
        {
            levelManager.GetComponent<Level_071_manager>().OnBreadMerged(pos);
        }
    }
}
