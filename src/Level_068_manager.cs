/*
 * Runs a three-row addition puzzle over nine slots. The confirm button unlocks once every slot
 * holds a digit. Confirming reads slots 0–2, 3–5 and 6–8 as three-digit numbers and finishes the
 * level only if the first two sum to the third. A hint animation hides when a tile is tapped and
 * returns after five seconds if no digit has been placed yet.
 */
using UnityEngine;
using UnityEngine.UI;

public class Level_068_manager : Level
{
    /// <summary>
    /// At least nine slots are expected, because OnConfirmButtonClick reads indices 0 to 8.
    /// </summary>
    public Level_068_place[] places;
    public Button confirmButton;
    [HideInInspector] public bool isGuideVisible = true;
    public GameObject guideAnimation;

    private bool isDigitPlaced;
    private float timeSinceHideGuide;

    private void Start()
    {
        confirmButton.interactable = false;
    }

    public override void StartLevel()
    {
        base.StartLevel();
        confirmButton.interactable = false;
    }

    void Update()
    {
        // Once any digit is placed, isDigitPlaced stays true, so the guide timer stops and the
        // guide does not come back.
        if (!isGuideVisible && !isDigitPlaced)
        {
            timeSinceHideGuide += Time.deltaTime;
            if (timeSinceHideGuide >= 5)
            {
                isGuideVisible = true;
                timeSinceHideGuide = 0;
                guideAnimation.SetActive(true);
            }
        }
    }

    public void OnResetButtonClick()
    {
        mainLevelManager.StartLevel(mainLevelManager.current_level);
    }

    public void OnConfirmButtonClick()
    {
        var isAllFull = true;
        foreach (var place in places)
        {
            if (!place.isFull)
                isAllFull = false;
        }

        // If any slot is empty, confirm does nothing.
        if (isAllFull)
        {
            // Example: rows 1,2,3 / 4,5,6 / 5,7,9 give 123 + 456 = 579, which passes.
            var num1 = places[0].digit * 100 + places[1].digit * 10 + places[2].digit;
            var num2 = places[3].digit * 100 + places[4].digit * 10 + places[5].digit;
            var num3 = places[6].digit * 100 + places[7].digit * 10 + places[8].digit;
            if (num1 + num2 == num3)
                mainLevelManager.LevelFinished(true);
            else
                mainLevelManager.Show_error(Vector2.zero);
        }
    }

    public void OnDigitPlaced()
    {
        CheckPlacesState();
        isDigitPlaced = true;
    }

    public void OnDigitRemoved()
    {
        // Removing a digit leaves a slot empty, so confirm locks until CheckPlacesState sees all
        // slots full again.
        confirmButton.interactable = false;
    }

    public void OnFirstDigitMouseDown()
    {
        if (isGuideVisible)
        {
            guideAnimation.SetActive(false);
            isGuideVisible = false;
            timeSinceHideGuide = 0;
        }
    }

    private void CheckPlacesState()
    {
        var isAllFull = true;
        foreach (var place in places)
        {
            if (!place.isFull)
                isAllFull = false;
        }

        if (isAllFull)
            confirmButton.interactable = true;
    }
}
