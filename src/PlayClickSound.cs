/*
 * Plays the click sound for a new touch or mouse press, unless the point hits a collider tagged
 * "no_click_sfx".
 */
using UnityEngine;

public class PlayClickSound : MonoBehaviour
{
    public AudioManager audioManager;

    void Update()
    {
        try
        {
            // Only touches in the Began phase count, and the loop returns after the first one that
            // plays, so a frame plays at most one sound from touches.
            for (int i = 0; i < Input.touchCount; i++)
            {
                Touch touch = Input.GetTouch(i);
                Vector2 touchPos = Camera.main.ScreenToWorldPoint(touch.position);
                TouchPhase phase = touch.phase;
                if (phase == TouchPhase.Began)
                {
                    if (CheckAndPlayClickSound(touchPos))
                    {
                        return;
                    }
                }
            }

            // The mouse press is checked only when no touch played a sound this frame.
            if (Input.GetMouseButtonDown(0))
            {
                Vector2 touchPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                CheckAndPlayClickSound(touchPos);
            }
        }
        catch (System.Exception e)
        {
            Debug.Log(e.Message);
        }
    }

    bool CheckAndPlayClickSound(Vector2 touchPos)
    {
        var col = Physics2D.OverlapPoint(touchPos);
        bool playSFX = true;
        // A null collider fails the first test, so a press on empty space still plays the sound.
        if (col && col.tag == "no_click_sfx")
        {
            playSFX = false;
        }

        if (playSFX)
        {
            audioManager.PlaySound(audioManager.newClickSFX);
        }
       
        return playSFX;
    }
}
