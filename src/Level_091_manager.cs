/*
 * Runs a mole-in-holes puzzle where the mole starts in a random hole and the player must seal off
 * every other hole before catching it. Tapping an empty, unsealed hole three times in a row seals
 * it and swaps its front sprite. Tapping the mole moves it to a random hole that is neither
 * occupied nor sealed, and shows an error. Once no such hole is left, the tap kicks the mole and
 * the level is won. Per-hole state lives in three parallel arrays that Start sizes from
 * mole_animator.
 */
using System.Collections.Generic;
using UnityEngine;

public class Level_091_manager : Level
{
    public Animator[] mole_animator;
    public Collider2D[] colliderMole;
    public SpriteRenderer[] frontHoles;
    public Sprite blockedHoleSprite;

    bool[] isMoleOut;
    /// <summary>
    /// A hole becomes blocked only while the mole is not in it, and the mole never moves into a
    /// blocked hole. So the mole's own hole is never blocked.
    /// </summary>
    bool[] isHoleBlocked;
    /// <summary>
    /// Counts consecutive taps on the hole named by lastHoleClicked. Entries for other holes keep
    /// stale values until that hole is tapped again and reset to 1.
    /// </summary>
    int[] holeClickedTimes;
    /// <summary>
    /// Starts at -1 so the first tap on any hole always takes the reset branch. Taps on the mole do
    /// not change it, so tapping hole A, then the mole, then A again still continues A's count.
    /// </summary>
    int lastHoleClicked = -1;

    void Start()
    {
        isMoleOut = new bool[mole_animator.Length];
        isHoleBlocked = new bool[mole_animator.Length];
        holeClickedTimes = new int[mole_animator.Length];
        // Random.Range with int arguments excludes the upper bound, so this picks any valid hole
        // index.
        int moleStartIndex = Random.Range(0, mole_animator.Length);
        mole_animator[moleStartIndex].SetTrigger("in");
        isMoleOut[moleStartIndex] = true;
    }


    // Update is called once per frame
    void Update()
    {
        if (isPaused || isFinished)
        {
            return;
        }

        if (Input.touchCount > 0)
        {

            for (int i = 0; i < Input.touchCount; i++)
            {
                Touch touch = Input.GetTouch(i);
                Vector2 touchPos = Camera.main.ScreenToWorldPoint(touch.position);
                switch (touch.phase)
                {
                    case TouchPhase.Began:
                        for (int n = 0; n < mole_animator.Length; n++)
                        {
                            if (colliderMole[n] == Physics2D.OverlapPoint(touchPos))
                            {
                                if (isMoleOut[n])
                                {

                                    bool foundSpot = false;
                                    List<int> holeIndecies = new List<int>();
                                    // Collects every hole the mole could escape into. With four
                                    // holes, the mole in 0 and hole 2 blocked, the candidates are
                                    // 1 and 3.
                                    for (int k = 0; k < mole_animator.Length; k++)
                                    {
                                        if (!isMoleOut[k] && !isHoleBlocked[k])
                                        {
                                            foundSpot = true;
                                            holeIndecies.Add(k);
                                        }
                                    }

                                    // No candidate means every other hole is blocked, which is the
                                    // only way this level reaches the winning kick.
                                    if (foundSpot)
                                    {
                                        int moveInto = holeIndecies[Random.Range(0, holeIndecies.Count)];

                                        isMoleOut[n] = false;
                                        mole_animator[n].SetTrigger("out");

                                        isMoleOut[moveInto] = true;
                                        mole_animator[moveInto].SetTrigger("in");

                                        // The error is shown at the position the mole escaped
                                        // from.
                                        mainLevelManager.Show_error(mole_animator[n].transform.localPosition);

                                        mainLevelManager.audioManager.PlaySound(mainLevelManager.audioManager.moleScape);
                                    }
                                    else
                                    {
                                        mole_animator[n].SetTrigger("kicked");
                                        isFinished = true;
                                        // play touch sound
                                        mainLevelManager.audioManager.PlaySound(mainLevelManager.audioManager.punch[0]);

                                        mainLevelManager.LevelFinished(true);
                                    }

                                }
                                else
                                {
                                    // Taps on a hole that is already blocked fall through here
                                    // with no sound and no count change.
                                    if (!isHoleBlocked[n])
                                    {
                                        // if we pressed the same hole
                                        if (n == lastHoleClicked)
                                        {
                                            holeClickedTimes[n]++;
                                            // Example trace: tap hole 2 sets last=2 and count 1, a
                                            // second tap makes 2, and the third makes 3 and blocks
                                            // it. A tap on hole 1 in between would restart hole
                                            // 2's count from 1.
                                            if (holeClickedTimes[n] == 3)
                                            {
                                                isHoleBlocked[n] = true;
                                                frontHoles[n].sprite = blockedHoleSprite;
                                            }
                                        }
                                        else
                                        {
                                            lastHoleClicked = n;
                                            holeClickedTimes[n] = 1;
                                        }

                                        // The third tap hears the crash sound because the hole was
                                        // blocked just above in this same tap.
                                        if (isHoleBlocked[n])
                                        {
                                            mainLevelManager.audioManager.PlaySound(mainLevelManager.audioManager.moleHoleCrash);
                                        }
                                        else
                                        {
                                            mainLevelManager.audioManager.PlaySound(mainLevelManager.audioManager.moleHoleTap);
                                        }
                                    }

                                }
                            }
                        }
                        break;

                    case TouchPhase.Stationary:
                    case TouchPhase.Ended:
                        break;
                }
            }
        }
    }
}
