/*
 * Checks that six buttons are pressed in order 0 to 5: each correct press disables that button and
 * the sixth finishes the level, while a wrong press errs at that button, re-enables all buttons,
 * shows the order hint again and restarts from 0.
 */
using UnityEngine;
using UnityEngine.UI;

public class Level_016_manager : Level
{
    public Button[] buttons;
    public GameObject numbersOrder;
    int clicked = 0;

    public void onButtonsClick(int order)
    {
        // Pressing the first button hides the order hint.
        if (order == 0)
            numbersOrder.SetActive(false);

        if (order == clicked)
        {
            buttons[order].interactable = false;
            clicked = clicked + 1;
            if (clicked == 6)
            {
                mainLevelManager.LevelFinished(true);
                return;
            }
        }
        else
        {
            mainLevelManager.Show_error(buttons[order].transform.position);
            numbersOrder.SetActive(true);

            foreach (Button b in buttons)
            {
                b.interactable = true;
            }
            clicked = 0;
        }
    }
}
