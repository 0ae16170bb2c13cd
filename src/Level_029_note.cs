/*
 * Recolours the text on any object-tagged collider to inTriggerColor while it overlaps this
 * trigger, and to outOfTriggerColor once it leaves. The text component must be on the same object
 * as the collider.
 */
using UnityEngine;

public class Level_029_note : MonoBehaviour
{
    public Color inTriggerColor, outOfTriggerColor;
    private void OnTriggerEnter2D(Collider2D collision) 
    {
        if(collision.tag == "object")
            collision.GetComponent<RTLTMPro.RTLTextMeshPro>().color = inTriggerColor;
    }

    private void OnTriggerExit2D(Collider2D collision) 
    {
        if(collision.tag == "object")
            collision.GetComponent<RTLTMPro.RTLTextMeshPro>().color = outOfTriggerColor;
    }
}
