/*
 * Wrong choices show an error at the clicked object's position, and the answer finishes the level
 * with its reason coroutine.
 */
using UnityEngine;

public class Level_008_manager : Level {

  public void onWrongOptionsClick(Transform obj) {
    mainLevelManager.Show_error(obj.position);
  }

  public void onAnswerClick() {
    mainLevelManager.LevelFinished(false, ShowAnswerReason());
  }
}
