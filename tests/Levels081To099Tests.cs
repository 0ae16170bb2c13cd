/*
 * These tests play levels 081 to 099, many of which have several steps. They use Host input with
 * timed holds and animation end handlers called directly from the test, and Program.Press calls
 * button methods on objects that the level has shown. The helpers give fixed gestures: Hold is a
 * 2.1 s finger press, Poke is a one-frame touch and release, and Hop is a tap followed by 20
 * frames. Restarted checks the mistake and returns the manager now in Current, so tests that
 * restart on failure keep working on the running level.
 */
using System;
using UnityEngine;
using Xunit;

public class Levels081To099Tests : Play
{
    /// <summary>A finger held on the object for a long press, as on a phone.</summary>
    static void Hold(Component c)
    {
        Host.Touch(0, TouchPhase.Began, At(c));
        Host.Wait(2.1f);
        // The finger stays still at the object's position for the whole 2.1 s, and Ended is sent
        // from that same point.
        Host.Touch(0, TouchPhase.Ended, At(c));
        Host.Frame();
    }

    /// <summary>Presses a shown button of the level, as the start's press does.</summary>
    static void Press(GameObject button, string method) => Program.Press(button, method, null);

    /// <summary>
    /// The touch begins and ends in separate frames, so the level sees the press before it sees the
    /// release.
    /// </summary>
    static void Poke(Component c)
    {
        Host.Touch(0, TouchPhase.Began, At(c));
        Host.Frame();
        Host.Touch(0, TouchPhase.Ended, At(c));
        Host.Frame();
    }

    /// <summary>
    /// The 20 frames after the tap let the rabbit's jump play out before the next tap.
    /// </summary>
    static void Hop(Component c)
    {
        Tap(c);
        Host.Frames(20);
    }

    static T Restarted<T>() where T : Level
    {
        // The mistake restarts the level, so the manager is taken from Current; the old reference
        // is not used after this call.
        AssertMistake();
        return (T)Current;
    }

    [Fact]
    public void Level081()
    {
        var l = StartLevel<Level_081_manager>();
        // Dragging the donut up is wrong; copying it by a long press and pasting it by a long
        // press on the left place wins.
        Drag(l.donut, new Vector2(0, 3));
        AssertMistake();
        Hold(l.donut);
        Press(l.rightCopy, "OnCopyButtonClick");
        Host.Wait(2.1f);
        Assert.False(l.leftPaste.activeSelf); // the long press ended with the copy
        Hold(l.placeLeft);
        Press(l.leftPaste, "OnPasteButtonClick");
        AssertWon(l);
    }

    [Fact]
    public void Level082()
    {
        var l = StartLevel<Level_082_manager>();
        Host.Drag(Vector2.zero, new Vector2(-2, 0));
        AssertMistake();
        // The round-based checks only begin after StartAgain is called on the same manager.
        l.StartAgain();
        for (int i = 0; i < 6; i++)
        {
            // The swipe goes right when a right arrow (green or red) is shown and the according
            // title is shown, or when neither is shown. For example, a right arrow with the title
            // hidden gives a left swipe.
            bool right = (l.greenArrowRight.activeSelf || l.redArrowRight.activeSelf) == l.accordingTitle.activeSelf;
            Host.Drag(Vector2.zero, new Vector2(right ? 2 : -2, 0));
            Host.Wait(.2f);
        }
        AssertWon(l);
    }

    [Fact]
    public void Level083()
    {
        var l = StartLevel<Level_083_manager>();
        // Two fingers go down 0.8 apart, and then finger 1 is set to the origin in six frames
        // while finger 0 stays at x -0.4.
        Host.Touch(0, TouchPhase.Began, new Vector2(-.4f, 0));
        Host.Touch(1, TouchPhase.Began, new Vector2(.4f, 0));
        Host.Frame();
        for (int i = 0; i < 6; i++)
        {
            Host.Touch(1, TouchPhase.Moved, Vector2.zero);
            Host.Frame();
        }
        AssertWon(l);
    }

    [Fact]
    public void Level084()
    {
        var l = StartLevel<Level_084_manager>();
        l.OnConfirmButtonClick();
        AssertMistake();
        Hold(l.diceRight);
        Press(l.rightCopy, "OnCopyButtonClick");
        Host.Wait(2.1f);
        Assert.False(l.pasteButton.activeSelf); // the long press ended with the copy
        Hold(l.screenCollider);
        Press(l.pasteButton, "OnPasteButtonClick");
        // After the pasted die, three shakes with 0.6 s pauses come before the confirm.
        for (int i = 0; i < 3; i++)
        {
            Shake(5);
            Host.Wait(.6f);
        }
        l.OnConfirmButtonClick();
        AssertWon(l);
    }

