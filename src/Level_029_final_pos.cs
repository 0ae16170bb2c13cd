/*
 * Tells a draggable mark it is over the goal while its object-tagged collider is inside this
 * trigger, and clears that flag when it leaves.
 */
using UnityEngine;

public class Level_029_final_pos : MonoBehaviour
{
    

    private void OnTriggerEnter2D(Collider2D collision) 
    {
        if(collision.tag == "object")
            collision.GetComponent<Level_029_mark>().isInFinalPos = true;
    }

    private void OnTriggerExit2D(Collider2D collision) 
    {
        if(collision.tag == "object")
            collision.GetComponent<Level_029_mark>().isInFinalPos = false;
    }
}
