// What the levels of batch D (shared/levels/D.md) need in the scene beyond blank placeholders.
using UnityEngine;

public static partial class Scene
{
    static partial void SetupsD()
    {
    }
}