    [Fact]
    public void Level085()
    {
        var l = StartLevel<Level_085_manager>();
        var salt = l.saltShaker.GetComponent<Level_085_saltShaker>();
        // The animation end handlers are called directly at each step, since the test goes on only
        // after the level hears that each animation has ended.
        l.OnFirstAnimationEnd();
        Tap(l.saltShaker);
        salt.AnimationFinished();
        l.OnEatButtonClick();
        Host.Wait(1.5f);
        l.ladle.OnEatAnimationFinished();
        AssertMistake();
        Tap(l.saltShaker);
        salt.AnimationFinished();
        // On the second try, picking from the pot before eating is what wins.
        Drag(l.ladle, Scene.Find("pot").transform);
        Host.Wait(1.5f);
        l.ladle.OnPickAnimationFinished();
        Host.Wait(1.5f);
        l.OnEatButtonClick();
        Host.Wait(1.5f);
        l.ladle.OnEatAnimationFinished();
        AssertWon(l);
    }

    [Fact]
    public void Level086()
    {
        var l = StartLevel<Level_086_manager>();
        var hit = l.meRightHit.GetComponent<Level_086_hit>();
        l.OnRightHitClick();
        hit.OnPunchFinished();
        AssertMistake();
        // The level is tilted left and the tilt held 1 s before the second punch.
        Host.Acceleration(new Vector3(-1, 0, 0));
        Host.Wait(1);
        l.OnRightHitClick();
        Press(l.slider.gameObject, "OnSliderValueChanged"); // the slider, at 0, mid-punch: the tilt still holds
        hit.OnPunchHit();
        AssertWon(l);
    }

    [Fact]
    public void Level087()
    {
        var l = StartLevel<Level_087_manager>();
        var table = l.table.GetComponent<Level_087_table>();
        Tap(l.redBall);
        table.FirstBallDroped();
        // The second red tap brings up the blocker dialog, which must be dragged aside. The blue
        // ball tap then hides it, and the second drop completes the level.
        Tap(l.redBall);
        Assert.True(l.blockerDialog.activeSelf);
        Drag(l.blockerDialog.transform, new Vector2(0, 3));
        Tap(l.blueBall);
        Assert.False(l.blockerDialog.activeSelf);
        table.SecondBallDroped();
        AssertWon(l);
    }

    [Fact]
    public void Level088()
    {
        var l = StartLevel<Level_088_manager>();
        Drag(Named("apple0"), l.placesToFill[0]);
        Drag(Named("apple1"), l.placesToFill[1]);
        Drag(Named("apple0"), Named("start0")); // three moves that leave a target empty
        Assert.True(l.btnConfirm.interactable);
        l.OnConfirmButtonClick();
        l = Restarted<Level_088_manager>();
        // After the restart the apples are found again by name, and apple i is dragged to target i
        // for i from 0 to 2.
        for (int i = 0; i < 3; i++) Drag(Scene.Find("apple" + i).transform, l.placesToFill[i]);
        Assert.True(l.btnConfirm.interactable);
        l.OnConfirmButtonClick();
        AssertWon(l);
    }

    [Fact]
    public void Level089()
    {
        var l = StartLevel<Level_089_manager>();
        // A tap on the apple before any colour is picked is the mistake.
        Tap(l.apple);
        AssertMistake();
        Tap(l.redColor);
        Tap(l.apple);
        Tap(l.yellowColor);
        Tap(l.banana);
        // Fingers on yellow and blue are both still down when the watermelon is tapped.
        Host.Touch(0, TouchPhase.Began, At(l.yellowColor));
        Host.Touch(1, TouchPhase.Began, At(l.blueColor));
        Host.Frame();
        Tap(l.watermelon);
        AssertWon(l);
    }

    [Fact]
    public void Level090()
    {
        var l = StartLevel<Level_090_manager>();
        // The mole leaves hole 0; the finger stays on it, holding the empty hole.
        Host.Touch(0, TouchPhase.Began, At(l.colliderMole[0]));
        Host.Frame();
        AssertMistake();
        Host.Touch(1, TouchPhase.Began, At(l.colliderMole[1]));
        Host.Frame();
        AssertWon(l);
    }

