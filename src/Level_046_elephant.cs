/*
 * Handles one elephant sprite that can be pinched smaller with two fingers or dragged with the
 * pointer. A pinch whose two fingers both start on the elephant shrinks it live. A pinch that
 * closes by more than 30 percent halves its base size for good and turns the pinch path off. A
 * press that starts on the elephant becomes a drag once the pointer moves. The optional drag looks
 * are applied on the first moving frame and undone on release or through CancelMovingAndReset.
 * Every reset goes back to the values captured in Start: position, base scale, sorting order and
 * collider size.
 */
using UnityEngine;
using MyBox;

public class Level_046_elephant : MonoBehaviour
{
    public Level_046_manager levelManager;
    public bool canMove;
    public bool showErrorOnClick;
    //--------------------------------------
    public bool errorPositionOnObject = true;
    /// <summary>
    /// MyBox's ConditionalField only hides or shows these fields in the Inspector depending on the
    /// named bool; the code reads their stored values whatever the Inspector shows.
    /// </summary>
    [ConditionalField("canMove")]
    public bool showErrorOnMove;
    /// <summary>
    /// World-unit distance the pointer must travel from the press point before a drag starts; once
    /// a drag has started, the distance is not tested again until the next press.
    /// </summary>
    [ConditionalField("haveMoveThreshold")]
    public float moveThreshold = .01f;
    [ConditionalField("canMove")]
    public bool haveMoveThreshold;
    /// <summary>
    /// When set, the elephant is placed at the pointer's world point itself; otherwise it keeps the
    /// offset it had from the pointer at the press.
    /// </summary>
    [ConditionalField("canMove")]
    public bool moveExactly;
    /// <summary>
    /// If both axis locks are set, the vertical one wins because it is tested first.
    /// </summary>
    [ConditionalField("canMove")]
    public bool moveJustVertically;
    [ConditionalField("canMove")]
    public bool moveJustHorizontally;
    [ConditionalField("canMove")]
    public bool haveHorizontalLimit;
    [ConditionalField("haveHorizontalLimit")]
    public float minPosX;
    [ConditionalField("haveHorizontalLimit")]
    public float maxPosX;
    [ConditionalField("canMove")]
    public bool haveVerticalLimit;
    [ConditionalField("haveVerticalLimit")]
    public float minPosY;
    [ConditionalField("haveVerticalLimit")]
    public float maxPosY;
    /// <summary>
    /// Dragging sets isTrigger to false, and release or cancel sets it to true, whatever it was at
    /// Start.
    /// </summary>
    [ConditionalField("canMove")]
    public bool disableTriggerOnMove;
    [ConditionalField("canMove")]
    public bool changeColliderSize;
    [ConditionalField("changeColliderSize")]
    public float colliderSizeX;
    [ConditionalField("changeColliderSize")]
    public float colliderSizeY;
    [ConditionalField("canMove")]
    public bool resizeOnDrag;
    /// <summary>
    /// Multiplier on the base scale while dragging; with 1.2 and a base scale of 1, the dragged
    /// scale is 1.2.
    /// </summary>
    [ConditionalField("resizeOnDrag")]
    public float resizeScale = 1.2f;
    /// <summary>
    /// Applies on release and on cancel; the pinch paths send the elephant back to its Start
    /// position regardless of this flag.
    /// </summary>
    [ConditionalField("canMove")]
    public bool resetPositionAfterCancel;
    [ConditionalField("canMove")]
    public bool stopAnimate;
    [ConditionalField("canMove")]
    public bool changeOrderLayer;
    /// <summary>
    /// Sorting order used during a drag; the order read in Start is put back afterwards.
    /// </summary>
    [ConditionalField("changeOrderLayer")]
    public int dragOrderLayer = 5;
    /// <summary>
    /// Set once by a completed pinch and never cleared here; while it is set, touches skip the
    /// pinch block and a release shows no error.
    /// </summary>
    [HideInInspector]
    public bool isElephantScaledDown;
    /// <summary>
    /// True from a press that lands on the elephant until its release or a cancel; both the drag
    /// branch and the release branch require it.
    /// </summary>
    private bool moveAllowed;
    /// <summary>
    /// Local position captured in Start, the target of every position reset.
    /// </summary>
    private Vector3 firstPos;
    private Vector2 firstTouch;
    /// <summary>
    /// Elephant's local position at the press, the base for the offset drag; firstTouch holds the
    /// pointer's world point at that press.
    /// </summary>
    private Vector2 transformStartTouchPos;
    /// <summary>
    /// Base x and y scale; the pinch halves them once, so every later reset and drag uses the
    /// smaller size.
    /// </summary>
    private float scaleX;                               //for back to shrink
    private float scaleY;                               //for back to shrink
    /// <summary>
    /// Read in Start only when changeColliderSize is set.
    /// </summary>
    private float colliderFirstX;                       //for back to shrink
    private float colliderFirstY;                       //for back to shrink
    private int orderLayer;                             //for back to shrink
    /// <summary>
    /// Base scale times resizeScale; it is recomputed whenever the base scale changes.
    /// </summary>
    private Vector3 bigScale;
    /// <summary>
    /// True once the current press has turned into a drag; it skips the threshold test and the
    /// one-time setup on later frames, and tells the release branch which error to show.
    /// </summary>
    private bool moveImmediateFlag;
    /// <summary>
    /// Whether touch 0 and touch 1 each began on the elephant's collider.
    /// </summary>
    private bool isTouch1Down;
    private bool isTouch2Down;
    /// <summary>
    /// Baseline finger spread for the pinch; it is raised whenever the fingers spread wider, so
    /// shrinking is measured from the widest spread seen.
    /// </summary>
    private float firstDistance;

