/*
 * Relays OnFinishAnimate to the level manager's sunrise-finished handler.
 */
using UnityEngine;

public class Level_072_animator : MonoBehaviour
{
    public Level_072_manager levelManager;

    public void OnFinishAnimate()
    {
        levelManager.OnSunriseAnimateFinished();
    }
}
