// What the levels of batch A (shared/levels/A.md) need in the scene beyond blank placeholders.
using UnityEngine;

public static partial class Scene
{
    static partial void SetupsA()
    {
    }
}