    void Start()
    {
        firstPos = transform.localPosition;
        scaleX = transform.localScale.x;
        scaleY = transform.localScale.y;
        if (changeOrderLayer) 
            orderLayer = GetComponent<SpriteRenderer>().sortingOrder;
        bigScale = new Vector3(scaleX * resizeScale,scaleY * resizeScale,1);
        if (changeColliderSize)
        {
            colliderFirstX = GetComponent<BoxCollider2D>().size.x;
            colliderFirstY = GetComponent<BoxCollider2D>().size.y;
        }
    }

    void Update()
    {
        // While paused or finished no input is read at all, so press state is left exactly as it
        // was.
        if (levelManager.isPaused || levelManager.isFinished)
            return;
        //check for two touches for zoom out
        if(Input.touchCount > 0 && !isElephantScaledDown)
        {
            Touch touch1 = Input.GetTouch(0);
            Vector2 touchPos1 = Camera.main.ScreenToWorldPoint(touch1.position);
            switch (touch1.phase)
            {
                case TouchPhase.Began:
                        // A finger counts only if the collider that Physics2D.OverlapPoint returns
                        // at its world point is the elephant's own.
                        if(GetComponent<Collider2D>() == Physics2D.OverlapPoint(touchPos1))
                            isTouch1Down = true;
                    break;

                case TouchPhase.Stationary:
                    break;

                // Lifting the first finger during a pinch cancels any drag and restores position,
                // scale and collider size, undoing a partly done shrink.
                case TouchPhase.Ended:
                    isTouch1Down = false;
                    if (isTouch2Down)
                    {
                        CancelMovingAndReset();
                        isTouch2Down = false;
                        transform.localPosition = firstPos;
                        transform.localScale = new Vector2(scaleX,scaleY);
                        if (changeColliderSize)
                            GetComponent<BoxCollider2D>().size = new Vector2(colliderFirstX,colliderFirstY);
                    }
                    break;
            }
            if(Input.touchCount > 1)
            {
                Touch touch2 = Input.GetTouch(1);
                Vector2 touchPos2 = Camera.main.ScreenToWorldPoint(touch2.position);
                switch (touch2.phase)
                {
                    case TouchPhase.Began:
                        if (GetComponent<Collider2D>() == Physics2D.OverlapPoint(touchPos2))
                        {
                            isTouch2Down = true;
                            // The baseline uses the first finger's point even if that finger did
                            // not start on the elephant; the Moved case still requires both
                            // fingers.
                            firstDistance = Vector2.Distance(touchPos1,touchPos2);
                        }
                        break;

                    case TouchPhase.Stationary:
                        break;

                    case TouchPhase.Moved:
                        if(isTouch1Down && isTouch2Down)
                        {
                            float currentDistance = Vector2.Distance(touchPos1,touchPos2);
                            // For example, fingers 2 apart that spread to 2.5 raise the baseline
                            // to 2.5, and a later spread of 1.5 then gives -0.4.
                            if(firstDistance < currentDistance)
                            {
                                firstDistance = currentDistance;
                            }
                            currentDistance -= firstDistance;
                            // scaleChange is the relative shrink. For example, a baseline of 2 and a
                            // current spread of 1.2 give -0.4, so the scale becomes 0.6 of the
                            // start scale. A zero baseline with zero spread gives NaN, which fails
                            // the range check and leaves the scale alone.
                            float scaleChange = currentDistance / firstDistance;
                            if(scaleChange >= -1 && scaleChange <= 0)
                            {
                                transform.localScale = new Vector2(scaleX + scaleChange * scaleX,scaleY + scaleChange*scaleY);
                                // For example, a spread of 1.3 from a baseline of 2 gives -0.35,
                                // which completes the pinch; -0.2 only shrinks the elephant while
                                // the fingers stay down.
                                if (scaleChange < -0.3f)
                                {
                                    isTouch1Down = false;
                                    isTouch2Down = false;
                                    isElephantScaledDown = true;
                                    // The cancel runs before the halving, so any restore it does
                                    // uses the old base, which the lines below then overwrite.
                                    CancelMovingAndReset();
                                    transform.localPosition = firstPos;
                                    // Half size is the elephant's size from now on, when a drag
                                    // ends and while it is dragged.
                                    scaleX /= 2;
                                    scaleY /= 2;
                                    // Recomputed so that later drags enlarge from the halved size.
                                    bigScale = new Vector3(scaleX * resizeScale,scaleY * resizeScale,1);
                                    transform.localScale = new Vector2(scaleX,scaleY);
                                }
                                    
                            }
                        }
                        break;

                    case TouchPhase.Ended:
                        
                        // Lifting the second finger off the elephant mirrors the case where the
                        // first finger lifts.
                        if (isTouch1Down && isTouch2Down)
                        {
                            CancelMovingAndReset();
                            isTouch1Down = false;
                            transform.localPosition = firstPos;
                            transform.localScale = new Vector2(scaleX,scaleY);
                            if (changeColliderSize)
                                GetComponent<BoxCollider2D>().size = new Vector2(colliderFirstX,colliderFirstY);
                        }
                        // Cleared in every case, so the pointer-drag block below is active again
                        // on this same frame.
                        isTouch2Down = false;
                        break;
                }
            }
        }
        // Pointer dragging is off while a second finger holds the elephant, so the drag and the
        // pinch never move it at the same time.
        if (!isTouch2Down)
        {
            // The mouse calls below also follow the first touch, because Unity simulates the mouse
            // from touches by default.
            Vector2 touchPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            if (Input.GetMouseButtonDown(0))
            {
                if (GetComponent<Collider2D>() == Physics2D.OverlapPoint(touchPos))
                {
                    transformStartTouchPos = transform.localPosition;
                    firstTouch = touchPos;
                    moveAllowed = true;
                }
                // A drag whose release came while the level was paused or finished ends here.
                else if (moveAllowed)
                    CancelMovingAndReset();
            }
            else if (moveAllowed && Input.GetMouseButton(0))
            {
                // Without a threshold the drag starts on the first held frame; with a threshold
                // such as 0.01, the pointer must be at least that far from firstTouch.
                if (canMove && (!haveMoveThreshold || moveImmediateFlag || Vector2.Distance(touchPos, firstTouch) >= moveThreshold))
                {
                    // The drag looks are applied once, on the first moving frame, so a tap without
                    // movement never changes them.
                    if (!moveImmediateFlag)
                    {
                        if (changeOrderLayer)
                            GetComponent<SpriteRenderer>().sortingOrder = dragOrderLayer;
                        if (resizeOnDrag)
                            GetComponent<Transform>().localScale = bigScale;
                        if (stopAnimate)
                            GetComponent<Animator>().enabled = false;
                        if (disableTriggerOnMove)
                            GetComponent<Collider2D>().isTrigger = false;
                        if (changeColliderSize)
                            GetComponent<BoxCollider2D>().size = new Vector2(colliderSizeX, colliderSizeY);
                    }

                    moveImmediateFlag = true;
                    float posx;
                    float posy;
                    if (moveExactly)
                    {
                        posx = touchPos.x;
                        posy = touchPos.y;
                    }
                    else
                    {
                        // Offset drag: a start position of (1, 0), a press at (2, 2) and the
                        // pointer now at (3, 2.5) give (2, 0.5).
                        posx = transformStartTouchPos.x + (touchPos.x - firstTouch.x);
                        posy = transformStartTouchPos.y + (touchPos.y - firstTouch.y);

                    }

                    // Clamping happens before the axis lock, so a locked axis keeps its current
                    // value without being clamped.
                    if (haveHorizontalLimit)
                        posx = Mathf.Clamp(posx, minPosX, maxPosX);
                    if (haveVerticalLimit)
                        posy = Mathf.Clamp(posy, minPosY, maxPosY);
                    if (moveJustVertically)
                        transform.localPosition = new Vector2(transform.localPosition.x, posy);
                    else if (moveJustHorizontally)
                        transform.localPosition = new Vector2(posx, transform.localPosition.y);
                    else
                        transform.localPosition = new Vector2(posx, posy);
                }
            }
            else if (Input.GetMouseButtonUp(0) && moveAllowed)
            {
                // A release undoes the drag looks whether or not a drag started, restoring the
                // current base values.
                if (changeOrderLayer)
                    GetComponent<SpriteRenderer>().sortingOrder = orderLayer;
                if (resizeOnDrag)
                    transform.localScale = new Vector3(scaleX, scaleY, 1);
                if (stopAnimate)
                    GetComponent<Animator>().enabled = true;
                if (resetPositionAfterCancel)
                    transform.localPosition = firstPos;
                if (disableTriggerOnMove)
                    GetComponent<Collider2D>().isTrigger = true;
                if (changeColliderSize)
                    GetComponent<BoxCollider2D>().size = new Vector2(colliderFirstX, colliderFirstY);

                if (!isElephantScaledDown)
                {
                    // A tap with no drag shows the click error only if the pointer is still over
                    // the elephant; a finished drag shows the move error instead. Both are placed
                    // at the elephant's local position, or at zero when errorPositionOnObject is
                    // off.
                    if (showErrorOnClick && !moveImmediateFlag)
                    {
                        if (GetComponent<Collider2D>() == Physics2D.OverlapPoint(touchPos))
                        {
                            levelManager.mainLevelManager.Show_error(errorPositionOnObject ? (Vector2)transform.localPosition : Vector2.zero);
                        }
                    }
                    else if (showErrorOnMove && moveImmediateFlag)
                    {
                        levelManager.mainLevelManager.Show_error(errorPositionOnObject ? (Vector2)transform.localPosition : Vector2.zero);
                    }
                }
                

                // Clearing both flags ends the press, so the next press starts with a fresh
                // threshold test and a fresh drag setup.
                moveAllowed = false;
                moveImmediateFlag = false;
            }
        }
        
    }
    /// <summary>
    /// Stop Moving of the elephant
    /// </summary>
    public void StopMoving()
    {
        // Only ends the press: the release branch and CancelMovingAndReset both require
        // moveAllowed, so sorting order, scale, animator, trigger and collider size stay as the
        // drag left them.
        moveAllowed = false;
    }

    /// <summary>
    /// Cancels the current drag and restores the elephant's state
    /// </summary>
    public void CancelMovingAndReset()
    {
        // Restores the same things as a release but shows no error; with no press in progress, the
        // call has no effect.
        if (moveAllowed)
        {
            if (changeOrderLayer)
                GetComponent<SpriteRenderer>().sortingOrder = orderLayer;
            if (resizeOnDrag)
                transform.localScale = new Vector3(scaleX, scaleY, 1);
            if (stopAnimate)
                GetComponent<Animator>().enabled = true;
            if (resetPositionAfterCancel)
                transform.localPosition = firstPos;
            if (disableTriggerOnMove)
                GetComponent<Collider2D>().isTrigger = true;
            if (changeColliderSize)
                GetComponent<BoxCollider2D>().size = new Vector2(colliderFirstX, colliderFirstY);
            moveAllowed = false;
            moveImmediateFlag = false;
        }
    }
}
