/*
 * A draggable donut. When released over an empty Level_081_place, it moves there, moves the full
 * mark from its old place to the new one, and reports the new place's digit to Level_081_manager.
 * When released anywhere else, it goes back to its current place and shows an error if
 * moveImmediateFlag is set.
 */
using UnityEngine;

public class Level_081_donut : MovableCollider
{
    public Level_081_place firstPlace;
    public Level_081_place place;

    private bool isPlaced = true;

    // Start is called before the first frame update
    public override void Start()
    {
        base.Start();
    }

    public override void OnMoveCancelled(Vector2 touchPos)
    {
        if (place == null)
        {
            Vector3 newPos = firstPlace.transform.localPosition;
            newPos.z = -.1f;
            transform.localPosition = newPos;

            if (moveImmediateFlag)
            {
                levelManager.mainLevelManager.Show_error(errorPositionOnObject ? transform.localPosition : Vector3.zero, OnErrorFinishedEvent);
            }
        }
        else
        {
            Vector3 newPos = place.transform.localPosition;
            newPos.z = -.1f;
            transform.localPosition = newPos;
            place.isFull = true;
            firstPlace.isFull = false;
            // After this, firstPlace names the place the donut now sits in, so later failed drops
            // return here.
            firstPlace = place;
            place = null;
            levelManager.GetComponent<Level_081_manager>().OnDonutPlaceChanged(firstPlace.digit);
        }

        base.OnMoveCancelled(touchPos);
    }
}
