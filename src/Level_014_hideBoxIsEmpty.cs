/*
 * Deactivates the GameObject this component is attached to.
 */
using UnityEngine;

public class Level_014_hideBoxIsEmpty : MonoBehaviour {

  public void hideBoxIsEmpty(){
    gameObject.SetActive(false);
  }
}
