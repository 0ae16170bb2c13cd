using UnityEngine;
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
        Assert.Equal(0, Scene.Selector.scrollRect.horizontalNormalizedPosition, 2);
    }
}
