/*
 * Drives a draggable finish line for the rabbit in level 093. On each drag step it stretches
 * horizontalLine by how far the line has moved left of its start (firstPos.x minus current x). If
 * the rabbit is already at least rabbitWinPos beyond the line, it reports the rabbit's win to the
 * manager and stops further dragging.
 */
using UnityEngine;

public class Level_093_finishLine : MovableCollider
{
    public Transform horizontalLine;
    public Transform rabbit;

    float rabbitWinPos;

    public override void Start()
    {
        // base.Start runs before levelManager is used to read the shared rabbitWinPos offset.
        base.Start();
        rabbitWinPos = levelManager.GetComponent<Level_093_manager>().rabbitWinPos;
    }

    public override void OnMove(Vector2 touchPos)
    {
        base.OnMove(touchPos);
        horizontalLine.localScale = new Vector3(horizontalLine.localScale.x, firstPos.x - transform.localPosition.x, 1);

        if (rabbit.localPosition.x >= transform.localPosition.x + rabbitWinPos)
        {
            levelManager.GetComponent<Level_093_manager>().RabbitWon();
            // Clearing canMove stops further dragging, so RabbitWon is not called again from here.
            canMove = false;
        }
    }
}
