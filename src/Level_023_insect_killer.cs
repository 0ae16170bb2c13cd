/*
 * Anything tagged object entering this trigger gets its dead animation trigger and tells the
 * manager the mosquito was killed.
 */
using UnityEngine;

public class Level_023_insect_killer : MonoBehaviour
{
    public Level_023_manager levelManager;

    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "object")
        {
            collision.GetComponent<Animator>().SetTrigger("dead");
            levelManager.MosquitoKilled();
        }
    }
}
