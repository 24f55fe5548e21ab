/*
 * Plays whole rounds through the command script and checks the flight, the result and reward
 * popups, the boost tutorial, ad payouts and interstitials, upgrades and the rating popup.
 * UNITY_SEED is set wherever exact distances, bird counts or coin amounts are asserted, so those
 * runs repeat the same way. Game.Round is followed in every test by a reward button and a wait, so
 * it ends at the reward popup. When rounds are chained in one Run, those after the first drop its
 * first command with Skip(1).
 */
using System;
using System.Linq;
using Xunit;

// A round from the lobby to the game reward, the boost, the reward's choices, and the upgrades it pays for.
public class RoundTests
{
    [Fact]
    public void ARoundFliesCatchesBirdsLandsAndOffersTheGameReward()
    {
        using Game game = Game.Returning();
        game.Environment["UNITY_SEED"] = "3";
        // The aiming cheat turns on auto aiming; press, a 0.2 s hold and release launch, and the
        // later waits step through landing, the bird count and the reward popup.
        string output = game.Run("click AimingCheatButton", "click StartButton", "wait 1.5", "screen", "press", "wait 0.2", "release",
            "wait 10.5", "screen", "wait 1.5", "screen", "wait 5.5", "screen", "click GameRewardGetButton", "wait 1");
        var screens = Game.Screens(output);
        Assert.Contains("panel TutorialPanel", screens[0]);
        Assert.Contains("player: skin gum01, animation Gum_loop", screens[0]);
        Assert.Contains("panel ResultCenterPanel", screens[1]);
        Assert.Contains("text BirdNoticeText: NEW BIRD!", screens[1]);
        Assert.Contains("text FlagDistance: 582 ft", screens[1]);
        Assert.Contains("text BirdResultCount: x3", screens[2]);
        Assert.Contains("popup PopupGameReward", screens[3]);
        // BirdCoinText 20 plus DistanceCoinText 97 gives AddCoinText 117, and the popup offers
        // 234, twice that.
        Assert.Contains("text BirdCoinText: 20", screens[3]);
        Assert.Contains("text DistanceCoinText: 97", screens[3]);
        Assert.Contains("text AddCoinText: 117", screens[3]);
        Assert.Contains("text GameRewardCoinText: 234", screens[3]);
        Assert.Contains("analytics: game_ended coin=234 is_ad=False power_range=Full angle_range=Middle auto_release=False high_score=True", output);
        // Only the integer part of ItRvIBwbKx is compared, so the stored fraction does not matter.
        Assert.Equal("194", game.Pref("ItRvIBwbKx").Split('.')[0]);
    }

    [Fact]
    public void HoldingFiveSecondsFiresBySelf()
    {
        using Game game = Game.Returning();
        // The press is held six seconds with no release, past the five-second limit, so the fire
        // animation shows before release is sent; the long wait lets the flight end before the
        // reward is taken.
        string output = game.Run("click StartButton", "wait 1", "press", "wait 6", "screen", "release", "wait 25", "click GameRewardGetButton");
        Assert.Contains("player: skin gum01, animation Gum_fire", Game.LastScreen(output));
        Assert.Contains("auto_release=True", output);
    }

    [Fact]
    public void TheFirstBoostStepPausesForTheTutorialAndTheBoostButtonPushesOn()
    {
        using Game game = new Game();
        // GDPR_SHOWN keeps the first-launch notice away, so the new game reaches the flight with
        // the boost tutorial still due.
        game.Set("GDPR_SHOWN", 1);
        string output = game.Run("click AimingCheatButton", "click StartButton", "wait 1.5", "press", "wait 0.2", "release", "wait 4",
            "screen", "wait 2", "screen", "click BoostButton", "wait 1", "screen", "wait 25", "click GameRewardGetButton");
        var screens = Game.Screens(output);
        Assert.Contains("panel TutorialBoost", screens[0]);
        // The velocity text is unchanged two seconds apart, so the flight is held while
        // TutorialBoost shows.
        Assert.Equal(screens[0].First(l => l.StartsWith("text DebugVeloText")), screens[1].First(l => l.StartsWith("text DebugVeloText")));
        Assert.Contains("analytics: booster_used step=1 count=1", output);
        Assert.DoesNotContain("panel TutorialBoost", screens[2]);
        Assert.Contains("boost_used=1", output);
        // lzkNzbIomy is stored as 1 after the boost button is used here.
        Assert.Equal("1", game.Pref("lzkNzbIomy"));
    }

