/*
 * These tests play levels 062 to 080 through Host input aimed at the level's own components and
 * through its click handlers. They also check state on the way: animator triggers, hearts, object
 * positions and enabled buttons. Most tests make a wrong move checked by AssertMistake and then
 * the winning moves. Some use a level state read at run time, such as the colour of a dot, the
 * player's hearts or digit objects found in the scene, to choose their moves.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class Levels062To080Tests : Play
{
    static void Touch(int finger, TouchPhase phase, Component c) => Host.Touch(finger, phase, At(c));

    /// <summary>The level's draggables of type T, found in the scene.</summary>
    static T[] All<T>(Level l) where T : MovableCollider =>
        Host.Objects.Select(g => g.GetComponent<T>()).Where(t => t && t.levelManager == l).ToArray();

    [Fact]
    public void Level062()
    {
        var l = StartLevel<Level_062_manager>();
        // Finger 0 alone on the chocolate is the mistake.
        Touch(0, TouchPhase.Began, l.chocolate); Host.Frame();
        AssertMistake();
        // In one frame finger 0 moves to the eyes and finger 1 lands on the chocolate, which must
        // fire the skeleton's surprise trigger.
        Touch(0, TouchPhase.Moved, l.eyes); Touch(1, TouchPhase.Began, l.chocolate); Host.Frame();
        Assert.Contains("surprise", l.skeletonAnimator.triggers);
        AssertWon(l);
    }

    [Fact]
    public void Level063()
    {
        var l = StartLevel<Level_063_manager>();
        // Ten shakes without holding the baby show the confused baby; 1.1 s later the mistake is
        // counted and the confused baby is hidden again.
        Shake(10);
        Assert.True(l.confusedBaby.activeSelf);
        Host.Wait(1.1f);
        AssertMistake();
        Assert.False(l.confusedBaby.activeSelf);
        // The same ten shakes, made while the mouse holds the baby, win.
        Host.MouseDown(At(l.baby)); Host.Frame();
        Shake(10);
        Host.MouseUp();
        AssertWon(l);
    }

    [Fact]
    public void Level064()
    {
        var l = StartLevel<Level_064_manager>();
        Tap(l.ghost);
        AssertMistake();
        Host.MouseDown(new Vector2(3, 0)); Host.Frame();
        // The finger circles away from the ghost for the 5 s it has to survive.
        for (int i = 1; i < 260; i++) { Host.MouseMove(new Vector2(3 * MathF.Cos(i * 0.02f), 3 * MathF.Sin(i * 0.02f))); Host.Frame(); }
        Host.MouseUp();
        // Only the one mistake may cost a heart, so the circling must not have touched the ghost.
        Assert.Equal(Scene.MaxHearts - 1, Hearts);
        AssertWon(l);
    }

    [Fact]
    public void Level065()
    {
        var l = StartLevel<Level_065_manager>();
        Drag(l.plug, new Vector2(0, 3));
        AssertMistake();
        Host.Wait(1);
        Drag(l.plug, new Vector2(0, -3));
        Host.Wait(1);
        // After the downward drag and 1 s, the plug must have gone on to y -5 or below. Dragging
        // it to y -1 then wins.
        Assert.True(l.plug.localPosition.y <= -5);
        Drag(l.plug, new Vector2(0, -1));
        AssertWon(l);
    }

    [Fact]
    public void Level066()
    {
        var l = StartLevel<Level_066_manager>();
        l.onConfirmButtonClick();
        AssertMistake();
        // The number of adds depends on the hearts left: with 2 hearts there are 7 adds.
        for (int i = 0; i < 5 + Hearts; i++) l.onAddButtonClick();
        l.onConfirmButtonClick();
        AssertWon(l);
    }

    [Fact]
    public void Level067()
    {
        var l = StartLevel<Level_067_manager>();
        Tap(l.grave);
        // The grave tap shows the left Noooo object, which is hidden again 1 s after the mistake.
        Assert.True(l.NooooLeft.activeSelf);
        AssertMistake();
        Host.Wait(1);
        Assert.False(l.NooooLeft.activeSelf);
        // The win comes from the main navigation button, one frame, and the pause dialog's home
        // button.
        Menu.OnNavigationMainButtonClick(); Host.Frame();
        Menu.OnPauseDialogHomeButtonClick();
        AssertWon(l);
    }

    [Fact]
    public void Level068()
    {
        var l = StartLevel<Level_068_manager>();
        // Sorting by digit makes digits[n - 1] the digit n for n from 1 to 9, which is how sum
        // picks them.
        var digits = All<Level_068_digit>(l).OrderBy(d => d.digit).ToArray();
        int[] sum = { 1, 2, 8, 4, 3, 9, 6, 5, 7 };   // 128 + 439 = 567: wrong
        // Place i receives the digit sum[i]; places 0 to 2, 3 to 5 and 6 to 8 hold the three
        // numbers in the trailing comment.
        for (int i = 0; i < 9; i++) Drag(digits[sum[i] - 1], l.places[i]);
        Assert.True(l.confirmButton.interactable);
        l.OnConfirmButtonClick();
        AssertMistake();
        // Places 0 and 1 are tapped first, and then digits[1] and digits[0], the 2 and the 1, are
        // dragged in, so the first number reads 218.
        Tap(l.places[0]); Tap(l.places[1]);          // 218 + 439 = 657
        Drag(digits[1], l.places[0], 1); Drag(digits[0], l.places[1], 1);
        l.OnConfirmButtonClick();
        AssertWon(l);
    }

    [Fact]
    public void Level069()
    {
        var l = StartLevel<Level_069_manager>();
        l.OnTitleClick();
        AssertMistake();
        for (int i = 0; i < 10; i++) { l.OnBigButtonClick(); l.OnSmallButtonClick(); }
        AssertWon(l);
    }

    [Fact]
    public void Level070()
    {
        var l = StartLevel<Level_070_manager>();
        l.onAddButtonClick();
        l.onConfirmButtonClick();
        AssertMistake();
        for (int i = 0; i < 3; i++) l.onAddButtonClick();
        l.onConfirmButtonClick();
        AssertWon(l);
    }

    [Fact]
    public void Level071()
    {
        var l = StartLevel<Level_071_manager>();
        // Option -1 is wrong; after the left bread is dragged onto the right one, the big right
        // bread shows and option 1 wins.
        l.OnOptionsClick(-1);
        AssertMistake();
        Drag(l.breadLeft.transform, l.breadRight.transform);
        Assert.True(l.bigBreadRight.activeSelf);
        l.OnOptionsClick(1);
        AssertWon(l);
    }

    [Fact]
    public void Level072()
    {
        var l = StartLevel<Level_072_manager>();
        Tap(Named("sleepGirl"));
        AssertMistake();
        // The fingers start 2 apart, and finger 1 moves out to x 4; the left curtain must then sit
        // at x -4.
        Host.Touch(0, TouchPhase.Began, new Vector2(-1, 0)); Host.Touch(1, TouchPhase.Began, new Vector2(1, 0)); Host.Frame();
        Host.Touch(1, TouchPhase.Moved, new Vector2(4, 0)); Host.Frame();
        Assert.Equal(-4, l.leftCurtain.localPosition.x);
        Host.Wait(1.1f);
        Assert.Contains("sunrise", l.levelSunriseAnimator.triggers);
        // The sunrise animator's end handler is called directly once its trigger is seen.
        l.levelSunriseAnimator.GetComponent<Level_072_animator>().OnFinishAnimate();
        AssertWon(l);
    }

    [Fact]
    public void Level073()
    {
        var l = StartLevel<Level_073_manager>();
        Tap(l.batCollider);
        AssertMistake();
        Host.Acceleration(new Vector3(0, 1, 0));
        Host.Wait(2.1f);
        AssertWon(l);
    }

    [Fact]
    public void Level074()
    {
        var l = StartLevel<Level_074_manager>();
        Collider2D[] options = { l.redOption, l.blueOption, l.greenOption };
        Color[] colors = { l.redColor, l.blueColor, l.greenColor };
        // Press puts finger 0 on the centre dot and returns the index of its colour in colors: 0
        // for red, 1 for blue, 2 for green, and -1 for any other colour.
        int Press()
        {
            Touch(0, TouchPhase.Began, l.centerDotCollider); Host.Frame();
            return Array.IndexOf(colors, l.centerDotCollider.GetComponent<SpriteRenderer>().color);
        }
        // (index + 1) % 3 picks the next option, so a blue dot (1) gets the green option (2) and
        // the move is the mistake.
        Touch(1, TouchPhase.Began, options[(Press() + 1) % 3]); Host.Frame();
        AssertMistake();
        // Finger 0 gets no Ended call before this second press; the option that matches the dot's
        // colour wins.
        Touch(1, TouchPhase.Began, options[Press()]); Host.Frame();
        AssertWon(l);
    }

    [Fact]
    public void Level075()
    {
        var l = StartLevel<Level_075_manager>();
        // As in level 063, ten shakes alone drop the object, and ten shakes made while holding the
        // tube door win.
        Shake(10);
        Assert.True(l.dropped.activeSelf);
        AssertMistake();
        Assert.False(l.dropped.activeSelf);
        Host.MouseDown(At(l.tubeDoor)); Host.Frame();
        Shake(10);
        Host.MouseUp();
        AssertWon(l);
    }

    [Fact]
    public void Level076()
    {
        var l = StartLevel<Level_076_manager>();
        l.OnConfirmButtonClick();
        AssertMistake();
        Host.Acceleration(new Vector3(0, 1, 0)); Host.Frame();
        l.OnConfirmButtonClick();
        AssertWon(l);
    }

    [Fact]
    public void Level077()
    {
        var l = StartLevel<Level_077_manager>();
        int[] order = { 1, 0, 2 };
        // The order {1, 0, 2} swaps lights 0 and 1 in places 0 and 1, which is the mistake and
        // leaves place 0 empty; putting each light in its own place wins.
        for (int i = 0; i < 3; i++) Drag(l.lights[order[i]], l.places[i], 1);
        AssertMistake();
        Assert.False(l.places[0].isFull);
        for (int i = 0; i < 3; i++) Drag(l.lights[i], l.places[i], 1);
        AssertWon(l);
    }

    [Fact]
    public void Level078()
    {
        var l = StartLevel<Level_078_manager>();
        // Setting the input text must be mirrored into txtView.
        l.input.text = "?";
        Assert.Equal("?", l.txtView.text);
        l.OnConfirmButtonClick();
        AssertMistake();
        // The wrong confirm clears the input. The winning answer is the exact string below,
        // leading space included.
        Assert.Equal("", l.input.text);
        l.input.text = " اسم سازنده بازی";
        l.OnConfirmButtonClick();
        AssertWon(l);
    }

    [Fact]
    public void Level079()
    {
        var l = StartLevel<Level_079_manager>();
        // Matches 0 to 4 plus 6 are wrong; matches 0 to 5 enable confirm and win.
        foreach (int i in new[] { 0, 1, 2, 3, 4, 6 }) l.OnMatchesClick(i);
        l.OnConfirmButtonClick();
        AssertMistake();
        for (int i = 0; i < 6; i++) l.OnMatchesClick(i);
        Assert.True(l.confirmButton.interactable);
        l.OnConfirmButtonClick();
        AssertWon(l);
    }

    [Fact]
    public void Level080()
    {
        var l = StartLevel<Level_080_manager>();
        Drag(l.diceLeft, new Vector2(0, 1));
        l.OnConfirmButtonClick();
        AssertMistake();
        // Three shakes, each followed by a 0.6 s settle, must leave the right die showing six
        // before the confirm wins.
        for (int i = 0; i < 3; i++) { Shake(5); Host.Wait(0.6f); }
        Assert.Equal(l.dice_06, l.diceRight.sprite);
        l.OnConfirmButtonClick();
        AssertWon(l, 2);
    }
}
