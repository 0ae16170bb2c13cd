/*
 * Each frame, tilts the flame with the device's sideways acceleration; once it is lit and on the
 * cake, a strong tilt is reported to the manager, which decides whether it spreads or errs.
 */
using UnityEngine;

public class Level_015_flame : MonoBehaviour
{
    public Level_015_manager levelManager;
    public int position;
    public bool isOnCake;
    public bool isActive;

    // Update is called once per frame
    void Update()
    {
        if (levelManager.isPaused || levelManager.isFinished)
            return;

        float accelorometerVal = Input.acceleration.x;

        if (accelorometerVal >= 0.8f)
            accelorometerVal = 0.8f;
        if (accelorometerVal <= -0.8f)
            accelorometerVal = -0.8f;

        if (Mathf.Abs(accelorometerVal) > 0.2f)
        {
            // The clamped reading maps linearly to ±90 degrees, e.g. 0.4 gives 45; readings within
            // ±0.2 count as level and snap back to 0.
            transform.eulerAngles = new Vector3(0, 0, (accelorometerVal / .8f) * 90);
        }
        else
        {
            transform.eulerAngles = new Vector3(0, 0, 0);
        }

        if (isActive && isOnCake && Mathf.Abs(accelorometerVal) >= 0.7f)
        {
            levelManager.flameTilt(position, accelorometerVal < 0);
        }
    }
}
