/*
 * Adds no behaviour to Level; the other Level_099 components use it to reach mainLevelManager.
 */
using UnityEngine;

public class Level_099_manager : Level
{
    void Start()
    {

    }

    void Update()
    {

    }
}
