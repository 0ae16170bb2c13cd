/*
 * Lets a 2D object be pressed and dragged with the mouse or primary touch, driven each frame by
 * Update polling the button state and doing nothing while the Level is paused or finished. A press
 * on this collider calls OnStartTouch, which records the touch point and local position and sets
 * moveAllowed. While the button is held, OnFirstMove runs once, guarded by moveImmediateFlag, to
 * apply the drag-time changes, and then OnMove repositions the object every frame. Release, or a
 * later press elsewhere, calls OnMoveCancelled, which undoes those changes, may report an error
 * and clears both flags; the virtual methods and Action events let subclasses and listeners hook
 * each stage.
 */
using System;
using MyBox;
using UnityEngine;

public class MovableCollider : MonoBehaviour
{
    /// <summary>
    /// Must be assigned before the first Update, which reads isPaused and isFinished from it every
    /// frame; OnMoveCancelled also reaches the error display through its mainLevelManager.
    /// </summary>
    public Level levelManager;
    public bool canMove;
    public bool showErrorOnClick;
    public bool errorPositionOnObject = true;
    /// <summary>
    /// ConditionalField only controls what the inspector shows; OnMoveCancelled reads this flag and
    /// several other flags below without checking canMove.
    /// </summary>
    [ConditionalField(nameof(canMove))]
    public bool showErrorOnMove;
    [ConditionalField(nameof(canMove))]
    public bool haveMoveThreshold;
    [ConditionalField(nameof(haveMoveThreshold))]
    public float moveThreshold = 0.01f;
    [ConditionalField(nameof(canMove))]
    public bool moveExactly;
    [ConditionalField(nameof(canMove))]
    public bool moveJustVertically;
    [ConditionalField(nameof(canMove))]
    public bool moveJustHorizontally;
    [ConditionalField(nameof(canMove))]
    public bool haveHorizontalLimit;
    [ConditionalField(nameof(haveHorizontalLimit))]
    public float minPosX;
    [ConditionalField(nameof(haveHorizontalLimit))]
    public float maxPosX;
    [ConditionalField(nameof(canMove))]
    public bool haveVerticalLimit;
    [ConditionalField(nameof(haveVerticalLimit))]
    public float minPosY;
    [ConditionalField(nameof(haveVerticalLimit))]
    public float maxPosY;
    [ConditionalField(nameof(canMove))]
    public bool disableTriggerOnMove;
    [ConditionalField(nameof(canMove))]
    public bool changeColliderSize;
    [ConditionalField(nameof(changeColliderSize))]
    public float colliderSizeX;
    [ConditionalField(nameof(changeColliderSize))]
    public float colliderSizeY;
    [ConditionalField(nameof(canMove))]
    public bool resizeOnDrag;
    [ConditionalField(nameof(resizeOnDrag))]
    public float resizeScale = 1.2f;
    [ConditionalField(nameof(canMove))]
    public bool resetPositionAfterCancel;
    [ConditionalField(nameof(canMove))]
    public bool stopAnimate;
    [ConditionalField(nameof(canMove))]
    public bool changeOrderLayer;
    [ConditionalField(nameof(changeOrderLayer))]
    public int dragOrderLayer = 5;
    [ConditionalField(nameof(canMove))]
    public bool changeParent;
    [ConditionalField(nameof(changeParent))]
    public Transform staticParent;
    [ConditionalField(nameof(changeParent))]
    public Transform movementParent;

    [HideInInspector]
    public Vector3 firstPos;

    /// <summary>
    /// Start captures these original values so that OnMoveCancelled can restore them.
    /// </summary>
    private float scaleX, scaleY;
    private float colliderFirstY, colliderFirstX;
    /// <summary>
    /// Only captured when changeOrderLayer is set in Start, so turning that flag on later restores
    /// 0.
    /// </summary>
    private int orderLayer;
    private Vector3 bigScale;

    [HideInInspector]
    public bool moveAllowed;
    [HideInInspector]
    public bool moveImmediateFlag;

