/*
 * Runs a level that is won by shaking the device while a door collider is held down. Update turns
 * the mouse or touch state into isDoorHeld. It also counts the frames whose acceleration passes
 * the threshold. When the count reaches neededShakeCount, one of two things happens. If the door
 * is held, the level finishes with the explosion coroutine. If not, the dropped tube is shown
 * through Show_error, and its callback OnErrorFinished restores the tube and lets Update run
 * again. Start must run before Update so that the squared threshold is set.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Level_075_manager : Level
{
    public Collider2D tubeDoor;
    public Collider2D tube;
    public GameObject dropped;
    public GameObject mixed;
    public GameObject[] explosions;
    public int neededShakeCount = 10;
    public float shakeDetectionThreshold;
    public float explosionDelayTime = 0.3f;

    /// <summary>
    /// Squared so it can be compared with sqrMagnitude without a square root; e.g. a threshold of 2
    /// gives 4, and an acceleration of (1, 1.5, 1) has sqrMagnitude 4.25, so it counts.
    /// </summary>
    private float sqrShakeDetectionThreshold;
    private float lastShakeTime;
    private bool isDoorHeld;
    private bool isShowingError;
    private int shakedCount = 0;

    // Start is called before the first frame update
    void Start()
    {
        sqrShakeDetectionThreshold = Mathf.Pow(shakeDetectionThreshold, 2.0f);
    }

    // Update is called once per frame
    void Update()
    {
        if (isPaused || isFinished || isShowingError)
            return;

        Vector2 touchPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);

        if (Input.GetMouseButtonDown(0))
        {
            // Only a press that begins on the door collider holds it; pressing elsewhere and then
            // sliding onto the door does not.
            if (tubeDoor == Physics2D.OverlapPoint(touchPos))
                isDoorHeld = true;
        }
        else if (Input.GetMouseButtonUp(0))
        {
            if(isDoorHeld)
                isDoorHeld = false;
        }



        Vector3 acceleration = Input.acceleration;

        if (acceleration.sqrMagnitude >= sqrShakeDetectionThreshold)
        {
            // A gap of more than one unscaled second since the last counted frame starts the count
            // over, so the shakes must come close together. Every frame above the threshold adds
            // one, so one long jolt can add several.
            if (Time.unscaledTime > lastShakeTime + 1f)
            {
                shakedCount = 0;
            }

            shakedCount++;
            lastShakeTime = Time.unscaledTime;
            mainLevelManager.audioManager.PlaySound(mainLevelManager.audioManager.mouseClickSFX);

            // The equality fires once per run. Frames past the target push the count above it, and
            // it can only fire again after a pause longer than a second resets the count.
            if (shakedCount == neededShakeCount)
            {
                if (isDoorHeld)
                {
                    isFinished = true;
                    mixed.SetActive(true);
                    tube.gameObject.SetActive(false);
                    StartCoroutine(LevelFinished());
                }
                else
                {
                    isShowingError = true;
                    dropped.SetActive(true);
                    tube.gameObject.SetActive(false);
                    mainLevelManager.Show_error(tube.transform.localPosition, OnErrorFinished);
                }
            }
        }
    }

    void OnErrorFinished()
    {
        isShowingError = false;
        dropped.SetActive(false);
        tube.gameObject.SetActive(true);
    }

    IEnumerator LevelFinished()
    {
        explosions[0].SetActive(true);
        mainLevelManager.audioManager.PlaySound(mainLevelManager.audioManager.explosion[0]);
        yield return new WaitForSeconds(explosionDelayTime);
        explosions[1].SetActive(true);
        mainLevelManager.audioManager.PlaySound(mainLevelManager.audioManager.explosion[1]);
        yield return new WaitForSeconds(explosionDelayTime);
        explosions[2].SetActive(true);
        mainLevelManager.audioManager.PlaySound(mainLevelManager.audioManager.explosion[2]);
        // ShowExplosions runs this same sequence without setting isFinished, so it can play the
        // effects without ending the level. The sequence needs at least three entries in
        // explosions and in the audio manager's explosion list.
        if (isFinished)
            mainLevelManager.LevelFinished(false, ShowAnswerReason());
    }

    public void ShowExplosions()
    {
        StartCoroutine(LevelFinished());
    }
}
