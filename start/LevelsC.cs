// What the levels of batch C (shared/levels/C.md) need in the scene beyond blank placeholders.
using UnityEngine;

public static partial class Scene
{
    static partial void SetupsC()
    {
    }
}