    [HideInInspector]
    public Vector2 firstTouch, transformStartTouchPos;

    [HideInInspector] public Action OnErrorFinishedEvent;
    [HideInInspector] public Action OnErrorEvent;
    [HideInInspector] public Action OnMouseDownEvent;
    [HideInInspector] public Action OnStartMoveEvent;
    [HideInInspector] public Action OnMoveCancelledEvent;
    // Start is called before the first frame update
    public virtual void Start()
    {
        this.firstPos = this.transform.localPosition;
        this.scaleX = this.transform.localScale.x;
        this.scaleY = this.transform.localScale.y;
        if(this.changeOrderLayer)
            this.orderLayer = GetComponent<SpriteRenderer>().sortingOrder;
        // Computed even when resizeOnDrag is off, so changing resizeScale after Start has no
        // effect.
        this.bigScale = new Vector3(scaleX * resizeScale,scaleY* resizeScale,1);
        if (changeColliderSize)
        {
            // Requires a BoxCollider2D on this object when changeColliderSize is set.
            this.colliderFirstX = GetComponent<BoxCollider2D>().size.x;
            this.colliderFirstY = GetComponent<BoxCollider2D>().size.y;
        }
    }

    // Update is called once per frame
    public virtual void Update()
    {
        // While paused or finished, all input is ignored, including the button release; the next
        // press then ends that drag.
        if(levelManager.isPaused || levelManager.isFinished)
            return;
        if (Input.GetMouseButtonDown(0))
        {
            Vector2 mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            // OverlapPoint returns a single collider, so when several overlap the point, this
            // object starts only if its collider is the one returned.
            var col = Physics2D.OverlapPoint(mousePos);
            if (this.GetComponent<Collider2D>() == col)
            {
                OnStartTouch(mousePos);
            }
            // A drag whose release came while the level was paused or finished ends at the next press.
            else if (moveAllowed)
            {
                OnMoveCancelled(mousePos);
            }
        }
        else if (moveAllowed && Input.GetMouseButton(0))
        {
            if (canMove)
            {
                var mousePos = (Vector2) Camera.main.ScreenToWorldPoint(Input.mousePosition);
                // Once the first move has happened, the distance test is skipped, so returning the
                // pointer within the threshold keeps dragging.
                if (!haveMoveThreshold || moveImmediateFlag || Vector2.Distance(mousePos, firstTouch) >= moveThreshold)
                {
                    if (!moveImmediateFlag)
                    {
                        OnFirstMove();
                    }
                    OnMove(mousePos);
                }
            }
        }
        else if (Input.GetMouseButtonUp(0))
        {
            Vector2 mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
          // A release that follows a press that missed this object does nothing, because
          // moveAllowed is false.
          if(moveAllowed)
                OnMoveCancelled(mousePos);
        }
    }

    /// <summary>
    /// Clears moveAllowed and moveImmediateFlag without calling OnMoveCancelled. Sorting order,
    /// scale, collider and parent are not restored, and no events fire.
    /// </summary>
    public void StopMoving()
    {
        moveAllowed = false;
        moveImmediateFlag = false;
    }
    public virtual void OnStartTouch(Vector2 touchPos)
    {
        // Stored before moveAllowed is set, so OnMove always offsets from the position at this
        // press.
        transformStartTouchPos = transform.localPosition;
        this.firstTouch = touchPos;
        moveAllowed = true;
        OnMouseDownEvent?.Invoke();
    }

