/*
 * Checks that the game opens on the main menu and that starting leads to level selection with only
 * the first level open, then runs a scripted console session and checks the screens and sound it
 * prints.
 */
using System;
using System.IO;
using Xunit;

public class StartTests : Play
{
    [Fact]
    public void GameStartsOnMainMenuAndStartOpensCarouselOnFirstUnsolvedLevel()
    {
        Assert.True(Menu.mainMenu.activeInHierarchy);
        Assert.False(Scene.Selector.gameObject.activeSelf);
        OpenCarousel();
        Assert.Equal(MenuState.levelSelection, Menu.menuState);
        Assert.Equal(0, Main.current_level);
        Assert.Equal(LevelSelectorItem.LevelState.Open, Scene.Selector.items[0].levelState);
        Assert.Equal(LevelSelectorItem.LevelState.Locked, Scene.Selector.items[1].levelState);
        // The last argument rounds both values to two decimal places, so the carousel only needs
        // to sit at its left edge.
        Assert.Equal(0, Scene.Selector.scrollRect.horizontalNormalizedPosition, 2);
    }

    [Fact]
    public void StartPrintsWhatThePlayerSeesAndHears()
    {
        TextWriter console = Console.Out;
        var output = new StringWriter();
        Console.SetOut(output);
        // Three newline-separated input lines are fed as console input before Main runs.
        Console.SetIn(new StringReader("press Managers OnStartButtonClick\nwait 1\ntap 0 0\n"));
        // Console output is restored even if Main throws, so later tests keep the real console.
        try { Program.Main(new[] { "--saves", Saves }); }
        finally { Console.SetOut(console); }
        string[] lines = output.ToString().Split(Environment.NewLine);
        Assert.Contains("  shown: levelSelector", lines);
        Assert.Contains("  sound: newClickSFX", lines);
        // The expected screen name comes from the runtime type of Current.
        Assert.Contains("  shown: " + Current.GetType().Name, lines);
    }
}
