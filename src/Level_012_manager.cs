/*
 * Tilt-then-shake puzzle. While the bottle door is shut, the device's y acceleration opens it in
 * proportion, and holding it near fully open for timeForOpenDoor seconds latches it open. Once the
 * door is open, strong accelerations are counted; ten in one burst drop the ketchup and finish the
 * level after two seconds.
 */
using UnityEngine;
using System.Collections;
using BayatGames.SaveGameFree;

public class Level_012_manager : Level {
  public Transform bottleDoor;
  public float timeForOpenDoor = 0.2f;
  public GameObject ketchupDroped;

  public float shakeDetectionThreshold;
  private float sqrShakeDetectionThreshold;
  private float lastShakeTime = 0;
  private bool droped = false;
  private bool isDoorOpen = false;
  private int shakedCount = 0;
  private float timePassed = 0;

  void Start () {
    // Squared once so the shake test can compare against sqrMagnitude.
    sqrShakeDetectionThreshold = Mathf.Pow(shakeDetectionThreshold, 2);
  }

  void Update () {
    if(isPaused || isFinished || droped){
      return;
    }
    if(isDoorOpen){
      // Counts every frame above the threshold, so one strong shake can add several.
      if (Input.acceleration.sqrMagnitude >= sqrShakeDetectionThreshold)
      {
        // A gap of more than one second restarts the count; unscaled time keeps this independent
        // of the time scale.
        if(Time.unscaledTime > lastShakeTime + 1)
        {
          shakedCount = 0;
        }
        shakedCount++;
        lastShakeTime = Time.unscaledTime;
        mainLevelManager.audioManager.PlaySound(mainLevelManager.audioManager.mouseClickSFX);
        if(shakedCount == 10){
          droped = true;
          ketchupDroped.SetActive(true);
          StartCoroutine(finishLevel());
        }
      }
    }else{
      float value = Input.acceleration.y;
      if(value >= 0.2f){
        if(value > 1){
          value = 1;
        }
        // Maps y from 0.2–1 onto 0–1; for example, y of 0.84 gives 0.8, an 88 degree door and a
        // running timer.
        value -= 0.2f;
        value /= 0.8f;
        bottleDoor.eulerAngles = new Vector3(0, 0, value * 110);
        
        if (value >= 0.8f)
        {
          timePassed += Time.deltaTime;
          if (timePassed >= timeForOpenDoor)
          {
            isDoorOpen = true;
          }
        }else{
          // Dropping below the near-open range restarts the hold timer.
          timePassed = 0;
          isDoorOpen = false;
        }
      }else{
        bottleDoor.eulerAngles = new Vector3(0, 0, 0);
        isDoorOpen = false;
      }
    }
  }

  IEnumerator finishLevel(){
    yield return new WaitForSeconds(2);
    mainLevelManager.LevelFinished(false, ShowAnswerReason());
  }

}
