/*
 * Plays one of six animal sounds per button; only button 5 wins, and every other button shows an
 * error once its sound ends. A flag ignores further presses until the current sound has finished
 * and its result has been shown.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Level_098_manager : Level
{

    bool isSoundPlaying;

    public void OnSoundsButtonClick(int index)
    {
        if (isSoundPlaying)
        {
            return;
        }
        // The flag is set before the coroutine starts and cleared only at its end, so overlapping
        // presses are dropped.
        isSoundPlaying = true;
        switch (index)
        {
            case 0:
                StartCoroutine(PlaySound(mainLevelManager.audioManager.ghodGhod));
                break;
            case 1:
                StartCoroutine(PlaySound(mainLevelManager.audioManager.hopHop));
                break;
            case 2:
                StartCoroutine(PlaySound(mainLevelManager.audioManager.gharGhar));
                break;
            case 3:
                StartCoroutine(PlaySound(mainLevelManager.audioManager.arrrArrr));
                break;
            case 4:
                StartCoroutine(PlaySound(mainLevelManager.audioManager.meow));
                break;
            case 5:
                StartCoroutine(PlaySound(mainLevelManager.audioManager.maaaMaaa, true));
                break;
        }
    }

    IEnumerator PlaySound(AudioSource sound, bool isWin = false)
    {
        mainLevelManager.audioManager.PlaySound(sound);
        // Waits for the AudioSource to stop before judging, so the feedback follows the sound.
        yield return new WaitUntil(() => sound.isPlaying == false);
        
        if (isWin)
        {
            mainLevelManager.LevelFinished(false, ShowAnswerReason());
        }
        else
        {
            mainLevelManager.Show_error(new Vector2(0, -1));
        }
        // Cleared only after the win or error call, so the next press can play.
        isSoundPlaying = false;
    }
}
