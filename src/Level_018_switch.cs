/*
 * Toggles a switch on a full click: a press sets clicked and leaving the collider cancels it. A
 * release while still clicked flips the sprite, reports the state from before the flip to the
 * manager, and then inverts isUp.
 */
using UnityEngine;

public class Level_018_switch : MonoBehaviour
{
    public Level_018_manager levelManager;
    public Sprite up;
    public Sprite down;
    public int position;
    bool clicked;
    /// <summary>
    /// Switches start up, so the first click reports true.
    /// </summary>
    bool isUp = true;

    void OnMouseExit()
    {
        clicked = false;
    }

    void OnMouseDown()
    {
        clicked = true;
    }

    void OnMouseUp()
    {
        if (clicked)
        {
            if (isUp)
                GetComponent<SpriteRenderer>().sprite = down;
            else
                GetComponent<SpriteRenderer>().sprite = up;
            levelManager.onSwitchedClicked(position, isUp);
            isUp = !isUp;
            clicked = false;
        }
    }
}
