/*
 * Turns pointer drags over an image into scratch progress. Pointer events only toggle the drag
 * flags and store a start point. Update counts each movement of at least 0.3 world units while the
 * left button is held. The sprite advances at 10, 20 and 30 counts, and the 30th count hands off
 * to the level manager.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class Level_010_scratch : MonoBehaviour, IPointerDownHandler, IPointerEnterHandler, IPointerExitHandler, IPointerUpHandler
{
    public Level_010_manager levelManager;
    public Sprite scratchState1;
    public Sprite scratchState2;
    public Sprite scratchState3;

    bool isScratching;
    bool isMouseDown;
    Vector2 lastTouchPos;
    int scratchedLine;

    public void OnPointerDown(PointerEventData eventData)
    {
        // Resetting the reference point keeps the jump from the previous touch from counting as a
        // scratch.
        lastTouchPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        isMouseDown = true;
        isScratching = true;
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        lastTouchPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        isScratching = true;
        // Entering while the button is held resumes scratching without a new press.
        if (Input.GetMouseButton(0))
        {
            isMouseDown = true;
        }
    }

    /// <summary>
    /// Leaving the image clears nothing, so a held drag that exits keeps counting.
    /// </summary>
    public void OnPointerExit(PointerEventData eventData)
    {

    }

    public void OnPointerUp(PointerEventData eventData)
    {
        isMouseDown = false;
        isScratching = false;
    }

    void Update()
    {
        if (isMouseDown && isScratching && Input.GetMouseButton(0))
        {
            Vector2 currentMousePosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            // The reference point moves only when the threshold is reached, so slow movement adds
            // up; a straight 3-unit drag yields about 10 counts.
            if (Vector2.Distance(lastTouchPos, currentMousePosition) >= 0.3f)
            {
                lastTouchPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                scratchedLine++;
                if (scratchedLine == 10)
                {
                    GetComponent<Image>().sprite = scratchState1;
                }
                else if (scratchedLine == 20)
                {
                    GetComponent<Image>().sprite = scratchState2;
                }
                else if (scratchedLine == 30)
                {
                    GetComponent<Image>().sprite = scratchState3;
                    // The counter keeps rising if scratching resumes, but the equality checks mean
                    // each sprite swap and the OnLevelDone call happen only once.
                    isMouseDown = false;
                    isScratching = false;
                    levelManager.OnLevelDone();
                }
            }
        }

    }

}
