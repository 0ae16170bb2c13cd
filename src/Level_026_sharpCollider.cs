/*
 * Bursts any balloon whose collider is tagged object when it enters this trigger.
 */
using UnityEngine;

public class Level_026_sharpCollider : MonoBehaviour
{
    private void OnTriggerEnter2D(Collider2D collision) 
    {
        if(collision.tag == "object")
        {
            collision.GetComponent<Level_026_balloon>().BalloonBursted();
        }
    }
}
