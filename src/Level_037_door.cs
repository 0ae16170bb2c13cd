/*
 * Lets the player slide a door sideways between doorMinX and doorMaxX by dragging it; vertical
 * pointer movement is ignored.
 */
using UnityEngine;

public class Level_037_door : MonoBehaviour
{
    public Level_037_manager levelManager;
    public float doorMinX, doorMaxX;
    Vector2 firstTouch;
    float startPosX;
    bool moveAllowed;
    // Update is called once per frame
    void Update()
    {
        if(levelManager.isPaused || levelManager.isFinished)
            return;
        Vector2 wp = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        if(Input.GetMouseButtonDown(0))
        {
            if(GetComponent<Collider2D>() == Physics2D.OverlapPoint (wp))
            {
                firstTouch = wp;
                startPosX = transform.localPosition.x;
                moveAllowed = true;   
            }
        }
        else if(moveAllowed && Input.GetMouseButton(0))
        {
            // The door keeps its offset from the finger: the new x is the x at press time plus the
            // pointer's horizontal travel. For example, startPosX 0 with a travel of 2 and
            // doorMaxX 1.5 clamps to 1.5.
            float posx = startPosX + (wp.x - firstTouch.x);
            posx = Mathf.Clamp(posx, doorMinX, doorMaxX);
            transform.localPosition = new Vector2(posx, transform.localPosition.y);
        }
        else if(Input.GetMouseButtonUp(0))
        {
            // Any release ends the drag, even one that began somewhere else.
            moveAllowed = false;
        }
    }
}
