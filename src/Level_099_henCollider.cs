/*
 * Handles drops onto the hen in level 099, telling the egg ("object" tag) and the chicken ("title"
 * tag) apart by tag. When a drag ends, it uses its trigger flags to see what was dropped on it. An
 * egg dropped here shows an error and goes back to its start. A chicken dropped here snaps to
 * winPos and wins the level.
 */
using UnityEngine;

public class Level_099_henCollider : MonoBehaviour
{

    public Level_099_manager levelManager;

    public bool isEggInTrigger;
    public bool isChickenInTrigger;
    public MovableCollider egg;
    public MovableCollider chicken;
    public Vector2 winPos;

    void Start()
    {
        // += keeps other listeners, such as the rooster's, so every trigger judges the same drop.
        egg.OnMoveCancelledEvent += OnEggMoveCancelled;
        chicken.OnMoveCancelledEvent += OnChickenMoveCancelled;
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag=="object")
        {
            isEggInTrigger = true;
        }
        else if (collision.tag == "title")
        {
            isChickenInTrigger = true;
        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.tag == "object")
        {
            isEggInTrigger = false;
        }
        else if (collision.tag == "title")
        {
            isChickenInTrigger = false;
        }
    }

    void OnEggMoveCancelled()
    {
        // Drops outside this trigger are left for the other listeners to handle.
        if (isEggInTrigger)
        {
            levelManager.mainLevelManager.Show_error(egg.transform.localPosition);
            egg.transform.localPosition = egg.firstPos;
        }
    }

    void OnChickenMoveCancelled()
    {
        if (isChickenInTrigger)
        {
            // The chicken snaps to winPos before the win is reported.
            chicken.transform.localPosition = winPos;
            levelManager.mainLevelManager.LevelFinished(true);
        }
    }

}
