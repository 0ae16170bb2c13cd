/*
 * Accepts an "object"-tagged elephant only while the manager's box door is open and the elephant
 * is scaled down. Any other entry resets the elephant and shows an error at the box.
 */
using UnityEngine;

public class Level_046_box : MonoBehaviour
{
    public Level_046_manager levelManager;

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "object")
        {
            if (levelManager.isBoxDoorOpen && other.GetComponent<Level_046_elephant>().isElephantScaledDown)
            {
                other.gameObject.SetActive(false);
                levelManager.ElephantIsInBox();
            }
            else
            {
                other.GetComponent<Level_046_elephant>().CancelMovingAndReset();
                levelManager.mainLevelManager.Show_error(transform.localPosition);
            }
        }
    }
}
