using UnityEngine;

public class Dalreza_Level_00_box : MonoBehaviour
{
    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "object" || other.tag == "title")
        {
            // Both tags must carry Dalreza_Level_00_object; it ignores this unless it is being
            // dragged.
            other.GetComponent<Dalreza_Level_00_object>().putIntoBox();
        }
    }
}
