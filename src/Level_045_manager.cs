/*
 * Clears smoke by holding a finger on it for timeToKillSmoke seconds without a break. Leaving the
 * collider or lifting the finger resets the timer. The particles fade as the hold time grows, and
 * the level ends when the timer is full.
 */
using UnityEngine;

public class Level_045_manager : Level
{
    public ParticleSystem smokeParticle;

    public Collider2D smokeCollider;

    public float timeToKillSmoke = 2f;

    private float timePassed;

    private bool isTouchDown;

    private void Update()
    {
        if (isPaused || isFinished)
        {
            return;
        }

        Vector2 mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);

        if (Input.GetMouseButtonDown(0))
        {
            // Down
            if (smokeCollider == Physics2D.OverlapPoint(mousePos))
            {
                isTouchDown = true;
            }
        }
        else if (isTouchDown && Input.GetMouseButton(0))
        {
            // Hold
            if (smokeCollider != Physics2D.OverlapPoint(mousePos))
            {
                // Moving off the smoke loses all progress, not just the current frame's time.
                isTouchDown = false;
                timePassed = 0;
                SetParticleSize();
            }
        }
        else if (Input.GetMouseButtonUp(0))
        {
            // Lift
            if (isTouchDown)
            {
                isTouchDown = false;
                timePassed = 0;
                SetParticleSize();
            }
        }

        if (isTouchDown)
        {
            timePassed += Time.deltaTime;
            // The clamp keeps the fade fraction in SetParticleSize from going below zero.
            timePassed = Mathf.Clamp(timePassed, 0, timeToKillSmoke);
            SetParticleSize();
            if (timePassed >= timeToKillSmoke)
            {
                isFinished = true;
                smokeParticle.gameObject.SetActive(false);
                mainLevelManager.LevelFinished(false, ShowAnswerReason());
            }
        }
    }

    private void SetParticleSize()
    {
        // The alpha curve falls to zero at this point of each particle's lifetime. With
        // timeToKillSmoke 2 and 1 s held, particles vanish halfway through their life. At 0 s they
        // fade over their whole life.
        float sizePercent = 1f - (timePassed / timeToKillSmoke);
        var colorOverLifetime = smokeParticle.colorOverLifetime;
        Gradient grad = new Gradient();
        grad.SetKeys(new GradientColorKey[] { new GradientColorKey(Color.white, 0.0f), new GradientColorKey(Color.white, 1.0f) }, new GradientAlphaKey[] { new GradientAlphaKey(1f, 0.0f), new GradientAlphaKey(0f, sizePercent) });
        colorOverLifetime.color = grad;
    }
}
