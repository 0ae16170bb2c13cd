/*
 * These tests play levels 022 to 041. Each test starts the level's manager and then drives it with
 * click handler calls, drags, mouse holds, tilts or two-finger gestures. The result is checked
 * with AssertMistake and AssertWon, and most tests make one wrong move before the winning one.
 * Spread builds the two-finger stretch used by levels 031 and 039: both fingers go down in one
 * frame, and only the second finger moves in the next frame.
 */
using UnityEngine;
using Xunit;

public class Levels022To041Tests : Play
{
    /// <summary>Two fingers down at a and b, then the second moves to to.</summary>
    static void Spread(Vector2 a, Vector2 b, Vector2 to)
    {
        // Both fingers begin in the same frame. Finger 0 then gets no further call and neither
        // finger gets an Ended phase, so both are still down when Spread returns.
        Host.Touch(0, TouchPhase.Began, a);
        Host.Touch(1, TouchPhase.Began, b);
        Host.Frame();
        Host.Touch(1, TouchPhase.Moved, to);
        Host.Frame();
    }

    [Fact]
    public void Level022()
    {
        var l = StartLevel<Level_022_manager>();
        l.OnWrongOptionClick(l.shirtPiece.transform);
        AssertMistake();
        l.OnAnswerClick();
        AssertWon(l);
    }

    [Fact]
    public void Level023()
    {
        var l = StartLevel<Level_023_manager>();
        // The finger is held 1.5 s at x -3, long enough for the mosquito to reach it; the test
        // checks that the flying mosquito is still active after the mistake.
        Host.MouseDown(new Vector2(-3, 0)); // the mosquito reaches the finger and bites
        Host.Wait(1.5f);
        Host.MouseUp();
        AssertMistake();
        Assert.True(l.mosquitoFlying.activeSelf);
        // The second hold, at y -3, lasts only 1 s and wins because the mosquito's path crosses
        // the killer.
        Host.MouseDown(new Vector2(0, -3)); // it flies through the killer on its way
        Host.Wait(1);
        Host.MouseUp();
        AssertWon(l);
    }

    [Fact]
    public void Level024()
    {
        var l = StartLevel<Level_024_manager>();
        // Waiting 31 s with no input counts as the mistake.
        Host.Wait(31);
        AssertMistake();
        // Three green clicks and four yellow clicks come first; the fifth yellow click, made after
        // a 2.1 s pause, is the one that wins.
        for (int i = 0; i < 3; i++) l.OnGreenButtonClick(l.txtGreenCount.transform);
        for (int i = 0; i < 4; i++) l.OnYellowButtonClick(l.btnYellow.transform);
        Host.Wait(2.1f);
        l.OnYellowButtonClick(l.btnYellow.transform);
        AssertWon(l);
    }

    [Fact]
    public void Level025()
    {
        var l = StartLevel<Level_025_manager>();
        // The bird is dragged to the origin before the first confirm, and four adds still give a
        // mistake; five more adds then win.
        Drag(Named("bird"), Vector2.zero);
        for (int i = 0; i < 4; i++) l.OnAddButtonClick();
        l.OnConfirmButtonClick();
        AssertMistake();
        for (int i = 0; i < 5; i++) l.OnAddButtonClick();
        l.OnConfirmButtonClick();
        AssertWon(l);
    }

    [Fact]
    public void Level026()
    {
        var l = StartLevel<Level_026_manager>();
        // A tap on balloon 3 is wrong; dragging balloons 0 to 2 onto the sharp object wins.
        Tap(l.balloons[3]);
        AssertMistake();
        for (int i = 0; i < 3; i++) Drag(l.balloons[i], Named("sharp"));
        AssertWon(l);
    }

    [Fact]
    public void Level027()
    {
        var l = StartLevel<Level_027_manager>();
        // The confirm button starts disabled and is checked before any match is picked.
        Assert.False(l.confirmButton.interactable);
        // Picking matches 1 to 8 and confirming is wrong; picking 0 to 7 and confirming wins.
        for (int i = 1; i <= 8; i++) l.OnMatchesClick(i);
        l.OnConfirmButtonClick();
        AssertMistake();
        for (int i = 0; i < 8; i++) l.OnMatchesClick(i);
        l.OnConfirmButtonClick();
        AssertWon(l);
    }

    [Fact]
    public void Level028()
    {
        var l = StartLevel<Level_028_manager>();
        // A lone 9 is wrong; the digits 9, 0, 9 entered in that order win.
        l.OnNumbersClick(9);
        l.OnConfirmClick();
        AssertMistake();
        foreach (int n in new[] { 9, 0, 9 }) l.OnNumbersClick(n);
        l.OnConfirmClick();
        AssertWon(l);
    }

