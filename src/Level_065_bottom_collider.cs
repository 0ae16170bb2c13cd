/*
 * Reports the first entry of a collider tagged "object" to BottomSocketRevealed; isTriggered is
 * set first, so repeat entries are ignored while it stays set.
 */
using UnityEngine;

public class Level_065_bottom_collider : MonoBehaviour
{
    public Level_065_manager levelManager;
    public bool isTriggered;
    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "object")
        {
            if (!isTriggered)
            {
                isTriggered = true;
                levelManager.BottomSocketRevealed();
            }
        }
    }
}
