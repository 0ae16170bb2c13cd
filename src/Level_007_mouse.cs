/*
 * Moves one mouse across the screen from the mirror of finalPos to finalPos, taking speed seconds
 * per crossing. It reports to the level manager: a catch when a left-going mouse is clicked,
 * otherwise an error and a bubble. Each path ends by returning the mouse to its start and asking
 * the manager for the next spawn.
 */
using UnityEngine;
using System.Collections;

public class Level_007_mouse : MonoBehaviour {

  public Level_007_manager levelManager;
  public bool isGoingLeft = false;
  public float finalPos;
  public bool isQuestionMouse;
  public GameObject notMeLeft;
  public GameObject notMeRight;


  private bool clicked = false;
  private bool isMoving = false;
  private float speed = 1.5f;
  private float distance;
  private float firstPos;

  public void activate() {
    // Example: a finalPos of -3 gives a start at 3 and a distance of -6, so Update moves it 4
    // units per second to the left and it arrives after 1.5 seconds.
    firstPos = -finalPos;
    transform.Translate(new Vector2(firstPos - transform.localPosition.x, 0));
    distance = finalPos - transform.localPosition.x;
    notMeLeft.SetActive(false);
    notMeRight.SetActive(false);
    isMoving = true;
    clicked = false;
  }

  void Update() {
    if (isMoving) {
      transform.Translate(new Vector2((distance / speed) * Time.deltaTime, 0));
      // Direction decides which side of finalPos counts as arrival.
      if ((isGoingLeft && transform.localPosition.x <= finalPos) ||
            (!isGoingLeft && transform.localPosition.x >= finalPos)) {
        isMoving = false;
        transform.Translate(new Vector2(firstPos - transform.localPosition.x, 0));
        StartCoroutine(levelManager.ShowRandomMouse(.5f));
      }
    }
  }

  public void OnMouseDown() {
    // Blocks repeated clicks until activate is called again.
    if (clicked) {
      return;
    }
    clicked = true;
    isMoving = false;
    if(isGoingLeft){
      levelManager.CatchedMouse(isQuestionMouse);
      if (isQuestionMouse) {
        gameObject.SetActive(false);
      } else {
        transform.Translate(new Vector2(firstPos - transform.localPosition.x, 0));
      }
    } else { 
      // Shows the bubble on the side opposite the mouse's current x.
      if (transform.localPosition.x > 0) {
          notMeLeft.SetActive(true);
      } else {
          notMeRight.SetActive(true);
      }
      levelManager.mainLevelManager.Show_error(Vector2.zero);
      StartCoroutine (hideMouse ());
    }
  }
  /// <summary>
  /// Keeps the bubble visible for 1.5 seconds before the mouse resets and the next spawn is
  /// requested.
  /// </summary>
  IEnumerator hideMouse(){
    yield return new WaitForSeconds(1.5f);
    transform.Translate(new Vector2(firstPos - transform.localPosition.x, 0));
    StartCoroutine(levelManager.ShowRandomMouse(.5f));
  }
}
