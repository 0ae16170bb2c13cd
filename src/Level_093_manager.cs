/*
 * Runs the level 093 race, where the rabbit's finish mark is a draggable line rather than a fixed
 * position. Start, hopping and the tortoise's walk work as in the plain race, but the tortoise
 * cannot be paused. The rabbit wins on landing at least rabbitWinPos past finishLineRabbit's x.
 * Dragging that line back to the rabbit can also trigger the win through Level_093_finishLine.
 * Both paths end in RabbitWon, and isStartClicked is the guard that keeps the win from being
 * reported twice.
 */
using UnityEngine;
using UnityEngine.UI;

public class Level_093_manager : Level
{
    public Transform tortoise;
    public Transform rabbit;
    public Collider2D rabbitCollider;
    public Animator tortoiseAnimator;
    public GameObject startButton;
    public Transform finishLineRabbit;
    public GameObject youLost;

    public float tortoiseSpeed = 0.4f;
    public float rabbitJumpPos;
    public float rabbitJumpSpeed = 3;
    public float rabbitMoveSpeed = 0.38f;
    public float tortoiseWinPos = 2.37f;
    /// <summary>
    /// This is an offset from the finish line's current x, not an absolute position. The finish
    /// line component reads the same value.
    /// </summary>
    public float rabbitWinPos = 0.31f;

    public bool isTest;

    [HideInInspector]
    public bool isStartClicked = false;
    [HideInInspector]
    public bool isPauseButtonClicked = false;
    bool isRabbitMoving = false;
    bool isRabbitGoingUp;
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
        if (isStartClicked)
        {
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

            // The tortoise moves only while isStartClicked is true, so RabbitWon clearing that
            // flag also halts it.
            tortoise.localPosition += new Vector3(tortoiseSpeed * Time.deltaTime, 0, 0);
            if (tortoise.localPosition.x >= tortoiseWinPos)
            {
                tortoiseAnimator.SetTrigger("idle");
                youLost.SetActive(true);
                isFinished = true;
                mainLevelManager.Show_error(Vector2.zero, OnErrorFinished);
            }
        }
        // The hop runs outside the isStartClicked block, so a hop already in the air keeps going
        // after RabbitWon.
        if(isRabbitMoving)
        {
            if (isRabbitGoingUp)
            {
                rabbit.localPosition += new Vector3(rabbitMoveSpeed * Time.deltaTime, rabbitJumpSpeed * Time.deltaTime, 0);
                if (rabbit.localPosition.y >= rabbitJumpPos)
                {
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
                    if (rabbit.localPosition.x >= rabbitWinPos + finishLineRabbit.localPosition.x)
                    {
                        // If the finish line already triggered RabbitWon, isStartClicked is false
                        // here. That prevents a second LevelFinished; the landing then only sets
                        // isFinished.
                        if (isStartClicked)
                        {
                            RabbitWon();
                            // Locks the finish line so its own OnMove check cannot report the win
                            // again.
                            finishLineRabbit.GetComponent<Level_093_finishLine>().canMove = false;
                        }
                        isFinished = true;
                    }
                }
            }
        }
    }

    public void RabbitWon()
    {
        isStartClicked = false;
        tortoiseAnimator.SetTrigger("idle");
        mainLevelManager.LevelFinished(false, ShowAnswerReason());
        // isFinished is left false so Update keeps running and a hop in progress can land. The
        // guarded landing branch above then sets it true.
        isFinished = false;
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
