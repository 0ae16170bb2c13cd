/*
 * Lets the player drag this object with the pointer and tells the manager once it has moved. The
 * manager's answer check reads that flag. A press on the object's own collider arms the drag,
 * holding moves the object, and any release disarms it.
 */
using UnityEngine;

public class Level_025_birds : MonoBehaviour
{
    public Level_025_manager levelManager;
    bool moveAllowed;
    Vector2 firstTouch;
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
                moveAllowed = true;
            }
        }
        else if(moveAllowed && Input.GetMouseButton(0))
        {
            // The object follows only after the pointer is at least 0.1 world units from the press
            // point, so a plain tap never moves it or sets isBirdsMoved.
            if(Vector2.Distance(wp, firstTouch) >= 0.1f)
            {   
                transform.Translate(new Vector2(wp.x - transform.position.x, wp.y - transform.position.y));
                levelManager.isBirdsMoved = true;
            }
        }
        else if(Input.GetMouseButtonUp(0))
        {
            moveAllowed = false;
        }
    }
}
