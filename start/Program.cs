// The start: builds the main scene, runs the frame loop and feeds a player's input, one command a
// line from standard input. It prints the game's Debug.Log lines and what the player sees change.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Program
{
    const string Help = "commands: tap <object>|<x> <y>; drag <object> <x> <y>; touch <finger> <began|moved|ended> <x> <y>; " +
        "tilt <x> <y> <z>; press <object> <method> [arg]; type <object> <text>; slide <object> <value>; key escape; wait <seconds>; " +
        "pause; resume; quit; reopen <hours> [reminder]";

    public static int Main(string[] args)
    {
        bool android = args.Contains("--android");
        string saves = Path.GetFullPath(args.SkipWhile(a => a != "--saves").Skip(1).FirstOrDefault() ?? "saves");
        Scene.Build(saves, android);
        Phone.Options(args);
        Console.WriteLine("Game started" + (android ? " as an Android phone" : "") + "; saves in " + saves + ". " + Help);
        Host.Frame();
        Host.Changes.Clear();
        var seen = Shown();
        string line;
        while ((line = Console.ReadLine()) != null && !Host.QuitRequested)
        {
            string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (w.Length == 0 || w[0].StartsWith("#")) continue;
            Console.WriteLine("> " + line);
            try
            {
                if (w[0] == "quit") { Host.ApplicationQuit(); break; }
                Run(w);
            }
            catch (Exception e) { Console.WriteLine("! " + (e.InnerException ?? e).Message); }
            PrintChanges();
            var now = Shown();
            foreach (string s in now.Except(seen)) Console.WriteLine("  shown: " + s);
            foreach (string s in seen.Except(now)) Console.WriteLine("  hidden: " + s);
            seen = now;
        }
        return 0;
    }

    static float F(string s) => float.Parse(s, CultureInfo.InvariantCulture);

    static GameObject Obj(string name) => Scene.Find(name) ?? throw new ArgumentException("no active object named " + name);

    static Vector2 At(GameObject go)
    {
        Collider2D c = go.GetComponent<Collider2D>();
        return go.transform.TransformPoint(c ? c.offset : Vector2.zero);
    }

    static void Run(string[] w)
    {
        switch (w[0])
        {
            case "tap": Host.Tap(w.Length > 2 ? new Vector2(F(w[1]), F(w[2])) : At(Obj(w[1]))); break;
            case "drag": Host.Drag(At(Obj(w[1])), new Vector2(F(w[2]), F(w[3]))); break;
            case "touch":
                Host.Touch(int.Parse(w[1]), Enum.Parse<TouchPhase>(w[2], true), new Vector2(F(w[3]), F(w[4])));
                Host.Frame();
                break;
            case "tilt": Host.Acceleration(new Vector3(F(w[1]), F(w[2]), F(w[3]))); Host.Frame(); break;
            case "press": Host.Frame(); Press(Obj(w[1]), w[2], w.Skip(3).FirstOrDefault()); Host.Frame(); break;
            case "type": Obj(w[1]).GetComponent<UnityEngine.UI.InputField>().text = string.Join(' ', w.Skip(2)); Host.Frame(); break;
            case "slide": Obj(w[1]).GetComponent<UnityEngine.UI.Slider>().value = F(w[2]); Host.Frame(); break;
            case "key": Host.Key(KeyCode.Escape); Host.Frame(); break;
            case "wait": Host.Wait(F(w[1])); break;
            case "pause": Host.ApplicationPause(true); Host.Frame(); break;
            case "resume": Host.ApplicationPause(false); Host.Frame(); break;
            case "reopen": Phone.Reopen(F(w[1]), w.Length > 2 ? int.Parse(w[2]) : -1); break;
            default: Console.WriteLine(Help); break;
        }
    }

    /// <summary>
    /// Calls the method as a UI button or an animation event would, with its argument converted:
    /// on the object's scripts or, for a button that the inspector points at its level or
    /// manager, on the nearest object above it that has the method. Only a shown object is pressed.
    /// </summary>
    public static void Press(GameObject go, string method, string arg)
    {
        if (!go.activeInHierarchy) throw new ArgumentException(go.name + " is not shown");
        for (Transform t = go.transform; t != null; t = t.parent)
            foreach (MonoBehaviour mb in t.gameObject.GetComponents<MonoBehaviour>())
            {
                MethodInfo m = mb.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                if (m == null) continue;
                object[] args = m.GetParameters().Select(p => Convert(p.ParameterType, arg)).ToArray();
                m.Invoke(mb, args);
                return;
            }
        throw new ArgumentException(go.name + " has no method " + method);
    }

    static object Convert(Type type, string arg)
    {
        if (type == typeof(GameObject)) return Obj(arg);
        if (typeof(Component).IsAssignableFrom(type)) return Obj(arg).GetComponent(type);
        return System.Convert.ChangeType(arg, type, CultureInfo.InvariantCulture);
    }

    /// <summary>The screens and dialogs, which Shown lists.</summary>
    static bool IsScreen(GameObject g) => g.name.EndsWith("Dialog") || g.name.StartsWith("Level") || g.name.StartsWith("Dalreza")
        || g.name == "mainMenu" || g.name == "levelSelector" || g.name == "askForVote" || g.name == "winHandClap" || g.name == "errorObject";

    /// <summary>
    /// Prints what the game changed in the level and on the displays over it (the guide, the free
    /// coin, the spin wheel...), the objects under the managers, and every sound, one line each.
    /// </summary>
    static void PrintChanges()
    {
        foreach (var (g, change) in Host.Changes.Distinct())
        {
            // An object hidden and shown again within the command has not changed.
            var toggles = Host.Changes.Where(c => c.obj == g && (c.change == "shown" || c.change == "hidden")).ToList();
            if (toggles.Any(c => c.change == change) && (toggles[0].change != change || toggles[^1].change != change)) continue;
            bool seen = g && !IsScreen(g) && (g.transform.parent == Scene.Managers.transform || Under(g, Scene.Main.levelsContainer));
            int kindEnd = (change + " ").IndexOf(' ');
            if (change == "sound" || seen)
                Console.WriteLine("  " + change.Substring(0, kindEnd) + ": " + g.name.Replace("(Clone)", "") + change.Substring(kindEnd));
        }
        Host.Changes.Clear();
    }

    static bool Under(GameObject g, GameObject root)
    {
        for (Transform t = g.transform; t != null; t = t.parent)
            if (t.gameObject == root) return true;
        return false;
    }

    /// <summary>What the player sees: the open screens and dialogs, hearts, coins and levels done.</summary>
    static HashSet<string> Shown()
    {
        var shown = new HashSet<string>(Host.Objects.Where(g => g.activeInHierarchy && g.transform.parent != null && IsScreen(g))
            .Select(g => g.name.Replace("(Clone)", "")));
        shown.Add("hearts " + Scene.GetShared<LifeManager>().GetHearts());
        shown.Add("coins " + Scene.GetShared<CoinManager>().GetCoins());
        shown.Add("levels done " + BayatGames.SaveGameFree.SaveGame.Load<int>("lvl_done_cnt", 0));
        if (TapsellPlusSDK.TapsellPlus.HostBannerShown) shown.Add("banner ad");
        return shown;
    }
}
