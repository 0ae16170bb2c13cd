/*
 * Maps the device's forward tilt to how far the two box doors stand open, and finishes the level
 * when ElephantIsInBox is called. Each frame that is not paused or finished sets both door angles,
 * the fill of both pin images and isBoxDoorOpen from Input.acceleration.y.
 */
using UnityEngine;
using UnityEngine.UI;

public class Level_046_manager : Level
{
    public Transform boxLeftDoor;
    public Transform boxRightDoor;
    public float boxDoorsFirstRotationZ = 5;
    public float boxDoorsMaxRotation = 150;
    public Collider2D elephant;
    public Image boxDoorLeftPin;
    public Image boxDoorRightPin;
    [HideInInspector]
    public bool isBoxDoorOpen;
    private float rotationValue;

    void Start()
    {
        // The span between the closed angle and the fully open angle, read once here; the defaults
        // give 150 - 5 = 145.
        rotationValue = boxDoorsMaxRotation - boxDoorsFirstRotationZ;
    }

    void Update()
    {
        if (isPaused || isFinished)
            return;
        float accelarationY = Input.acceleration.y;

        // Below 0.2 the doors stay closed. Above it, y is capped at 1 and mapped to the range 0 to
        // 1: a y of 0.6 gives 0.5, an angle of 5 + 0.5 * 145 = 77.5, and a pin fill of 1 -
        // 77.5/360, about 0.78.
        if (accelarationY >= .2f)
        {
            
            if (accelarationY > 1)
                accelarationY = 1;
            accelarationY -= .2f;
            accelarationY /= .8f;
            float rotation = boxDoorsFirstRotationZ + accelarationY * rotationValue;
            boxLeftDoor.eulerAngles = new Vector3(0, 0, rotation);
            boxRightDoor.eulerAngles = new Vector3(0, 0, -rotation);
            float fillamount = 1 - rotation / 360;
            boxDoorLeftPin.fillAmount = fillamount;
            boxDoorRightPin.fillAmount = fillamount;
            // The door counts as open from a mapped value of 0.4, which is a raw y of 0.52.
            if (accelarationY >= .4f)
                isBoxDoorOpen = true;
            else
                isBoxDoorOpen = false;
        }
        else
        {
            boxLeftDoor.eulerAngles = new Vector3(0,0,boxDoorsFirstRotationZ);
            boxRightDoor.eulerAngles = new Vector3(0,0,-boxDoorsFirstRotationZ);
            float fillamount = 1;
            boxDoorLeftPin.fillAmount = fillamount;
            boxDoorRightPin.fillAmount = fillamount;
            isBoxDoorOpen = false;
        }
    }

    public void ElephantIsInBox()
    {
        mainLevelManager.LevelFinished(true);
    }
}
