/*
 * Runs a counting level where buttons set a number and confirm checks it, showing a message and an
 * error for 4, or for a guess above 4 made before anything was dragged.
 */
using RTLTMPro;
using UnityEngine;
using UnityEngine.UI;

public class Dalreza_Level_025_manager : Level
{
    public RTLTextMeshPro txtAnswer;
    public bool isBirdsMoved;
    public GameObject notGuessing;
    public GameObject thereIsNot4;

    int answer;

    public void OnAddButtonClick()
    {
        answer++;
        txtAnswer.text = mainLevelManager.coinManager.getPersianNumberFormat(answer);
    }

    public void OnMinusButtonClick()
    {
        answer--;
        txtAnswer.text = mainLevelManager.coinManager.getPersianNumberFormat(answer);
    }

    public void OnConfirmButtonClick()
    {
        // The order matters: 9 wins only if a drag was made first, since for answers above 4
        // without one the guess branch is taken.
        if(answer == 4)
        {
            // there is no 4 birds image
            thereIsNot4.SetActive(true);
            mainLevelManager.Show_error(Vector2.zero);
        }
        else if (!isBirdsMoved && answer>4 )
        {
            // there is no magic the selection is guess
            notGuessing.SetActive(true);
            mainLevelManager.Show_error(Vector2.zero);
        }
        else if(answer == 9)
        {
            // the right answer
            mainLevelManager.LevelFinished(true,null);
        }
        else
        {
            // wrong answer
            mainLevelManager.Show_error(Vector2.zero);
        }
    }
}
