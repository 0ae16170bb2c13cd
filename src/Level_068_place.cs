using UnityEngine;

public class Level_068_place: MonoBehaviour
{
    public bool isFull;
    public int digit;

    private void OnTriggerEnter2D(Collider2D other)
    {
        // A full slot never claims a digit, and leaving clears only this slot's claim.
        if (other.tag == "object" && !isFull)
        {
            other.GetComponent<Level_068_digit>().place = this;
        }
    }
    
    private void OnTriggerExit2D(Collider2D other)
    {
        if (other.tag == "object" && other.GetComponent<Level_068_digit>().place == this)
        {
            other.GetComponent<Level_068_digit>().place = null;
        }
    }
}
