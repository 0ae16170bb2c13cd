/*
 * Handles drops onto the rooster in level 099. It tracks the egg ("object" tag) and chicken
 * ("title" tag) with trigger flags, the same way the hen does. Here both are wrong answers: either
 * one dropped on it shows an error at its position and goes back to its first position.
 */
using UnityEngine;

public class Level_099_rooster : MonoBehaviour
{
    public Level_099_manager levelManager;

    public bool isEggInTrigger;
    public bool isChickenInTrigger;
    public MovableCollider egg;
    public MovableCollider chicken;

    void Start()
    {
        // += adds these handlers alongside the hen's, so one drop is judged by both triggers.
        egg.OnMoveCancelledEvent += OnEggMoveCancelled;
        chicken.OnMoveCancelledEvent += OnChickenMoveCancelled;
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "object")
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
        // Drops elsewhere are ignored here; only a release inside this trigger counts as an error.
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
            levelManager.mainLevelManager.Show_error(chicken.transform.localPosition);
            // The chicken returns to its start position, so the drag can be tried again.
            chicken.transform.localPosition = chicken.firstPos;
        }
    }
}
