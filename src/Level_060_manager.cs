/*
 * Waits delayForLevelFinish seconds after the crack, then disables both egg colliders and reports
 * the level finished to the main manager.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Level_060_manager : Level
{
    public float delayForLevelFinish = 2f;
    public Collider2D whiteEgg;
    public Collider2D brownEgg;
    [HideInInspector]
    public bool isEggCracked;

    public void LevelFinished()
    {
        StartCoroutine(RunLevelFinished());
    }

    IEnumerator RunLevelFinished()
    {
        yield return new WaitForSeconds(delayForLevelFinish);
        whiteEgg.enabled = false;
        brownEgg.enabled = false;

        mainLevelManager.LevelFinished(false, ShowAnswerReason());
    }
}
