/*
 * A draggable light that carries a digit. When released over a place whose trigger claimed it, it
 * snaps there, writes its digit into that place and asks the manager to check all the places;
 * otherwise it goes back to its starting position. Level_077_place sets and clears the place field
 * through its triggers. ResetLight empties the place and sends the light back; it is called when a
 * placed light is clicked and by the manager after a wrong answer.
 */
using UnityEngine;

public class Level_077_light : MovableCollider
{
    public int digit;
    [HideInInspector]
    public Level_077_place place;

    private Collider2D col;
    private Level_077_manager lm;
    private bool isPlaced;

    // Start is called before the first frame update
    public override void Start()
    {
        base.Start();
        col = GetComponent<Collider2D>();
        lm = levelManager.GetComponent<Level_077_manager>();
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

    // Update is called once per frame
    public override void Update()
    {
        if (levelManager.isPaused || levelManager.isFinished)
            return;

        Vector2 touchPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);

        if (Input.GetMouseButtonDown(0))
        {
            if (col == Physics2D.OverlapPoint(touchPos))
            {
                // A click on a placed light only unplaces it and returns before base.Update, so
                // that press does not also start a move.
                if (isPlaced)
                {
                    ResetLight();
                    return;
                }
                GetComponent<Animator>().SetTrigger("click");
            }
        }

        base.Update();
    }

    public void ResetLight()
    {
        isPlaced = false;
        transform.localPosition = firstPos;
        place.digit = 0;
        place.isFull = false;
        place = null;
    }
}
