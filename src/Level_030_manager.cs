/*
 * Slides the scene objects left as the device tilts and ends the level when the light switch is
 * tapped. A black overlay covers the scene before the reason screen.
 */
using UnityEngine;

public class Level_030_manager : Level
{
    public GameObject objectsInScene;
    public GameObject black;
    public Collider2D lightSwitch;
    // Update is called once per frame
    void Update()
    {
        if(isPaused || isFinished)
            return;
        Vector3 acc = Input.acceleration;
        Vector2 wp = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        if(acc.x < -0.1)
        {
            // The clamped value lies between -1 and -0.1; dividing by 0.9 and scaling by 5.5 gives
            // the x offset. For example, acc.x -0.55 becomes -0.611 and then about -3.36.
            float tilt = Mathf.Clamp(acc.x, -1, -0.1f);
            tilt /= 0.9f;
            objectsInScene.transform.localPosition = new Vector2(tilt * 5.5f, 0);
        } 
        else
        {
            objectsInScene.transform.localPosition = new Vector2(0, 0);
        }

        // Tapping the switch's collider here reaches the same path as a direct call to the public
        // OnSwitchClick.
        if(Input.GetMouseButtonDown(0) && lightSwitch == Physics2D.OverlapPoint (wp))
        {
            OnSwitchClick();
        }
    }
    public void OnSwitchClick()
    {
        black.SetActive(true);
        mainLevelManager.LevelFinished(false, ShowAnswerReason());
    }
}
