using UnityEngine;

/// <summary>
/// One carousel item. LevelSelectorManager shows levelPlay, levelLock or levelTick by levelState.
/// </summary>
public class LevelSelectorItem : MonoBehaviour
{
    public enum LevelState { Locked, Open, Done }

    public Animator levelLock;
    public GameObject levelPlay;
    public GameObject levelTick;
    public LevelState levelState;
}
