/*
 * Checks the branches the jobs depend on: a locked level or an unaffordable hat only shows a tip
 * that clears itself, the tips panel on a first death, a replay that gives diamonds without
 * changing the save, the round count that brings the big ad, and the setting that turns off
 * vibration. Run.Restart resets the statics these branches use, so each Run.Fresh counts from the
 * start again.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The rules and branches that the jobs rest on.</summary>
public class RuleTests
{
    static string Tip => Run.At("GameCtrl/tip").GetComponent<Text>().text;

    [Fact]
    public void ALockedLevelOrAnUnaffordableHatOnlyShowsATip()
    {
        Run.Fresh();
        Run.Do("click start", "click 2");
        // A locked level only shows this tip and stays on the menu.
        Assert.Equal("尚未解锁！", Tip);
        Assert.Equal("menu", Run.Scene);
        Run.Do("wait 1");
        // The tip clears itself within a second.
        Assert.Equal("", Tip);
        PlayerPrefs.SetInt("diamond", 159);
        Run.Do("click hat3");
        Assert.Equal("钻石不足160", Tip);
        Assert.True(Run.At("GameCtrl/hat3/lock").activeSelf);
        // hat3 costs 160, one more than held, so neither the count nor the "PlayerName" value
        // changes.
        Assert.Equal((159, 1), (PlayerPrefs.GetInt("diamond"), PlayerPrefs.GetInt("PlayerName")));
    }

    [Fact]
    public void OnlyTheFirstDeathIn01GameShowsTheTips()
    {
        Run.Fresh();
        // Vibration is turned off, so no vibrate record appears and Engine.records stays empty.
        Run.Do("click settings", "click vibration", "click close", "click start", "click 1");
        Run.Die();
        Assert.True(Run.Shown("GameCtrl/tipsPanel"));
        Assert.False(Run.Shown("GameCtrl/overPanel"));
        Run.Do("click tips", "wait 0.6");
        Assert.False(Run.Shown("GameCtrl/tipsPanel"));
        Assert.True(Run.Shown("GameCtrl/overPanel"));
        Run.Do("click again");
        // The first-death flag is now spent, so this death opens the game-over panel.
        Run.Die();
        Assert.False(Run.Shown("GameCtrl/tipsPanel"));
        Assert.True(Run.Shown("GameCtrl/overPanel"));
        Assert.Empty(Engine.records);
    }

    [Fact]
    public void AReplayedLevelIsNotSavedAgainAndNextAfterLevel15GoesHome()
    {
        // cleared: 14 marks all 15 keys, so every level is open.
        Run.Fresh(cleared: 14);
        Run.Do("click start", "click 3");
        Run.Win();
        Assert.True(Run.Saved().Values.All(cleared => cleared));
        // The replay still pays 5 diamonds, yet the save does not change.
        Assert.Equal(5, PlayerPrefs.GetInt("diamond"));
        Run.Do("click return", "click start", "click 15");
        Run.Win();
        Run.Do("click next");
        Assert.Equal("menu", Run.Scene);
        Assert.Equal("恭喜通关！", Tip);
    }

    [Fact]
    public void TheBigBannerComesEveryThirdRoundAndOnlyInAdMode2()
    {
        Run.Fresh(adMode: 2, cleared: 1);
        Run.Do("click start", "click 2");
        Run.Die();
        Run.Do("click again");
        Run.Die();
        // Two rounds bring banners but not the big ad.
        Assert.DoesNotContain("activity: showInterstitial ggTp=0", Engine.records);
        Run.Do("click again");
        Run.Die();
        Assert.Equal(3, Engine.records.Count(r => r.StartsWith("activity: showBanner")));
        // The third death brings the third banner and, last of all, the big ad.
        Assert.Equal("activity: showInterstitial ggTp=0", Engine.records.Last());
        Run.Fresh(cleared: 1);
        // In ad mode 1 the media button is hidden and a death records only the vibrate.
        Assert.False(Run.Shown("GameCtrl/media"));
        Run.Do("click start", "click 2");
        Run.Die();
        Assert.Equal(new[] { "vibrate" }, Engine.records);
    }
}
