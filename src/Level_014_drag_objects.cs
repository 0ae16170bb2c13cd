/*
 * Drags a sprite with the pointer. Pressing on its own collider lifts it to sorting order 10 at
 * 1.2 times its scale. It then follows the pointer while the button is held, and releasing returns
 * it to its starting place, order and scale. The box trigger ends a drag early through putIntoBox.
 */
using UnityEngine;

public class Level_014_drag_objects : MonoBehaviour {
  public Level_014_manager levelManager;

  private bool moveAllowed;
  private Vector2 firstPos;
  private float scaleX;
  private float scaleY;
  private int orderLayer;
  private Vector3 bigScale;

  /// <summary>
  /// These start values are what every release restores.
  /// </summary>
  void Start(){
    firstPos = transform.position;
    scaleX = transform.localScale.x;
    scaleY = transform.localScale.y;
    orderLayer = GetComponent<SpriteRenderer>().sortingOrder;
    bigScale = new Vector3(scaleX * 1.2f, scaleY * 1.2f, 1);
  }

  void Update () {
    Vector2 touchPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
    if(Input.GetMouseButtonDown(0)){
      if(GetComponent<Collider2D>() == Physics2D.OverlapPoint(touchPos)){
        moveAllowed = true;
        GetComponent<SpriteRenderer>().sortingOrder = 10;
        GetComponent<Transform>().localScale = bigScale;
      }
    }else{
      if(moveAllowed && Input.GetMouseButton(0)){
        transform.Translate(new Vector2(touchPos.x - transform.position.x, touchPos.y - transform.position.y));
      }else if(Input.GetMouseButtonUp(0)){
        moveAllowed = false;
        GetComponent<SpriteRenderer>().sortingOrder = orderLayer;
        transform.Translate(new Vector2(firstPos.x - transform.position.x, firstPos.y - transform.position.y));
        transform.localScale = new Vector2(scaleX, scaleY);
      }
    }
  }

  public void putIntoBox(){
    // Only a drag in progress can be put into the box.
    if(!moveAllowed){
      return;
    }
    moveAllowed = false;
    // Local position is reset before hiding, so a later reactivation starts from the parent's
    // origin.
    transform.localPosition = Vector2.zero;
    gameObject.SetActive(false);
    levelManager.everythingIsInBox();
  }
}
