/*
 * When its move ends, the apple snaps to the free place it is over or returns to its home place. A
 * real move frees the old place, fills the new one, makes it home and counts one move.
 */
using UnityEngine;

public class Level_052_apple : MovableCollider
{
    public Level_052_place firstPlace;
    public Level_052_place place;


    public override void OnMoveCancelled(Vector2 touchPos)
    {
        base.OnMoveCancelled(touchPos);
        // place is only set by a Level_052_place that is not full, so the apple's own home place
        // is never a target.
        if(place == null)
        {
            transform.localPosition = firstPlace.transform.localPosition;
            return;
        }
        transform.localPosition = place.transform.localPosition;
        place.isFull = true;
        firstPlace.isFull = false;
        firstPlace = place;
        place = null;
        levelManager.GetComponent<Level_052_manager>().AppleMoved();
        
    }
}
