/*
 * Drives the game through scripted commands and checks the lobby: upgrade prices, the gum shop,
 * settings, popups, reminders, and prefs that survive between runs. Each test gets a game from new
 * Game() or Game.Returning(), may seed prefs with Set or variables through Environment, then
 * passes command strings to Run and reads the text it returns. As used here, Screens gives one
 * line array per "screen" command in order, and LastScreen the final one. Pref reads what was
 * stored afterward, so asserts on it check what was saved rather than what was drawn.
 */
using System.Linq;
using Xunit;

// The lobby, its panels and popups, and what is kept between launches.
public class LobbyTests
{
    [Fact]
    public void LaunchShowsTheLobbyWithUpgradePricesFromTheTables()
    {
        using Game game = new Game();
        // On a first launch every upgrade is at level 1, so these are the tables' base prices.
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

    [Fact]
    public void TheGumShopSellsForCoinsUnlocksByAdsAndEquips()
    {
        using Game game = Game.Returning();
        // Each ad click is followed by a short wait so the ad can finish before the next click.
        string output = game.Run("click MoneyCheatButton", "click GumButton", "screen", "click GumBuyCoinButton", "screen",
            "click GumBuyAdButton", "wait 0.1", "click GumBuyAdButton", "wait 0.1", "screen", "click GumBuyAdButton", "wait 0.1", "screen",
            "click GumPossess", "screen", "click GumBackButton", "screen");
        // screens[0] is the shop before buying, [1] after the coin purchase, [2] after two ad
        // clicks, [3] after the third, [4] after GumPossess and [5] back in the lobby.
        var screens = Game.Screens(output);
        Assert.Contains("text GumActivePrice: 800", screens[0]);
        Assert.Contains("text NewGumIconText: NEW", screens[0]);
        Assert.Contains("player: skin gum02, animation idle", screens[1]);
        // Two ad clicks leave the counter at 1; the third unlocks gum03 and equips it.
        Assert.Contains("text GumActiveAdCount: 1", screens[2]);
        Assert.Contains("player: skin gum03, animation idle", screens[3]);
        Assert.Contains("player: skin gum01, animation idle", screens[4]);
        Assert.DoesNotContain("panel GumPanel", screens[5]);
        Assert.Contains("analytics: gum_changed from=1 to=2", output);
        // The money cheat adds 10000 to the returning player's 300 coins, and buying gum02 for 800
        // gives 10300 - 800 = 9500.
        Assert.Equal("9500", game.Pref(Game.Coins));
        Assert.Equal("1", game.Pref("kMalmTmrgS2"));

        // Setting kMalmTmrgS0 to kMalmTmrgS5 to 1 is enough to clear the NEW badge on the next
        // opening of the shop.
        for (int i = 0; i < 6; i++) game.Set("kMalmTmrgS" + i, 1);
        Assert.DoesNotContain("text NewGumIconText: NEW", Game.LastScreen(game.Run("click GumButton", "screen")));
    }

    [Fact]
    public void SoundOffMutesMusicAndEffectsAndExitEndsTheGame()
    {
        using Game game = Game.Returning();
        // The credit popup is opened after each toggle only to take a screen while that setting
        // holds, and it is closed before the next toggle.
        string output = game.Run("click SettingButton", "wait 0.1", "screen", "click SoundToggleOff", "click SettingCreditButton", "screen",
            "click CreditCloseButton", "click SoundToggleOn", "click SettingCreditButton", "screen", "click CreditCloseButton",
            "click SettingExitButton", "screen");
        var screens = Game.Screens(output);
        // There are four screen commands but three dumps: the last comes after SettingExitButton,
        // so its absence shows the exit stopped the run.
        Assert.Equal(3, screens.Count);
        Assert.Contains("panel SettingPanel", screens[0]);
        Assert.Contains("popup PopupCredit", screens[1]);
        // With sound off the music volume is 0 and a click plays no effect; with it on again the
        // click plays sfx_click.
        Assert.Contains("music: bgm1, volume 0", screens[1]);
        Assert.Contains("effect: none", screens[1]);
        Assert.Contains("music: bgm1, volume 1", screens[2]);
        Assert.Contains("effect: sfx_click", screens[2]);
    }

    [Fact]
    public void WhatCostsMoreThanTheCoinsIsShownOffAndCannotBeBought()
    {
        using Game game = Game.Returning();
        // At level 1 scale costs 100 and power 120.
        game.Set(Game.Coins, "110");
        // PowerButton is clicked first and fails, since 120 exceeds 110; ScaleButton then buys for
        // 100, leaving 10, below both 120 for power and 800 for gum.
        string output = game.Run("click PowerButton", "click ScaleButton", "click GumButton", "screen");
        string[] screen = Game.LastScreen(output);
        Assert.Contains("text ScaleLevelOff: LV 2", screen);
        Assert.Contains("text PowerLevelOff: LV 1", screen);
        Assert.Contains("text PowerPriceOff: 120", screen);
        // An unaffordable item shows its Off or Inactive texts in place of the button, so the
        // button line is missing from the dump.
        Assert.DoesNotContain("button PowerButton", screen);
        Assert.Contains("text GumInactivePrice: 800", screen);
        Assert.DoesNotContain("button GumBuyCoinButton", screen);
        Assert.Equal("10", game.Pref(Game.Coins));
    }

    [Fact]
    public void TheGdprNoticeShowsOnceAndItsLinkOpensThePolicy()
    {
        using Game game = new Game();
        // A fresh game shows the notice after half a second, and the link is opened before the
        // notice is closed.
        string output = game.Run("wait 0.5", "screen", "click GdprLinkButton", "click GdprCloseButton", "screen");
        var screens = Game.Screens(output);
        Assert.Contains("popup PopupGdpr", screens[0]);
        Assert.Contains("url opened: http://policy.example/pp.html", output);
        Assert.DoesNotContain("popup PopupGdpr", screens[1]);
        // A second Run of the same game shows no notice, so closing it was remembered.
        Assert.DoesNotContain("popup PopupGdpr", Game.LastScreen(game.Run("wait 0.5", "screen")));
    }

    [Fact]
    public void TheInfoButtonOpensTheInfoPopup()
    {
        using Game game = Game.Returning();
        string output = game.Run("click InfoButton", "screen", "click InfoCloseButton", "screen");
        var screens = Game.Screens(output);
        Assert.Contains("popup PopupInfo", screens[0]);
        Assert.DoesNotContain("popup PopupInfo", screens[1]);
    }

    [Fact]
    public void TheCrossPromotionIconOpensItsPopupAndItsTarget()
    {
        using Game game = Game.Returning();
        string output = game.Run("click CrossPromotionIcon", "screen", "click CrossPromotionButton");
        Assert.Contains("popup PopupCrossPromotion", Game.LastScreen(output));
        Assert.Contains("url opened: market://details?id=com.example.promo", output);
    }

    [Fact]
    public void ProgressIsRestoredAtTheNextStart()
    {
        using Game game = Game.Returning();
        // One round paid with Get, then a coin purchase of power and gum02 and sound off, so the
        // next Run has coins, levels, skin and sound to restore.
        game.Run(Game.Round.Concat(new[] { "click GameRewardGetButton", "wait 1", "click MoneyCheatButton", "click PowerButton",
            "click GumButton", "click GumBuyCoinButton", "click GumBackButton", "click SettingButton", "click SoundToggleOff" }).ToArray());
        // Coins are read right after the first Run so the next launch can be shown not to change
        // them.
        string coins = game.Pref(Game.Coins);
        string[] screen = Game.LastScreen(game.Run("screen"));
        Assert.Contains("text PowerLevel: LV 2", screen);
        Assert.Contains("player: skin gum02, animation idle", screen);
        Assert.Contains("music: bgm1, volume 0", screen);
        Assert.Equal(coins, game.Pref(Game.Coins));
        Assert.Equal("1", game.Pref("SugJFdPMKC"));
        Assert.NotEqual("1", game.Pref("ItRvIBwbKx"));
    }

    [Fact]
    public void AfterTheDeleteCheatOnlyFocusLossSaves()
    {
        using Game game = Game.Returning();
        // Without a focus change nothing is written after the delete cheat, so the coins key stays
        // absent.
        game.Run("click MoneyCheatButton", "click DeleteCheatButton");
        Assert.Null(game.Pref(Game.Coins));
        // Losing focus writes back 10300, which is 300 plus the money cheat's 10000, even though
        // the delete cheat ran just before.
        game.Run("click MoneyCheatButton", "click DeleteCheatButton", "focus off");
        Assert.Equal("10300", game.Pref(Game.Coins));
    }

    [Fact]
    public void FocusLossAndQuitScheduleThreeRemindersAndFocusCancelsThem()
    {
        using Game game = Game.Returning();
        string[] lines = game.Run("focus off", "focus on").Split('\n');
        // Focus loss cancels pending reminders and schedules three at 12, 24 and 36 hours, and
        // regaining focus cancels them; the end of the run repeats the first four lines, nine in
        // all.
        string[] expected = { "notifications cancelled", " in 12 h", " in 24 h", " in 36 h", "notifications cancelled" };
        // Scheduled lines are cut to their " in N h" tail so only the delays are compared, not the
        // message text.
        Assert.Equal(expected.Concat(expected.Take(4)), lines.Where(l => l.StartsWith("notification"))
            .Select(l => l.StartsWith("notification scheduled: ") ? l.Substring(l.LastIndexOf(" in ")) : l));
    }
}
