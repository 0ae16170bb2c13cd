/*
 * Trigger zone that reacts to a collider tagged "title" or "object". It disables that object's
 * MovableCollider, then slides it sideways each frame until the magnitude of its local x reaches
 * 5. It then tells the level manager which tag was hidden.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Level_059_collider : MonoBehaviour
{
    public Level_059_manager levelManager;
    public float moveSpeed = 60f;
    public int xPosition;
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "title" || collision.tag == "object")
        {
            collision.GetComponent<MovableCollider>().enabled = false;
            StartCoroutine(AnimateHiding(collision.transform));
        }
    }

    IEnumerator AnimateHiding(Transform trans)
    {
        while (true)
        {
            // xPosition is an integer multiplier: its sign sets the direction and its size scales
            // moveSpeed.
            trans.localPosition = new Vector2(trans.localPosition.x + (xPosition * moveSpeed * Time.deltaTime), trans.localPosition.y);

            if (Mathf.Abs(trans.localPosition.x) >= 5)
            {
                if (trans.tag == "title")
                {
                    levelManager.TitleIsHiden();
                }
                else if (trans.tag == "object")
                {
                    levelManager.ElephatIsHiden();
                }

                break;
            }

            yield return null;
        }
    }
}
