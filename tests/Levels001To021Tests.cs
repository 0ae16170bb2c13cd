/*
 * These tests play levels 001 to 021 through input built on the Play base: each test starts a
 * manager with StartLevel and drives it with taps, drags, Host.Touch fingers, tilts through
 * Host.Acceleration, or direct calls to the manager's click handlers. AssertMistake and AssertWon
 * then check the result, and Done and Coins are read where the win has a delayed or extra step.
 * Most tests make one wrong move first, then the winning moves on the same manager object. Input
 * given before Host.Frame or Host.Wait is what the level reads when time advances, so the order of
 * those calls matters.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class Levels001To021Tests : Play
{
    /// <summary>One frame in which fingers 0, 1, ... are at the given x, all at height y.</summary>
    static void Fingers(TouchPhase phase, float y, params float[] xs)
    {
        // Finger i is paired with xs[i], so Fingers(phase, 0, -1) touches only finger 0, and
        // Fingers(phase, 0, -1, 1) touches fingers 0 and 1. A finger with no x in this call gets
        // no Touch call at all for the frame.
        for (int i = 0; i < xs.Length; i++) Host.Touch(i, phase, new Vector2(xs[i], y));
        Host.Frame();
    }

    [Fact]
    public void Dalreza00()
    {
        var l = StartLevel<Dalreza_Level_00_manager>();
        // The four objects named object0 to object3 all go into the box, but the test then expects
        // the level to be unfinished.
        for (int i = 0; i < 4; i++) Drag(Named("object" + i), l.box);
        // After 3.5 s the are-you-sure guide must be showing while level 001 is still not done;
        // only dragging the title animator into the box wins.
        Host.Wait(3.5f);
        Assert.True(l.guide_areYouSure.activeSelf);
        Assert.False(Done("001"));
        Drag(l.titleAnimator, l.box);
        AssertWon(l);
    }

    [Fact]
    public void Dalreza03()
    {
        var l = StartLevel<Dalreza_Level_03_manager>();
        l.onWrongOptionsClick(l.transform);
        AssertMistake();
        l.onAnswerClick();
        AssertWon(l);
    }

    [Fact]
    public void Dalreza004()
    {
        var l = StartLevel<Dalreza_Level_004_manager>();
        Tap(l.girlCollider);
        AssertMistake();
        // A tap on the girl is the wrong move; an upward tilt alone finishes the level.
        Host.Acceleration(Vector3.up);
        AssertWon(l);
    }

    [Fact]
    public void Dalreza025()
    {
        var l = StartLevel<Dalreza_Level_025_manager>();
        for (int i = 0; i < 4; i++) l.OnAddButtonClick();
        l.OnConfirmButtonClick();
        AssertMistake();
        // Four adds are wrong before the drink is dragged to the origin; after the drag, five adds
        // and a confirm win.
        Drag(Named("drink"), Vector2.zero);
        for (int i = 0; i < 5; i++) l.OnAddButtonClick();
        l.OnConfirmButtonClick();
        AssertWon(l);
    }

    [Fact]
    public void Level006()
    {
        var l = StartLevel<Level_006_manager>();
        l.onCarrotClick(); l.onCherryClick(); l.onConfirmClick();
        AssertMistake();
        l.onCherryClick(); l.onPineappleClick(); l.onConfirmClick();
        AssertWon(l);
    }

    [Fact]
    public void Level007()
    {
        var l = StartLevel<Level_007_manager>();
        // The 2.7 s wait puts the first bad mouse near the middle, so the tap on it lands and
        // counts as the mistake.
        Host.Wait(2.7f); // the first mouse, a bad one, is halfway across
        Tap(l.badMouses[0]);
        AssertMistake();
        Tap(Named("questionMouse"));
        Transform good = l.goodMouses[0].transform;
        // The loop is capped at 3000 frames and stops as soon as isFinished is set; if the level
        // never finishes, AssertWon fails after the cap.
        for (int i = 0; i < 3000 && !l.isFinished; i++)
        {
            Host.Frame();
            // The good mouse is tapped only while it is within 1 unit of x = 0, so x = 0.6 taps
            // and x = 1.2 waits another frame.
            if (Mathf.Abs(good.position.x) < 1) Tap(good);
        }
        AssertWon(l);
    }

    [Fact]
    public void Level008()
    {
        var l = StartLevel<Level_008_manager>();
        l.onWrongOptionsClick(l.transform);
        AssertMistake();
        l.onAnswerClick();
        AssertWon(l);
    }

    [Fact]
    public void Level009()
    {
        var l = StartLevel<Level_009_manager>();
        l.onWrongOptionsClick(l.transform);
        AssertMistake();
        l.onAnswerClick();
        AssertWon(l);
    }

    [Fact]
    public void Level010()
    {
        var l = StartLevel<Level_010_manager>();
        // Four left-to-right swipes across the middle, from x -1.9 to 1.9, each in 8 steps.
        for (int i = 0; i < 4; i++) Host.Drag(new Vector2(-1.9f, 0), new Vector2(1.9f, 0), 8);
        Host.Wait(4);
        // After the swipes and 4 s, the coin count is 100 but level 010 is not yet marked done;
        // skipShowReason is the step that completes it.
        Assert.Equal(100, Coins);
        Assert.False(Done("010"));
        l.skipShowReason();
        AssertWon(l, 1);
    }

    [Fact]
    public void Level011()
    {
        var l = StartLevel<Level_011_manager>();
        AudioSource[] punches = Shared<AudioManager>().punch;
        Host.Wait(20);
        // After 20 s of fighting, clip 2 must have played and the plays summed over all punch
        // clips must reach at least 8.
        Assert.True(punches[2].playCount > 0);
        Assert.True(punches.Sum(p => p.playCount) >= 8); // no clip holds up the fight's sounds
        // Fingers 0 and 1 go down together at x -0.5 and 0.5; in the next frame finger 1 alone
        // moves out to x 3, widening the gap from 1 to 3.5.
        Fingers(TouchPhase.Began, 0, -0.5f, 0.5f);
        Host.Touch(1, TouchPhase.Moved, new Vector2(3, 0));
        Host.Frame();
        AssertWon(l);
    }

    [Fact]
    public void Level012()
    {
        var l = StartLevel<Level_012_manager>();
        // The tilt comes in two steps: a small upward one, held 0.3 s, then a strong push along x.
        Host.Acceleration(new Vector3(0, 0.9f, 0));
        Host.Wait(0.3f);
        Host.Acceleration(new Vector3(3, 0, 0));
        AssertWon(l);
    }

    [Fact]
    public void Level013()
    {
        var l = StartLevel<Level_013_manager>();
        GameObject coins = GameObject.FindGameObjectWithTag("coin_number");
        Tap(coins); // 0 coins, not the largest number
        AssertMistake();
        // Two number clicks and a second tap on the coin counter come before the two negative
        // numbers that win.
        l.onNumbersClick(9520); l.onNumbersClick(3102);
        Tap(coins);
        l.onNumbersClick(-4); l.onNumbersClick(-62);
        AssertWon(l);
    }

    [Fact]
    public void Level014()
    {
        var l = StartLevel<Level_014_manager>();
        Drag(l.everything.transform, l.box);
        // The drag into the box must hide the everything object before the upward tilt wins.
        Assert.False(l.everything.activeSelf);
        Host.Acceleration(Vector3.up);
        AssertWon(l);
    }

    [Fact]
    public void Level015()
    {
        var l = StartLevel<Level_015_manager>();
        Drag(l.matchStick.transform, l.flames[0].transform.parent);
        Host.Acceleration(new Vector3(-1, 0, 0)); // the left candle tilted inward lights them all
        Host.Wait(0.7f);
        // The tilt is reset to zero so the mistake is checked with the phone level again.
        Host.Acceleration(Vector3.zero);
        AssertMistake();
        Drag(l.matchStick.transform, l.flames[1].transform.parent);
        Host.Acceleration(new Vector3(1, 0, 0));
        AssertWon(l);
    }

    [Fact]
    public void Level016()
    {
        var l = StartLevel<Level_016_manager>();
        // Button 1 on its own is wrong; pressing buttons 0 to 5 in order wins.
        l.onButtonsClick(1);
        AssertMistake();
        for (int i = 0; i < 6; i++) l.onButtonsClick(i);
        AssertWon(l);
    }

    [Fact]
    public void Level017()
    {
        var l = StartLevel<Level_017_manager>();
        Fingers(TouchPhase.Began, -1, -1); // only the mother's hand raised, then let go
        Fingers(TouchPhase.Moved, 0, -1);
        Fingers(TouchPhase.Ended, 0, -1);
        AssertMistake();
        Fingers(TouchPhase.Began, -1, -1, 1);
        Fingers(TouchPhase.Moved, 0, -1, 1);
        // Only finger 0 is released here; finger 1 gets no Ended call.
        Fingers(TouchPhase.Ended, 0, -1);
        AssertWon(l);
    }

    [Fact]
    public void Level018()
    {
        var l = StartLevel<Level_018_manager>();
        Drag(l.light03, new Vector2(0, 2));
        // The two switch taps come after the drag that moves light03 up to y 2.
        Tap(Named("switch3")); Tap(Named("switch0")); // bulbs 1 and 2, then 0 and 2
        Tap(Named("switch1"));                        // bulbs 0 and 1
        AssertWon(l);
    }

    [Fact]
    public void Level019()
    {
        var l = StartLevel<Level_019_manager>();
        l.onConfirmButtonClick();
        AssertMistake();
        l.onAddButtonClick(); l.onConfirmButtonClick();
        AssertWon(l);
    }

    [Fact]
    public void Level020()
    {
        var l = StartLevel<Level_020_manager>();
        l.onConfirmButtonClick();
        AssertMistake();
        // A strong x tilt, held 0.3 s, comes before the seven adds and the confirm that win.
        Host.Acceleration(new Vector3(3, 0, 0));
        Host.Wait(0.3f);
        for (int i = 0; i < 7; i++) l.onAddButtonClick();
        l.onConfirmButtonClick();
        AssertWon(l);
    }

    [Fact]
    public void Level021()
    {
        var l = StartLevel<Level_021_manager>();
        l.OnBoxClick(1);
        AssertMistake();
        // Box 1 alone is wrong; boxes 0 to 4 in order win.
        for (int i = 0; i < 5; i++) l.OnBoxClick(i);
        AssertWon(l);
    }
}
