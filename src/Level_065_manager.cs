/*
 * Plug puzzle built on a MovableCollider whose vertical range this manager sets; the plug starts
 * limited to firstTopLimit. Pushing it into the top socket cuts the wire, locks the plug, pauses
 * the level and shows an error whose callback restores everything after one second. Reaching the
 * bottom collider enables the final collider, raises the top limit to secondTopLimit, and slides
 * the plug down to bottomLimit before unlocking it. Entering the final collider finishes the
 * level.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Level_065_manager : Level
{
    public Transform plug;
    public GameObject finalCollider;
    public GameObject wireOk;
    public GameObject wireCutted;
    public Level_065_Top_Socket topSocket;
    public float firstTopLimit;
    public float secondTopLimit;
    public float bottomLimit;
    public float animateMoveSpeed;

    private MovableCollider plugMovable;

    private void Start()
    {
        plugMovable = plug.GetComponent<MovableCollider>();
        plugMovable.maxPosY = firstTopLimit;
        plugMovable.minPosY = bottomLimit;
    }

    public void TriedTopSocket()
    {
        // Cancels the active drag before the plug is locked and the error is shown.
        plugMovable.OnMoveCancelled(Vector2.zero);

        // showing wire cut animation
        wireOk.SetActive(false);
        wireCutted.SetActive(true);
        
        plugMovable.canMove = false;

        isPaused = true;
        mainLevelManager.Show_error(plug.localPosition,OnErrorFinished());
    }

    IEnumerator OnErrorFinished()
    {
        // Refresh runs as a separate coroutine, so this callback completes in one frame while the
        // reset waits a second.
        StartCoroutine(Refresh());
        yield return null;
    }

    IEnumerator Refresh()
    {
        yield return new WaitForSeconds(1);
        isPaused = false;
        plugMovable.canMove = true;
        plug.localPosition = plugMovable.firstPos;
        wireOk.SetActive(true);
        wireCutted.SetActive(false);
        // Clearing the socket's flag lets the top socket fire again on the next attempt.
        topSocket.isTriggered = false;
    }

    public override void ContinueLevel()
    {
        base.ContinueLevel();
        // If the one-second reset has not run yet, the plug is still locked, so the level stays
        // paused after the base resume.
        if (!plugMovable.canMove)
        {
            isPaused = true;
        }
    }

    public void BottomSocketRevealed()
    {
        finalCollider.SetActive(true);

        plugMovable.maxPosY = secondTopLimit;
        plugMovable.OnMoveCancelled(Vector2.zero);

        plugMovable.canMove = false;
        StartCoroutine(AnimatePlugGoDown());
    }

    IEnumerator AnimatePlugGoDown()
    {
        while (true)
        {
            plug.localPosition = new Vector2(plug.localPosition.x, plug.localPosition.y - (animateMoveSpeed * Time.deltaTime));

            // The plug may end up to one frame's step below bottomLimit, since the position is not
            // clamped.
            if (plug.localPosition.y <= bottomLimit)
            {
                plugMovable.canMove = true;
                break;
            }

            yield return null;
        }
    }

    public void PowerPlugedIn()
    {
        plugMovable.OnMoveCancelled(Vector2.zero);

        mainLevelManager.LevelFinished(true, null);
    }
}
