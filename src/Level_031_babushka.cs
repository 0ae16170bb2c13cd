/*
 * Opens a nesting doll with a two-finger spread and then plays a three-stage animation. Until the
 * manager's isBabushkaOpened is set, Update reads touches: both fingers must begin on the doll's
 * collider, and moving the second finger slides the top half up and the bottom half down by half
 * the spread each. Past a spread of 1.5 units the doll opens, and Update switches to animation:
 * the halves part, the two dolls slide sideways, and the halves close again.
 */
using UnityEngine;

public class Level_031_babushka : MonoBehaviour
{
    public Level_031_manager levelManager;
    public GameObject dollTop, dollBottom, smallDoll;
    /// <summary>
    /// Target local coordinates for the animation: the final heights of the halves and the x
    /// positions the big and small dolls slide to.
    /// </summary>
    public float topFinalPosY = 2.178f, bottomFinalPosY = -1.270f;
    public float bigDollFinalX = -0.8f, smallDollFinalX = 1.2f;
    bool isTouch1Down, isTouch2Down;
    Vector2 topFirstPos, bottomFirstPos;
    /// <summary>
    /// The smallest vertical gap between the fingers since the second finger landed; the spread is
    /// measured from this value.
    /// </summary>
    float firstDistance;
    bool animateState1, animateState2, animateState3;
    float topDistance, bottomDistance;
    /// <summary>
    /// The distance to travel in the current stage and the distance covered so far, one pair for
    /// the top half or big doll and one for the bottom half or small doll.
    /// </summary>
    float topPassed, bottomPassed;
    // Start is called before the first frame update
    void Start()
    {
        // The start positions place the halves during the gesture, reset them when a finger lifts,
        // and serve as the target of the closing stage.
        topFirstPos = dollTop.transform.localPosition;
        bottomFirstPos = dollBottom.transform.localPosition;
    }

