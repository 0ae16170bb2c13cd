/*
 * Runs a two-hole mole puzzle that ends in a win when one finger holds the empty hole while
 * another taps the mole. Each frame first finds which hole is empty and scans all touches for a
 * finger held on it. A second pass then handles new taps on the mole's hole. If the empty hole is
 * held, the mole is kicked and the level is reported finished. Otherwise the mole jumps across to
 * the other hole and an error is shown.
 */
using UnityEngine;

public class Level_090_manager : Level
{
    public Animator[] mole_animator;
    public Collider2D[] colliderMole;

    /// <summary>
    /// One flag per hole, true where the mole is showing. It is sized from mole_animator in Start,
    /// so colliderMole needs at least as many entries.
    /// </summary>
    bool[] isMoleOut;

    void Start()
    {
        // The mole always begins in hole 0, so the first empty hole is hole 1.
        isMoleOut = new bool[mole_animator.Length];
        mole_animator[0].SetTrigger("in");
        isMoleOut[0] = true;
    }


	// Update is called once per frame
	void Update ()
    {
        if (isPaused || isFinished)
        {
            return;
        }
        bool isEmptyHoleHeld = false;
        // holeIndex ends up as the hole without the mole. With the mole in hole 0 it becomes 1;
        // otherwise it stays 0.
        int holeIndex = 0;

        if (isMoleOut[0])
        {
            holeIndex = 1;
        }

        if (Input.touchCount > 0)
        {

            // This pass must finish before the tap pass below, because that pass reads
            // isEmptyHoleHeld. A touch that begins on the empty hole this frame only plays the tap
            // sound. Only a finger already down from an earlier frame (Moved or Stationary) counts
            // as holding.
            for (int i = 0; i < Input.touchCount; i++)
            {
                Touch touch = Input.GetTouch(i);
                Vector2 touchPos = Camera.main.ScreenToWorldPoint(touch.position);
                if (colliderMole[holeIndex] == Physics2D.OverlapPoint(touchPos))
                {
                    switch (touch.phase)
                    {
                        case TouchPhase.Began:
                            mainLevelManager.audioManager.PlaySound(mainLevelManager.audioManager.moleHoleTap);
                            break;

                        case TouchPhase.Moved:
                        case TouchPhase.Stationary:
                            isEmptyHoleHeld = true;
                            break;
                    }
                }
            }
            for (int i = 0; i < Input.touchCount; i++)
            {
                Touch touch = Input.GetTouch(i);
                Vector2 touchPos = Camera.main.ScreenToWorldPoint(touch.position);
                TouchPhase phase = touch.phase;
                if (phase == TouchPhase.Began)
                {
                    // Mathf.Abs(holeIndex - 1) flips 0 and 1, so it gives the mole's hole:
                    // holeIndex 1 gives 0, and 0 gives 1.
                    if (colliderMole[Mathf.Abs(holeIndex-1)] == Physics2D.OverlapPoint(touchPos))
                    {
                        if (isEmptyHoleHeld)
                        {
                            // Setting isFinished makes Update return early from the next frame on,
                            // so no further taps are processed.
                            mole_animator[Mathf.Abs(holeIndex - 1)].SetTrigger("kicked");
                            isFinished = true;
                            // play touch sound
                            mainLevelManager.audioManager.PlaySound(mainLevelManager.audioManager.punch[0]);

                            mainLevelManager.LevelFinished(true);
                        }
                        else
                        {

                            // The two flags swap, so next frame holeIndex points at the hole the
                            // mole just left.
                            isMoleOut[Mathf.Abs(holeIndex - 1)] = false;
                            isMoleOut[holeIndex] = true;
                            mole_animator[Mathf.Abs(holeIndex - 1)].SetTrigger("out");
                            mole_animator[holeIndex].SetTrigger("in");

                            mainLevelManager.Show_error(mole_animator[Mathf.Abs(holeIndex - 1)].transform.localPosition);

                            mainLevelManager.audioManager.PlaySound(mainLevelManager.audioManager.moleScape);
                        }
                    }
                }
            }
        }
	}
}