    [Fact]
    public void GetPaysTheRewardAndReturnsToTheLobbyWithTheInfoPopup()
    {
        using Game game = Game.Returning();
        game.Environment["UNITY_SEED"] = "3";
        // rounds is the second round, taken with Get; the first round, closed with
        // GameRewardCloseButton, runs before it in the same Run.
        var rounds = Game.Round.Concat(new[] { "click GameRewardGetButton", "wait 1", "screen" }).ToList();
        string output = game.Run(Game.Round.Concat(new[] { "click GameRewardCloseButton", "wait 1", "screen" }).Concat(rounds).ToArray());
        var screens = Game.Screens(output);
        Assert.Contains("panel LobbyCenterPanel", screens[0]);
        Assert.Contains("popup PopupInfo", screens[0]);
        Assert.Contains("popup PopupInfo", screens[1]);
        // Each round's coin value is read from its game_ended line, in order.
        int first = int.Parse(output.Split("game_ended coin=")[1].Split(' ')[0]);
        int second = int.Parse(output.Split("game_ended coin=")[2].Split(' ')[0]);
        // The returning player's 300 coins plus both rounds' values, so the close button still
        // pays the round and the check holds whatever the exact amounts are.
        Assert.Equal((300 + first + second).ToString(), game.Pref(Game.Coins));
    }

