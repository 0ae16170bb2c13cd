/*
 * Plays level 097's win sequence: it enables the matches' Animator, shows circleTip, and after a
 * one-second coroutine wait reports the win to the main level manager.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Level_097_manager : Level
{
    public Animator matchesParent;
    public GameObject circleTip;


    public void LevelFinished()
    {
        matchesParent.enabled = true;
        circleTip.SetActive(true);
        StartCoroutine(LevelFinishedCoroutine());
    }

    /// <summary>
    /// The one-second wait gives the enabled animation time to play before the finish is reported.
    /// </summary>
    IEnumerator LevelFinishedCoroutine()
	{
        yield return new WaitForSeconds(1);
		mainLevelManager.LevelFinished(false, ShowAnswerReason ());
	}
}
