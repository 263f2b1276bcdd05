/*
 * Clicks screen points or taps keys in the menu scenes and compares the lines each action logs:
 * the interstitial ad marker, scene loads, opened pages and quit. Game.Click and Game.Tap return
 * the lines logged by that action, and Driver.Lines and Driver.Drawn hold the full log and the
 * drawn GUI items. Most buttons log the ad line before acting. Play in Menu and Escape in Main do
 * not.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests
{
    /// <summary>
    /// This is the exact line logged when an interstitial is shown. Expected sequences put it first
    /// because the ad is shown before the button's action.
    /// </summary>
    const string Ad = "interstitial ad shown";

    [Fact]
    public void MenuPlayDrawsLoadingAndLoadsIntersWithoutAnAd()
    {
        Game.Load("Menu");
        // Play logs only the scene load, with no ad, and draws one loading texture and exactly
        // three dot textures.
        Assert.Equal(new[] { "scene inters" }, Game.Click(900, 500));
        Assert.Contains(Driver.Drawn, d => d.StartsWith("texture loading "));
        Assert.Equal(3, Driver.Drawn.Count(d => d.StartsWith("texture dot ")));
    }

    [Fact]
    public void MenuMoreGamesAndShareShowAnAdAndOpenTheirPages()
    {
        Game.Load("Menu");
        // More games and share each log the ad line first, then open their own store page.
        Assert.Equal(new[] { Ad, "open https://play.google.com/store/apps/developer?id=Example+Studio" }, Game.Click(900, 700));
        Assert.Equal(new[] { Ad, "open https://play.google.com/store/apps/details?id=com.examplestudio.army.base.commando.hunter.sniper" }, Game.Click(900, 950));
    }

    [Fact]
    public void MenuEscapeOpensTheExitDialogWhoseYesQuitsOneSecondLater()
    {
        Game.Load("Menu");
        // Escape only shows the ad and opens the dialog. Clicking (1300,450) closes it again,
        // after which the play button is drawn.
        Assert.Equal(new[] { Ad }, Game.Tap("Escape"));
        Assert.Equal(new[] { Ad }, Game.Click(1300, 450));
        Assert.Contains(Driver.Drawn, d => d.StartsWith("button playBtn "));
        Game.Tap("Escape");
        // The yes button logs only the ad. The quit line is absent at 0.96 s and appears as the
        // last line by 1 s.
        Assert.Equal(new[] { Ad }, Game.Click(500, 450));
        Driver.Run(0.96f);
        Assert.DoesNotContain("quit", Driver.Lines);
        Driver.Run(0.04f);
        Assert.Equal("quit", Driver.Lines.Last());
    }

    [Fact]
    public void MenuExitDialogLinksOpenTheirPages()
    {
        Game.Load("Menu");
        Game.Tap("Escape");
        // The six dialog points are clicked in order. Ad lines are filtered out, so only the
        // opened pages are compared, in click order.
        string[] opened = new[] { (1300, 650), (500, 650), (700, 900), (100, 900), (1700, 900), (1300, 900) }
            .SelectMany(p => Game.Click(p.Item1, p.Item2)).Where(l => l != Ad).ToArray();
        Assert.Equal(new[] {
            "open https://play.google.com/store/apps/details?id=com.examplestudio.army.base.commando.hunter.sniper",
            "open https://play.google.com/store/apps/developer?id=Example+Studio",
            "open https://play.google.com/store/apps/details?id=com.samplegames.lion.hunting.sniper.challenge",
            "open https://play.google.com/store/apps/details?id=com.samplegames.dungeon.archer.run",
            "open https://play.google.com/store/apps/details?id=com.examplestudio.dino.beast.counter.attack.shooting3d",
            "open https://play.google.com/store/apps/details?id=com.examplestudio.boar.hunter.sniper" }, opened);
    }

    [Fact]
    public void MenuClickOnNoButtonDoesNothing()
    {
        Game.Load("Menu");
        // The point (50,50) hits no button: nothing is logged and the scene stays Menu.
        Assert.Empty(Game.Click(50, 50));
        Assert.Equal("Menu", Application.loadedLevelName);
    }

    [Fact]
    public void LockLevelKeepsSavedPrefsAndLocksTheOtherLevelsTwoToTwenty()
    {
        // Loading Menu keeps the saved high score and the unlocked level 3. It writes 0 for levels
        // 2 to 20 (Range(2, 19)) and touches neither level 1 nor level 21. The default of -1 shows
        // that each key was really written, not just missing.
        Game.Load("Menu", ("Highscore", 900), ("level1:3", 1));
        Assert.Equal(900, PlayerPrefs.GetInt("Highscore", 0));
        Assert.False(PlayerPrefs.HasKey("level1:1"));
        Assert.All(Enumerable.Range(2, 19), l => Assert.Equal(l == 3 ? 1 : 0, PlayerPrefs.GetInt("level1:" + l, -1)));
        Assert.False(PlayerPrefs.HasKey("level1:21"));
    }

    [Fact]
    public void IntersDownloadOpensItsPageAndExitLoadsWorld1()
    {
        Game.Load("inters");
        // Download opens its page without an ad, and exit loads World1 without an ad.
        Assert.Equal(new[] { "open https://play.google.com/store/apps/details?id=com.examplestudio.wolf.attack.farm.sniper" }, Game.Click(1600, 1000));
        Assert.Equal(new[] { "scene World1" }, Game.Click(1800, 100));
    }

    [Theory]
    [InlineData(500, 800, "Level01")]
    [InlineData(1300, 800, "Level02")]
    [InlineData(1300, 400, "Level03")]
    [InlineData(500, 400, "Level04")]
    public void World1TilesShowAnAdAndLoadTheirLevel(float x, float y, string level)
    {
        Game.Load("World1");
        // Only the first logged line is checked, followed by the scene that ends up loaded.
        Assert.Equal(Ad, Game.Click(x, y).First());
        Assert.Equal(level, Application.loadedLevelName);
    }

    [Theory]
    [InlineData("World1")]
    [InlineData("GameOver")]
    public void EscapeShowsAnAdAndLoadsMain(string scene)
    {
        Game.Load(scene);
        // World1 and GameOver both log the ad before going back to Main.
        Assert.Equal(new[] { Ad, "scene Main" }, Game.Tap("Escape"));
    }

    [Fact]
    public void GameOverReplayDrawsLoadingAndLoadsWorld1AndMainMenuLoadsMain()
    {
        Game.Load("GameOver");
        // Replay draws the loading texture before World1. The scene is loaded again so the main
        // menu button is tested from a fresh state.
        Assert.Equal(new[] { Ad, "scene World1" }, Game.Click(500, 800));
        Assert.Contains(Driver.Drawn, d => d.StartsWith("texture loading "));
        Game.Load("GameOver");
        Assert.Equal(new[] { Ad, "scene Main" }, Game.Click(1400, 800));
    }

    [Fact]
    public void MainLevelStartsFromWaveZero()
    {
        Game.Load("Main");
        // With no stored wave, the resume button is not drawn.
        Assert.DoesNotContain(Driver.Drawn, d => d.StartsWith("button play2 "));
        Assert.Equal(Ad, Game.Click(500, 500).First());
        // A default of -1 shows that Play really wrote wave 0 rather than leaving the key unset.
        Assert.Equal(0, PlayerPrefs.GetInt("StartFromWave", -1));
        Assert.Equal("Level", Application.loadedLevelName);
    }

    [Fact]
    public void MainResumeButtonOffersTheStoredWave()
    {
        Game.Load("Main", ("CurrentWave", 2));
        // The resume label is the stored wave plus one, so wave 2 shows LEVEL3. Clicking it stores
        // 2 as the starting wave.
        Assert.Contains("button play2 \"LEVEL3\" 192 648 960 162", Driver.Drawn);
        Assert.Equal(Ad, Game.Click(500, 700).First());
        Assert.Equal(2, PlayerPrefs.GetInt("StartFromWave", -1));
        Assert.Equal("Level", Application.loadedLevelName);
    }

    [Fact]
    public void MainLinksOpenTheirPagesAndEscapeLoadsExit()
    {
        Game.Load("Main");
        Assert.Equal(new[] { Ad, "open https://play.google.com/store/apps/developer?id=Brimevex+Studios" }, Game.Click(500, 900));
        Assert.Equal(new[] { Ad, "open https://play.google.com/store/apps/details?id=com.brimevex.strike.on.f16.war.aircraft" }, Game.Click(1600, 500));
        Assert.Equal(new[] { Ad, "open https://play.google.com/store/apps/details?id=com.brimevex.space.ship.war" }, Game.Click(1600, 700));
        Assert.Equal(new[] { Ad, "open https://play.google.com/store/apps/details?id=com.brimevex.desert.race.car" }, Game.Click(1600, 900));
        // Escape in Main loads Exit directly, without an ad.
        Assert.Equal(new[] { "scene Exit" }, Game.Tap("Escape"));
    }

    [Fact]
    public void ExitQuitShowsAnAdAndQuitsOneSecondLater()
    {
        Game.Load("Exit");
        // Quit logs only the ad, and the quit line follows one second later, as in the Menu
        // dialog.
        Assert.Equal(new[] { Ad }, Game.Click(500, 500));
        Driver.Run(0.96f);
        Assert.DoesNotContain("quit", Driver.Lines);
        Driver.Run(0.04f);
        Assert.Equal("quit", Driver.Lines.Last());
    }

    [Fact]
    public void ExitPlayLoadsMainAndTilesOpenTheirPages()
    {
        Game.Load("Exit");
        Assert.Equal(new[] { Ad, "open https://play.google.com/store/apps/details?id=com.brimevex.space.ship.war" }, Game.Click(1600, 300));
        Assert.Equal(new[] { Ad, "open https://play.google.com/store/apps/details?id=com.brimevex.desert.race.car" }, Game.Click(1600, 500));
        Assert.Equal(new[] { Ad, "open https://play.google.com/store/apps/details?id=com.brimevex.strike.on.f16.war.aircraft" }, Game.Click(1600, 800));
        // Play returns to Main after the ad, while each tile opens its page.
        Assert.Equal(new[] { Ad, "scene Main" }, Game.Click(500, 700));
    }
}
