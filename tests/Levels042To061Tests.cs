/*
 * These tests play levels 042 to 061. They combine the manager's click handlers with Host input:
 * taps and drags on components, timed mouse holds, tilts, pause and resume through Menu, and
 * two-finger gestures. The file's Touch helper builds these gestures from plain x and y values.
 * Each test ends with AssertWon, and most first check a wrong move with AssertMistake. Level 052
 * reads the manager again from Current after its mistake and drives that object from then on.
 */
using UnityEngine;
using Xunit;

public class Levels042To061Tests : Play
{
    static void Touch(int finger, TouchPhase phase, float x, float y) => Host.Touch(finger, phase, new Vector2(x, y));

    [Fact]
    public void Level042()
    {
        var l = StartLevel<Level_042_manager>();
        // A tilt along z, read in one frame, must come before the key is tapped.
        Host.Acceleration(new Vector3(0, 0, 1));
        Host.Frame();
        Tap(l.key);
        AssertWon(l);
    }

    [Fact]
    public void Level043()
    {
        var l = StartLevel<Level_043_manager>();
        // Each of the ten rounds is two button clicks and then one title click, in that order.
        for (int i = 0; i < 10; i++) { l.OnButtonClick(); l.OnButtonClick(); l.OnTitleClick(); }
        AssertWon(l);
    }

    [Fact]
    public void Level044()
    {
        var l = StartLevel<Level_044_manager>();
        l.OnWrongOptionClick(l.transform);
        AssertMistake();
        l.OnTrueAnswerClick();
        AssertWon(l);
    }

    [Fact]
    public void Level045()
    {
        var l = StartLevel<Level_045_manager>();
        // The first 1 s hold on the smoke is released. The second hold must not have finished the
        // level after 1.5 s but must have done so by 2.1 s.
        Host.MouseDown(At(l.smokeCollider));
        Host.Wait(1);
        Host.MouseUp();
        Host.Frame();
        Host.MouseDown(At(l.smokeCollider));
        Host.Wait(1.5f);
        Assert.False(l.isFinished);
        Host.Wait(0.6f);
        AssertWon(l);
    }

    [Fact]
    public void Level046()
    {
        var l = StartLevel<Level_046_manager>();
        // Dragging the elephant right before the pinch is the mistake.
        Drag(l.elephant, new Vector2(2, 0));
        AssertMistake();
        // Pinch: finger 0 stays at x -2.8 while finger 1 moves from -1.2 to -2, so the gap shrinks
        // from 1.6 to 0.8. Then an upward tilt comes, and the same drag wins.
        Touch(0, TouchPhase.Began, -2.8f, 0);
        Touch(1, TouchPhase.Began, -1.2f, 0);
        Host.Frame();
        Touch(1, TouchPhase.Moved, -2, 0);
        Host.Frame();
        Host.Acceleration(new Vector3(0, 1, 0));
        Drag(l.elephant, new Vector2(2, 0));
        AssertWon(l);
    }

    [Fact]
    public void Level047()
    {
        var l = StartLevel<Level_047_manager>();
        l.OnWrongOptionClick(l.transform);
        AssertMistake();
        l.OnTrueAnswerClick();
        AssertWon(l);
    }

    [Fact]
    public void Level048()
    {
        var l = StartLevel<Level_048_manager>();
        Host.Touch(0, TouchPhase.Began, new Vector2(0, -3)); // grabs nothing
        Host.Touch(1, TouchPhase.Began, At(l.titleCollider));
        Host.Frame();
        Host.Touch(0, TouchPhase.Moved, new Vector2(0, -4));
        Host.Frame();
        Host.Touch(0, TouchPhase.Ended, new Vector2(0, -4));
        Host.Frame();
        Assert.True(l.titleHand.activeSelf); // the second finger still holds the title
        Host.Touch(0, TouchPhase.Began, At(l.markCollider));
        Host.Frame();
        AssertWon(l);
    }

    [Fact]
    public void Level049()
    {
        var l = StartLevel<Level_049_manager>();
        // Options 20 then 10 are wrong, 20 then 4 are picked, and a spread from a 0.6 gap to a 1.3
        // gap finishes the level.
        l.OnOptionsClick(20);
        l.OnOptionsClick(10);
        AssertMistake();
        l.OnOptionsClick(20);
        l.OnOptionsClick(4);
        Touch(0, TouchPhase.Began, -0.3f, 0);
        Touch(1, TouchPhase.Began, 0.3f, 0);
        Host.Frame();
        Touch(1, TouchPhase.Moved, 1, 0);
        Host.Frame();
        AssertWon(l);
    }

    [Fact]
    public void Level050()
    {
        var l = StartLevel<Level_050_manager>();
        l.OnCoinClick();
        AssertWon(l);
    }

