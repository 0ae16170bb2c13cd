/*
 * Lowers a hanging light bulb with horizontal drags on a touch area. Progress carries over between
 * drags in openedValue. When the bulb reaches openValueHeight, it switches to the off sprite and
 * colour, and the black background appears. The bulb then falls at lightDropSpeed until
 * lightFinalPosY, and the level ends a second later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Level_040_manager : Level
{
    public GameObject blackBackground;

    public Transform lightBulb;

    public Collider2D touchCollider;

    public Sprite lightOffSprtie;

    public Sprite lightOnSprtie;

    public Color lightOffColor;

    public float openValueHeight;

    public float openNeededSwip;

    public float lightDropSpeed;

    public float lightFinalPosY;

    private Vector2 lightFirstPos;

    private bool moveAllowed;

    private Vector2 firstTouch;

    private float openedValue;

    private float lastSwipValue;

    private bool isLightOpened;

    private bool isLightDroping;

    private void Start()
    {
        lightFirstPos = lightBulb.localPosition;
    }

    private void Update()
    {
        if (isPaused || isFinished)
        {
            return;
        }

        if (!isLightOpened)
        {
            Vector2 mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);

            if (Input.GetMouseButtonDown(0))
            {
                // Down
                if (touchCollider == Physics2D.OverlapPoint(mousePos))
                {
                    firstTouch = mousePos;
                    moveAllowed = true;
                    lastSwipValue = 0;
                    return;
                }
            }
            else if (moveAllowed && Input.GetMouseButton(0))
            {
                // Hold
                if (touchCollider == Physics2D.OverlapPoint(mousePos))
                {
                    float swip = mousePos.x - firstTouch.x;
                    // Movements under 0.05 world units are ignored, so a plain tap does not move
                    // the bulb.
                    if (Mathf.Abs(swip) >= 0.05f)
                    {
                        float swipRatio = swip / openNeededSwip;
                        // The swipe is turned into height. With openNeededSwip 2 and
                        // openValueHeight 1, a 1-unit swipe lowers the bulb by 0.5.
                        lastSwipValue = swipRatio * openValueHeight;
                        // This swipe is added to progress from earlier drags. The clamp to
                        // 0…openValueHeight lets a leftward swipe raise the bulb but not above
                        // where it started.
                        float lightOpenProg = Mathf.Clamp(openedValue + lastSwipValue, 0, openValueHeight);
                        lightBulb.localPosition = new Vector2(lightFirstPos.x, lightFirstPos.y - lightOpenProg);
                        if (lightOpenProg >= openValueHeight)
                        {
                            isLightOpened = true;
                            isLightDroping = true;
                            moveAllowed = false;
                            lightBulb.GetComponent<Image>().sprite = lightOffSprtie;
                            lightBulb.GetComponent<Image>().color = lightOffColor;
                            blackBackground.SetActive(true);
                        }
                    }
                }
                else
                {
                    // Leaving the collider mid-drag ends the drag and keeps what this swipe
                    // achieved.
                    moveAllowed = false;
                    openedValue += lastSwipValue;
                    return;
                }
            }
            else if (Input.GetMouseButtonUp(0))
            {
                if (moveAllowed)
                {
                    openedValue += lastSwipValue;
                    moveAllowed = false;
                    return;
                }
            }
        }
        else if (isLightDroping)
        {
            // The drop speed is per second because it is scaled by frame time.
            float newPosY = lightBulb.localPosition.y - (lightDropSpeed * Time.deltaTime);
            lightBulb.localPosition = new Vector2(lightFirstPos.x, newPosY);
            if (newPosY <= lightFinalPosY)
            {
                isLightDroping = false;
                StartCoroutine(LevelFinished());
            }
        }
    }

    private IEnumerator LevelFinished()
    {
        yield return new WaitForSeconds(1f);

        mainLevelManager.LevelFinished(false, ShowAnswerReason());
    }
}
