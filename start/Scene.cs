// The start's scene: Unity loaded the game's main scene and set each script's inspector references;
// here it is built in code out of the game's real classes, with blank placeholders for art.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static partial class Scene
{
    /// <summary>
    /// Root of the shared managers, the menu, the carousel, the HUD and the levels container.
    /// PrintChanges reports changes only for objects directly under it or under the levels
    /// container.
    /// </summary>
    public static GameObject Managers;
    public static MainMenuManager Menu;
    public static MainLevelManager Main;
    public static LevelSelectorManager Selector;
    /// <summary>The level prefabs by class name (inactive; Instantiate copies them).</summary>
    public static readonly Dictionary<string, GameObject> Prefabs = new Dictionary<string, GameObject>();

    /// <summary>Width of one carousel item in world units; the carousel's centre is at the origin.</summary>
    public const float ItemWidth = 4;
    public const int CluePrice = 20, SolutionPrice = 40;
    /// <summary>Hearts on the HUD: a reminder's gift promises five.</summary>
    public const int MaxHearts = 5;

    /// <summary>Per level class, what its play needs beyond blank placeholders (positions, limits, tags).</summary>
    static readonly Dictionary<string, Action<Level>> Setups = new Dictionary<string, Action<Level>>();
    /// <summary>Fields ("Class.field") that a scene leaves empty: the game sets them in play (a drop target a trigger records).</summary>
    static readonly HashSet<string> Unset = new HashSet<string>
    {
        "Level.levelSelecorItem", "Level.prefab", "Level.clue", "Level.solution", // set by BuildLevel on the scene's copy
    };
    /// <summary>
    /// Runs once, before Scene is first used, so Setups and Unset hold every range's entries before
    /// any Build. A partial method that has no body compiles to nothing.
    /// </summary>
    static Scene() { Setups001To021(); Setups022To041(); Setups042To061(); Setups062To080(); Setups081To099(); }
    static partial void Setups001To021();
    static partial void Setups022To041();
    static partial void Setups042To061();
    static partial void Setups062To080();
    static partial void Setups081To099();

    /// <summary>The active object of that name (a copy's "(Clone)" left out), the newest first.</summary>
    public static GameObject Find(string name) =>
        Host.Objects.Where(g => g.activeInHierarchy && g.name.Replace("(Clone)", "") == name).LastOrDefault();

    /// <summary>
    /// One component per manager type. BuildObjects fills it and each Build empties it. GetShared
    /// reads it, and Placeholder hands these out, so a field of a manager's type points at that one
    /// instance.
    /// </summary>
    static readonly Dictionary<Type, Component> shared = new Dictionary<Type, Component>();

    /// <summary>Dalreza levels take numbers that no other level has (001-005 are free).</summary>
    static readonly Dictionary<string, string> dalrezaNumbers = new Dictionary<string, string>
    {
        ["Dalreza_Level_00_manager"] = "001", ["Dalreza_Level_03_manager"] = "003",
        ["Dalreza_Level_004_manager"] = "004", ["Dalreza_Level_025_manager"] = "005",
    };

    /// <summary>
    /// Other levels take the three characters after "Level_": "Level_081_manager" gives "081". Any
    /// name not among the four above needs at least nine characters. BuildObjects orders the levels
    /// by this string.
    /// </summary>
    public static string NumberOf(Type level) =>
        dalrezaNumbers.TryGetValue(level.Name, out string n) ? n : level.Name.Substring("Level_".Length, 3);

    /// <summary>Resets the engine and builds the main scene; the game's Awake and OnEnable run at the end.</summary>
    public static void Build(string saveFolder, bool android = false)
    {
        // Reset comes first because Phone.Reopen calls Build again on a running start. The old
        // scene's objects go, and shared and Prefabs, which still point at them, are emptied
        // below.
        Host.Reset();
        Application.version = "1.3";
        Application.persistentDataPath = saveFolder;
        System.IO.Directory.CreateDirectory(saveFolder);
        if (android) Application.platform = RuntimePlatform.Android;
        shared.Clear();
        Prefabs.Clear();
        Host.Load(BuildObjects);
    }

    static void BuildObjects()
    {
        // Tagged MainCamera so that Camera.main finds it.
        var camera = new GameObject("Main Camera") { tag = "MainCamera" };
        camera.AddComponent<Camera>();

        Managers = new GameObject("Managers");
        // Each manager's type maps to its component, so GetShared and Placeholder can look
        // managers up by type.
        foreach (Type t in new[] { typeof(MainMenuManager), typeof(MainLevelManager), typeof(AnalyticsManager), typeof(CoinManager),
            typeof(FreeCoinManager), typeof(LifeManager), typeof(ClueAndSolutionManager), typeof(SpinWheelManager), typeof(InAppStore),
            typeof(SelletixAndroidHelper), typeof(AudioManager), typeof(AdManager), typeof(NotificationManager), typeof(PlayClickSound) })
            shared[t] = Managers.AddComponent(t);
        Menu = (MainMenuManager)shared[typeof(MainMenuManager)];
        Main = (MainLevelManager)shared[typeof(MainLevelManager)];

        GameObject mainMenu = Child(Managers, "mainMenu");
        Menu.mainMenu = mainMenu;
        // Each menu object is a box placeholder at a fixed position, giving the menu's taps
        // something to hit.
        Menu.mosquitoFly = Box(Child(mainMenu, "mosquitoFly", new Vector2(-3, 5)), 1, 1);
        Menu.elephant = Box(Child(mainMenu, "elephant", new Vector2(-3, -4)), 2, 2);
        Menu.jalebShodMark = Box(Child(mainMenu, "jalebShodMark", new Vector2(3, -4)), 1, 1);
        foreach (Collider2D c in new[] { Menu.mosquitoFly, Menu.elephant, Menu.jalebShodMark }) c.tag = "no_click_sfx"; // they play their own sound
        Menu.mosquitoSecondPos = new Vector2(2, 5);
        Menu.mosquitoThirdPos = new Vector2(2, -6);
        Menu.mosquitoMoveSpeed = 25;
        Menu.mosquitoFallSpeed = 25;
        Menu.encodePassword = "save";
        // One container serves both managers. Each level copy and its clue and solution go under
        // it.
        Main.levelsContainer = Menu.levelsContainer = Child(Managers, "levelsContainer");
        // The coin count at the top of the screen; level 013 takes a press on it as a number.
        var hud = Child(Managers, "coinNumber", new Vector2(3, 7), typeof(RTLTMPro.RTLTextMeshPro));
        Box(hud, 2, 1);
        hud.tag = "coin_number";
        GetShared<CoinManager>().txtCoinNumber = hud.GetComponent<RTLTMPro.RTLTextMeshPro>();
        GetShared<SelletixAndroidHelper>().packageName = "com.example.puzzle";
        var ads = GetShared<AdManager>();
        ads.TAPSELL_Rewarded_ZONE_ID = "rewarded"; ads.TAPSELL_Interstitial_ZONE_ID = "interstitial"; ads.TAPSELL_Standard_Banner_ZONE_ID = "banner";
        ads.TAPLIGH_Rewarded_ZONE_ID = "rewarded"; ads.TAPLIGH_Interstitial_ZONE_ID = "interstitial"; ads.TAPLIGH_Standard_Banner_ZONE_ID = "banner";

        Selector = BuildCarousel(Managers);
        shared[typeof(LevelSelectorManager)] = Selector;
        // askForVote is built by hand rather than by Child, so it has no sprite or animator. It is
        // hidden only at the end of BuildObjects, after Fill has walked it.
        var vote = new GameObject("askForVote");
        vote.transform.SetParent(Managers.transform, false);
        var askForVote = vote.AddComponent<AskForVote>();
        shared[typeof(AskForVote)] = askForVote;
        Selector.askForVote = askForVote;
        // Five 1.5x1.5 stars two units apart, from x -4 (i = 0) to x 4 (i = 4), leaving a 0.5 gap
        // between neighbouring boxes.
        askForVote.starsCollider = Enumerable.Range(0, 5).Select(i => Box(Child(vote, "star" + i, new Vector2(-4 + 2 * i, 0)), 1.5f, 1.5f)).ToArray();
        askForVote.moods = Enumerable.Range(0, 5).Select(i => Child(vote, "mood" + i)).ToArray();
        // Child gives every placeholder an Animator, so each heart has one to return. MaxHearts
        // sets how many hearts there are.
        GetShared<LifeManager>().hearts = Enumerable.Range(0, MaxHearts).Select(i => Child(Managers, "heart" + i).GetComponent<Animator>()).ToArray();
        GetShared<AudioManager>().punch = Enumerable.Range(0, 3).Select(i => Sound(Child(Managers, "punch" + i))).ToArray();
        GetShared<AudioManager>().explosion = Enumerable.Range(0, 3).Select(i => Sound(Child(Managers, "explosion" + i))).ToArray();
        GetShared<AudioManager>().girlCrySounds = Enumerable.Range(0, 2).Select(i => Sound(Child(Managers, "girlCry" + i))).ToArray();
        GetShared<AudioManager>().mosquitoFly = Sound(Child(Managers, "mosquitoFlySFX")); // the menu's objects have the plain names
        GetShared<AudioManager>().elephant = Sound(Child(Managers, "elephantSFX"));
        GetShared<FreeCoinManager>().inGameFreeCoin = Child(Main.levelsContainer, "inGameFreeCoin"); // hidden with the level

        var levels = new List<Level>();
        // Takes every concrete Level subclass in the game's assembly in NumberOf order. That order
        // sets both Main.levels and the order of the carousel items that BuildLevel adds.
        foreach (Type type in typeof(Level).Assembly.GetTypes().Where(t => t.IsSubclassOf(typeof(Level)) && !t.IsAbstract).OrderBy(NumberOf))
            levels.Add(BuildLevel(type));
        Main.levels = levels.ToArray();
        // Made after every level, so it is the last item in the items container.
        Main.updateIsComing = CarouselItem("updateIsComing");

        // Runs after the levels are built, so an empty manager field typed as a level gets one
        // found in the tree instead of a new object. It also supplies Selector.slider.
        Fill(Managers);
        // The carousel's handlers, as the engine's scene registers them.
        Selector.scrollRect.onValueChanged.AddPersistentListener(Selector, "OnSliderValueChange");
        // BuildCarousel never sets the slider. It holds the placeholder Fill gave it, which is why
        // these listeners come after Fill.
        Selector.slider.onValueChanged.AddPersistentListener(Selector, "OnSliderValueChanged");
        // Each name in Closed is checked against every manager. A manager with no public field of
        // that name, or whose field is not a GameObject, is left alone.
        foreach (string name in Closed) foreach (Component c in shared.Values.Distinct()) Close(c, name);
        vote.SetActive(false);
    }

    /// <summary>Dialogs and displays that the scene starts with hidden.</summary>
    static readonly string[] Closed = { "pauseLevelDialog", "exitDialog", "aboutUsDialog", "newUpdateDialog", "heartsFinishedDialog",
        "winHandClap", "errorObject", "returnToGameDialog", "noInternetDialog", "noAnswerNotice", "inGameFreeCoin", "bannerAdGameobject",
        "spinWheel", "specialOfferDialog" };

    static void Close(Component c, string field)
    {
        // GetField given only a name finds public fields, so a private dialog field is not closed.
        if (c.GetType().GetField(field)?.GetValue(c) is GameObject g) g.SetActive(false);
    }

    static LevelSelectorManager BuildCarousel(GameObject parent)
    {
        var go = new GameObject("levelSelector");
        go.transform.SetParent(parent.transform, false);
        var selector = go.AddComponent<LevelSelectorManager>();
        selector.itemsWidth = ItemWidth;
        var view = Child(go, "scrollRect", ui: typeof(ScrollRect));
        ((RectTransform)view.transform).sizeDelta = new Vector2(2 * ItemWidth, ItemWidth);
        Box(view, 2 * ItemWidth, ItemWidth);
        selector.scrollRect = view.GetComponent<ScrollRect>();
        var content = Child(view, "itemsContainer", ui: typeof(RectTransform));
        ((RectTransform)content.transform).pivot = new Vector2(0, 0.5f);
        selector.itemsContainer = content.transform;
        selector.scrollRect.content = (RectTransform)content.transform;
        // Side boxes are half an item wide and centred one item out. The right one spans x 3 to 5,
        // overlapping the view's last unit, whose edge is at 4.
        selector.leftCollider = Box(Child(go, "leftCollider", new Vector2(-ItemWidth, 0)), ItemWidth / 2, ItemWidth);
        selector.rightCollider = Box(Child(go, "rightCollider", new Vector2(ItemWidth, 0)), ItemWidth / 2, ItemWidth);
        var blocker = Child(go, "touchBlocker", new Vector2(0, 0));
        blocker.tag = "touchBlocker";
        // A 16x8 box that covers the whole carousel; it starts hidden.
        Box(blocker, 4 * ItemWidth, 2 * ItemWidth);
        blocker.SetActive(false);
        selector.touchBlocker = blocker;
        return selector;
    }

    static LevelSelectorItem CarouselItem(string name)
    {
        var go = Child(Selector.itemsContainer.gameObject, name);
        // Items are 3.6 units square, 0.9 of ItemWidth.
        Box(go, ItemWidth * 0.9f, ItemWidth * 0.9f);
        var item = go.AddComponent<LevelSelectorItem>();
        item.levelLock = Child(go, "lock").GetComponent<Animator>();
        item.levelPlay = Child(go, "play");
        item.levelTick = Child(go, "tick");
        go.SetActive(false);
        return item;
    }

    static Level BuildLevel(Type type)
    {
        var prefab = new GameObject(type.Name);
        // The prefab is made inactive before its Level is added, so Unity does not run the
        // component's Awake on it, and Instantiate makes an inactive copy.
        prefab.SetActive(false);
        var level = (Level)prefab.AddComponent(type);
        // The number is set on the prefab, so the copy made below carries it too.
        level.levelNumber = NumberOf(type);
        Prefabs[type.Name] = prefab;
        Fill(prefab);
        // A level with setup steps is filled again, because the steps can add components, children
        // and arrays with empty fields.
        if (Setups.TryGetValue(type.Name, out Action<Level> setup)) { setup(level); Fill(prefab); }

        // The copy goes under levelsContainer at the origin. The prefab stays in Prefabs and in
        // the copy's prefab field.
        Level scene = Object.Instantiate(prefab, Vector3.zero, Quaternion.identity, Main.levelsContainer.transform).GetComponent<Level>();
        scene.prefab = prefab;
        // These four fields are in Unset, so only the copy holds them: its carousel item, and its
        // clue and solution, named by number and hidden.
        scene.levelSelecorItem = CarouselItem("item" + level.levelNumber);
        scene.clue = Child(Main.levelsContainer, "clue" + level.levelNumber);
        scene.solution = Child(Main.levelsContainer, "solution" + level.levelNumber);
        scene.clue.SetActive(false);
        scene.solution.SetActive(false);
        scene.cluePrice = CluePrice;
        scene.solutionPrice = SolutionPrice;
        return scene;
    }

    // ---- placeholders ----

    /// <summary>A blank placeholder object: a sprite with an animator (or a UI object), under parent.</summary>
    public static GameObject Child(GameObject parent, string name, Vector2 position = default, Type ui = null)
    {
        var go = new GameObject(name);
        // A UI placeholder gets its RectTransform before parenting, in place of the plain
        // Transform.
        if (ui != null) go.AddComponent<RectTransform>();
        go.transform.SetParent(parent.transform, false);
        go.transform.localPosition = position;
        // Every placeholder draws a sprite named after it and has an Animator, whatever type it is
        // for.
        go.AddComponent<SpriteRenderer>().sprite = new Sprite(name);
        go.AddComponent<Animator>();
        if (ui != null && ui != typeof(RectTransform)) go.AddComponent(ui);
        return go;
    }

    /// <summary>Gives an object a box collider of the given size, for taps and triggers.</summary>
    public static BoxCollider2D Box(GameObject go, float width, float height, bool trigger = false)
    {
        // An existing box is reused and resized. isTrigger is set on each call, so a later call
        // without true makes the box solid again.
        var box = go.GetComponent<BoxCollider2D>() ?? go.AddComponent<BoxCollider2D>();
        box.size = new Vector2(width, height);
        box.isTrigger = trigger;
        return box;
    }

    /// <summary>A draggable object: its MovableCollider with canMove on, and the tag its targets check.</summary>
    static T Mover<T>(GameObject go, string tag = "Untagged") where T : MovableCollider
    {
        // Untagged is the default, so a call without a tag replaces any earlier tag.
        go.tag = tag;
        var mover = go.GetComponent<T>() ?? go.AddComponent<T>();
        mover.canMove = true;
        return mover;
    }

    static AudioSource Sound(GameObject go)
    {
        var source = go.AddComponent<AudioSource>();
        source.clip = new AudioClip(1);
        return source;
    }

    public static T GetShared<T>() where T : Component => (T)shared[typeof(T)];

    static bool IsUi(Type t) => t.Namespace == "UnityEngine.UI" || t.Namespace == "RTLTMPro" || t == typeof(RectTransform) || t == typeof(Canvas);

    /// <summary>
    /// Gives each inspector reference that a script under root leaves unset a blank placeholder of
    /// the field's type: a shared manager where the type is one, the level's own script where the
    /// tree has it, else a new child object; arrays get one element unless set before.
    /// </summary>
    public static void Fill(GameObject root)
    {
        // Breadth-first over root and everything under it. Only components from the game's
        // assembly are filled, so engine components keep their fields.
        var queue = new Queue<GameObject>();
        queue.Enqueue(root);
        while (queue.Count > 0)
        {
            GameObject go = queue.Dequeue();
            foreach (Component c in go.GetComponents<Component>())
            {
                if (c.GetType().Assembly != typeof(Level).Assembly) continue;
                foreach (FieldInfo f in Fields(c.GetType()))
                {
                    // Skipped fields are named by the class that declares them, so an entry for
                    // Level covers every level subclass.
                    if (Unset.Contains(f.DeclaringType.Name + "." + f.Name)) continue;
                    Type ft = f.FieldType;
                    if (ft.IsArray && typeof(Object).IsAssignableFrom(ft.GetElementType()))
                    {
                        // A null array becomes one element. An array that a setup sized keeps its
                        // length: new Transform[5] gets five placeholders, named bees0 to bees4.
                        var array = (Array)f.GetValue(c) ?? Array.CreateInstance(ft.GetElementType(), 1);
                        for (int i = 0; i < array.Length; i++)
                            if (!(Object)array.GetValue(i)) array.SetValue(Placeholder(ft.GetElementType(), f.Name + i, c, false), i);
                        f.SetValue(c, array);
                    }
                    else if (typeof(Object).IsAssignableFrom(ft) && !(Object)f.GetValue(c))
                        f.SetValue(c, Placeholder(ft, f.Name, c, true));
                }
            }
            // Children are read after this object's fields are filled, so placeholders just made
            // under it are queued and filled in turn.
            foreach (Transform t in Children(go)) queue.Enqueue(t.gameObject);
        }
    }

    static IEnumerable<FieldInfo> Fields(Type type)
    {
        // Walks from the type up to MonoBehaviour but not into it. DeclaredOnly stops inherited
        // fields from being listed twice, and private fields count only with SerializeField, as in
        // the inspector.
        for (Type t = type; t != typeof(MonoBehaviour); t = t.BaseType)
            foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                if ((f.IsPublic || f.GetCustomAttribute<SerializeField>() != null) && f.GetCustomAttribute<HideInInspector>() == null)
                    yield return f;
    }

    static Object Placeholder(Type type, string name, Component owner, bool reuse)
    {
        if (type == typeof(Sprite)) return new Sprite(name);
        if (type == typeof(AudioClip)) return new AudioClip(1);
        // A manager is returned for its own type or for a base type from the game's assembly. The
        // assembly check keeps a field typed, say, MonoBehaviour from getting a manager.
        foreach (var s in shared)
            if (type.IsAssignableFrom(s.Key) && type.Assembly == s.Key.Assembly) return s.Value;
        GameObject root = owner.gameObject;
        while (root.transform.parent != null) root = root.transform.parent.gameObject;
        // For a single field typed as a level, the first match found depth-first from the topmost
        // object is returned. So a script's field for its level gets that level's own script,
        // since the script sits on the root.
        if (reuse && typeof(Level).IsAssignableFrom(type) && FindInTree(root, type) is Component found) return found;
        // Otherwise a new child of the owner is made, named after the field, as a UI object when
        // the type is one.
        var go = Child(owner.gameObject, name, ui: IsUi(type) ? type : null);
        if (type == typeof(GameObject)) return go;
        if (type == typeof(AudioSource)) return Sound(go);
        if (type == typeof(Collider2D)) return Box(go, 1, 1);
        // A SpriteRenderer or Animator that Child already added is returned rather than added
        // twice.
        return go.GetComponent(type) ?? go.AddComponent(type);
    }

    static Component FindInTree(GameObject go, Type type)
    {
        foreach (Component c in go.GetComponents<Component>()) if (type.IsInstanceOfType(c)) return c;
        foreach (Transform t in Children(go)) if (FindInTree(t.gameObject, type) is Component c) return c;
        return null;
    }

    static IEnumerable<Transform> Children(GameObject go) => Enumerable.Range(0, go.transform.childCount).Select(go.transform.GetChild).ToList();
}
