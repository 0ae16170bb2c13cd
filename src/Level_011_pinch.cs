/*
 * Detects a two-finger spread that starts on this collider. The first touch must land on it, then
 * a second touch on it records the starting horizontal gap. As the second finger moves, any
 * widening beyond the narrowest gap seen pushes the cat collider left and the dog collider right
 * by half each. Widening by more than 2 world units ends the fight, and lifting either finger
 * while both are down snaps the colliders back.
 */
using UnityEngine;

public class Level_011_pinch : MonoBehaviour {
  public Level_011_manager levelManager;
  public GameObject catCollider;
  public GameObject dogCollider;

  private bool isTouch1Down;
  private bool isTouch2Down;
  private Vector2 catFirstPos;
  private Vector2 dogFirstPos;
  private float firstDistance;

  /// <summary>
  /// Rest positions, used both for following the spread and for snapping back.
  /// </summary>
  void Start() {
    catFirstPos = catCollider.transform.localPosition;
    dogFirstPos = dogCollider.transform.localPosition;
  }

  void Update () {
    // Once the fight is over or the level is paused, touches are ignored entirely.
    if (!levelManager.isFighting || levelManager.isPaused) {
      return;
    }
    if (Input.touchCount > 0) {
      Touch touch1 = Input.GetTouch(0);
      Vector2 touch1Pos = Camera.main.ScreenToWorldPoint(touch1.position);
      switch (touch1.phase) {
        case TouchPhase.Began:
          // OverlapPoint returns one collider at the point, so the touch counts only when that
          // collider is this object's.
          if(GetComponent<Collider2D>() == Physics2D.OverlapPoint(touch1Pos)){
            isTouch1Down = true;
          }
          break;
        case TouchPhase.Ended:
          isTouch1Down = false;
          if (isTouch2Down) {
            isTouch2Down = false;
            catCollider.transform.localPosition = catFirstPos;
            dogCollider.transform.localPosition = dogFirstPos;
          }
          break;
      }
      if(Input.touchCount > 1){
        Touch touch2 = Input.GetTouch(1);
        Vector2 touch2Pos = Camera.main.ScreenToWorldPoint(touch2.position);
        switch (touch2.phase) {
          case TouchPhase.Began:
            if (GetComponent<Collider2D>() == Physics2D.OverlapPoint(touch2Pos)) {
              isTouch2Down = true;
              // Aligning y makes the recorded gap purely horizontal.
              touch2Pos.y = touch1Pos.y;
              firstDistance = Vector2.Distance(touch1Pos, touch2Pos);
            }
            break;
          case TouchPhase.Moved:
            // Only movement of the second touch is processed here.
            if(isTouch1Down && isTouch2Down){
              touch1Pos.y = touch2Pos.y;
              float secondDistance = Vector2.Distance(touch1Pos, touch2Pos);
              // Keeping the minimum means pinching inward first does not count against the player.
              if(firstDistance > secondDistance){
                firstDistance = secondDistance;
              }
              // Example: a starting gap of 1.0 that narrows to 0.8 and then widens to 2.0 leaves
              // 1.2, moving each collider 0.6 outward; at a gap of 2.9 the excess is 2.1 and the
              // fight ends.
              secondDistance -= firstDistance;
              if(secondDistance > 0){
                catCollider.transform.localPosition = new Vector2(catFirstPos.x - (secondDistance / 2), catFirstPos.y);
                dogCollider.transform.localPosition = new Vector2(dogFirstPos.x + (secondDistance / 2), dogFirstPos.y);

                if(secondDistance > 2)
                {
                  isTouch1Down = false;
                  isTouch2Down = false;
                  levelManager.fightIsFinished();
                  // Places the colliders at fixed final positions after the fight.
                  catCollider.transform.localPosition = new Vector2(-1.75f, catFirstPos.y);
                  dogCollider.transform.localPosition = new Vector2(1.75f, dogFirstPos.y);
                }
              }
            }
            break;
          case TouchPhase.Ended:
            isTouch2Down = false;
            if(isTouch1Down){
              isTouch1Down = false;
              catCollider.transform.localPosition = catFirstPos;
              dogCollider.transform.localPosition = dogFirstPos;
            }
            break;
        }
      }
    }
  }
}
