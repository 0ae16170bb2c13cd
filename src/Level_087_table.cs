/*
 * Receives the table animation's events and forwards each ball drop to the manager.
 */
using UnityEngine;

public class Level_087_table : MonoBehaviour
{
    public Level_087_manager levelManager;

    public void FirstBallDroped()
    {
        levelManager.FirstBallDroped();
    }

    public void SecondBallDroped()
    {
        levelManager.SecondBallDroped();
    }
}
