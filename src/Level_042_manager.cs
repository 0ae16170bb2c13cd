/*
 * Opens the doors and shows the key while the device is tilted so that acceleration z exceeds
 * tiltThreshold. The doors close again when the tilt is lost. Tapping the visible key wins, and
 * tapping the title key shows a hint.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Level_042_manager : Level
{
    public Sprite openDoorSprite;

    public Sprite closeDoorSprite;

    public SpriteRenderer[] doors;

    public Collider2D key;

    public Collider2D titleKey;

    public GameObject notThisKey;

    public float tiltThreshold;

    private void Update()
    {
        if (isPaused || isFinished)
        {
            return;
        }

        if (Input.acceleration.z > tiltThreshold)
        {
            foreach (SpriteRenderer door in doors)
            {
                door.sprite = openDoorSprite;
            }

            // The key is hidden whenever the tilt is lost, so the player must hold the tilt to
            // reach it.
            key.gameObject.SetActive(true);
        }
        else
        {
            foreach (SpriteRenderer door in doors)
            {
                door.sprite = closeDoorSprite;
            }

            key.gameObject.SetActive(false);
        }

        Vector2 mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);

        if (Input.GetMouseButtonDown(0))
        {
            // Hidden objects are ignored by Physics2D.OverlapPoint, so this hit can only happen
            // while the key is shown.
            if (key == Physics2D.OverlapPoint(mousePos))
            {
                // The doors are forced open and isFinished is set, so the next frames' tilt check
                // no longer closes them.
                isFinished = true;
                foreach (SpriteRenderer door in doors)
                {
                    door.sprite = openDoorSprite;
                }

                key.GetComponent<Animator>().SetTrigger("droped");
                mainLevelManager.audioManager.PlaySound(mainLevelManager.audioManager.rightAnswerSFX);
                StartCoroutine(LevelFinished());
            }
            else if (titleKey == Physics2D.OverlapPoint(mousePos))
            {
                notThisKey.SetActive(true);
            }
        }
    }

    private IEnumerator LevelFinished()
    {
        yield return new WaitForSeconds(1f);
        mainLevelManager.LevelFinished(false, ShowAnswerReason());
    }
}
