// Stand-in for the Unity engine: the components the game's scripts use. Colliders hit-test in
// world space; Animator keeps its parameters and plays nothing; AudioSource is "playing" until its
// clip's length has passed on the clock, and nothing is heard; the rest hold their values. What a
// player would see or hear change (a sprite, a hue, an animation, a sound) is told to the host.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public abstract class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;
        [NonSerialized] internal Vector2 min, max;

        internal bool Active => !destroyed && enabled && gameObject.activeInHierarchy;
        internal abstract bool ContainsLocal(Vector2 p);
        internal abstract IEnumerable<Vector2> Outline();
        internal bool Contains(Vector2 world) => ContainsLocal((Vector2)transform.InverseTransformPoint(world) - offset);

        internal void UpdateBounds()
        {
            min = new Vector2(float.MaxValue, float.MaxValue);
            max = new Vector2(float.MinValue, float.MinValue);
            foreach (Vector2 p in Outline())
            {
                Vector2 w = transform.TransformPoint(p + offset);
                min = new Vector2(Math.Min(min.x, w.x), Math.Min(min.y, w.y));
                max = new Vector2(Math.Max(max.x, w.x), Math.Max(max.y, w.y));
            }
        }

        /// <summary>
        /// Only the axis-aligned world bounds from UpdateBounds are compared here, so two colliders
        /// whose boxes meet count as touching even where their shapes do not, as two circles near
        /// their diagonals; Unity tests the shapes themselves.
        /// </summary>
        internal bool Overlaps(Collider2D o) => min.x <= o.max.x && o.min.x <= max.x && min.y <= o.max.y && o.min.y <= max.y;
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
        internal override bool ContainsLocal(Vector2 p) => Math.Abs(p.x) <= size.x / 2 && Math.Abs(p.y) <= size.y / 2;
        internal override IEnumerable<Vector2> Outline()
        {
            float x = size.x / 2, y = size.y / 2;
            return new[] { new Vector2(-x, -y), new Vector2(x, -y), new Vector2(x, y), new Vector2(-x, y) };
        }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
        /// <summary>
        /// The point reaches local space through the whole transform, so a non-uniform scale turns
        /// this circle into an ellipse; Unity keeps a CircleCollider2D round, scaling its radius by
        /// the larger of the x and y scale.
        /// </summary>
        internal override bool ContainsLocal(Vector2 p) => p.sqrMagnitude <= radius * radius;
        internal override IEnumerable<Vector2> Outline()
        {
            for (int i = 0; i < 16; i++)
            {
                float a = i * MathF.PI / 8;
                yield return new Vector2(MathF.Cos(a) * radius, MathF.Sin(a) * radius);
            }
        }
    }

    public class PolygonCollider2D : Collider2D
    {
        public Vector2[] points = new Vector2[0];
        internal override bool ContainsLocal(Vector2 p)
        {
            bool inside = false;
            for (int i = 0, j = points.Length - 1; i < points.Length; j = i++)
                if ((points[i].y > p.y) != (points[j].y > p.y) &&
                    p.x < (points[j].x - points[i].x) * (p.y - points[i].y) / (points[j].y - points[i].y) + points[i].x)
                    inside = !inside;
            return inside;
        }
        internal override IEnumerable<Vector2> Outline() => points;
    }

    public class Collision2D
    {
        public Collider2D collider { get; }
        public Collider2D otherCollider { get; }
        public GameObject gameObject => collider.gameObject;
        internal Collision2D(Collider2D collider, Collider2D otherCollider) { this.collider = collider; this.otherCollider = otherCollider; }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public int sortingOrder;
    }

    public class SpriteRenderer : Renderer
    {
        Sprite spriteValue;
        Color colorValue = Color.white;
        public Sprite sprite
        {
            get => spriteValue;
            set { if (value != spriteValue) Host.Changed(gameObject, "sprite " + value); spriteValue = value; }
        }
        /// <summary>A change of hue is seen (Host.Changes); one of transparency alone is not.</summary>
        public Color color
        {
            get => colorValue;
            set { if (value.r != colorValue.r || value.g != colorValue.g || value.b != colorValue.b) Host.Changed(gameObject, "colour " + value); colorValue = value; }
        }
        public Vector2 size = new Vector2(1, 1);
    }

    /// <summary>Art is a blank placeholder: a sprite is only a named object.</summary>
    public class Sprite : Object
    {
        /// <summary>
        /// Unity has no public Sprite constructor, as sprites come from Sprite.Create or imported
        /// art; here any name makes one, holding no texture.
        /// </summary>
        public Sprite(string name = "blank") { this.name = name; }
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, int> integers = new Dictionary<string, int>();
        /// <summary>Host part, not Unity API: the triggers set so far, in order.</summary>
        public readonly List<string> triggers = new List<string>();
        public void SetTrigger(string name) { triggers.Add(name); Host.Changed(gameObject, "animation " + name); }
        public void SetInteger(string name, int value) => integers[name] = value;
        public int GetInteger(string name) => integers.TryGetValue(name, out int v) ? v : 0;
    }

    /// <summary>Host part: a blank clip is only a length in seconds.</summary>
    public class AudioClip : Object
    {
        public float length;
        public AudioClip(float length) { this.length = length; name = "blank"; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float pitch = 1;
        [NonSerialized] float playingUntil = -1;
        /// <summary>Host part, not Unity API: how many times Play was called.</summary>
        [NonSerialized] public int playCount;

        public bool isPlaying => Time.unscaledTime < playingUntil;
        public void Play()
        {
            playCount++;
            Host.Changed(gameObject, "sound");
            if (clip) playingUntil = Time.unscaledTime + clip.length / Math.Max(Math.Abs(pitch), 0.01f);
        }
        public void Stop() { playingUntil = -1; }
    }

    public class ParticleSystem : Component
    {
        [NonSerialized] bool playing;
        [NonSerialized] internal Gradient gradient;
        public bool isPlaying => playing;
        public void Play() { playing = true; }
        public void Stop() { playing = false; }
        public ColorOverLifetimeModule colorOverLifetime => new ColorOverLifetimeModule(this);

        public struct ColorOverLifetimeModule
        {
            readonly ParticleSystem system;
            internal ColorOverLifetimeModule(ParticleSystem system) { this.system = system; }
            public MinMaxGradient color { get => new MinMaxGradient { gradient = system.gradient }; set => system.gradient = value.gradient; }
        }

        public struct MinMaxGradient
        {
            public Gradient gradient;
            public static implicit operator MinMaxGradient(Gradient g) => new MinMaxGradient { gradient = g };
        }
    }

    public class Gradient
    {
        public GradientColorKey[] colorKeys = new GradientColorKey[0];
        public GradientAlphaKey[] alphaKeys = new GradientAlphaKey[0];
        public void SetKeys(GradientColorKey[] colorKeys, GradientAlphaKey[] alphaKeys) { this.colorKeys = colorKeys; this.alphaKeys = alphaKeys; }
    }

    public struct GradientColorKey
    {
        public Color color; public float time;
        public GradientColorKey(Color col, float time) { color = col; this.time = time; }
    }

    public struct GradientAlphaKey
    {
        public float alpha; public float time;
        public GradientAlphaKey(float alpha, float time) { this.alpha = alpha; this.time = time; }
    }

    /// <summary>Screen and world coincide: ScreenToWorldPoint maps a point to itself.</summary>
    public class Camera : Behaviour
    {
        public static Camera main
        {
            get
            {
                foreach (GameObject g in Host.objects)
                    if (g.tag == "MainCamera" && g.activeInHierarchy && g.GetComponent<Camera>() is Camera c && c.enabled) return c;
                return null;
            }
        }
        public Vector3 ScreenToWorldPoint(Vector3 position) => position;
    }

    public class Canvas : Behaviour
    {
        public int sortingOrder;
    }
}
