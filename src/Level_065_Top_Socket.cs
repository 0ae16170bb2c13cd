/*
 * Reports the first entry of a collider tagged "object" to TriedTopSocket, then ignores further
 * entries until the manager clears isTriggered.
 */
using UnityEngine;

public class Level_065_Top_Socket : MonoBehaviour
{
    public Level_065_manager levelManager;
    public bool isTriggered;
    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "object")
        {
            if (!isTriggered)
            {
                isTriggered = true;
                levelManager.TriedTopSocket();
            }
        }
    }
}
