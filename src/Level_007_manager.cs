/*
 * Spawns mice one at a time and counts catches toward five. ShowRandomMouse picks which array to
 * activate from. The mice call CatchedMouse when caught and call ShowRandomMouse again when they
 * leave, so spawning is driven by both classes.
 */
using System.Collections;
using UnityEngine;
using BayatGames.SaveGameFree;
using RTLTMPro;

public class Level_007_manager : Level {

  public RTLTextMeshPro txtRemainingCount;
  public Level_007_mouse[] goodMouses;
  public Level_007_mouse[] badMouses;

  /// <summary>
  /// Also indexes persianNumbers as 5 minus this value.
  /// </summary>
  private int catchedCount = 0;
  private bool catchedQuestionMouse = false;
  private string[] persianNumbers = {"۰", "۱", "۲", "۳", "۴", "۵", "۶", "۷", "۸", "۹"};

  private int badSelectedInRow = 0;
  private int goodSelectedInRow = 0;

  void Start() {
    StartCoroutine(ShowRandomMouse(2));
  }

  public IEnumerator ShowRandomMouse(float delay) {
    // With four catches but the question mouse still free, no mouse is spawned.
    if(catchedCount == 4 && !catchedQuestionMouse){
      yield return null;
    } else {
      yield return new WaitForSeconds(delay);

      // The first spawn is always from badMouses. After two spawns in a row from one array, the
      // other array is forced; otherwise a coin flip decides.
      if (badSelectedInRow == 0 && goodSelectedInRow == 0) {
        ShowBadMouse();
      } else if (goodSelectedInRow == 2) {
        ShowBadMouse();
      } else if (badSelectedInRow == 2) {
        ShowGoodMouse();
      } else {
        if (Random.Range(0, 2) == 0) {
          ShowBadMouse();
        } else {
          ShowGoodMouse();
        }
      }
    }
  }

  void ShowBadMouse() {
    int index = Random.Range(0, badMouses.Length);
    badMouses[index].activate();
    goodSelectedInRow = 0;
    badSelectedInRow++;
  }

  void ShowGoodMouse() {
    int index = Random.Range(0, goodMouses.Length);
    goodMouses[index].activate();
    badSelectedInRow = 0;
    goodSelectedInRow++;
  }

  public void CatchedMouse(bool isOnQuestion) {
    if (isOnQuestion) {
      catchedQuestionMouse = true;
    }
    catchedCount++;
    // Shows the catches remaining; for example, after the second catch it shows index 3.
    txtRemainingCount.text = persianNumbers[5 - catchedCount];
    if (catchedCount == 5) {
      txtRemainingCount.gameObject.SetActive(false);
      mainLevelManager.LevelFinished(true);
    } else if(!isOnQuestion){
      StartCoroutine(ShowRandomMouse(0));
    }
  }
}
