/*
 * When an object tagged "object" enters the clock's trigger, its move is stopped, its box collider
 * is turned off, and level 51's manager is told.
 */
using UnityEngine;

public class Level_051_clock_collider : MonoBehaviour
{
    public Level_051_manager levelManager;

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.tag == "object")
        {
            collision.GetComponent<MovableCollider>().StopMoving();
            collision.GetComponent<BoxCollider2D>().enabled = false;
            levelManager.MarkIsInsideClock();
        }
    }
}
