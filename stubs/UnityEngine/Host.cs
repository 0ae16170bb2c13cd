// Stand-in for the Unity engine: the HOST's part, which is not Unity API. It keeps the scene,
// sends the messages Unity sends (found by reflection, private ones too), steps frames on its own
// clock (nothing sleeps), feeds the player's input and application pause/quit, and runs the 2D
// physics queries and trigger messages that the game's scripts rely on.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        /// <summary>Seconds each frame advances the clock by (scaled by Time.timeScale).</summary>
        public static float FrameStep = 0.02f;
        /// <summary>Whether Debug.Log lines are also printed to the console.</summary>
        public static bool Echo = true;
        public static readonly List<string> Log = new List<string>();
        /// <summary>Exceptions thrown by the game's messages and coroutines; Unity logs and goes on.</summary>
        public static readonly List<Exception> Errors = new List<Exception>();
        public static bool QuitRequested;
        /// <summary>
        /// What the game changed that a player sees or hears, in order: an object shown or hidden,
        /// an animation triggered, a sprite or colour given, a sound played. The start prints and
        /// empties it; building a scene or a copy adds nothing.
        /// </summary>
        public static readonly List<(GameObject obj, string change)> Changes = new List<(GameObject, string)>();
        public static int SdkInt = 30;

        /// <summary>Every object in the scene, oldest first.</summary>
        public static IEnumerable<GameObject> Objects => objects;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Collider2D> colliders = new List<Collider2D>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        static readonly List<Action> nextFrame = new List<Action>();
        static readonly HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();
        static Collider2D hovered, pressed;
        static MonoBehaviour pointerHovered, pointerPressed;
        internal static int loading;
        static int created;

        /// <summary>Empties the scene and restores the clock, input and settings to their defaults (PlayerPrefs stay, as on a phone).</summary>
        public static void Reset()
        {
            objects.Clear(); behaviours.Clear(); colliders.Clear(); destroyQueue.Clear(); nextFrame.Clear();
            contacts.Clear(); Coroutines.Clear(); Log.Clear(); Errors.Clear(); Changes.Clear();
            hovered = pressed = null; pointerHovered = pointerPressed = null;
            loading = 0; QuitRequested = false; SdkInt = 30;
            Time.Reset(); Input.Reset(); Random.InitState(1);
            Application.Reset();
        }

        /// <summary>Builds a scene: nothing is awoken until build returns, as when Unity loads a scene.</summary>
        public static void Load(Action build)
        {
            loading++;
            try { build(); } finally { loading--; }
            foreach (GameObject g in objects.ToArray()) Refresh(g, false);
        }

        /// <summary>Runs an action at the start of the next frame (used by the service stand-ins to answer).</summary>
        public static void RunNextFrame(Action action) { nextFrame.Add(action); }

        internal static void Changed(GameObject g, string change) { if (loading == 0) Changes.Add((g, change)); }

        internal static void Register(GameObject g) { g.order = created++; objects.Add(g); }
        internal static void Register(Component c)
        {
            if (c is MonoBehaviour mb) behaviours.Add(mb);
            if (c is Collider2D col) colliders.Add(col);
        }

        /// <summary>
        /// Sends Awake, OnEnable and OnDisable to the behaviours under g whose active and enabled
        /// state changed, and stops the coroutines of the objects that became inactive.
        /// </summary>
        internal static void Refresh(GameObject g, bool recurse = true)
        {
            if (loading > 0 || g is null) return;
            bool active = g.activeInHierarchy;
            foreach (Component c in g.components.ToArray())
            {
                if (c is not MonoBehaviour mb || mb.destroyed) continue;
                if (active && !mb.awoken) { mb.awoken = true; Send(mb, "Awake"); }
                bool on = active && mb.enabled && !mb.destroyed;
                if (on && !mb.onEnableSent) { mb.onEnableSent = true; Send(mb, "OnEnable"); }
                else if (!on && mb.onEnableSent) { mb.onEnableSent = false; Send(mb, "OnDisable"); }
                if (!g.activeInHierarchy) Coroutines.StopAll(mb);
            }
            if (recurse)
                foreach (Transform t in g.transform.children.ToArray()) Refresh(t.gameObject);
        }

        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        internal static MethodInfo Find(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out MethodInfo m)) return m;
            for (Type t = type; t != null && m == null && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (MethodInfo mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (mi.Name == name) { m = mi; break; }
            return methods[(type, name)] = m;
        }

        /// <summary>Calls a message if the behaviour declares it; an exception is logged, as Unity does.</summary>
        internal static void Send(MonoBehaviour mb, string name, params object[] args)
        {
            MethodInfo m = Find(mb.GetType(), name);
            if (m == null) return;
            object result = Call(mb, m, m.GetParameters().Length == 0 ? null : args);
            if (result is System.Collections.IEnumerator e) mb.StartCoroutine(e);
        }

        internal static object Call(object target, MethodInfo m, object[] args)
        {
            try { return m.Invoke(target, args); }
            catch (TargetInvocationException e) { Fail(e.InnerException, target + "." + m.Name); return null; }
        }

        internal static void Fail(Exception e, string where)
        {
            Errors.Add(e);
            Debug.Log("Exception in " + where + ": " + e);
        }

        static void SendToObject(GameObject g, string name, params object[] args)
        {
            foreach (Component c in g.components.ToArray())
                if (c is MonoBehaviour mb && !mb.destroyed && g.activeInHierarchy) Send(mb, name, args);
        }

        static bool Running(MonoBehaviour mb) => !mb.destroyed && mb.enabled && mb.gameObject.activeInHierarchy;

        // ---- frames ----

        /// <summary>Runs one frame: physics, mouse messages, Start, Update, coroutines, then destroys.</summary>
        public static void Frame()
        {
            Time.Advance(FrameStep);
            Action[] actions = nextFrame.ToArray();
            nextFrame.Clear();
            foreach (Action a in actions)
            {
                try { a(); } catch (Exception e) { Fail(e, "host action"); }
            }
            Physics();
            Pointer();
            foreach (MonoBehaviour mb in behaviours.ToArray())
                if (!mb.started && Running(mb)) { mb.started = true; Send(mb, "Start"); }
            foreach (MonoBehaviour mb in behaviours.ToArray())
                if (mb.started && Running(mb)) Send(mb, "Update");
            Coroutines.Step();
            FlushDestroyed();
            Input.EndFrame();
        }

        public static void Frames(int count) { for (int i = 0; i < count; i++) Frame(); }

        /// <summary>Runs frames until the given seconds have passed on the unscaled clock.</summary>
        public static void Wait(float seconds)
        {
            float end = Time.unscaledTime + seconds - FrameStep / 2;
            do Frame(); while (Time.unscaledTime < end);
        }

        static void FlushDestroyed()
        {
            while (destroyQueue.Count > 0)
            {
                Object[] queue = destroyQueue.ToArray();
                destroyQueue.Clear();
                foreach (Object o in queue)
                {
                    if (o.destroyed) continue;
                    if (o is GameObject g) DestroyTree(g);
                    else if (o is Component c) { DestroyComponent(c); c.gameObject.components.Remove(c); }
                    else o.destroyed = true;
                }
            }
            objects.RemoveAll(g => g.destroyed);
            behaviours.RemoveAll(b => b.destroyed);
            colliders.RemoveAll(c => c.destroyed);
        }

        static void DestroyTree(GameObject g)
        {
            g.transform.parentTransform?.children.Remove(g.transform);
            g.transform.parentTransform = null;
            Mark(g);
        }

        static void Mark(GameObject g)
        {
            foreach (Transform t in g.transform.children.ToArray()) Mark(t.gameObject);
            foreach (Component c in g.components) DestroyComponent(c);
            g.destroyed = true;
        }

        static void DestroyComponent(Component c)
        {
            if (c is MonoBehaviour mb)
            {
                if (mb.onEnableSent) { mb.onEnableSent = false; Send(mb, "OnDisable"); }
                Coroutines.StopAll(mb);
            }
            c.destroyed = true;
        }

        // ---- input ----

        public static void MouseDown(Vector2 position) { Input.mousePosition = position; Input.mouseHeld = true; Input.mouseDown = true; }
        public static void MouseMove(Vector2 position) { Input.mousePosition = position; }
        public static void MouseUp() { Input.mouseHeld = false; Input.mouseUp = true; }

        /// <summary>A press and a release at one point, one frame each.</summary>
        public static void Tap(Vector2 position)
        {
            MouseDown(position); Frame();
            MouseUp(); Frame();
        }

        /// <summary>Presses at from, moves to to in the given number of frames, then releases.</summary>
        public static void Drag(Vector2 from, Vector2 to, int steps = 10)
        {
            MouseDown(from); Frame();
            for (int i = 1; i <= steps; i++) { MouseMove(Vector2.Lerp(from, to, i / (float)steps)); Frame(); }
            MouseUp(); Frame();
        }

        /// <summary>Sets a finger for the next frame. After it, Began and Moved become Stationary and Ended fingers lift.</summary>
        public static void Touch(int fingerId, TouchPhase phase, Vector2 position) => Input.SetTouch(fingerId, phase, position);
        public static void Key(KeyCode key) { Input.keysDown.Add(key); }
        public static void Acceleration(Vector3 value) { Input.acceleration = value; }

        /// <summary>The application sent to the background (true) or back (false).</summary>
        public static void ApplicationPause(bool pause) => Broadcast("OnApplicationPause", pause);
        public static void ApplicationQuit() => Broadcast("OnApplicationQuit");

        static void Broadcast(string name, params object[] args)
        {
            foreach (MonoBehaviour mb in behaviours.ToArray())
                if (!mb.destroyed && mb.gameObject.activeInHierarchy) Send(mb, name, args);
        }

        // ---- physics and pointer ----

        internal static List<Collider2D> Hits(Vector2 point)
        {
            var hits = new List<Collider2D>();
            foreach (Collider2D c in colliders)
                if (c.Active && c.Contains(point)) hits.Add(c);
            // Lowest z first, as Unity documents; among equals the newest object is on top.
            hits.Sort((a, b) =>
            {
                int z = a.transform.position.z.CompareTo(b.transform.position.z);
                return z != 0 ? z : b.gameObject.order.CompareTo(a.gameObject.order);
            });
            return hits;
        }

        static void Physics()
        {
            var active = new List<Collider2D>();
            foreach (Collider2D c in colliders) if (c.Active) { c.UpdateBounds(); active.Add(c); }
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < active.Count; i++)
                for (int j = i + 1; j < active.Count; j++)
                {
                    Collider2D a = active[i], b = active[j];
                    if (a.gameObject == b.gameObject || !a.Overlaps(b)) continue;
                    var key = a.gameObject.order < b.gameObject.order ? (a, b) : (b, a);
                    now.Add(key);
                    bool trigger = a.isTrigger || b.isTrigger;
                    bool began = !contacts.Contains(key);
                    if (trigger)
                    {
                        string msg = began ? "OnTriggerEnter2D" : "OnTriggerStay2D";
                        SendToObject(a.gameObject, msg, b);
                        SendToObject(b.gameObject, msg, a);
                    }
                    else if (began)
                    {
                        SendToObject(a.gameObject, "OnCollisionEnter2D", new Collision2D(b, a));
                        SendToObject(b.gameObject, "OnCollisionEnter2D", new Collision2D(a, b));
                    }
                }
            foreach (var key in contacts)
            {
                if (now.Contains(key) || !(key.Item1.isTrigger || key.Item2.isTrigger)) continue;
                if (key.Item1) SendToObject(key.Item1.gameObject, "OnTriggerExit2D", key.Item2);
                if (key.Item2) SendToObject(key.Item2.gameObject, "OnTriggerExit2D", key.Item1);
            }
            contacts.Clear();
            contacts.UnionWith(now);
        }

        /// <summary>OnMouseDown/Up/Exit for the collider under the pointer, and the EventSystems pointer handlers of UI objects.</summary>
        static void Pointer()
        {
            Vector2 p = Input.mousePosition;
            List<Collider2D> hits = Hits(p);
            Collider2D top = hits.Count > 0 ? hits[0] : null;
            if (top != hovered)
            {
                if (hovered) SendToObject(hovered.gameObject, "OnMouseExit");
                hovered = top;
            }
            if (Input.GetMouseButtonDown(0) && top) { pressed = top; SendToObject(top.gameObject, "OnMouseDown"); }
            if (Input.GetMouseButtonUp(0) && pressed) { SendToObject(pressed.gameObject, "OnMouseUp"); pressed = null; }

            MonoBehaviour ui = null;
            foreach (MonoBehaviour mb in behaviours)
                if (mb is EventSystems.IEventSystemHandler && Running(mb) && mb.transform is RectTransform rt
                    && rt.rect.Contains(rt.InverseTransformPoint(p)) && (ui == null || mb.gameObject.order > ui.gameObject.order))
                    ui = mb;
            var data = new EventSystems.PointerEventData { position = p };
            if (ui != pointerHovered)
            {
                if (pointerHovered is EventSystems.IPointerExitHandler exit && pointerHovered) exit.OnPointerExit(data);
                pointerHovered = ui;
                if (ui is EventSystems.IPointerEnterHandler enter) enter.OnPointerEnter(data);
            }
            if (Input.GetMouseButtonDown(0) && ui is EventSystems.IPointerDownHandler down) { pointerPressed = ui; down.OnPointerDown(data); }
            if (Input.GetMouseButtonUp(0) && pointerPressed is EventSystems.IPointerUpHandler up && pointerPressed) { up.OnPointerUp(data); pointerPressed = null; }

            foreach (MonoBehaviour mb in behaviours.ToArray())
                if (mb is UI.ScrollRect sr && Running(sr)) sr.Drag(p, hits);
        }
    }
}
