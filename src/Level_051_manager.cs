/*
 * Animates the mark from where it was dropped to finalPos and finalScale in fixed steps, then
 * finishes the level one second later. MarkIsInsideClock records the start values and the
 * differences that the AnimateMark coroutine reads, and only then starts the coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Level_051_manager : Level
{
    public Transform mark;
    public Vector2 finalPos;
    public Vector2 finalScale;
    public float animateSpeed = 20;
    private Vector2 firstPos;
    private Vector2 firstScale;
    private Vector2 posDistance;
    private Vector2 scaleDif;             //scale difference

    public void MarkIsInsideClock()
    {
        firstPos = mark.localPosition;
        firstScale = mark.localScale;
        posDistance.x = finalPos.x - firstPos.x;
        posDistance.y = finalPos.y - firstPos.y;
        scaleDif.x = finalScale.x - firstScale.x;
        scaleDif.y = finalScale.y - firstScale.y;
        StartCoroutine(AnimateMark());
    }

    private IEnumerator AnimateMark()
    {
        // animateSpeed is used as the step count, with steps 0.02 s apart: 20 steps over a
        // distance of 2 move 0.1 each and take about 0.4 s.
        float xPart = posDistance.x / animateSpeed;
        float yPart = posDistance.y / animateSpeed;
        float xScale = scaleDif.x / animateSpeed;
        float yScale = scaleDif.y / animateSpeed;
        for (int i = 1; i <= animateSpeed; i++)
        {
            mark.localPosition = new Vector2(firstPos.x + i * xPart,firstPos.y + i * yPart);
            mark.localScale = new Vector3(firstScale.x + i * xScale,firstScale.y + i * yScale,mark.localScale.z);
            yield return new WaitForSeconds(.02f);
        }
        // The final snap covers a step count that is not a whole number, or is zero, where the
        // loop stops short or never runs; the z scale is kept throughout.
        mark.localPosition = finalPos;
        mark.localScale = new Vector3(finalScale.x, finalScale.y, mark.localScale.z);
        yield return new WaitForSeconds(1);
        mainLevelManager.LevelFinished(true);
    }
}
