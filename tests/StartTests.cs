// The start: the player builds the scene and GameManager opens the Menu.
using Xunit;

public class StartTests : GameTest
{
    [Fact]
    public void StartOpensTheMenuShowingTheSavedCoins()
    {
        Start("cash=37");

        Assert.Equal(GameManager.Scenes.Menu, Layout);
        Assert.True(MenuController.Instance.self.activeInHierarchy);
        Assert.False(LevelsController.Instance.self.activeInHierarchy);
        Assert.Equal("37", MenuController.Instance.textCoins.text);
    }
}