    // Update is called once per frame
    void Update()
    {
        if(levelManager.isPaused || levelManager.isFinished)
            return;

        if(!levelManager.isBabushkaOpened)
        {
            
            if(Input.touchCount > 0)
            {
                Touch touch1 = Input.GetTouch(0);
                Vector2 wp1 = Camera.main.ScreenToWorldPoint(touch1.position);
                switch(touch1.phase)
                {
                    case TouchPhase.Began:
                        if(GetComponent<Collider2D>() == Physics2D.OverlapPoint (wp1))
                        {
                            isTouch1Down = true;
                        }
                        break;
                    case TouchPhase.Ended:
                        // Lifting the first finger in the middle of the gesture snaps both halves
                        // back to their start positions.
                        isTouch1Down = false;
                        if(isTouch2Down)
                        {
                            isTouch2Down = false;
                            dollTop.transform.localPosition = topFirstPos;
                            dollBottom.transform.localPosition = bottomFirstPos;
                        }
                        break;
                }
                if(Input.touchCount > 1)
                {
                    Touch touch2 = Input.GetTouch(1);
                    Vector2 wp2 = Camera.main.ScreenToWorldPoint(touch2.position);
                    switch(touch2.phase)
                    {
                        case TouchPhase.Began:
                            if(GetComponent<Collider2D>() == Physics2D.OverlapPoint (wp2))
                            {
                                isTouch2Down = true;
                                // Copying x makes the distance purely vertical, so sideways finger
                                // movement does not count as spread.
                                wp2.x = wp1.x;
                                firstDistance = Vector2.Distance(wp1, wp2);
                            }
                            break;
                        case TouchPhase.Moved:
                            // The halves move only on frames where the second finger is moving,
                            // although the first finger's position is read every frame.
                            if(isTouch1Down && isTouch2Down)
                            {
                                wp1.x = wp2.x;
                                float newDistance = Vector2.Distance(wp1, wp2);
                                // Keeping the minimum means that pinching in first and then
                                // spreading still measures from the closest point reached.
                                if(firstDistance > newDistance)
                                    firstDistance = newDistance;
                                // newDistance is now the spread beyond that minimum. For example,
                                // a start gap of 2.0 and a current gap of 3.2 give 1.2, which
                                // moves the top half up 0.6 and the bottom half down 0.6.
                                newDistance -= firstDistance;
                                if(newDistance >= 0 )
                                {
                                    dollTop.transform.localPosition = new Vector2(topFirstPos.x, topFirstPos.y + (newDistance / 2));
                                    dollBottom.transform.localPosition = new Vector2(bottomFirstPos.x, bottomFirstPos.y - (newDistance / 2));
                                    // In that example a gap of 3.6 gives 1.6, which passes 1.5 and
                                    // opens the doll. Clearing both flags ends the gesture, and
                                    // isBabushkaOpened sends later frames to the animation branch.
                                    if(newDistance > 1.5f)
                                    {
                                        isTouch1Down = false;
                                        isTouch2Down = false;
                                        levelManager.OnBabushkaOpened();
                                        animateState1 = true;
                                        // Stage 1 distances run from where the halves are now to
                                        // their final heights, so the animation continues from the
                                        // opened position.
                                        topDistance = topFinalPosY - dollTop.transform.localPosition.y;
                                        bottomDistance = bottomFinalPosY - dollBottom.transform.localPosition.y; 
                                    }
                                }
                            }
                            break;
                        case TouchPhase.Ended:
                            isTouch2Down = false;
                            if(isTouch1Down)
                            {
                                isTouch1Down = false;
                                    dollTop.transform.localPosition = topFirstPos;
                                    dollBottom.transform.localPosition = bottomFirstPos;
                            }
                            break;
                    }
                }
            }
        }
        else
        {    
            if(animateState1)
            {
                float speed = 3;
                // Each frame moves distance × deltaTime × speed, so a stage lasts about 1/speed
                // seconds whatever the distance. For example, topDistance 1.2 at speed 3 and 60
                // fps moves 0.06 per frame and finishes after 20 frames.
                topPassed += topDistance * Time.deltaTime * speed;
                bottomPassed += bottomDistance * Time.deltaTime * speed;
                dollTop.transform.Translate(new Vector2(0, topDistance * Time.deltaTime * speed));
                dollBottom.transform.Translate(new Vector2(0, bottomDistance * Time.deltaTime * speed));
                // Comparing absolute values ends the stage whether movement is up or down, and a
                // zero distance ends it at once. Snapping to the exact targets below removes the
                // last frame's overshoot.
                if(Mathf.Abs(topPassed) >= Mathf.Abs(topDistance) && Mathf.Abs(bottomPassed) >= Mathf.Abs(bottomDistance))
                {
                    topPassed = bottomPassed = 0;
                    topDistance = bigDollFinalX;
                    bottomDistance = smallDollFinalX;
                    animateState1 = false;
                    animateState2 = true;
                    dollTop.transform.localPosition = new Vector2(topFirstPos.x, topFinalPosY);
                    dollBottom.transform.localPosition = new Vector2(bottomFirstPos.x, bottomFinalPosY);
                }
            }
            else if(animateState2)
            {
                float speed = 2;
                topPassed += topDistance * Time.deltaTime * speed;
                bottomPassed += bottomDistance * Time.deltaTime * speed;
                // In this stage the running sums are the x positions themselves, so the big doll
                // (this object) and the small doll are placed at x values that grow from 0 toward
                // bigDollFinalX and smallDollFinalX over about half a second.
                transform.localPosition = new Vector2(topPassed, transform.localPosition.y);
                smallDoll.transform.localPosition = new Vector2(bottomPassed, smallDoll.transform.localPosition.y);
                if(Mathf.Abs(topPassed) >= Mathf.Abs(topDistance) && Mathf.Abs(bottomPassed) >= Mathf.Abs(bottomDistance))
                {
                    topPassed = bottomPassed = 0;
                    // Stage 3 moves the halves from their final heights back to their start
                    // heights, using sums that were zeroed just above.
                    topDistance = topFirstPos.y - dollTop.transform.localPosition.y;
                    bottomDistance = bottomFirstPos.y - dollBottom.transform.localPosition.y;
                    animateState2 = false;
                    animateState3 = true;
                    transform.localPosition = new Vector2(bigDollFinalX, transform.localPosition.y);
                    smallDoll.transform.localPosition = new Vector2(smallDollFinalX, smallDoll.transform.localPosition.y);
                }
            }
            else if(animateState3)
            {
                float speed = 3;
                topPassed += topDistance * Time.deltaTime * speed;
                bottomPassed += bottomDistance * Time.deltaTime * speed;
                dollTop.transform.Translate(new Vector2(0, topDistance * Time.deltaTime * speed));
                dollBottom.transform.Translate(new Vector2(0, bottomDistance * Time.deltaTime * speed));
                if(Mathf.Abs(topPassed) >= Mathf.Abs(topDistance) && Mathf.Abs(bottomPassed) >= Mathf.Abs(bottomDistance))
                {
                    animateState3 = false;
                    dollTop.transform.localPosition = topFirstPos;
                    dollBottom.transform.localPosition = bottomFirstPos;
                }
            }
        }
    }
}
