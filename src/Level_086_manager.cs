/*
 * Runs a fight level. Tilting the device, or moving the slider, pans levelView left. Far enough,
 * the opponent looks away, and a right punch landing during that wins. Update feeds accelerometer
 * x into CheckTiltState every frame unless a punch is in progress. CheckTiltState eases the view
 * and switches distraction on and off with a gap between distractionPos and NotDistractionPos. The
 * punch buttons swap the arm objects and trigger the head animation. Its events come back through
 * Level_086_hit as OnPunchHit and OnPunchFinished.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Level_086_manager : Level
{
    public GameObject meLeftSholder;
    public GameObject meRightSholder;
    public GameObject meRightHit;
    public GameObject meLeftHit;

    public GameObject opDistractedHead;
    public GameObject opDeadHead;
    public GameObject opDefendingBoxes;
    public GameObject opDropedBoxes;

    public GameObject wowPizzaMsg;

    public Animator opNormalHead;

    public Transform levelView;

    bool isPunching;
    bool isDistracted;

    public float minTilt = 0.3f;
    public float tiltMoveMultiplier = 2;

    public float distance = 1.78f;

    public float distractionPos = -1.2f;
    public float NotDistractionPos = -0.95f;

    public GameObject punchStar;
    public Slider slider;

    void Update()
    {
        if (isPaused || isFinished)
            return;

        if (isPunching)
            return;

        var acc = Input.acceleration;
        CheckTiltState(acc.x);
    }

    void CheckTiltState(float tilt)
    {
        // Tilts between -minTilt and +minTilt, and any rightward tilt, count as the dead zone.
        if (tilt < -minTilt)
        {
            var calculatedTilt = Mathf.Clamp(tilt, -1, -minTilt);
            // Maps tilt from [-1, -minTilt] onto [-1, 0]. With minTilt 0.3, a tilt of -0.65 gives
            // -0.5, which times a distance of 1.78 makes a target x of -0.89.
            calculatedTilt = (calculatedTilt + minTilt) / (1 - minTilt);
            // Lerping by deltaTime times the multiplier eases the view toward the target instead
            // of snapping to it.
            levelView.localPosition = Vector2.Lerp(levelView.localPosition, new Vector2(calculatedTilt * distance, 0), Time.deltaTime * tiltMoveMultiplier);
            // Hysteresis: distraction starts at x ≤ -1.2 and ends only at x ≥ -0.95, and between
            // the two the state holds. Reaching -1.2 needs a target of at least that far, which
            // means a tilt of about -0.77 or less.
            if (levelView.localPosition.x <= distractionPos)
            {
                Distracted();
            }
            else if (levelView.localPosition.x >= NotDistractionPos)
            {
                NotDistracted();
            }
        }
        else
        {
            levelView.localPosition = Vector2.Lerp(levelView.localPosition, new Vector2(0, 0), Time.deltaTime * tiltMoveMultiplier);
            // In the dead zone the view eases back to 0 and distraction ends at once.
            NotDistracted();
        }
    }

    private void Distracted()
    {
        // The guard makes the object swaps run only when the state actually changes.
        if (!isDistracted)
        {
            isDistracted = true;
            wowPizzaMsg.SetActive(true);

            opNormalHead.gameObject.SetActive(false);
            opDistractedHead.SetActive(true);
        }
    }

    private void NotDistracted()
    {
        if (isDistracted)
        {
            isDistracted = false;
            wowPizzaMsg.SetActive(false);

            opNormalHead.gameObject.SetActive(true);
            opDistractedHead.SetActive(false);
        }
    }

    public void OnLeftHitClick()
    {
        if (isPunching || isPaused || isFinished)
            return;
        isPunching = true;
        meLeftSholder.SetActive(false);
        meLeftHit.SetActive(true);
        opNormalHead.SetTrigger("right");
    }

    public void OnRightHitClick()
    {
        if (isPunching || isPaused || isFinished)
            return;
        isPunching = true;
        meRightSholder.SetActive(false);
        meRightHit.SetActive(true);
        opNormalHead.SetTrigger("left");
    }

    public void OnPunchHit(bool isRight)
    {
        // Only a punch from the right hit object while distracted wins. Any other hit does nothing
        // here and leads to an error in OnPunchFinished.
        if(isRight && isDistracted)
        {
            isFinished = true;
            opDefendingBoxes.SetActive(false);
            opDropedBoxes.SetActive(true);
            punchStar.SetActive(true);
            opDistractedHead.SetActive(false);
            opNormalHead.gameObject.SetActive(false);
            opDeadHead.SetActive(true);
            wowPizzaMsg.SetActive(false);
            mainLevelManager.audioManager.PlaySound(mainLevelManager.audioManager.punch[0]);
            StartCoroutine(LevelFinished());
        }
    }

    public void OnPunchFinished()
    {
        meLeftSholder.SetActive(true);
        meLeftHit.SetActive(false);
        meRightSholder.SetActive(true);
        meRightHit.SetActive(false);
        isPunching = false;
        // Every punch that did not win ends in an error.
        if(!isFinished)
            mainLevelManager.Show_error(Vector2.zero);
    }

    IEnumerator LevelFinished()
    {
        yield return new WaitForSeconds(1.5f);
        mainLevelManager.LevelFinished();
    }

    public void OnSliderValueChanged()
    {
        if (isPunching || isPaused || isFinished)
            return;
        // The slider value is negated and fed through the same path, so 0.65 acts like a tilt of
        // -0.65. Update still applies the accelerometer every frame as well.
        CheckTiltState(-slider.value);
    }

}
