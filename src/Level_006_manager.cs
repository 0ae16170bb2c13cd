/*
 * Runs a three-item pick-in-order puzzle. Each fruit click handler marks its item once, numbers it
 * with the running click count and plays its slice animation. One shared flag records whether the
 * picks so far break the accepted sequence. Confirming checks that flag together with the count,
 * and a wrong answer shows an error and restores every item through ResetLevel.
 */
using UnityEngine;
using UnityEngine.UI;
using BayatGames.SaveGameFree;

public class Level_006_manager : Level {

  public GameObject txtCherryName;
  public GameObject txtCarrotName;
  public GameObject txtPineappleName;

  public Text txtCherryNumber;
  public Text txtCarrotNumber;
  public Text txtPineappleNumber;

  public Animator cherryAnimator;
  public Animator carrotAnimator;
  public Animator pineappleAnimator;

  public GameObject confirmButton;

  private int clickedItems = 0;
  private bool cherryClicked = false;
  private bool carrotClicked = false;
  private bool pineappleClicked = false;
  /// <summary>
  /// Starts true and is only cleared by a click handler; ResetLevel sets it back.
  /// </summary>
  private bool isAnswerTrue = true;

  /// <summary>
  /// Cherry is valid only as the first pick: clicking it after carrot or pineapple spoils the
  /// answer.
  /// </summary>
  public void onCherryClick() {
    if (cherryClicked) {
      return;
    }
    if(carrotClicked || pineappleClicked){
      isAnswerTrue = false;
    }
    cherryClicked = true;
    // Read after the increment, so the first pick shows 1 and the second shows 2.
    clickedItems++;
    txtCherryName.SetActive(false);
    txtCherryNumber.gameObject.SetActive(true);
    txtCherryNumber.text = "" + clickedItems;
    cherryAnimator.SetInteger("sliced", 1);
  }

  public void onCarrotClick() {
    if (carrotClicked) {
      return;
    }
    // Any carrot click spoils the answer, whatever the order.
    isAnswerTrue = false;
    carrotClicked = true;
    clickedItems++;
    txtCarrotName.SetActive(false);
    txtCarrotNumber.gameObject.SetActive(true);
    txtCarrotNumber.text = "" + clickedItems;
    carrotAnimator.SetInteger("sliced", 1);
  }

  public void onPineappleClick() {
    if (pineappleClicked) {
      return;
    }
    // Pineapple is valid only after cherry, so the sole passing sequence is cherry then pineapple.
    if(!cherryClicked){
      isAnswerTrue = false;
    }
    pineappleClicked = true;
    clickedItems++;
    txtPineappleName.SetActive(false);
    txtPineappleNumber.gameObject.SetActive(true);
    txtPineappleNumber.text = "" + clickedItems;
    pineappleAnimator.SetInteger("sliced", 1);
  }

  public void onConfirmClick() {
    // Both conditions are needed: cherry alone leaves the flag true but the count at 1.
    if (isAnswerTrue && clickedItems == 2) {
      mainLevelManager.LevelFinished(false, ShowAnswerReason());
      confirmButton.SetActive(false);
    } else {
      mainLevelManager.Show_error(Vector2.zero);
      ResetLevel();
    }
  }

  /// <summary>
  /// Undoes every click effect and all state so the player can retry from scratch.
  /// </summary>
  private void ResetLevel() {
    txtCherryName.SetActive(true);
    txtCarrotName.SetActive(true);
    txtPineappleName.SetActive(true);

    txtCherryNumber.gameObject.SetActive(false);
    txtCarrotNumber.gameObject.SetActive(false);
    txtPineappleNumber.gameObject.SetActive(false);

    cherryAnimator.SetInteger("sliced", 0);
    carrotAnimator.SetInteger("sliced", 0);
    pineappleAnimator.SetInteger("sliced", 0);

    clickedItems = 0;
    cherryClicked = false;
    carrotClicked = false;
    pineappleClicked = false;
    isAnswerTrue = true;
  }
}
