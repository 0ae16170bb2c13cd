/*
 * Runs a counting puzzle where the answer 2 counts only once the doll has been opened by the
 * spread gesture. OnBabushkaOpened sets the flag that both this check and the doll's animation
 * branch read.
 */
using RTLTMPro;
using UnityEngine;

public class Level_031_manager : Level
{
    public RTLTextMeshPro txtAnswer;
    public GameObject noGuessing;
    public bool isBabushkaOpened;
    int answer;
    public void onAddButtonClick()
    {
        answer++;
        txtAnswer.text = mainLevelManager.coinManager.getPersianNumberFormat(answer);
    }
    public void onMinusButtonClick()
    {
        answer--;
        txtAnswer.text = mainLevelManager.coinManager.getPersianNumberFormat(answer);
    }
    
    public void onConfirmButtonClick()
    {
        if(answer == 2 && isBabushkaOpened)
            mainLevelManager.LevelFinished(true);
        else
        {
            mainLevelManager.Show_error(Vector2.zero);
            // A wrong answer before opening also shows the noGuessing hint unless it is 0 or 1;
            // for example, 2 before opening brings both the error and the hint.
            if(!isBabushkaOpened && answer != 1 && answer != 0)
                noGuessing.SetActive(true);
        }
    }

    public void OnBabushkaOpened()
    {
        isBabushkaOpened = true;
        mainLevelManager.audioManager.PlaySound(mainLevelManager.audioManager.rightAnswerSFX);
    }
}
