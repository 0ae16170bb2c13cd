/*
 * A trigger zone. It offers itself to an entering "object" donut only while it is empty, and on
 * exit it clears the donut's place only if that still names this zone.
 */
using UnityEngine;

public class Level_081_place : MonoBehaviour
{
    public bool isFull;
    public int digit;

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "object" && !isFull)
            other.GetComponent<Level_081_donut>().place = this;
    }

    private void OnTriggerExit2D(Collider2D other)
    {
        if (other.tag == "object" && other.GetComponent<Level_081_donut>().place == this)
            other.GetComponent<Level_081_donut>().place = null;
    }
}
