using UnityEngine;

public class Level_077_place : MonoBehaviour
{
    public bool isFull;
    public int digit;

    /// <summary>
    /// Claims a light only while empty. Leaving clears the light's slot if it is this one.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "object" && !isFull)
            other.GetComponent<Level_077_light>().place = this;
    }

    private void OnTriggerExit2D(Collider2D other)
    {
        if (other.tag == "object" && other.GetComponent<Level_077_light>().place == this)
            other.GetComponent<Level_077_light>().place = null;
    }
}
