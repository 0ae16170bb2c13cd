using UnityEngine;
using Xunit;

public class Levels10Tests : Play
{
    [Fact]
    public void Level006()
    {
        var l = StartLevel<Level_006_manager>();
        l.onCherryClick(); l.onPineappleClick(); l.onConfirmClick();
        Host.Wait(2);
        Assert.True(l.reason.activeSelf);
        AssertWon(l, 6);
        Host.Wait(3);
        Assert.Equal("007", Current.levelNumber);
        Assert.True(Current.gameObject.activeInHierarchy);
    }
}
