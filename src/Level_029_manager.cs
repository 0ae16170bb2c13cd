/*
 * Shows an error at the pencil or the sentence when either is clicked before the puzzle is solved.
 * It also supplies the finishing coroutine that the mark starts on success.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Level_029_manager : Level {
    public Transform pencil, sentence;
    public void OnPencilClick() {
        if(isFinished)
            return;
        mainLevelManager.Show_error(pencil.localPosition);
    }
    public void OnSentenceClick() {
        if(isFinished)
            return;
        mainLevelManager.Show_error(sentence.localPosition);
    }

    public IEnumerator LevelFinished() {
        // isFinished is set before the 0.5 second wait so that clicks and dragging stop at once.
        isFinished = true;
        yield return new WaitForSeconds(0.5f);
        mainLevelManager.LevelFinished(true);
    }
}
