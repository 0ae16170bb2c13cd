/*
 * Makes each place a trigger zone that registers itself on an overlapping apple while the place is
 * empty, and clears the apple's place when the apple leaves. Stay repeats the Enter check each
 * physics step, so an apple still overlapping a free place gets it back after another place's exit
 * cleared it.
 */
using UnityEngine;

public class Level_088_place : MonoBehaviour
{
    public bool isFull;
    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "object" && !isFull)
            other.GetComponent<Level_088_apple>().place = this;
    }

    void OnTriggerExit2D(Collider2D other)
    {
        // Clears regardless of which place was assigned. OnTriggerStay2D then reassigns any other
        // free place the apple still overlaps.
        if (other.tag == "object")
            other.GetComponent<Level_088_apple>().place = null;
    }

    void OnTriggerStay2D(Collider2D other)
    {
        // The `!` test relies on Unity's object-to-bool conversion, which is true when place is
        // null.
        if (other.tag == "object" && !isFull && !other.GetComponent<Level_088_apple>().place)
            other.GetComponent<Level_088_apple>().place = this;
    }
}
