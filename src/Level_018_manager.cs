/*
 * Combines a bulb puzzle driven by four switches with a draggable third light. Each switch toggle
 * lands in onSwitchedClicked, which maps the four stored switch flags to a fixed on/off pattern
 * for three bulbs. Separately, dragging light03 0.75 to the right removes it, and it then slides
 * off on its own. checkIfWin runs after both, and the level ends once light03 is gone and bulbs 0
 * and 1 are lit.
 */
using UnityEngine;
using UnityEngine.UI;

public class Level_018_manager : Level
{
    public Image[] lightBulbs;
    public Sprite lightOn;
    public Sprite lightOff;
    public float moveThreshold = 0.01f;
    public Collider2D light03;

    bool moveAllowed;
    /// <summary>
    /// Shown state of each bulb as last set by switchLight; all start false.
    /// </summary>
    bool[] lightIsOn = new bool[3];
    /// <summary>
    /// The flag each switch last reported, indexed by the switch's position 0 to 3; all start
    /// false.
    /// </summary>
    bool[] switchIsOn = new bool[4];
    bool isLight03Removed;
    Vector2 light03FirstPos;
    bool light03IsMoving;
    Vector2 firstTouch;
    Vector2 transformStartTouchPos;

    // Start is called before the first frame update
    void Start()
    {
        light03FirstPos = light03.transform.localPosition;
    }

    // Update is called once per frame
    void Update()
    {
        if (isPaused || isFinished)
            return;

        // After removal the light moves right 5 units per second until its local x reaches 7, and
        // only then is the win checked, so lighting the bulbs first still waits for this slide.
        if (light03IsMoving)
        {
            light03.transform.Translate(new Vector2(5 * Time.deltaTime, 0f));

            if (light03.transform.localPosition.x >= 7f)
            {
                light03IsMoving = false;
                checkIfWin();
            }
        }

        // Once removed, the light no longer responds to drags.
        if (isLight03Removed)
            return;

        Vector2 touchPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);

        if (Input.GetMouseButtonDown(0))
        {
            if (light03 == Physics2D.OverlapPoint(touchPos))
            {
                transformStartTouchPos = light03.transform.localPosition;
                firstTouch = touchPos;
                moveAllowed = true;
            }
        }
        else if (moveAllowed && Input.GetMouseButton(0))
        {
            // Movements shorter than moveThreshold leave the light and its Button alone, so a
            // plain tap is not treated as a drag.
            if (Vector2.Distance(touchPos, firstTouch) >= moveThreshold)
            {
                light03.GetComponent<Button>().interactable = false;
                // The light moves by the pointer's x offset since the press, kept between its
                // start and 0.8 to the right; e.g. start x 2 with a drag of 0.9 clamps to 2.8,
                // past the 2.75 removal mark.
                float pos = transformStartTouchPos.x + (touchPos.x - firstTouch.x);
                pos = Mathf.Clamp(pos, light03FirstPos.x, light03FirstPos.x + 0.8f);
                light03.transform.localPosition = new Vector2(pos, light03.transform.localPosition.y);
                if (pos >= light03FirstPos.x + 0.75f)
                {
                    isLight03Removed = true;
                    light03IsMoving = true;
                    moveAllowed = false;
                }
            }
        }
        else if (Input.GetMouseButtonUp(0))
        {
            // Releasing short of removal snaps the light back and re-enables its Button.
            moveAllowed = false;
            if (!isLight03Removed)
            {
                light03.transform.localPosition = light03FirstPos;
                light03.GetComponent<Button>().interactable = true;
            }
        }
    }

    public void onSwitchedClicked(int pos, bool isTurnedOff)
    {
        // Stores the flag the switch sent, which is its state before this toggle, and then picks a
        // bulb pattern from all four stored flags.
        switchIsOn[pos] = isTurnedOff;
        // All 16 combinations of the four flags are covered across these branches, so every call
        // sets all three bulbs.
        if (!switchIsOn[0] && !switchIsOn[1] && !switchIsOn[2] && !switchIsOn[3])
        {
            switchLight(0, false);
            switchLight(1, false);
            switchLight(2, false);
        }
        else if ((!switchIsOn[0] && switchIsOn[1] && switchIsOn[2] && !switchIsOn[3]) || (switchIsOn[0] && !switchIsOn[1] && switchIsOn[2] && !switchIsOn[3]) || (!switchIsOn[0] && !switchIsOn[1] && switchIsOn[2] && !switchIsOn[3]) || (switchIsOn[0] && switchIsOn[1] && !switchIsOn[2] && !switchIsOn[3]) || (!switchIsOn[0] && switchIsOn[1] && !switchIsOn[2] && !switchIsOn[3]) || (switchIsOn[0] && !switchIsOn[1] && !switchIsOn[2] && !switchIsOn[3]) || (switchIsOn[0] && switchIsOn[1] && !switchIsOn[2] && switchIsOn[3]))
        {
            // Bulbs 0 and 1 on, bulb 2 off, the bulb pattern checkIfWin needs.
            switchLight(0, true);
            switchLight(1, true);
            switchLight(2, false);
        }
        else if ((!switchIsOn[0] && !switchIsOn[1] && switchIsOn[2] && switchIsOn[3]) || (!switchIsOn[0] && !switchIsOn[1] && !switchIsOn[2] && switchIsOn[3]) || (switchIsOn[0] && switchIsOn[1] && switchIsOn[2] && switchIsOn[3]))
        {
            switchLight(0, false);
            switchLight(1, true);
            switchLight(2, true);
        }
        else if ((switchIsOn[0] && !switchIsOn[1] && !switchIsOn[2] && switchIsOn[3]) || (!switchIsOn[0] && switchIsOn[1] && !switchIsOn[2] && switchIsOn[3]) || (switchIsOn[0] && !switchIsOn[1] && switchIsOn[2] && switchIsOn[3]) || (!switchIsOn[0] && switchIsOn[1] && switchIsOn[2] && switchIsOn[3]))
        {
            switchLight(0, true);
            switchLight(1, false);
            switchLight(2, true);
        }
        else if (switchIsOn[0] && switchIsOn[1] && switchIsOn[2] && !switchIsOn[3])
        {
            switchLight(0, false);
            switchLight(1, true);
            switchLight(2, false);
        }

        // Checked on every toggle, but winning also needs light03 removed.
        checkIfWin();
    }

    void switchLight(int pos, bool isOn)
    {
        if (isOn)
        {
            lightBulbs[pos].sprite = lightOn;

        }
        else
            lightBulbs[pos].sprite = lightOff;

        // Recorded so checkIfWin can read the bulb state without looking at sprites.
        lightIsOn[pos] = isOn;
    }

    void checkIfWin()
    {
        if (isLight03Removed && lightIsOn[0] && lightIsOn[1])
        {
            mainLevelManager.LevelFinished(false, ShowAnswerReason());
        }
    }
}
