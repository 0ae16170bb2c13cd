/*
 * Runs a race where every rabbit hop costs energy shown on a UI slider, and the rabbit must land
 * past rabbitWinPos before the tortoise arrives. OnStartButtonClick starts the tortoise and
 * reveals the slider. From then on each accepted hop subtracts moveEnergy and writes the result to
 * the slider, and hops are refused at zero energy. Dragging the slider above the current energy
 * raises energy to that value. When the tortoise reaches tortoiseWinPos, isStartClicked is
 * cleared, which halts the tortoise, blocks new hops and voids any later rabbit landing.
 */
using UnityEngine;
using UnityEngine.UI;

public class Level_094_manager : Level
{
    public Transform tortoise;
    public Transform rabbit;
    public Collider2D rabbitCollider;
    public Animator tortoiseAnimator;
    public GameObject startButton;
    public GameObject youLost;
    public GameObject sliderParent;
    public Slider energySlider;

    public float tortoiseSpeed = 0.4f;
    public float rabbitJumpPos;
    public float rabbitJumpSpeed = 3;
    public float rabbitMoveSpeed = 0.38f;
    public float tortoiseWinPos = 2.37f;
    public float rabbitWinPos = 2.37f;
    public float moveEnergy = 0.05f;
    /// <summary>
    /// Starts full at 1 and never goes below 0. Only OnEnergySliderValueChanged can raise it.
    /// </summary>
    float energy = 1;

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
            // No new hop starts once energy hits 0, though a hop already in the air still
            // finishes.
            if (!isRabbitMoving && energy > 0)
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
                if (isRabbitMoving)
                {
                    // The cost is charged once, in the frame the hop starts. With the defaults,
                    // energy goes 1, 0.95, 0.90, and so on.
                    energy -= moveEnergy;
                    if (energy<0)
                    {
                        energy = 0;
                    }
                    energySlider.value = energy;
                }
            }

            tortoise.localPosition += new Vector3(tortoiseSpeed * Time.deltaTime, 0, 0);
            if (tortoise.localPosition.x >= tortoiseWinPos)
            {
                // The loss clears isStartClicked instead of setting isFinished. The rabbit block
                // below keeps running, but its win branch needs isStartClicked, so a late landing
                // cannot win.
                isStartClicked = false;
                tortoiseAnimator.SetTrigger("idle");
                youLost.SetActive(true);
                mainLevelManager.Show_error(Vector2.zero, OnErrorFinished);
            }
        }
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
                    if (rabbit.localPosition.x >= rabbitWinPos)
                    {
                        // Guards against a landing after the tortoise has already won.
                        if (isStartClicked)
                        {
                            tortoiseAnimator.SetTrigger("idle");
                            isFinished = true;
                            mainLevelManager.LevelFinished(false, ShowAnswerReason());
                        }
                        
                    }
                }
            }
        }
    }

    public void OnStartButtonClick()
    {
        mainLevelManager.audioManager.PlaySound(mainLevelManager.audioManager.startMatchWhistle);
        startButton.SetActive(false);
        isStartClicked = true;
        tortoiseAnimator.SetTrigger("walk");
        sliderParent.SetActive(true);
    }

    void OnErrorFinished()
    {
        mainLevelManager.StartLevel(mainLevelManager.current_level);
    }

    /// <summary>
    /// Only increases are taken. Writing energy back into the slider after a hop leaves energy
    /// unchanged, because the values are equal.
    /// </summary>
    public void OnEnergySliderValueChanged(bool isFromGame)
    {
        if (energySlider.value > energy)
        {
            energy = energySlider.value;
        }
    }
}