    [Fact]
    public void Level051()
    {
        var l = StartLevel<Level_051_manager>();
        // The mark is grabbed and moved to (1, -3), and the level is paused before the mouse
        // button is released.
        Host.MouseDown(At(l.mark));
        Host.Frame();
        Host.MouseMove(new Vector2(1, -3));
        Host.Frame();
        Host.ApplicationPause(true); // the finger lifts while the level is paused
        Host.MouseUp();
        Host.Frame();
        // The pause dialog is closed through Menu before the next drag.
        Menu.OnPauseDialogCloseButtonClick();
        Host.Drag(new Vector2(-3, 0), l.finalPos); // a drag that starts off the mark leaves it alone
        // The mark must still be at (1, -3), where the paused drag left it.
        Assert.Equal(new Vector2(1, -3), At(l.mark));
        Drag(l.mark, l.finalPos);
        AssertWon(l);
    }

    [Fact]
    public void Level052()
    {
        var l = StartLevel<Level_052_manager>();
        // The one-step drag goes straight from x -4.5 to 1.5, and the second drag moves back from
        // 1.5 to -4.5.
        Host.Drag(new Vector2(-4.5f, 0), new Vector2(1.5f, 0), 1); // a flick: it leaves place0 as it enters place2
        Host.Drag(new Vector2(1.5f, 0), new Vector2(-4.5f, 0)); // two moves, both targets empty again
        // Even with both targets empty again, the confirm button is enabled and confirming counts
        // as the mistake.
        Assert.True(l.btnConfirm.interactable);
        l.OnConfirmButtonClick();
        AssertMistake();
        // After the mistake the manager is read back from Current, and the following drags and
        // confirm go to that object.
        l = (Level_052_manager)Current;
        // The two drags that win move from x -4.5 to 1.5 and from -1.5 to 4.5.
        Host.Drag(new Vector2(-4.5f, 0), new Vector2(1.5f, 0));
        Host.Drag(new Vector2(-1.5f, 0), new Vector2(4.5f, 0));
        l.OnConfirmButtonClick();
        AssertWon(l);
    }

    [Fact]
    public void Level053()
    {
        var l = StartLevel<Level_053_manager>();
        l.OnOptionsClick(2);
        AssertMistake();
        // Holding the hot light for 2.1 s turns option 2 from wrong into right.
        Host.MouseDown(At(l.hotLightCollider));
        Host.Wait(2.1f);
        Host.MouseUp();
        Host.Frame();
        l.OnOptionsClick(2);
        AssertWon(l);
    }

    [Fact]
    public void Level054()
    {
        var l = StartLevel<Level_054_manager>();
        // The same match is dragged twice, first to (-3, -2) and then to (0, 0.8).
        Drag(Named("match"), new Vector2(-3, -2));
        Drag(Named("match"), new Vector2(0, 0.8f));
        AssertWon(l);
    }

    [Fact]
    public void Level055()
    {
        var l = StartLevel<Level_055_manager>();
        // Dropping the match at (2, -2) is wrong; dropping it on the object named place wins.
        Drag(Named("match"), new Vector2(2, -2));
        AssertMistake();
        Drag(Named("match"), Named("place"));
        AssertWon(l);
    }

    [Fact]
    public void Level056()
    {
        var l = StartLevel<Level_056_manager>();
        // Twelve adds are one short: twelve give the mistake, and one more add, thirteen in all,
        // wins.
        for (int i = 0; i < 12; i++) l.OnAddButtonClick();
        l.OnConfirmButtonClick();
        AssertMistake();
        l.OnAddButtonClick();
        l.OnConfirmButtonClick();
        AssertWon(l);
    }

    [Fact]
    public void Level057()
    {
        var l = StartLevel<Level_057_manager>();
        Tap(l.button);
        AssertMistake();
        // An upward tilt, held 0.2 s, turns the same button tap from wrong into right.
        Host.Acceleration(new Vector3(0, 1, 0));
        Host.Wait(0.2f);
        Tap(l.button);
        AssertWon(l);
    }

    [Fact]
    public void Level058()
    {
        var l = StartLevel<Level_058_manager>();
        // A tilt along z alone finishes the level.
        Host.Acceleration(new Vector3(0, 0, 1));
        AssertWon(l);
    }

    [Fact]
    public void Level059()
    {
        var l = StartLevel<Level_059_manager>();
        // The title goes up and to the right, and the elephant goes down and to the left.
        Drag(Named("title"), new Vector2(3, 2));
        Drag(Named("elephant"), new Vector2(-3, -2));
        AssertWon(l);
    }

    [Fact]
    public void Level060()
    {
        var l = StartLevel<Level_060_manager>();
        // Inward pinch: the fingers start 4 apart and both move in one frame to 0.6 apart.
        Touch(0, TouchPhase.Began, -2, 0);
        Touch(1, TouchPhase.Began, 2, 0);
        Host.Frame();
        Touch(0, TouchPhase.Moved, -0.3f, 0);
        Touch(1, TouchPhase.Moved, 0.3f, 0);
        Host.Frame();
        AssertWon(l);
    }

    [Fact]
    public void Level061()
    {
        var l = StartLevel<Level_061_manager>();
        l.OnNumbersClick(5);
        l.OnConfirmClick();
        AssertMistake();
        // A lone 5 is wrong; the digits 5, 1, 1, 8, 1 entered in that order win.
        foreach (int n in new[] { 5, 1, 1, 8, 1 }) l.OnNumbersClick(n);
        l.OnConfirmClick();
        AssertWon(l);
    }
}