    [Fact]
    public void Level091()
    {
        var l = StartLevel<Level_091_manager>();
        // The hole with the mole is the first animator whose triggers include in; with two holes,
        // 1 - mole is the other one, so hole 0 gives 1 and hole 1 gives 0.
        int mole = Array.FindIndex(l.mole_animator, a => a.triggers.Contains("in"));
        Poke(l.colliderMole[mole]);
        AssertMistake();
        for (int i = 0; i < 3; i++) Poke(l.colliderMole[mole]);
        Poke(l.colliderMole[1 - mole]);
        AssertWon(l);
    }

    [Fact]
    public void Level092()
    {
        var l = StartLevel<Level_092_manager>();
        l.OnStartButtonClick();
        // Letting the race run 6 s after start loses it, which counts as the mistake.
        Host.Wait(6);
        l = Restarted<Level_092_manager>();
        l.OnStartButtonClick();
        l.OnPauseButtonClick();
        // After start and pause, 16 hops win.
        for (int i = 0; i < 16; i++) Hop(l.rabbitCollider);
        AssertWon(l);
    }

    [Fact]
    public void Level093()
    {
        var l = StartLevel<Level_093_manager>();
        l.OnStartButtonClick();
        Host.Wait(6);
        l = Restarted<Level_093_manager>();
        Drag(l.finishLineRabbit, new Vector2(-1, 0));
        AssertWon(l);
    }

    [Fact]
    public void Level094()
    {
        var l = StartLevel<Level_094_manager>();
        l.OnStartButtonClick();
        // An 11 s wait loses the first race. Then 23 hops win, with the energy slider set to 1
        // just before the 21st hop.
        Host.Wait(11);
        l = Restarted<Level_094_manager>();
        l.OnStartButtonClick();
        for (int i = 0; i < 23; i++)
        {
            if (i == 20) l.energySlider.value = 1; // the player drags the slider up
            Hop(l.rabbitCollider);
        }
        AssertWon(l);
    }

    [Fact]
    public void Level095()
    {
        var l = StartLevel<Level_095_manager>();
        l.onAddButtonClick();
        l.onConfirmButtonClick();
        AssertMistake();
        for (int i = 0; i < 5; i++) l.onAddButtonClick();
        l.onConfirmButtonClick();
        AssertWon(l);
    }

    [Fact]
    public void Level096()
    {
        var l = StartLevel<Level_096_manager>();
        // Minus on wheel 2 and a confirm is wrong; the add on wheel 2 undoes that minus.
        l.onMinusButtonClick(2);
        l.onConfirmButtonClick();
        AssertMistake();
        l.onAddButtonClick(2);
        DateTime t = DateTime.Now;
        // The clock is read once as four digits, so at 14:37 wheels 0 to 3 get 1, 4, 3 and 7 adds.
        int[] digits = { t.Hour / 10, t.Hour % 10, t.Minute / 10, t.Minute % 10 };
        for (int i = 0; i < 4; i++)
            for (int k = 0; k < digits[i]; k++) l.onAddButtonClick(i);
        l.onConfirmButtonClick();
        AssertWon(l);
    }

    [Fact]
    public void Level097()
    {
        var l = StartLevel<Level_097_manager>();
        var match = Scene.Find("match").transform;
        // A tap on the match is wrong; dragging it onto the left match trigger wins.
        Tap(match);
        AssertMistake();
        Drag(match, Scene.Find("leftMatchTrigger").transform);
        AssertWon(l);
    }

    [Fact]
    public void Level098()
    {
        var l = StartLevel<Level_098_manager>();
        l.OnSoundsButtonClick(0);
        // Sound 0 counts as the mistake only after 1.1 s; sound 5 wins.
        Host.Wait(1.1f);
        AssertMistake();
        l.OnSoundsButtonClick(5);
        AssertWon(l);
    }

    [Fact]
    public void Level099()
    {
        var l = StartLevel<Level_099_manager>();
        var chicken = Scene.Find("chicken").transform;
        // Dragging the chicken onto the rooster is wrong; dragging it onto the hen wins.
        Drag(chicken, Scene.Find("rooster").transform);
        AssertMistake();
        Drag(chicken, Scene.Find("hen").transform);
        AssertWon(l);
    }
}
