/*
 * Provides a draggable retry dialog. Its background, close mark, button and text fade to moveAlpha
 * on the first drag, and Restart restores its position and opacity.
 */
using UnityEngine;
using UnityEngine.UI;
using RTLTMPro;

public class Level_087_retryDialog : MovableCollider
{
    public SpriteRenderer back;
    public SpriteRenderer x;
    public Image button;
    public RTLTextMeshPro text;

    public float moveAlpha;
    public float firstAlpha;

    public override void OnFirstMove()
    {
        base.OnFirstMove();
        // Each part's color is copied, only its alpha is changed, and it is written back. The same
        // pattern repeats for all four parts.
        var color = back.color;
        color.a = moveAlpha;
        back.color = color;

        color = x.color;
        color.a = moveAlpha;
        x.color = color;

        color = button.color;
        color.a = moveAlpha;
        button.color = color;

        color = text.color;
        color.a = moveAlpha;
        text.color = color;
    }



    public void Restart()
    {
        transform.localPosition = firstPos;
        var color = back.color;
        // The background returns to firstAlpha, and the other three parts return to full opacity.
        color.a =firstAlpha;
        back.color = color;

        color = x.color;
        color.a = 1;
        x.color = color;

        color = button.color;
        color.a = 1;
        button.color = color;

        color = text.color;
        color.a = 1;
        text.color = color;
    }
}
