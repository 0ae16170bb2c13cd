/*
 * Lets the player drag the match with the pointer. A press on its collider enlarges it and lifts
 * it to sorting order 10, holding moves it with the pointer, and release, or resetGameobject
 * called by the candle, puts back the position, scale and order recorded in Start.
 */
using UnityEngine;

public class Level_015_match : MonoBehaviour
{
    public Level_015_manager levelManager;

    bool moveAllowed;
    Vector2 firstPos;
    float scaleX;
    float scaleY;
    int orderLayer;
    Vector3 bigScale;

    // Start is called before the first frame update
    void Start()
    {
        firstPos = transform.position;
        scaleX = transform.localScale.x;
        scaleY = transform.localScale.y;
        orderLayer = GetComponent<SpriteRenderer>().sortingOrder;
        // bigScale is 1.2 times the resting scale, e.g. 0.5 becomes 0.6.
        bigScale = new Vector3(scaleX * 1.2f, scaleY * 1.2f, 1);
    }

    // Update is called once per frame
    void Update()
    {
        if (levelManager.isPaused || levelManager.isFinished)
            return;

        Vector2 touchPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);

        if (Input.GetMouseButtonDown(0))
        {
            // OverlapPoint returns one collider at the point, so the match is grabbed only when it
            // is the collider found there.
            if (GetComponent<Collider2D>() == Physics2D.OverlapPoint(touchPos))
            {
                moveAllowed = true;
                GetComponent<SpriteRenderer>().sortingOrder = 10;
                GetComponent<Transform>().localScale = bigScale;
            }
        }
        else if (moveAllowed && Input.GetMouseButton(0))
        {
            // Moves by the offset between the pointer and the match, so the match follows the
            // pointer.
            transform.Translate(new Vector2(touchPos.x - transform.position.x, touchPos.y - transform.position.y));
        }
        else if (Input.GetMouseButtonUp(0))
        {
            resetGameobject();
        }
    }

    /// <summary>
    /// Public so the candle can return the match when it lights, not only on release.
    /// </summary>
    public void resetGameobject()
    {
        moveAllowed = false;
        GetComponent<SpriteRenderer>().sortingOrder = orderLayer;
        transform.Translate(new Vector2(firstPos.x - transform.position.x, firstPos.y - transform.position.y));
        transform.localScale = new Vector2(scaleX, scaleY);
    }
}
