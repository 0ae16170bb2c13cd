// Shared test steps: each test builds the start's own scene and plays it through the host, as a
// player would.
using System;
using System.IO;
using BayatGames.SaveGameFree;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class Play : IDisposable
{
    protected static readonly string Saves = Path.Combine(Path.GetTempPath(), "puzzle-game-tests-" + Environment.ProcessId);

    protected Play() => Start();

    /// <summary>Builds the scene and runs its first frame; a fresh install unless keepSaves.</summary>
    protected static void Start(bool android = false, bool keepSaves = false)
    {
        if (!keepSaves)
        {
            if (Directory.Exists(Saves)) Directory.Delete(Saves, true);
            Unity.Notifications.Android.AndroidNotificationCenter.HostReset();
        }
        TapsellPlusSDK.TapsellPlus.HostReset();
        Tapligh.Reward.HostReset();
        TaplighNative.Native.HostReset();
        Host.Echo = false;
        Scene.Build(Saves, android);
        Host.Frame();
    }

    /// <summary>The game's exceptions fail the test: Unity would only have logged them.</summary>
    public virtual void Dispose() => Assert.Empty(Host.Errors);

    protected static MainLevelManager Main => Scene.Main;
    protected static MainMenuManager Menu => Scene.Menu;
    protected static Level Current => Main.levels[Main.current_level];
    protected static T Shared<T>() where T : Component => Scene.GetShared<T>();
    protected static int Hearts => Shared<LifeManager>().GetHearts();
    protected static int Coins => Shared<CoinManager>().GetCoins();
    protected static bool Done(string number) => SaveGame.Load<bool>("lvl" + number, false);

    protected static void OpenCarousel()
    {
        Menu.OnStartButtonClick();
        Host.Frame();
    }

    /// <summary>Starts a level as the carousel's tap on it does, and returns its script.</summary>
    protected static T StartLevel<T>() where T : Level
    {
        OpenCarousel();
        int index = Array.FindIndex(Main.levels, l => l.levelNumber == Scene.NumberOf(typeof(T)));
        Menu.menuState = MenuState.Levels;
        Main.current_level = index;
        Main.StartLevel(index);
        Scene.Selector.gameObject.SetActive(false);
        Host.Frame();
        return (T)Current;
    }

    /// <summary>The active object of that name in the scene (placeholders are named after their field).</summary>
    protected static Transform Named(string name) => Scene.Find(name).transform;
    protected static Vector2 At(Component c) => c.transform.position;
    protected static Vector2 At(GameObject g) => g.transform.position;
    protected static void Tap(Component c) => Host.Tap(At(c));
    protected static void Tap(GameObject g) => Host.Tap(At(g));
    protected static void Drag(Component c, Vector2 to, int steps = 10) => Host.Drag(At(c), to, steps);
    protected static void Drag(Component c, Component to, int steps = 10) => Host.Drag(At(c), At(to), steps);

    /// <summary>Shakes the phone for the given frames, then lays it flat again.</summary>
    protected static void Shake(int frames)
    {
        Host.Acceleration(new Vector3(3, 0, 0));
        Host.Frames(frames);
        Host.Acceleration(new Vector3(0, 0, -1));
    }

    /// <summary>Waits until the win display is over and asserts the level was saved as done.</summary>
    protected static void AssertWon(Level level, float seconds = 10)
    {
        Host.Wait(seconds);
        Assert.True(Done(level.levelNumber), "level " + level.levelNumber + " not saved as done");
    }

    /// <summary>Asserts one heart was lost (from all of them) and waits for the error display to end.</summary>
    protected static void AssertMistake(int heartsBefore = Scene.MaxHearts)
    {
        Assert.Equal(heartsBefore - 1, Hearts);
        Host.Wait(2);
    }
}
