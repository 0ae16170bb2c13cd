/*
 * Makes a sprite draggable for the box level. Pressing on it lifts it by enlarging it, drawing it
 * on top and resizing its collider, and it follows the pointer while held. Letting go elsewhere
 * snaps it back to where it started. During a drag, the box's trigger calls putIntoBox, which
 * hides the sprite and tells the manager by objectNumber.
 */
using UnityEngine;

public class Dalreza_Level_00_object : MonoBehaviour
{
    public Dalreza_Level_00_manager levelManager;
    public int objectNumber;
    public bool isTitleText;
    public float colliderSizeX;
    public float colliderSizeY;

    [HideInInspector]
    public bool moveAllowed;
    Vector2 firstPos;
    float scaleX;
    float scaleY;
    int orderLayer;
    Vector3 bigScale;
    float colliderFirstY;
    float colliderFirstX;

    private void Start()
    {
        firstPos = transform.localPosition;
        scaleX = transform.localScale.x;
        scaleY = transform.localScale.y;
        orderLayer = GetComponent<SpriteRenderer>().sortingOrder;
        // The lifted scale is 1.2 times the starting scale, e.g. 0.5 becomes 0.6; the starting
        // values are kept for the restore.
        bigScale = new Vector3(scaleX * 1.2f, scaleY * 1.2f, 1f);
        colliderFirstX = GetComponent<BoxCollider2D>().size.x;
        colliderFirstY = GetComponent<BoxCollider2D>().size.y;
    }

    void Update()
    {
        Vector2 mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        if (Input.GetMouseButtonDown(0))
        {
            if (GetComponent<Collider2D>() == Physics2D.OverlapPoint(mousePos))
            {
                moveAllowed = true;
                GetComponent<SpriteRenderer>().sortingOrder = 10;
                GetComponent<Transform>().localScale = bigScale;
                if (isTitleText)
                {
                    // The title's own animator is turned off so it stops animating while dragged.
                    GetComponent<Animator>().enabled = false;
                }
                GetComponent<BoxCollider2D>().size = new Vector2(colliderSizeX, colliderSizeY);
            }
        }
        else if (moveAllowed && Input.GetMouseButton(0))
        {
            transform.localPosition = mousePos;
            // Any drag hides the hand guide if it is showing.
            if (levelManager.isHandGuideVisible)
            {
                levelManager.hideHandGuide();
            }
        }
        else if (Input.GetMouseButtonUp(0) && moveAllowed)
        {
            moveAllowed = false;
            GetComponent<SpriteRenderer>().sortingOrder = orderLayer;
            transform.localPosition = firstPos;
            transform.localScale = new Vector2(scaleX,scaleY);
            GetComponent<BoxCollider2D>().size = new Vector2(colliderFirstX,colliderFirstY);
        }
    }

    public void putIntoBox()
    {
        // Only an object that is being dragged can be put in, so a stray trigger contact is
        // ignored and each object is counted once.
        if (!moveAllowed)
        {
            return;
        }
        moveAllowed = false;
        GetComponent<SpriteRenderer>().sortingOrder = orderLayer;
        transform.localScale = new Vector2(scaleX, scaleY);
        gameObject.SetActive(false);
        transform.localPosition = firstPos;
        if (isTitleText)
        {
            levelManager.titleAddedToBox(objectNumber);
        }
        else
        {
            levelManager.objectAddedToBox(objectNumber);
        }

    }
}
