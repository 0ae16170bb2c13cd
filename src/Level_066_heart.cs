/*
 * Spins the heart about z at speed degrees per second, stopping while the level manager is paused
 * or finished.
 */
using UnityEngine;

public class Level_066_heart : MonoBehaviour
{
    public Level_066_manager levelManager;
    public float speed;

    // Update is called once per frame
    void Update()
    {
        if (levelManager.isPaused || levelManager.isFinished)
        {
            return;
        }

        transform.eulerAngles = new Vector3(0, 0, transform.eulerAngles.z + (speed * Time.deltaTime));
    }
}
