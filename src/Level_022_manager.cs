/*
 * After the base start, shows the shirt piece and fires its drop animation; wrong options err at
 * their own local position and the answer finishes the level.
 */
using UnityEngine;
using UnityEngine.UI;

public class Level_022_manager : Level
{
    public GameObject shirtPiece;

    public override void StartLevel()
    {
        base.StartLevel();
        shirtPiece.SetActive(true);
        shirtPiece.GetComponent<Animator>().SetTrigger("drop");
    }

    public void OnWrongOptionClick(Transform trans)
    {
        mainLevelManager.Show_error(trans.localPosition);
    }

    public void OnAnswerClick()
    {
        mainLevelManager.LevelFinished(false, ShowAnswerReason());
    }
}
