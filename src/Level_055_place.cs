/*
 * Trigger zone that sets the place field of an entering collider tagged "object" to itself and
 * clears it on exit; the match reads that field on release.
 */
using UnityEngine;

public class Level_055_place : MonoBehaviour
{
    private void OnTriggerEnter2D(Collider2D other)
    {
        if(other.tag == "object")
        {
            other.GetComponent<Level_055_match>().place = this;
        }
    }

    private void OnTriggerExit2D(Collider2D other)
    {
        if (other.tag == "object")
        {
            other.GetComponent<Level_055_match>().place = null;
        }
    }
}
