/*
 * Closes an app window when the player presses its close button and then releases the mouse. The
 * release can happen anywhere on screen, because the flag set on press is all that is checked.
 * After that the scene hides the nature object at once, waits two seconds, hides the window and
 * finishes the level.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Level_037_manager : Level
{
    public Collider2D closeBtnCollider;

    public GameObject nature;

    public GameObject appWindow;

    private bool isAppClosed;

    private bool clickedOnClose;

    private void Update()
    {
        if (isPaused || isFinished || isAppClosed)
        {
            return;
        }

        Vector2 mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);

        if (Input.GetMouseButtonDown(0))
        {
            // Down
            if (closeBtnCollider == Physics2D.OverlapPoint(mousePos))
            {
                clickedOnClose = true;
                return;
            }
        }
        else if (Input.GetMouseButtonUp(0))
        {
            if (clickedOnClose)
            {
                // Setting this first stops Update from reading input while the coroutine is
                // waiting.
                isAppClosed = true;
                clickedOnClose = false;
                nature.SetActive(false);
                StartCoroutine(CloseApplication());
            }
        }
    }

    private IEnumerator CloseApplication()
    {
        yield return new WaitForSeconds(2f);

        appWindow.SetActive(false);
        mainLevelManager.LevelFinished(false, ShowAnswerReason());
    }
}
