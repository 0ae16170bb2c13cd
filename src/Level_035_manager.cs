/*
 * Lets the player open one of three boxes by releasing the pointer over it. The box at index 1
 * holds the ring and finishes the level after two seconds, while the other boxes show an error
 * whose follow-up coroutine closes that box again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Level_035_manager : Level
{
    public GameObject ring;
    public Collider2D[] boxColliders;
    public GameObject[] boxOpenDoors;
    public GameObject[] boxCloseDoors;
    int selectedBox;

    void Update()
    {
        if(isPaused || isFinished)
            return;
        Vector2 wp = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        
        // Boxes react on release rather than on press, and the loop reads the first three entries
        // of each array, so every array needs at least three elements.
        if(Input.GetMouseButtonUp(0))
        {
            for(int i = 0; i < 3; i++)
            {
                if(boxColliders[i] == Physics2D.OverlapPoint (wp))
                {
                    boxOpenDoors[i].SetActive(true);
                    boxCloseDoors[i].SetActive(false);
                    if(i == 1)
                    {
                        ring.SetActive(true);
                        mainLevelManager.audioManager.PlaySound(mainLevelManager.audioManager.rightAnswerSFX);
                        StartCoroutine(TrueBoxSelected());
                    }
                    else
                    {
                        selectedBox = i;
                        // CloseSelectedBox reads selectedBox when it runs, so it closes whichever
                        // wrong box was stored last.
                        mainLevelManager.Show_error(wp , CloseSelectedBox());
                    }
                    // Returning after the first hit means one release opens at most one box.
                    return;
                }
            }
        }
    }

    IEnumerator CloseSelectedBox()
    {
        boxOpenDoors[selectedBox].SetActive(false);
        boxCloseDoors[selectedBox].SetActive(true);
        yield return null;   
    }
    
    IEnumerator TrueBoxSelected()
    {
        // The ring stays visible for two seconds before the reason screen.
        yield return new WaitForSeconds(2);
        mainLevelManager.LevelFinished(false, ShowAnswerReason());
    }
}
