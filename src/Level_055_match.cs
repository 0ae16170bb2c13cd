/*
 * A draggable match that turns to zRotation when dragging starts. On release it either snaps back
 * to its original position and rotation, or finishes the level if a Level_055_place has set its
 * place field.
 */
using UnityEngine;

public class Level_055_match : MovableCollider
{
    public Level_055_place place;
    public float zRotation;
    public float moveErrorLimit = 0.4f;

    private float firstRotationZ;

    public override void OnFirstMove()
    {
        base.OnFirstMove();
        firstRotationZ = transform.eulerAngles.z;
        transform.eulerAngles = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y, zRotation);
    }

    public override void OnMoveCancelled(Vector2 touchPos)
    {
        base.OnMoveCancelled(touchPos);
        if(place == null)
        {
            transform.localPosition = firstPos;
            transform.eulerAngles = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y, firstRotationZ);

            // A release close to the start point counts as a tap, not a wrong drop, so no error is
            // shown.
            if(Vector2.Distance(firstPos, touchPos) >= moveErrorLimit)
            {
                levelManager.mainLevelManager.Show_error(touchPos);
            }
            
        }
        else
        {
            levelManager.GetComponent<Level_055_manager>().LevelFinished();
            gameObject.SetActive(false);
        }
    }
}
