// Stand-in for the Unity engine (UnityEngine): objects, game objects, components, transforms and
// behaviours. Not Unity's code: a plain model of what the game's scripts rely on. Destroy takes
// effect at the end of the frame, after which the object tests false and equals null.
using System;
using System.Collections;
using System.Collections.Generic;
using N = System.Numerics;

namespace UnityEngine
{
    public class Object
    {
        [NonSerialized] internal bool destroyed;
        [NonSerialized] string objectName;
        public virtual string name { get => objectName; set => objectName = value; }

        static bool Alive(Object o) => o is not null && !o.destroyed;
        public static implicit operator bool(Object o) => Alive(o);
        public static bool operator ==(Object a, Object b)
        {
            bool aliveA = Alive(a), aliveB = Alive(b);
            // Two distinct destroyed objects compare equal here; Unity compares them by instance
            // id, so only the same object matches.
            if (!aliveA || !aliveB) return aliveA == aliveB;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => o is Object ob && this == ob;
        public override int GetHashCode() => System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
        /// <summary>
        /// Gives only the name; Unity's ToString adds the type in brackets after it.
        /// </summary>
        public override string ToString() => name;

        public static void Destroy(Object obj) { if (obj is not null) Host.destroyQueue.Add(obj); }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
        {
            T copy = Cloner.Clone(original, parent);
            Transform t = copy is GameObject g ? g.transform : ((Component)(Object)copy).transform;
            // The rotation argument goes unused; Unity also sets the copy's rotation from it.
            t.position = position;
            Host.Refresh(t.gameObject);
            return copy;
        }
    }

    public sealed class GameObject : Object
    {
        [NonSerialized] internal readonly List<Component> components = new List<Component>();
        [NonSerialized] internal bool activeSelfFlag = true;
        [NonSerialized] internal int order;
        public string tag = "Untagged";

        public GameObject(string name = "New Game Object")
        {
            this.name = name;
            Attach(new Transform());
            Host.Register(this);
        }

        public Transform transform => (Transform)components[0];
        public GameObject gameObject => this;
        public bool activeSelf => activeSelfFlag;
        public bool activeInHierarchy => !destroyed && activeSelfFlag && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (activeSelfFlag == value) return;
            activeSelfFlag = value;
            Host.Changed(this, value ? "shown" : "hidden");
            Host.Refresh(this);
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
                if (!c.destroyed && c is T t) return t;
            return default;
        }

