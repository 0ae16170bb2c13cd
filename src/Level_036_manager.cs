/*
 * Slides the canvas down as the device tilts, and accepts an option only after the tilt has
 * reached 0.7 once. Answering before that shows the noGuessing hint.
 */
using UnityEngine;

public class Level_036_manager : Level
{
    public GameObject noGuessing;
    public Transform canvas;
    bool isTilted;
    void Update()
    {
        if(isPaused || isFinished)
            return;
        Vector3 acc = Input.acceleration;
        
        if(acc.y > 0.1f)
        {
            // This maps acc.y from 0.1–0.7 to 0–1, and the canvas y from 0 to -9. For example,
            // acc.y 0.4 gives 0.5 and a y of -4.5.
            float tilt = Mathf.Clamp(acc.y, 0, 0.7f) - 0.1f;
            tilt /= 0.6f;
            canvas.localPosition = new Vector2(0, -tilt * 9f);
            // isTilted is only ever set to true, so one full tilt unlocks answering for the rest
            // of the level.
            if(acc.y >= 0.7f)
                isTilted = true;
        } 
        else
        {
            canvas.localPosition = new Vector2(0, 0);
        }
    }

    public void OnOptionsClick(int number)
    {
        if(!isTilted)
        {
            noGuessing.SetActive(true);
            mainLevelManager.Show_error(Vector2.zero);
            return;
        }
        if(number == 1)
        {
            mainLevelManager.LevelFinished(true);    
        }
        else
            mainLevelManager.Show_error(Vector2.zero);
    }
}
