using UnityEngine;

public class Level_052_place : MonoBehaviour
{
    public bool isFull;

    private void OnTriggerEnter2D(Collider2D other)
    {
        // Only an empty place becomes the apple's drop target.
        if (other.tag == "object" && !isFull)
        {
            other.GetComponent<Level_052_apple>().place = this;
        }
    }

    private void OnTriggerExit2D(Collider2D other)
    {
        if (other.tag == "object" && other.GetComponent<Level_052_apple>().place == this)
        {
            // Leaving this place clears the apple's target, unless it has a new one.
            other.GetComponent<Level_052_apple>().place = null;
        }
    }

}
