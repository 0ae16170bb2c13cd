/*
 * Lets a sprite be dragged while the level is running, and sets the manager's isBirdsMoved once it
 * has really moved.
 */
using UnityEngine;

public class Dalreza_Level_025_drink : MonoBehaviour
{   
    public Dalreza_Level_025_manager levelManager;
    bool moveAllowed;
    Vector2 firstTouch;

    void Update()
    {
        if (levelManager.isPaused || levelManager.isFinished)
            return;
        Vector2 mousePosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        if (Input.GetMouseButtonDown(0))
        {
            if (GetComponent<Collider2D>() == Physics2D.OverlapPoint(mousePosition))
            {
                firstTouch = mousePosition;
                moveAllowed = true;
            }
        }
        else if (moveAllowed && Input.GetMouseButton(0))
        {
            // A 0.1-unit dead zone from the first touch keeps a plain tap from counting as a move;
            // past it, the object jumps to the pointer.
            if(Vector2.Distance(mousePosition,firstTouch) >= 0.1f)
            {
                transform.Translate(new Vector2(mousePosition.x - transform.position.x, mousePosition.y - transform.position.y));
                levelManager.isBirdsMoved = true;
            }
        }
        else if (Input.GetMouseButtonUp(0) && moveAllowed)
        {
            moveAllowed = false;
        }
    }
}