        public T[] GetComponents<T>()
        {
            var list = new List<T>();
            foreach (Component c in components)
                if (!c.destroyed && c is T t) list.Add(t);
            return list.ToArray();
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in components)
                if (!c.destroyed && type.IsInstanceOfType(c)) return c;
            return null;
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type, true);
            if (c is Transform t) { ReplaceTransform(t); return t; }
            Attach(c);
            Host.Refresh(this);
            return c;
        }

        internal void Attach(Component c)
        {
            c.gameObject = this;
            components.Add(c);
            Host.Register(c);
        }

        // A UI object's RectTransform takes the place of its Transform, as in Unity.
        internal void ReplaceTransform(Transform t)
        {
            Transform old = transform;
            t.gameObject = this;
            t.localPosition = old.localPosition;
            t.localEulerAngles = old.localEulerAngles;
            t.localScale = old.localScale;
            components[0] = t;
            if (old.parent is not null) { int i = old.parent.children.IndexOf(old); old.parent.children[i] = t; t.parentTransform = old.parent; }
            foreach (Transform ch in old.children) { ch.parentTransform = t; t.children.Add(ch); }
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            foreach (GameObject g in Host.objects)
                if (g.tag == tag && g.activeInHierarchy) return g;
            // A tag that is not defined also gives null here, unlike Unity, which throws.
            return null;
        }
    }

    public class Component : Object
    {
        [NonSerialized] GameObject owner;
        public GameObject gameObject { get => owner; internal set => owner = value; }
        public Transform transform => owner.transform;
        public string tag { get => owner.tag; set => owner.tag = value; }
        public override string name { get => owner.name; set => owner.name = value; }
        public T GetComponent<T>() => owner.GetComponent<T>();
    }

    public class Transform : Component
    {
        public Vector3 localPosition;
        public Vector3 localEulerAngles;
        public Vector3 localScale = Vector3.one;
        [NonSerialized] internal Transform parentTransform;
        public Transform parent { get => parentTransform; set => SetParent(value); }
        [NonSerialized] internal readonly List<Transform> children = new List<Transform>();

        internal N.Matrix4x4 LocalRotation =>
            N.Matrix4x4.CreateRotationZ(localEulerAngles.z * Mathf.Deg2Rad) *
            N.Matrix4x4.CreateRotationX(localEulerAngles.x * Mathf.Deg2Rad) *
            N.Matrix4x4.CreateRotationY(localEulerAngles.y * Mathf.Deg2Rad);
        internal N.Matrix4x4 LocalMatrix =>
            N.Matrix4x4.CreateScale(localScale.N) * LocalRotation * N.Matrix4x4.CreateTranslation(localPosition.N);
        internal N.Matrix4x4 WorldMatrix => parent is null ? LocalMatrix : LocalMatrix * parent.WorldMatrix;
        internal N.Matrix4x4 WorldRotation => parent is null ? LocalRotation : LocalRotation * parent.WorldRotation;

        public Vector3 position
        {
            get => Vector3.From(WorldMatrix.Translation);
            set
            {
                if (parent is null) { localPosition = value; return; }
                localPosition = Vector3.From(N.Vector3.Transform(value.N, Inverse(parent.WorldMatrix)));
            }
        }

        public Vector3 eulerAngles
        {
            // Adds the parents' angles axis by axis; this agrees with Unity's composed rotation
            // only where the turns share one axis, such as 2D turns about z.
            get => parent is null ? localEulerAngles : localEulerAngles + parent.eulerAngles;
            set => localEulerAngles = parent is null ? value : value - parent.eulerAngles;
        }

        public Vector3 lossyScale
        {
            get
            {
                Vector3 s = localScale;
                for (Transform p = parent; p is not null; p = p.parent)
                    s = new Vector3(s.x * p.localScale.x, s.y * p.localScale.y, s.z * p.localScale.z);
                return s;
            }
        }

        public Vector3 up
        {
            get => TransformDirection(Vector3.up);
            // Only x and y of the value count, giving a turn about z; Unity's setter turns the up
            // axis toward the full vector.
            set => eulerAngles = new Vector3(0, 0, MathF.Atan2(-value.x, value.y) * Mathf.Rad2Deg);
        }

        public Vector3 TransformPoint(Vector3 p) => Vector3.From(N.Vector3.Transform(p.N, WorldMatrix));
        public Vector3 InverseTransformPoint(Vector3 p) => Vector3.From(N.Vector3.Transform(p.N, Inverse(WorldMatrix)));

        // A scale of z 0 (a 2D object given a Vector2 scale) leaves no inverse; x and y still map, as in Unity.
        static N.Matrix4x4 Inverse(N.Matrix4x4 m)
        {
            if (m.M33 == 0) m.M33 = 1;
            N.Matrix4x4.Invert(m, out N.Matrix4x4 inv);
            return inv;
        }
        public Vector3 TransformDirection(Vector3 d) => Vector3.From(N.Vector3.TransformNormal(d.N, WorldRotation));

        /// <summary>Moves along the object's own axes, as Unity's Space.Self.</summary>
        public void Translate(Vector3 translation) { position = position + TransformDirection(translation); }
        /// <summary>
        /// Adds the angles to the stored Euler angles; Unity composes the rotation as a quaternion
        /// in local space, which gives the same result only for turns about a single axis.
        /// </summary>
        public void Rotate(Vector3 eulers) { localEulerAngles = localEulerAngles + eulers; }

        public void SetParent(Transform newParent, bool worldPositionStays = true)
        {
            Vector3 pos = position, euler = eulerAngles, scale = lossyScale;
            parentTransform?.children.Remove(this);
            parentTransform = newParent;
            newParent?.children.Add(this);
            if (worldPositionStays)
            {
                position = pos;
                eulerAngles = euler;
                Vector3 ps = newParent is null ? Vector3.one : newParent.lossyScale;
                localScale = new Vector3(scale.x / ps.x, scale.y / ps.y, scale.z / ps.z);
            }
            Host.Refresh(gameObject);
        }

        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
    }

    /// <summary>
    /// Rect arithmetic of a UI transform. The size is offsetMax - offsetMin; rect is placed around
    /// the pivot, as Unity's rect is.
    /// </summary>
    public class RectTransform : Transform
    {
        public Vector2 pivot = new Vector2(0.5f, 0.5f);
        public Vector2 offsetMin;
        public Vector2 offsetMax;
        public Vector2 sizeDelta
        {
            get => offsetMax - offsetMin;
            set { offsetMin = new Vector2(-value.x * pivot.x, -value.y * pivot.y); offsetMax = offsetMin + value; }
        }
        public Rect rect
        {
            get { Vector2 s = sizeDelta; return new Rect(-pivot.x * s.x, -pivot.y * s.y, s.x, s.y); }
        }
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;
        public bool enabled
        {
            get => isEnabled;
            set { if (isEnabled == value) return; isEnabled = value; Host.Refresh(gameObject); }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal bool awoken, onEnableSent, started;

        public Coroutine StartCoroutine(IEnumerator routine) => Coroutines.Start(this, routine);
        public void StopCoroutine(Coroutine routine) => Coroutines.Stop(routine);
        public void StopAllCoroutines() => Coroutines.StopAll(this);
        public void Invoke(string methodName, float time) => Coroutines.Invoke(this, methodName, time);
    }

    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object waiting;
        internal float until;
        internal int frame;
        internal bool done;
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForSecondsRealtime
    {
        internal readonly float seconds;
        public WaitForSecondsRealtime(float time) { seconds = time; }
    }

    public sealed class WaitUntil
    {
        internal readonly Func<bool> predicate;
        public WaitUntil(Func<bool> predicate) { this.predicate = predicate; }
    }

    [AttributeUsage(AttributeTargets.Field)] public class PropertyAttribute : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
    /// <summary>
    /// The header text is dropped; Unity's attribute keeps it in its header field.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public sealed class HeaderAttribute : PropertyAttribute { public HeaderAttribute(string header) { } }
    [AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteInEditMode : Attribute { }
}
