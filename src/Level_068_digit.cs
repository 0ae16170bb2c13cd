/*
 * A draggable digit tile. When a drag ends while a slot has claimed it, the tile snaps there,
 * marks the slot full with its digit and tells the manager; otherwise it returns to its start
 * position. Tapping a placed tile clears the slot and sends the tile back, and a tap while the
 * guide shows hides the guide.
 */
using UnityEngine;

public class Level_068_digit : MovableCollider
{
    public int digit;
    /// <summary>
    /// The slot triggers set and clear this as the tile enters and leaves them. Null means no slot
    /// is under the tile.
    /// </summary>
    [HideInInspector] public Level_068_place place;
    private Level_068_manager lm;
    

    private bool isPlaced;
    private Collider2D col;

    public override void Start()
    {
        base.Start();
        col = GetComponent<Collider2D>();
        lm = levelManager.GetComponent<Level_068_manager>();
    }

    public override void OnMoveCancelled(Vector2 touchPos)
    {
        base.OnMoveCancelled(touchPos);
        if (place == null)
        {
            transform.localPosition = firstPos;
        }
        else
        {
            transform.localPosition = place.transform.localPosition;
            place.isFull = true;
            place.digit = digit;
            isPlaced = true;
            lm.OnDigitPlaced();
        }
    }

    public override void Update()
    {
        if (levelManager.isPaused || levelManager.isFinished)
            return;
        // Tap checks run only for placed tiles or while the guide is shown. Otherwise only the
        // base drag handling runs.
        if (isPlaced || lm.isGuideVisible)
        {
            var touchPos = (Vector2)Camera.main.ScreenToWorldPoint(Input.mousePosition);
            if (Input.GetMouseButtonDown(0))
            {
                if (col == Physics2D.OverlapPoint(touchPos))
                {
                    if (isPlaced)
                    {
                        isPlaced = false;
                        transform.localPosition = firstPos;
                        place.digit = 0;
                        place.isFull = false;
                        place = null;
                        lm.OnDigitRemoved();
                        // The method returns before base.Update, so the base drag handling does
                        // not run for this tap's frame.
                        return;
                    }
                    else if (lm.isGuideVisible)
                    {
                        lm.OnFirstDigitMouseDown();
                    }
                }
            }
        }
        base.Update();
    }
}
