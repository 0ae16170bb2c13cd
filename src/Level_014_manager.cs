/*
 * Runs the box level in two phases inside Update. Once the dragged object is in the box, tilting
 * the device until y acceleration reaches 0.8 brings it back out, sliding upward while the arrow
 * fills. Reaching local y 2.6 finishes the level. Taps on the box always play its click animation,
 * and before the object is in the box they periodically show the box-is-empty message.
 */
using UnityEngine;
using RTLTMPro;
using BayatGames.SaveGameFree;
using UnityEngine.UI;

public class Level_014_manager : Level {
  public Animator box;
  public GameObject everything;
  public Vector2 everythingOutPos;
  public Image arrow;
  public GameObject boxIsEmpty;
  public Collider2D boxClickCollider;
  public Canvas boxCanvas;

  private bool everythingInBox = false;
  private bool everythingMoving = false;
  private bool levelFinished = false;
  private bool clickedOnBox = false;
  /// <summary>
  /// Starts at 2, so the first message appears on the third counted click; after that the count
  /// resets to 0 and needs five more.
  /// </summary>
  private int onBoxClickedTimes = 2;

	void Update () {
    if(isPaused || levelFinished){
      return;
    }
    if (everythingInBox && Input.acceleration.y >= 0.8f)
    {
      everythingInBox = false;
      everything.SetActive(true);
      everythingMoving = true;
    }
    if(everythingMoving){
      // Example: from local y 0 the slide takes about 1.44 seconds, by which time the fill has
      // gone past 1, which Image clamps.
      arrow.fillAmount += 0.8f * Time.deltaTime;
      everything.transform.Translate(new Vector2(0, 1.8f * Time.deltaTime));
      if(everything.transform.localPosition.y >= 2.6f){
        everythingMoving = false;
        levelFinished = true;
        mainLevelManager.LevelFinished(false, ShowAnswerReason());
      }
    }

    Vector2 touchPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
    if (Input.GetMouseButtonDown(0))
    {
      // Checks every collider under the point, so an overlapping collider cannot hide the box.
      foreach(Collider2D otherCollider in Physics2D.OverlapPointAll(touchPos)){
        if (otherCollider == boxClickCollider){
          clickedOnBox = true;
          // Returning ends this frame's Update right after a box press.
          return;
        }
      }
    }else if(clickedOnBox && Input.GetMouseButtonUp(0)){
      box.SetTrigger("click");
      clickedOnBox = false;
      if(!everythingInBox && !everythingMoving)
      {
        onBoxClickedTimes++;
        if(onBoxClickedTimes == 5){
          onBoxClickedTimes = 0;
          boxIsEmpty.SetActive(true);
        }
      }
    }
  }

  public void everythingIsInBox()
  {
    mainLevelManager.audioManager.PlaySound(mainLevelManager.audioManager.boxPutObject);
    // Disabling the drag script and collider keeps the object from being picked up again once it
    // is in the box.
    everything.GetComponent<Level_014_drag_objects>().enabled = false;
    everything.GetComponent<BoxCollider2D>().enabled = false;
    everythingInBox = true;
    boxCanvas.sortingOrder = 3;
  }
  public void hideBoxIsEmptyMessage(){
    boxIsEmpty.SetActive(false);
  }
}
