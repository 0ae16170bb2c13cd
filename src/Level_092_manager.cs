/*
 * Runs a tortoise-and-rabbit race where the player wins by making the rabbit land past a finish
 * mark before the tortoise arrives. Nothing moves until OnStartButtonClick sets isStartClicked and
 * starts the tortoise walking. Each tap on the rabbit, or every frame in isTest mode, starts one
 * hop: the rabbit climbs to rabbitJumpPos and drops back to the ground height saved in Start,
 * moving forward throughout. The tortoise advances every frame unless OnPauseButtonClick has
 * frozen it. If it reaches tortoiseWinPos, the loss panel shows and the error callback restarts
 * the level.
 */
using UnityEngine;
using UnityEngine.UI;

public class Level_092_manager : Level
{
    public Transform tortoise;
    public Transform rabbit;
    public Collider2D rabbitCollider;
    public Animator tortoiseAnimator;
    public GameObject startButton;
    public GameObject stopPlease;
    public GameObject youLost;

    public float tortoiseSpeed = 0.4f;
    public float rabbitJumpPos;
    public float rabbitJumpSpeed = 3;
    public float rabbitMoveSpeed = 0.38f;
    public float tortoiseWinPos = 2.37f;
    public float rabbitWinPos = 2.37f;

    public bool isTest;

    [HideInInspector]
    public bool isStartClicked = false;
    [HideInInspector]
    public bool isPauseButtonClicked = false;
    bool isRabbitMoving = false;
    bool isRabbitGoingUp;
    /// <summary>
    /// The rabbit's ground height, read once in Start. Every hop ends by snapping back to it.
    /// </summary>
    float rabbitYPos;

    private void Start()
    {
        rabbitYPos = rabbit.localPosition.y;
    }

    void Update ()
    {
        if (isPaused || isFinished)
        {
            return;
        }
        if (!isStartClicked)
        {
            return;
        }
        // A new hop is accepted only after the previous one has landed.
        if (!isRabbitMoving)
        {
            if (isTest)
            {
                isRabbitMoving = true;
                isRabbitGoingUp = true;
            }
            else if (Input.GetMouseButtonDown(0))
            {
                Vector2 touchPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                if (rabbitCollider == Physics2D.OverlapPoint(touchPos))
                {
                    isRabbitMoving = true;
                    isRabbitGoingUp = true;

                    mainLevelManager.audioManager.PlaySound(mainLevelManager.audioManager.moleScape);
                }
            }
        }
        if(isRabbitMoving)
        {
            if (isRabbitGoingUp)
            {
                // Forward and vertical speeds are per second via deltaTime. For example, if
                // rabbitJumpPos is 0.6 above the ground, a hop rises for 0.2 s and falls for 0.2 s
                // at speed 3, and carries the rabbit 0.38 × 0.4 ≈ 0.15 forward.
                rabbit.localPosition += new Vector3(rabbitMoveSpeed * Time.deltaTime, rabbitJumpSpeed * Time.deltaTime, 0);
                if (rabbit.localPosition.y >= rabbitJumpPos)
                {
                    // Clamping to the exact peak keeps every hop the same height regardless of
                    // frame time.
                    rabbit.localPosition = new Vector3(rabbit.localPosition.x, rabbitJumpPos, 0);
                    isRabbitGoingUp = false;
                }
            }
            else
            {
                rabbit.localPosition += new Vector3(rabbitMoveSpeed * Time.deltaTime, -rabbitJumpSpeed * Time.deltaTime, 0);
                if (rabbit.localPosition.y <= rabbitYPos)
                {
                    rabbit.localPosition = new Vector3(rabbit.localPosition.x, rabbitYPos, 0);
                    isRabbitMoving = false;
                    // The win is checked only on landing, so passing rabbitWinPos in mid-air does
                    // not count until the rabbit touches down.
                    if (rabbit.localPosition.x >= rabbitWinPos)
                    {
                        tortoiseAnimator.SetTrigger("idle");
                        isFinished = true;
                        stopPlease.SetActive(false);
                        mainLevelManager.LevelFinished(false, ShowAnswerReason());
                    }
                }
            }
        }
        // Once the pause button is pressed the tortoise stays frozen for the rest of the attempt,
        // since nothing here clears isPauseButtonClicked.
        if (!isPauseButtonClicked)
        {
            tortoise.localPosition += new Vector3(tortoiseSpeed * Time.deltaTime, 0, 0);
            if (tortoise.localPosition.x >= tortoiseWinPos)
            {
                tortoiseAnimator.SetTrigger("idle");
                youLost.SetActive(true);
                isFinished = true;
                // OnErrorFinished is passed as the callback, so the level restarts after the error
                // display.
                mainLevelManager.Show_error(Vector2.zero, OnErrorFinished);
            }
        }
    }

    public void OnPauseButtonClick()
    {
        isPauseButtonClicked = true;
        stopPlease.SetActive(true);
        tortoiseAnimator.SetTrigger("idle");
    }

    public void OnStartButtonClick()
    {
        mainLevelManager.audioManager.PlaySound(mainLevelManager.audioManager.startMatchWhistle);
        startButton.SetActive(false);
        isStartClicked = true;
        tortoiseAnimator.SetTrigger("walk");
    }

    /// <summary>
    /// Restarts the current level through the main manager after a loss.
    /// </summary>
    void OnErrorFinished()
    {
        mainLevelManager.StartLevel(mainLevelManager.current_level);
    }
}
