/*
 * Asks the player to tap five numbers in descending order, one of which is the player's current
 * coin balance. RefreshOrderCheck builds the expected order. Update turns a press-and-release on
 * the tagged coin display into a click carrying the live balance. onNumbersClick checks each click
 * against the next expected value.
 */
using UnityEngine;
using BayatGames.SaveGameFree;
using RTLTMPro;

public class Level_013_manager : Level {

  public RTLTextMeshPro txtNumbersOrder;

  private Collider2D coinNumberCollider;
  private int[] numbers;
  private int clickedNumbers = 0;
  private bool clickedOnCoin;

  void Start() {
    RefreshOrderCheck();
    coinNumberCollider = GameObject.FindGameObjectWithTag("coin_number").GetComponent<Collider2D>();
  }

  void RefreshOrderCheck () {
    // The middle slot is replaced by the coin balance and swapped upward past the first two values
    // as needed; a balance of 5000 gives 9520, 5000, 3102, -4, -62, and a balance of 10000 moves
    // to the front.
    numbers = new int[5] { 9520, 3102, 0, -4, -62 };
    numbers[2] = mainLevelManager.coinManager.GetCoins();
    if(numbers[2] > numbers[1]){
      int temp = numbers[2];
      numbers[2] = numbers[1];
      numbers[1] = temp;
    }
    if(numbers[1] > numbers[0]){
      int temp = numbers[1];
      numbers[1] = numbers[0];
      numbers[0] = temp;
    }
  }
  public override void ContinueLevel() {
    base.ContinueLevel();
    // Rebuilt so the expected order uses the balance read when the level continues.
    RefreshOrderCheck();
  }

  void Update() {
    Vector2 touchPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
    if (Input.GetMouseButtonDown(0))
    {
      if (coinNumberCollider == Physics2D.OverlapPoint(touchPos))
      {
        clickedOnCoin = true;
      }
    }else if(clickedOnCoin && Input.GetMouseButtonUp(0)){
      clickedOnCoin = false;
      onNumbersClick(mainLevelManager.coinManager.GetCoins());
    }
  }

  public void onNumbersClick(int number) {
    if (clickedNumbers == 5) {
      return;
    } else if (number == numbers[clickedNumbers]) {
      // Separators go between entries only, never before the first.
      if(clickedNumbers > 0){
        txtNumbersOrder.text += ", ";
      }
      txtNumbersOrder.text += mainLevelManager.coinManager.getPersianNumberFormat(number);
      clickedNumbers++;
      if (clickedNumbers == 5) {
        mainLevelManager.LevelFinished(false, ShowAnswerReason());
      }
    } else {
      mainLevelManager.Show_error(Vector2.zero);
      clickedNumbers = 0;
      txtNumbersOrder.text = "";
    }
  }
}
