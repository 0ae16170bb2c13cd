/*
 * Pulls the object tagged "title" into the fridge when it enters this trigger. It moves, spins and
 * shrinks in steps, then is hidden and the level is won.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Level_038_fridge : MonoBehaviour
{
    public Level levelManager;

    public float moveSpeed = 1f;

    public float rotationSpeed = 10f;

    private bool isCollided;

    private GameObject elephantText;

    private float xPart;

    private float yPart;

    private void OnTriggerEnter2D(Collider2D other)
    {
        // Only the first title contact counts, so a second trigger cannot start the animation
        // twice.
        if (isCollided)
        {
            return;
        }

        if (other.tag == "title")
        {
            isCollided = true;
            other.GetComponent<MovableCollider>().StopMoving();
            elephantText = other.gameObject;
            float xDif = transform.localPosition.x - elephantText.transform.localPosition.x;
            float yDif = transform.localPosition.y - elephantText.transform.localPosition.y;
            // moveSpeed is used as a step count here. With moveSpeed 10, each step covers a tenth
            // of the gap.
            xPart = xDif / moveSpeed;
            yPart = yDif / moveSpeed;
            StartCoroutine(AnimateElephant());
        }
    }

    private IEnumerator AnimateElephant()
    {
        Vector2 firstPos = elephantText.transform.localPosition;
        // The scale loss per step is fixed from the starting scale, so after moveSpeed whole steps
        // the text is two thirds of its size. With 10 steps at 0.02 s each, this takes about 0.2 s
        // and turns it through 10 × rotationSpeed degrees.
        float xScale = (elephantText.transform.localScale.x / 3f) / moveSpeed;
        float yScale = (elephantText.transform.localScale.y / 3f) / moveSpeed;
        for (int i = 1; i <= moveSpeed; i++)
        {
            elephantText.transform.localPosition = new Vector2(firstPos.x + (i * xPart), firstPos.y + (i * yPart));
            elephantText.transform.Rotate(new Vector3(0, 0, rotationSpeed));
            elephantText.transform.localScale = new Vector3(elephantText.transform.localScale.x - xScale,
                                                            elephantText.transform.localScale.y - yScale,
                                                            elephantText.transform.localScale.z);
            yield return new WaitForSeconds(0.02f);
        }

        elephantText.SetActive(false);
        levelManager.mainLevelManager.LevelFinished(true);
    }
}