    /// <summary>
    /// Runs once per drag, on the first held frame that passes the threshold. Update relies on
    /// moveImmediateFlag being set at the end of this method so that the method is not called
    /// again.
    /// </summary>
    public virtual void OnFirstMove()
    {
        if(changeOrderLayer)
            GetComponent<SpriteRenderer>().sortingOrder = dragOrderLayer;
        if(resizeOnDrag)
            GetComponent<Transform>().localScale = bigScale;
        if(stopAnimate)
            GetComponent<Animator>().enabled = false;
        if(disableTriggerOnMove)
            GetComponent<Collider2D>().isTrigger = false;
        if (changeColliderSize)
        {
            GetComponent<BoxCollider2D>().size = new Vector2(colliderSizeX,colliderSizeY);
        }
        
        // Switching parent happens after the visual changes; the position is kept in local terms
        // (see staticParent).
        if(changeParent)
            transform.SetParent(movementParent,false);
        moveImmediateFlag = true;
        OnStartMoveEvent?.Invoke();
    }
    
    public virtual void OnMove(Vector2 touchPos)
    {
        float posX, posY;
        if (moveExactly)
        {
            posX = touchPos.x;
            posY = touchPos.y;
        }
        else
        {
            // Adds the world-space pointer delta to the starting local position. For example, a
            // start of (2, 1), a firstTouch of (0, 0) and a touch of (0.5, -0.3) give (2.5, 0.7).
            posX = transformStartTouchPos.x + (touchPos.x - firstTouch.x);
            posY = transformStartTouchPos.y + (touchPos.y - firstTouch.y);
        }
        
        if (haveHorizontalLimit)
        {
            posX = Mathf.Clamp(posX, minPosX, maxPosX);
        }
        if (haveVerticalLimit)
        {
            posY = Mathf.Clamp(posY, minPosY, maxPosY);
        }

        if (moveJustVertically)
        {
            // Assigning a Vector2 sets the local z to 0.
            transform.localPosition = new Vector2(transform.localPosition.x, posY);
        }
        else if (moveJustHorizontally)
        {
            transform.localPosition = new Vector2(posX, transform.localPosition.y);
        }
        else
        {
            transform.localPosition = new Vector2(posX, posY);
        }
    }

    /// <summary>
    /// When no point is given, touchPos is (0, 0), and the click-error hit test below checks that
    /// point.
    /// </summary>
    public virtual void OnMoveCancelled(Vector2 touchPos = default)
    {
        if(changeOrderLayer)
            GetComponent<SpriteRenderer>().sortingOrder = orderLayer;
        if(resizeOnDrag)
            transform.localScale = new Vector3(scaleX, scaleY, 1);
        if(stopAnimate)
            GetComponent<Animator>().enabled = true;
        // The position is reset before the parent switch; because SetParent keeps local values,
        // the object ends at firstPos relative to staticParent.
        if(resetPositionAfterCancel)
            this.transform.localPosition = firstPos;
        if(disableTriggerOnMove)
            GetComponent<Collider2D>().isTrigger = true;
        if (changeColliderSize)
        {
            GetComponent<BoxCollider2D>().size = new Vector2(colliderFirstX,colliderFirstY);
        }
        
        if(changeParent)
            transform.SetParent(staticParent,false);

        // This is a click error: it applies only when no drag started, and only if the release
        // point still lies on this collider.
        if (showErrorOnClick && !moveImmediateFlag)
        {
            var col = Physics2D.OverlapPoint(touchPos);
            if (this.GetComponent<Collider2D>() == col)
            {
                OnErrorEvent?.Invoke();
                // The error appears at the object's local position or at the origin, and
                // OnErrorFinishedEvent is handed over as its completion callback.
                levelManager.mainLevelManager.Show_error(errorPositionOnObject? this.transform.localPosition: Vector3.zero, OnErrorFinishedEvent);
            }
        }
        else if (showErrorOnMove && moveImmediateFlag)
        {
            OnErrorEvent?.Invoke();
            levelManager.mainLevelManager.Show_error(errorPositionOnObject? this.transform.localPosition: Vector3.zero, OnErrorFinishedEvent);
        }

        // The flags are cleared before OnMoveCancelledEvent runs, so listeners see the object as
        // no longer held.
        moveAllowed = false;
        moveImmediateFlag = false;
        OnMoveCancelledEvent?.Invoke();
    }
}
