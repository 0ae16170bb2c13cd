/*
 * Lights the candle when an object tagged "object" enters its trigger while the manager's
 * isMatchLighted is set: the match is hidden, the flame is shown, and the manager is told.
 */
using UnityEngine;

public class Level_054_candle : MonoBehaviour
{
    public Level_054_manager levelManager;
    public GameObject match;
    public GameObject candleFlame;
    
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.tag == "object")
        {
            if (levelManager.isMatchLighted) //we have light
            {
                match.SetActive(false);
                candleFlame.SetActive(true);
                levelManager.CandleIsLighted();
            }
        }
        
    }
}
