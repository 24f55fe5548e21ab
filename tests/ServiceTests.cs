/*
 * Checks the services around the game: the remote table fetch and its cache, the away reward, the
 * debug tools, game log posts, banner and rewarded ads, and analytics. Remote endpoints are local
 * TableServer processes whose URL reaches the game through Game.Environment, and their printed
 * lines are read back where a request must be seen. Tables builds each served document from the
 * bundled MainTable.json with a chosen DataVersion and scale cost, so a test can serve the same or
 * a newer version.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using Newtonsoft.Json.Linq;
using Xunit;

// The remote tables, the away reward, the debug tools and the outside services: game log, ads, analytics.
public class ServiceTests
{
    /// <summary>
    /// Reads MainTable.json from the test output's Resources folder and overrides only DataVersion
    /// and ScaleUpgradeCostA0, leaving the rest as bundled.
    /// </summary>
    static string Tables(int version, int scaleCost)
    {
        JObject tables = JObject.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Resources", "Tables", "MainTable.json")));
        tables["header"]["DataVersion"] = version;
        tables["upgrade"]["ScaleUpgradeCostA0"] = scaleCost;
        return tables.ToString();
    }

    [Fact]
    public void ANewerTableVersionIsFetchedAndCachedThenTheFirstLaunchPopupIsChecked()
    {
        using Game game = new Game();
        // Version 1 is served but not stored, so a version that is not newer is ignored.
        using (TableServer same = new TableServer(Tables(1, 70)))
        {
            game.Environment["TABLE_DB_URL"] = same.Url;
            Assert.Contains("popup PopupGdpr", Game.LastScreen(game.Run("wait 0.5", "screen")));
            Assert.Null(game.Pref("Table"));
        }
        // Version 2 is newer and is stored under the Table key as fetched.
        using (TableServer newer = new TableServer(Tables(2, 70)))
        {
            game.Environment["TABLE_DB_URL"] = newer.Url;
            Assert.Contains("popup PopupGdpr", Game.LastScreen(game.Run("wait 0.5", "screen")));
            Assert.Equal(2, (int)JObject.Parse(game.Pref("Table"))["header"]["DataVersion"]);
        }
        // Port 9 on loopback has no server, so the fetch fails; the cached version 2 still sets
        // the price, 120 where the bundled tables give 100, and the never-closed notice shows
        // again.
        game.Environment["TABLE_DB_URL"] = "http://127.0.0.1:9/";
        string[] screen = Game.LastScreen(game.Run("wait 0.5", "screen"));
        Assert.Contains("text ScalePrice: 120", screen);
        Assert.Contains("popup PopupGdpr", screen);
    }

    [Fact]
    public void TheAwayRewardPaysForTheTimeAwayAndRestartsTheClock()
    {
        using Game game = Game.Returning();
        // The tick is put 1000 seconds back so the away reward is due at launch.
        game.Set("CoinBonusTick", (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds() - 1000);
        string output = game.Run("wait 0.5", "screen", "click RewardGetButton", "focus on", "wait 0.5", "screen");
        var screens = Game.Screens(output);
        Assert.Contains("popup PopupReward", screens[0]);
        Assert.Contains("text RewardCoinText: 60", screens[0]);
        Assert.DoesNotContain("popup PopupReward", screens[1]);
        // The 60 shown is added to the returning player's 300, giving 360, and the tick is reset
        // to within the last 30 seconds.
        Assert.Equal("360", game.Pref(Game.Coins));
        Assert.InRange(int.Parse(game.Pref("CoinBonusTick")), DateTimeOffset.UtcNow.ToUnixTimeSeconds() - 30, DateTimeOffset.UtcNow.ToUnixTimeSeconds());

        game.Set("CoinBonusTick", (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds() - 1000);
        // The same 1000 seconds taken with the ad pays 180, three times the Get amount: 360 + 180
        // = 540.
        output = game.Run("wait 0.5", "click RewardAdButton", "wait 0.5");
        Assert.Contains("ad shown: rewarded video", output);
        Assert.Equal("540", game.Pref(Game.Coins));
    }

    [Fact]
    public void DebugToolsAddCoinsAutoAimAndSwitchMusic()
    {
        using Game game = Game.Returning();
        // Alpha2 and Alpha3 switch the music to bgm2 and bgm3 and Alpha1 back to bgm1; the screen
        // three seconds into the flight shows the debug velocity and the auto aim's power and
        // degree.
        string output = game.Run("click MoneyCheatButton", "click AimingCheatButton", "key Alpha2", "screen", "key Alpha3", "screen",
            "key Alpha1", "key U", "screen", "click StartButton", "wait 1.5", "press", "wait 0.2", "release", "wait 3", "screen", "wait 40", "click GameRewardGetButton", "wait 1", "screen");
        var screens = Game.Screens(output);
        Assert.Contains("text DebugAimingModeText: Aminig Auto : True", screens[0]);
        Assert.Contains("music: bgm2, volume 1", screens[0]);
        Assert.Contains("music: bgm3, volume 1", screens[1]);
        Assert.Contains("music: bgm1, volume 1", screens[2]);
        // Longer than the bare label, so a velocity value is filled in.
        Assert.Contains(screens[3], l => l.StartsWith("text DebugVeloText: ") && l.Length > 25);
        Assert.Contains("Power : 2200 / Degree : 45", screens[3]);
        Assert.Contains(screens[4], l => l.StartsWith("text DebugBirdCountText: Bird : ") && l != "text DebugBirdCountText: Bird : 0");
        // Above 10300 means the round's reward was added to the money cheat total.
        Assert.True(long.Parse(game.Pref(Game.Coins)) > 10300);
    }

    [Fact]
    public void TheGameLogIsPostedAtStartAndOnResume()
    {
        using Game game = Game.Returning();
        using TableServer server = new TableServer("{}");
        game.Environment["GAME_LOG_URL"] = server.Url + "log";
        // Exactly two posts are expected: one at launch with byEvent first and one when the pause
        // ends with byEvent resume.
        game.Run("wait 0.5", "pause on", "pause off", "wait 0.5");
        // The server prints from its own process, so the test waits for its lines to arrive.
        Thread.Sleep(500);
        string[] posts = server.Lines.Where(l => l.StartsWith("reqData: ")).ToArray();
        Assert.Equal(2, posts.Length);
        // Substring(9) drops the "reqData: " prefix before parsing.
        Assert.Equal("first", (string)JObject.Parse(posts[0].Substring(9))["COMMON"]["byEvent"]);
        Assert.Equal("resume", (string)JObject.Parse(posts[1].Substring(9))["COMMON"]["byEvent"]);
        Assert.False(string.IsNullOrEmpty((string)JObject.Parse(posts[1].Substring(9))["COMMON"]["deviceId"]));
    }

    [Fact]
    public void TheBannerHidesUnderPopupsAndAdButtonsGrayWithoutNetwork()
    {
        using Game game = Game.Returning();
        string[] lines = game.Run("wait 0.5", "click InfoButton", "click InfoCloseButton", "click GumButton", "screen").Split('\n');
        // The Info popup hides the banner while it is open.
        Assert.Equal(new[] { "banner shown", "banner hidden", "banner shown" }, lines.Where(l => l.StartsWith("banner")));
        Assert.Contains("button GumBuyAdButton", lines);

        game.Environment["UNITY_OFFLINE"] = "1";
        // With UNITY_OFFLINE the ad button is drawn gray in the shop.
        Assert.Contains("button GumBuyAdButton (gray)", Game.LastScreen(game.Run("click GumButton", "wait 0.1", "screen")));
    }

    [Fact]
    public void TheTablesCanTurnOffTheBannerAndTheRewardedAds()
    {
        using Game game = Game.Returning();
        // A version-1 table with both switches at 0 is put in the Table key directly, so no server
        // is needed.
        JObject tables = JObject.Parse(Tables(1, 50));
        tables["header"]["EnableBanner"] = 0;
        tables["header"]["EnableRewardAd"] = 0;
        game.Set("Table", tables.ToString());
        string output = game.Run("wait 0.5", "click GumButton", "wait 0.1", "click GumBuyAdButton", "wait 0.1", "screen");
        Assert.DoesNotContain("banner shown", output);
        Assert.DoesNotContain("ad shown: rewarded video", output);
        // With rewarded ads off, the click shows no ad and the button is gray as when offline.
        Assert.Contains("button GumBuyAdButton (gray)", Game.LastScreen(output));
    }

    [Fact]
    public void AnalyticsTellTheSessionTheLaunchFunnelOnceAndEachRound()
    {
        using Game game = new Game();
        game.Set("GDPR_SHOWN", 1);
        game.Set("lzkNzbIomy", 1);
        var round = Game.Round.Skip(1).Concat(new[] { "click GameRewardGetButton", "wait 1" });
        // One auto-aimed launch with two rounds, each with Round's first command skipped.
        string[] lines = game.Run(new[] { "click AimingCheatButton" }.Concat(round).Concat(round).ToArray()).Split('\n');
        Assert.Equal("analytics: session_start hours_away=-1 started_as=First_Launch", lines[0]);
        // Only these funnel steps appear on this path, in this order.
        Assert.Equal(new[] { 0, 1, 2, 3, 6, 9, 10 }, lines.Where(l => l.StartsWith("analytics: initial_launch_funnel"))
            .Select(l => int.Parse(l.Split("step=")[1].Split(' ')[0])));
        Assert.Equal(2, lines.Count(l => l.StartsWith("analytics: game_started")));
        Assert.Equal(2, lines.Count(l => l.StartsWith("analytics: game_ended")));

        // The next launch reports no funnel steps, and its play counts restart per session but
        // keep a total of 3.
        lines = game.Run(round.ToArray()).Split('\n');
        Assert.DoesNotContain(lines, l => l.StartsWith("analytics: initial_launch_funnel"));
        Assert.Contains("analytics: game_started session_play_count=1 total_play_count=3", lines);
    }
}
