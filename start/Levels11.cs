// What the levels of issue 11 need in the scene beyond blank placeholders: positions, colliders,
// limits and tags that their play depends on.
using UnityEngine;

public static partial class Scene
{
    static partial void Setups11()
    {
    }
}
