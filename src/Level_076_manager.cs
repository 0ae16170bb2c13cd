/*
 * Wins when the confirm button is pressed while the device's y acceleration is at least 0.8;
 * otherwise it shows an error at Vector2.zero. Update refreshes isTilted on every unpaused frame,
 * so the click reads the most recent frame.
 */
using UnityEngine;

public class Level_076_manager : Level
{
    private bool isTilted;

    // Update is called once per frame
    void Update()
    {
        if (isPaused || isFinished)
            return;

        Vector3 acceleration = Input.acceleration;

        if (acceleration.y >= 0.8f)
        {
            isTilted = true;
        }
        else
        {
            isTilted = false;
        }
    }

    public void OnConfirmButtonClick()
    {
        if (isTilted)
        {
            mainLevelManager.LevelFinished(false, ShowAnswerReason());
        }
        else
        {
            mainLevelManager.Show_error(Vector2.zero);
        }
    }
}
