/*
 * When an object tagged "title" enters this trigger, asks it to drop into the box and plays the
 * box's put animation, even if that object ignores the request.
 */
using UnityEngine;
using BayatGames.SaveGameFree;

public class Level_014_box : MonoBehaviour {

  void OnTriggerEnter2D(Collider2D other) {
    if(other.tag == "title"){
      other.GetComponent<Level_014_drag_objects>().putIntoBox();
      GetComponent<Animator>().SetTrigger("put_object");
    }
  }

}