    [Fact]
    public void TheAdPaysDoubleAndTheFifthPlayShowsAnInterstitial()
    {
        using Game game = Game.Returning();
        game.Environment["UNITY_SEED"] = "3";
        // The ad doubles the 234 offered for Get to 468, and 300 + 468 gives 768.
        string output = game.Run(Game.Round.Concat(new[] { "click GameRewardAdButton", "wait 1" }).ToArray());
        Assert.Contains("ad shown: rewarded video", output);
        Assert.Contains("analytics: game_ended coin=468 is_ad=True", output);
        Assert.Equal("768", game.Pref(Game.Coins));

        // Five more rounds in one Run; exactly one line of the output is the interstitial.
        var plays = Enumerable.Range(0, 5).SelectMany(i => Game.Round.Skip(1).Concat(new[] { "click GameRewardGetButton", "wait 1" }));
        output = game.Run(plays.ToArray());
        Assert.Single(output.Split('\n'), "ad shown: interstitial");
        Assert.Contains("analytics: interstitial_watching_completed", output);

        // No interstitial loads while offline at launch: the fifth play starts a new load instead of counting one
        // as shown, the sixth shows it, and after it closes the away reward can open again.
        game.Environment["UNITY_OFFLINE"] = "1";
        // GDPR_SHOWN 0 brings the notice back, closed by the first commands, and a CoinBonusTick
        // 1000 seconds back makes the away reward due.
        game.Set("GDPR_SHOWN", 0);
        game.Set("CoinBonusTick", (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds() - 1000);
        plays = Enumerable.Range(0, 6).SelectMany(i => Game.Round.Skip(1).Concat(new[] { "click GameRewardGetButton", "wait 1" }));
        // The network comes back before the six rounds, and focus on after them lets the away
        // reward popup be checked in the last screen.
        output = game.Run(new[] { "wait 0.5", "click GdprCloseButton", "network on" }.Concat(plays).Concat(new[] { "focus on", "wait 0.5", "screen" }).ToArray());
        Assert.Single(output.Split('\n'), l => l.StartsWith("analytics: interstitial_watching_started"));
        // The interstitial line comes after the sixth game_started, not the fifth.
        Assert.True(output.IndexOf("ad shown: interstitial") > output.IndexOf("session_play_count=6"));
        Assert.Contains("popup PopupReward", Game.LastScreen(output));
    }

    [Fact]
    public void UpgradesAreBoughtForCoinsAndRaiseTheirPrice()
    {
        using Game game = Game.Returning();
        // After the money cheat, scale, power and coin bonus cost 100, 120 and 150, so 370 is
        // spent and 10300 - 370 = 9930 remain.
        string output = game.Run("click MoneyCheatButton", "click ScaleButton", "click PowerButton", "click CoinBonusButton", "screen",
            "click StartButton", "wait 1", "screen", "press", "wait 0.2", "release", "wait 40", "screen");
        var screens = Game.Screens(output);
        // earned is the bird and distance coins read from the reward popup.
        int earned = new[] { "Bird", "Distance" }.Sum(k => int.Parse(screens[2].First(l => l.StartsWith("text " + k + "CoinText: ")).Split(": ")[1]));
        // Coin bonus level 2 adds 10 percent, rounded half to even: 117 earned would show 128.7,
        // shown as 129.
        Assert.Contains("text AddCoinText: " + (int)Math.Round(earned * 1.1, MidpointRounding.ToEven), screens[2]);
        Assert.Contains("text ScaleLevel: LV 2", screens[0]);
        // Level 2 prices are 175 for scale, 210 for power and 255 for coin bonus.
        Assert.Contains("text ScalePrice: 175", screens[0]);
        Assert.Contains("text PowerPrice: 210", screens[0]);
        Assert.Contains("text CoinBonusPrice: 255", screens[0]);
        // With power at level 2 the debug line shows 1155 during the flight.
        Assert.Contains(screens[1], l => l.StartsWith("Power : 1155 / "));
        Assert.Contains("analytics: upgrade_completed upgrade=1 cost_type=Coin", output);
        Assert.Equal("9930", game.Pref(Game.Coins));
    }

    [Fact]
    public void AfterFourPlaysThePriciestUpgradeIsOfferedForAnAd()
    {
        using Game game = Game.Returning();
        // The first of the four rounds runs all of Round; the others skip its first command.
        var plays = Enumerable.Range(0, 4).SelectMany(i => Game.Round.Skip(i == 0 ? 0 : 1).Concat(new[] { "click GameRewardGetButton", "wait 1" }));
        string output = game.Run(plays.Concat(new[] { "screen", "click CoinBonusButton", "wait 1", "screen" }).ToArray());
        var screens = Game.Screens(output);
        Assert.Contains("text CoinBonusLevel: LV 1", screens[0]);
        // CoinBonus, dearest of 100, 120 and 150, shows no coin price after four plays, and
        // clicking it plays a rewarded video and raises it to level 2.
        Assert.DoesNotContain(screens[0], l => l.StartsWith("text CoinBonusPrice"));
        Assert.Contains("ad shown: rewarded video", output);
        Assert.Contains("text CoinBonusLevel: LV 2", screens[1]);
        Assert.Contains("analytics: upgrade_completed upgrade=2 cost_type=AD", output);
    }

    [Fact]
    public void TheRatingPopupComesOnPlayFourteenUntilRated()
    {
        using Game game = Game.Returning();
        game.Set("INFO_COUNT", 2);
        // SugJFdPMKC at 13 makes this round play fourteen.
        game.Set("SugJFdPMKC", 13);
        string output = game.Run(Game.Round.Concat(new[] { "click GameRewardGetButton", "wait 1", "screen", "click RatingCloseButton" }).ToArray());
        Assert.Contains("popup PopupRating", Game.LastScreen(output));
        // Closing the popup does not store RATING_SHOWN, so the popup can come again.
        Assert.Null(game.Pref("RATING_SHOWN"));

        game.Set("SugJFdPMKC", 28);
        // At 28 the popup is up again; rating opens the store page and stores RATING_SHOWN as 1.
        output = game.Run(Game.Round.Concat(new[] { "click GameRewardGetButton", "wait 1", "click RateButton" }).ToArray());
        Assert.Contains("url opened: https://play.google.com/store/apps/details?id=", output);
        Assert.Equal("1", game.Pref("RATING_SHOWN"));
    }
}
