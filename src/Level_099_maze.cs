/*
 * Makes the level 099 maze walls reject drags: when an "object"-tagged collider touches them, an
 * error is shown at its position and the egg's drag is cancelled.
 */
using UnityEngine;

public class Level_099_maze : MonoBehaviour
{

    public Level_099_manager levelManager;

    public MovableCollider egg;

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "object")
        {
            levelManager.mainLevelManager.Show_error(collision.transform.localPosition);
            // The egg is cancelled whichever "object"-tagged collider entered.
            egg.OnMoveCancelled(Vector2.zero);
        }
    }
}
