/*
 * Each test starts the host on a fresh save folder through Run.Fresh, drives it with typed lines
 * (clicks, touches, taps, waits, keys), then checks objects found by path, the active scene, the
 * object tagged Player and the save file. Run.Restart keeps the save folder and resets the
 * scripts' statics, so assertions made after it check only what the host persisted. The engine
 * state is shared, so the assembly runs these tests one at a time.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Jobs 1 to 10, one test each, run through the host as a player would.</summary>
public class JobTests
{
    [Fact]
    public void StartUpWritesTheSaveFileAndShowsTheLocks()
    {
        Run.Fresh();
        // A first start writes its own save of 15 entries with only key "0" cleared; a cleared key
        // n opens level n + 1, which is why only level 1 has its lock image hidden.
        Assert.Equal(new[] { "0" }, Run.Saved().Where(p => p.Value).Select(p => p.Key));
        Assert.Equal(15, Run.Saved().Count);
        Assert.False(Run.At("menu/levelPanel/1/Image").activeSelf);
        // Range(2, 14) yields 2 to 15, every level but the first.
        Assert.All(Enumerable.Range(2, 14), i => Assert.True(Run.At("menu/levelPanel/" + i + "/Image").activeSelf));
        Assert.False(Run.At("GameCtrl/hat1/lock").activeSelf);
        // Range(2, 5) yields hat2 to hat6; only hat1 starts unlocked.
        Assert.All(Enumerable.Range(2, 5), i => Assert.True(Run.At("GameCtrl/hat" + i + "/lock").activeSelf));
        // Music is on by default, so the menu's source plays on a first start.
        Assert.True(Run.At("menu").GetComponent<AudioSource>().isPlaying);
    }

    [Fact]
    public void MenuButtonsSwitchPanels()
    {
        Run.Fresh();
        Run.Do("click start");
        Assert.True(Run.Shown("menu/levelPanel"));
        Assert.False(Run.Shown("menu/startPanel"));
        Run.Do("click back");
        Assert.False(Run.Shown("menu/levelPanel"));
        Assert.True(Run.Shown("menu/startPanel"));
        Run.Do("click settings");
        Assert.True(Run.Shown("menu/settingsPanel"));
        Run.Do("click close");
        Assert.False(Run.Shown("menu/settingsPanel"));
    }

    [Fact]
    public void SettingsFlipAndLastToTheNextRun()
    {
        Run.Fresh();
        // Each of the three toggles is clicked once, turning it off; the checks after Restart show
        // these settings were saved, not just held in statics.
        Run.Do("click settings", "click music", "click sound", "click vibration");
        Run.Restart();
        Assert.False(Run.At("menu").GetComponent<AudioSource>().isPlaying);
        Assert.All(new[] { "music", "sound", "vibration" }, b => Assert.True(Run.At("menu/settingsPanel/" + b + "/not").activeSelf));
        Assert.All(new[] { "player", "button", "victory" }, s => Assert.True(Run.At("menu/" + s + "Source").GetComponent<AudioSource>().mute));
        // A second click turns music and sound back on, while vibration stays off.
        Run.Do("click settings", "click music", "click sound");
        Assert.True(Run.At("menu").GetComponent<AudioSource>().isPlaying);
        Assert.False(Run.At("menu/settingsPanel/sound/not").activeSelf);
        Assert.False(Run.At("menu/playerSource").GetComponent<AudioSource>().mute);
        // Sound is turned off again before entering level 1, to show that the player's source also
        // honours the setting when a level loads.
        Run.Do("click sound", "click close", "click start", "click 1");
        Assert.True(Run.Player.GetComponent<AudioSource>().mute);
    }

    [Fact]
    public void AnOpenLevelLoadsWithTheBottle()
    {
        Run.Fresh();
        Run.Do("click start", "click 1");
        Assert.Equal("01_game", Run.Scene);
        Assert.Equal(-2f, Run.Player.transform.position.x);
        Assert.InRange(Run.Player.transform.position.y, 2.4f, 2.5f);
        // The texture name follows the chosen hat; hat1 is chosen at first, and the bought-hat
        // test expects "2" after hat2.
        Assert.Equal("1", Run.Player.GetComponent<SpriteRenderer>().sprite.texture.name);
    }

    [Fact]
    public void ATapJumpsOnceUntilTheBottleLands()
    {
        Run.Fresh();
        Run.Do("click start", "click 1");
        Assert.False(Run.Player.GetComponent<AudioSource>().isPlaying);
        // The bottle must be touching the ground before the tap, which starts the jump sound.
        Run.Do("touch ground", "tap");
        Assert.True(Run.Player.GetComponent<AudioSource>().isPlaying);
        Rigidbody2D body = Run.Player.GetComponent<Rigidbody2D>();
        Assert.Equal(0f, body.velocity.x);
        Run.Do("wait 0.3", "tap", "wait 0.02");
        // Exact values: any change to the jump speed fails here.
        Assert.Equal((3f, 5f), (body.velocity.x, body.velocity.y));
        Run.Do("part ground", "wait 0.5");
        // The range 1 to 359 leaves out 0 and, after the stub's wrapping, 360, so the bottle must
        // be part way through a turn.
        Assert.InRange(Run.Player.transform.eulerAngles.z, 1f, 359f);
        Run.Do("tap");
        // A tap in mid-air gives no second upward push.
        Assert.True(body.velocity.y < 1f);
        Run.Do("wait 0.5");
        // Exactly 0 means the turn has ended upright; the stub wraps 360 to 0.
        Assert.Equal(0f, Run.Player.transform.eulerAngles.z);
        Run.Do("touch ground", "wait 0.5");
        // The camera has moved right of its start but not past the bottle.
        Assert.InRange(Camera.main.transform.position.x, 0.1f, Run.Player.transform.position.x);
        Run.Do("tap", "part ground", "wait 0.1");
        // After landing, a tap jumps again.
        Assert.True(body.velocity.y > 3f);
    }

    [Fact]
    public void WinningShowsVictorySavesAndOpensTheNextLevel()
    {
        Run.Fresh();
        // The victory panel is still hidden 0.2 s after touching End and shown 1 s later, so it
        // waits between those two times.
        Run.Do("click start", "click 1", "touch End", "wait 0.2");
        Assert.False(Run.Shown("GameCtrl/victoryPanel"));
        Run.Do("wait 1");
        Assert.True(Run.Shown("GameCtrl/victoryPanel"));
        Assert.True(Run.At("GameCtrl/victoryPanel").GetComponent<AudioSource>().isPlaying);
        // A win adds 5 diamonds; a fresh start has none.
        Assert.Equal("5", Run.At("GameCtrl/diamonds").GetComponent<UnityEngine.UI.Text>().text);
        // Winning level 1 marks key "1", which opens level 2, and leaves "2" false.
        Assert.True(Run.Saved()["1"]);
        Assert.False(Run.Saved()["2"]);
        Run.Do("click next");
        Assert.Equal("02_game", Run.Scene);
        Assert.NotNull(Run.Player);
        Run.Win();
        Run.Do("click return");
        Assert.Equal("menu", Run.Scene);
        Run.Restart();
        Assert.False(Run.At("menu/levelPanel/3/Image").activeSelf);
        // Wins on levels 1 and 2 mark keys "1" and "2", so after a restart levels 1 to 3 are open
        // and level 4 is still locked.
        Assert.True(Run.At("menu/levelPanel/4/Image").activeSelf);
    }

    [Fact]
    public void LosingShowsGameOverWhoseButtonsLeadOn()
    {
        // cleared: 1 marks keys "0" and "1", opening level 2, so the first death in 01_game, which
        // shows tips instead, is avoided.
        Run.Fresh(cleared: 1);
        Run.Do("click start", "click 2", "touch groundTrigger", "wait 0.4");
        Assert.False(Run.Shown("GameCtrl/overPanel"));
        // Vibration is on by default, so the death records one vibrate before the panel appears.
        Assert.Equal(new[] { "vibrate" }, Engine.records);
        Run.Do("wait 0.2");
        Assert.True(Run.Shown("GameCtrl/overPanel"));
        Assert.Null(Run.Player);
        Run.Do("click again");
        Assert.Equal("02_game", Run.Scene);
        Assert.False(Run.Shown("GameCtrl/overPanel"));
        Assert.NotNull(Run.Player);
        Run.Die();
        Run.Do("click levels");
        Assert.Equal("menu", Run.Scene);
        Assert.True(Run.Shown("menu/levelPanel"));
        Run.Do("click 2");
        Run.Die();
        Run.Do("click home");
        Assert.Equal("menu", Run.Scene);
        Assert.False(Run.Shown("menu/levelPanel"));
        // Coming home must leave exactly one active GameCtrl, not one per level played.
        Assert.Single(Engine.objects, g => g.name == "GameCtrl" && g.activeInHierarchy);
    }

    [Fact]
    public void ABoughtHatIsKeptAndChosen()
    {
        Run.Fresh();
        PlayerPrefs.SetInt("diamond", 130);
        Run.Do("click hat2");
        Assert.False(Run.At("GameCtrl/hat2/lock").activeSelf);
        // 130 minus the 120 that hat2 costs.
        Assert.Equal(10, PlayerPrefs.GetInt("diamond"));
        Run.Do("click hat1", "click hat2");
        // Choosing hat1 and then the owned hat2 again charges nothing.
        Assert.Equal(10, PlayerPrefs.GetInt("diamond"));
        Run.Restart();
        Assert.False(Run.At("GameCtrl/hat2/lock").activeSelf);
        Run.Do("click start", "click 1");
        Assert.Equal("2", Run.Player.GetComponent<SpriteRenderer>().sprite.texture.name);
    }

    [Fact]
    public void BothDiamondTextsShowTheSavedCount()
    {
        Run.Fresh();
        GameCtrl.instance.addDmin();
        Run.Do("look");
        // addDmin is called outside any level; after "look" both the in-game text and the menu
        // text must show the saved 10.
        Assert.Equal("10", Run.At("GameCtrl/diamonds").GetComponent<UnityEngine.UI.Text>().text);
        Assert.Equal("10", Run.At("menu/diamonds").GetComponent<UnityEngine.UI.Text>().text);
    }

    [Fact]
    public void AdsAndTheBackKeyReachTheActivity()
    {
        // Ad mode 2 routes ad calls to the activity, which Engine.records logs as lines.
        Run.Fresh(adMode: 2);
        Run.Do("click media");
        Assert.Equal("activity: showInterstitial ggTp=1", Engine.records.Last());
        Run.Do("click start", "click 1");
        Run.Win();
        Assert.Equal("activity: showBanner ggTp=0", Engine.records.Last());
        Run.Do("key Escape");
        Assert.StartsWith("activity: exit", Engine.records.Last());
        // Escape both records the exit call and ends the run.
        Assert.True(Engine.quit);
    }
}
