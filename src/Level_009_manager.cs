/*
 * Handles wrong and right choices as a plain choice level does. Before the level finishes, the
 * correct answer also shows its backing object and recolors the stroke image.
 */
using UnityEngine;
using UnityEngine.UI;

public class Level_009_manager : Level {

  public Image imgStroke;
  public GameObject answerBack;
  public Color selectedStrokColor;

  public void onWrongOptionsClick(Transform obj) {
    mainLevelManager.Show_error(obj.position);
  }

  public void onAnswerClick() {
    answerBack.SetActive(true);
    imgStroke.color = selectedStrokColor;
    mainLevelManager.LevelFinished(false, ShowAnswerReason());
  }
}
