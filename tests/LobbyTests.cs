using System.Linq;
using Xunit;

// The lobby and what is kept between launches.
public class LobbyTests
{
    [Fact]
    public void LaunchShowsTheLobbyWithUpgradePricesFromTheTables()
    {
        using Game game = new Game();
        string[] screen = Game.LastScreen(game.Run("screen"));
        Assert.Contains("panel LobbyCenterPanel", screen);
        Assert.Contains("button StartButton", screen);
        Assert.Contains("text ScaleLevel: LV 1", screen);
        Assert.Contains("text ScalePrice: 100", screen);
        Assert.Contains("text PowerPrice: 120", screen);
        Assert.Contains("text CoinBonusPrice: 150", screen);
        Assert.Contains("player: skin gum01, animation idle", screen);
        Assert.Contains("music: bgm1, volume 1", screen);
    }
}
