/*
 * Forwards the shaker's animation-end event to the manager, which records the salt as added.
 */
using UnityEngine;

public class Level_085_saltShaker : MonoBehaviour
{
    public Level_085_manager levelManager;

    public void AnimationFinished()
    {
        levelManager.OnSaltAdded();
    }
}
