// What the levels of batch B (shared/levels/B.md) need in the scene beyond blank placeholders.
using UnityEngine;

public static partial class Scene
{
    static partial void SetupsB()
    {
    }
}
