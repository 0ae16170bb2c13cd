/*
 * Provides a draggable apple. On release it snaps to the place it overlaps, or back to its current
 * place if none. Each snap to a new place passes occupancy from the old place to the new one and
 * counts one move with the manager.
 */
using UnityEngine;

public class Level_088_apple : MovableCollider
{
    public Level_088_place firstPlace;
    public Level_088_place place;

    public override void OnMoveCancelled(Vector2 touchPos = new Vector2())
    {
        base.OnMoveCancelled(touchPos);

        // A release over no place returns the apple to its home and does not count as a move.
        if (place == null)
            this.transform.localPosition = firstPlace.transform.localPosition;
        else
        {
            this.transform.localPosition = place.transform.localPosition;
            // The new place becomes full and the old one free, and the new place becomes home for
            // the next drag.
            place.isFull = true;
            firstPlace.isFull = false;
            firstPlace = place;
            place = null;

            levelManager.GetComponent<Level_088_manager>().AppleMoved();
        }
    }
}