    [Fact]
    public void Level029()
    {
        var l = StartLevel<Level_029_manager>();
        l.OnPencilClick();
        AssertMistake();
        Drag(Named("mark"), Named("finalPos"));
        AssertWon(l);
    }

    [Fact]
    public void Level030()
    {
        var l = StartLevel<Level_030_manager>();
        // A left tilt is set and given one frame to be read before the tap at the origin, which
        // goes through Host.Tap at a point and not at a component.
        Host.Acceleration(new Vector3(-1, 0, 0));
        Host.Frame();
        Host.Tap(Vector2.zero);
        AssertWon(l);
    }

    [Fact]
    public void Level031()
    {
        var l = StartLevel<Level_031_manager>();
        l.onConfirmButtonClick();
        AssertMistake();
        // Vertical spread: the fingers start 1 unit apart at y 0.5 and -0.5, and the second finger
        // moves to y -3, which gives a 3.5 unit gap. After that, two adds and a confirm win.
        Spread(new Vector2(0, 0.5f), new Vector2(0, -0.5f), new Vector2(0, -3));
        l.onAddButtonClick();
        l.onAddButtonClick();
        l.onConfirmButtonClick();
        AssertWon(l);
    }

    [Fact]
    public void Level032()
    {
        var l = StartLevel<Level_032_manager>();
        // This manager takes digits as strings: "5" is wrong and "0" wins.
        l.OnNumbersClick("5");
        l.OnConfirmClick();
        AssertMistake();
        l.OnNumbersClick("0");
        l.OnConfirmClick();
        AssertWon(l);
    }

    [Fact]
    public void Level033()
    {
        var l = StartLevel<Level_033_manager>();
        // Fourteen clicks give the mistake; thirteen further clicks win.
        for (int i = 0; i < 14; i++) l.OnButtonClick();
        AssertMistake();
        for (int i = 0; i < 13; i++) l.OnButtonClick();
        AssertWon(l);
    }

    [Fact]
    public void Level034()
    {
        var l = StartLevel<Level_034_manager>();
        l.onConfirmButtonClick();
        AssertMistake();
        for (int i = 0; i < 6; i++) l.onAddButtonClick();
        l.onConfirmButtonClick();
        AssertWon(l);
    }

    [Fact]
    public void Level035()
    {
        var l = StartLevel<Level_035_manager>();
        Tap(l.boxColliders[0]);
        AssertMistake();
        // Box 0 is the wrong box, and its door must stay closed after the mistake.
        Assert.False(l.boxOpenDoors[0].activeSelf);
        Tap(l.boxColliders[1]);
        AssertWon(l);
    }

    [Fact]
    public void Level036()
    {
        var l = StartLevel<Level_036_manager>();
        l.OnOptionsClick(1);
        AssertMistake();
        // An upward tilt of 0.8, read in one frame, turns the same option 1 from wrong into right.
        Host.Acceleration(new Vector3(0, 0.8f, 0));
        Host.Frame();
        l.OnOptionsClick(1);
        AssertWon(l);
    }

    [Fact]
    public void Level037()
    {
        var l = StartLevel<Level_037_manager>();
        // The door is dragged aside to x 3 first, and only then is the close button tapped.
        Drag(Named("door"), new Vector2(3, 0));
        Tap(l.closeBtnCollider);
        AssertWon(l);
    }

    [Fact]
    public void Level038()
    {
        var l = StartLevel<Level_038_manager>();
        Drag(Named("elephantText"), Named("fridge"));
        AssertWon(l);
    }

    [Fact]
    public void Level039()
    {
        var l = StartLevel<Level_039_manager>();
        // Horizontal spread: the fingers start 0.6 apart around the origin, and the second finger
        // moves to x 3, a gap of 3.3.
        Spread(new Vector2(-0.3f, 0), new Vector2(0.3f, 0), new Vector2(3, 0));
        AssertWon(l);
    }

    [Fact]
    public void Level040()
    {
        var l = StartLevel<Level_040_manager>();
        // The winning drag moves the touch collider to x 1.8.
        Drag(l.touchCollider, new Vector2(1.8f, 0));
        AssertWon(l);
    }

    [Fact]
    public void Level041()
    {
        var l = StartLevel<Level_041_manager>();
        l.OnWrongOptionClick(l.transform);
        AssertMistake();
        l.OnTrueAnswerClick();
        AssertWon(l);
    }
}
