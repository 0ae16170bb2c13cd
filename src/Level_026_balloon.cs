/*
 * Makes a balloon draggable; dropping it anywhere sends it back and shows an error, while the
 * sharp trigger bursts it and reports the burst to the manager. Bursting clears moveAllowed, so
 * the release branch no longer runs and the burst counts without an error.
 */
using UnityEngine;

public class Level_026_balloon : MonoBehaviour
{
    public Level_026_manager levelManager;
    public int number;
    public bool isBursted;
    bool moveAllowed;
    Vector2 firstPos;
    Vector2 firstTouch;
    int orderLayer;
    // Start is called before the first frame update
    void Start()
    {
        // The start position and sorting order are cached so that a failed drop and ResetBalloon
        // can restore them.
        firstPos = transform.position;
        orderLayer = GetComponent<SpriteRenderer>().sortingOrder;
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
                // A sorting order of 10 draws the dragged balloon above the others until it is
                // released.
                GetComponent<SpriteRenderer>().sortingOrder = 10;
            }
        }
        else if(moveAllowed && Input.GetMouseButton(0))
        {
            if(Vector2.Distance(wp, firstTouch) >= 0.1f)
            {   
                transform.Translate(new Vector2(wp.x - transform.position.x, wp.y - transform.position.y));
            }
        }
        else if(Input.GetMouseButtonUp(0) && moveAllowed)
        {
            moveAllowed = false;
            GetComponent<SpriteRenderer>().sortingOrder = orderLayer;
            transform.localPosition = firstPos;
            levelManager.mainLevelManager.Show_error(Vector2.zero);
        }
    }

    public void BalloonBursted()
    {
        // This guard keeps a balloon that touches the trigger again from being counted twice by
        // the manager.
        if(isBursted)
            return;
        isBursted = true;
        moveAllowed = false;
        GetComponent<Animator>().SetTrigger("burst");
        levelManager.OnBalloonBurst(number);
    }

    public void ResetBalloon()
    {
        GetComponent<Animator>().SetTrigger("normal");
        transform.localPosition = firstPos;
    }
}
