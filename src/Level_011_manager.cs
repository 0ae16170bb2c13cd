/*
 * Plays a cat-and-dog fight until the pinch gesture ends it. Two coroutines started in Start loop
 * while isFighting: one reshuffles the visible paws, the other plays punch clips with random pitch
 * and pauses. fightIsFinished clears the flag, which lets both loops exit at their next check. It
 * then swaps in the calm sprites and message, silences the punches and finishes the level two
 * seconds later.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public class Level_011_manager : Level {
  public GameObject[] dogHands;
  public GameObject[] catHands;
  public ParticleSystem dustParticle1;
  public ParticleSystem dustParticle2;
  public ParticleSystem dustParticle3;
  public float randomizeHandTime = 0.5f;
  public float minRandSoundDelay = .3f;
  public float maxRandSoundDelay = 1;

  public SpriteRenderer cat;
  public SpriteRenderer dog;
  public Sprite catFullSprite;
  public Sprite dogFullSprite;
  public GameObject loveHeart;
  
  public GameObject weAreFriend;

  /// <summary>
  /// Public because the pinch script reads it to ignore input once the fight is over.
  /// </summary>
  public bool isFighting = true;


  void Start () {
    StartCoroutine(ShowRandomHands());
    StartCoroutine(PlayFightSound());
  }

  public void fightIsFinished(){
    isFighting = false;
    hideAllHands();
    dustParticle1.Stop();
    dustParticle2.Stop();
    dustParticle3.Stop();
    // Disabling the animators first keeps them from overwriting the sprites assigned next.
    cat.GetComponent<Animator>().enabled = false;
    dog.GetComponent<Animator>().enabled = false;
    cat.sprite = catFullSprite;
    dog.sprite = dogFullSprite;
    loveHeart.SetActive(true);
    weAreFriend.SetActive(true);
    // Stopped here because a clip already playing would otherwise run on after the fight ends.
    foreach (AudioSource sound in mainLevelManager.audioManager.punch)
    {
        sound.Stop();
    }
    StartCoroutine(finishLevel());
  }

  IEnumerator ShowRandomHands(){
    while(isFighting){
      hideAllHands();
      // Exactly one paw from each array is shown per interval; the integer Random.Range excludes
      // its upper bound, so every index is valid.
      dogHands[Random.Range(0, dogHands.Length)].SetActive(true);
      catHands[Random.Range(0, catHands.Length)].SetActive(true);
      yield return new WaitForSeconds(randomizeHandTime);
    }
  }

  IEnumerator PlayFightSound(){
    float randPitch = 0;
    int soundIndex = 0;
    while(isFighting){
      soundIndex = Random.Range(0, mainLevelManager.audioManager.punch.Length);
      randPitch = 1;
      // Only the first two punch clips get a random pitch range; the others play at normal pitch.
      if (soundIndex == 0) {
        randPitch = Random.Range(.7f, 1.5f);
      }else if (soundIndex == 1) {
        randPitch = Random.Range(1.2f, 1.5f);
      }
      mainLevelManager.audioManager.punch[soundIndex].pitch = randPitch;
      mainLevelManager.audioManager.PlaySound(mainLevelManager.audioManager.punch[soundIndex]);
      // The next punch starts only after the current clip finishes, followed by a random pause
      // between minRandSoundDelay and maxRandSoundDelay seconds.
      yield return new WaitUntil(() => !mainLevelManager.audioManager.punch[soundIndex].isPlaying);
      soundIndex = Mathf.Abs(soundIndex - 1);
      yield return new WaitForSeconds(Random.Range(minRandSoundDelay, maxRandSoundDelay));
    }
  }

  /// <summary>
  /// Stops the shared punch sources when this object is disabled; Unity's object truth test skips
  /// sources that are missing or destroyed.
  /// </summary>
  void OnDisable() {
    foreach (AudioSource sound in mainLevelManager.audioManager.punch)
    {
        if (sound)
        {
            sound.Stop();
        }
    }
  }
  
  void hideAllHands(){
    foreach (var hand in dogHands)
    {
      hand.SetActive(false);
    }
    foreach (var hand in catHands)
    {
      hand.SetActive(false);
    }
  }

  IEnumerator finishLevel(){
    yield return new WaitForSeconds(2);
    mainLevelManager.LevelFinished(true);
  }
}
