/*
 * Relays punch animation events to the manager, tagging each hit with this instance's isRight.
 */
using UnityEngine;

public class Level_086_hit : MonoBehaviour
{
    public Level_086_manager levelManager;
    public bool isRight;
    public void OnPunchHit()
    {
        levelManager.OnPunchHit(isRight);
    }

    public void OnPunchFinished()
    {
        levelManager.OnPunchFinished();
    }
}
