using UnityEngine;

/// <summary>
/// Adds nothing to Level; both Unity callbacks below are empty.
/// </summary>
public class Level_038_manager : Level
{
    // Start is called before the first frame update
    private void Start()
    {
    }

    // Update is called once per frame
    private void Update()
    {
    }
}
