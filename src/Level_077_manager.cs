/*
 * Checks the places each time a light is dropped. Once every place is full, the level is won only
 * if places 0, 1 and 2 hold digits 0, 1 and 2 in that order. Otherwise an error is shown, and its
 * callback resets every light.
 */
using UnityEngine;

public class Level_077_manager : Level
{
    public Level_077_place[] places;
    public Level_077_light[] lights;

    public void OnDigitPlaced()
    {
        CheckPlacesState();
    }

    void CheckPlacesState()
    {
        bool isAllFull = true;
        foreach (Level_077_place p in places)
        {
            if (!p.isFull)
                isAllFull = false;
        }

        if (isAllFull)
        {
            if(places[0].digit == 0 && places[1].digit == 1 && places[2].digit == 2)
            {
                mainLevelManager.LevelFinished(false, ShowAnswerReason());
            }
            else
            {
                mainLevelManager.Show_error(Vector2.zero, OnErrorFinished);
            }
        }
    }

    void OnErrorFinished()
    {
        foreach (Level_077_light ll in lights)
            ll.ResetLight();
    }
}
