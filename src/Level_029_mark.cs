/*
 * Lets the player drag a mark. On release it either snaps back to where it started or, when the
 * goal trigger has set isInFinalPos, snaps onto finalPos and starts the manager's finishing
 * coroutine.
 */
using UnityEngine;

public class Level_029_mark : MonoBehaviour
{
    public Level_029_manager levelManager;
    bool moveAllowed;
    Vector2 firstPos;
    Vector2 firstTouch;
    public bool isInFinalPos;
    public Transform finalPos;
    // Start is called before the first frame update
    void Start()
    {
        firstPos = transform.position;
    }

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
            // The mark follows only after the pointer has moved at least 0.1 world units from the
            // press point.
            if(Vector2.Distance(wp, firstTouch) >= 0.1f)
            {   
                transform.Translate(new Vector2(wp.x - transform.position.x, wp.y - transform.position.y));
            }
        }
        else if(Input.GetMouseButtonUp(0) && moveAllowed)
        {
            moveAllowed = false;
            // The goal trigger's enter and exit events keep isInFinalPos up to date, so it
            // reflects where the mark was at the moment of release.
            if(!isInFinalPos)
                transform.localPosition = firstPos;
            else 
            {
                transform.localPosition = finalPos.localPosition;
                StartCoroutine(levelManager.LevelFinished());
            }
        }
    }
}
