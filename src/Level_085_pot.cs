/*
 * Makes a ladle (tag "object") that enters the pot trigger glide to the pick spot, except during
 * the intro animation.
 */
using UnityEngine;

public class Level_085_pot : MonoBehaviour
{
    public Level_085_manager levelManager;

    void OnTriggerEnter2D(Collider2D collision)
    {
        if (levelManager.isFirstAnimating)
            return;
        if(collision.tag == "object")
        {
            collision.GetComponent<Level_085_ladle>().AnimatePick();
        }
    }
}
