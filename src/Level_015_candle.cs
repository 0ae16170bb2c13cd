/*
 * When a collider tagged "object" enters this trigger, its flame's manager resets and hides the
 * match, and this candle's own flame is shown and made able to tilt.
 */
using UnityEngine;

public class Level_015_candle : MonoBehaviour
{
    public GameObject flame;

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "object")
        {
            other.GetComponent<Level_015_flame>().levelManager.matchStick.GetComponent<Level_015_match>().resetGameobject();
            other.GetComponent<Level_015_flame>().levelManager.matchStick.SetActive(false);
            flame.SetActive(true);
            flame.GetComponent<Level_015_flame>().isActive = true;
        }
    }
}
