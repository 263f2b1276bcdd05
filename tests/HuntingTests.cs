/*
 * Drives the hunting levels through simulated frames and time and checks what the player sees and
 * what gets saved. Each test loads a scene, sometimes with saved preference pairs, then advances
 * time with Driver.Run or single frames with Driver.Frame. It then checks UI labels, positions,
 * health, animations and the loaded scene name. Tests set static counters such as
 * GameManager.HuntedCount and ScoreManager.score, or the player's health, directly to reach win,
 * level-up and death paths without real combat.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class HuntingTests
{
    /// <summary>
    /// Both helpers look their object up again on every call, so they still return current objects
    /// after a scene reload.
    /// </summary>
    static string Label(string name) => Game.Find<Text>(name).text;
    static PlayerHealth Health => Game.Find<PlayerHealth>("Player");

    /// <summary>
    /// Each row is (saved progress, shown level, target count, spawner z). A missing key and a
    /// stored 0 both give level 1 with 1 target and the spawner at -20, while 12 gives 6 targets at
    /// -50. The player stays at z 20 in every case.
    /// </summary>
    [Theory]
    [InlineData(-1, 1, 1, -20)]
    [InlineData(0, 1, 1, -20)]
    [InlineData(5, 5, 5, -25)]
    [InlineData(12, 12, 6, -50)]
    public void TheSavedLevelPicksItsEntryAndPlacesTheLevel(int saved, int level, int target, float spawnerZ)
    {
        // A negative saved value loads with no pairs at all, so the missing-key default is tested
        // separately from an explicitly stored 0.
        Game.Load("Level01", saved < 0 ? new (string, int)[0] : new[] { ("rbtlvlcomplate", saved) });
        Assert.Equal("LEVEL " + level, Label("LevelText"));
        Assert.Equal("target (0/" + target + ")", Label("TargetcountText"));
        Assert.Equal(spawnerZ, GameObject.Find("Spawner").transform.position.z);
        Assert.Equal(20, GameObject.Find("Player").transform.position.z);
    }

    [Fact]
    public void TheLevelTimeCountsDownToGameOver()
    {
        Game.Load("Level01");
        // Health is raised so soldier fire cannot end the run before the timer does. After 10 s
        // the label shows 110, so the limit is 120 s: at 119.9 s the level is still loaded and the
        // last 0.1 s switches to GameOver.
        Health.currentHealth = 100000;
        Driver.Run(10);
        Assert.Equal("Remained 110", Label("LevelTime"));
        Driver.Run(109.9f);
        Assert.Equal("Level01", Application.loadedLevelName);
        Driver.Run(0.1f);
        Assert.Equal("GameOver", Application.loadedLevelName);
    }

    [Fact]
    public void HuntingTheTargetStoresTheNextLevelAndHighScoreAndLoadsWinLevel()
    {
        Game.Load("Level02", ("rbtlvlcomplate", 2), ("High Score", 50));
        Game.Find<GameManager>("GameManager").currentScore = 30;
        // One kill is not enough on Level02, but two kills win. The level counter goes from 2 to 3
        // and the high score becomes 50 + 30 = 80.
        GameManager.HuntedCount = 1;
        Driver.Frame();
        Assert.Equal("Level02", Application.loadedLevelName);
        GameManager.HuntedCount = 2;
        Driver.Frame();
        Assert.Equal("WinLevel", Application.loadedLevelName);
        Assert.Equal(3, PlayerPrefs.GetInt("rbtlvlcomplate", 0));
        Assert.Equal(80, PlayerPrefs.GetInt("High Score", 0));
    }

    [Fact]
    public void AFarSoldierRunsToThePlayerOnTheNavMesh()
    {
        // A saved progress of 9 places the soldier far away, so it starts running and covers about
        // 3.5 units along +z in one second while facing the player. Four seconds later it is close
        // enough to switch to shooting.
        Game.Load("Level01", ("rbtlvlcomplate", 9));
        Transform soldier = GameObject.Find("Enemy").transform;
        Animation model = Game.Find<Animation>("Model");
        Assert.True(model.IsPlaying("RunForward"));
        float z = soldier.position.z;
        Driver.Run(1);
        Assert.Equal(z + 3.5f, soldier.position.z, 1);
        Assert.True(soldier.forward.z > 0.99f);
        Driver.Run(4);
        Assert.True(model.IsPlaying("ShootStraight"));
    }

    [Fact]
    public void ANearSoldierFiresEveryThreeSecondsWhileThePlayerHasHealth()
    {
        Game.Load("Level01");
        Assert.True(Game.Find<Animation>("Model").IsPlaying("ShootStraight"));
        // With default progress the soldier starts within range. No hit lands in the first 2.9 s,
        // so the shot interval is about 3 s.
        Driver.Run(2.9f);
        Assert.Equal(100, Health.currentHealth);
        while (Health.currentHealth == 100) Driver.Frame();
        Assert.Equal(90, Health.currentHealth);
        Assert.True(Game.Find<Light>("Gun").enabled && Game.Find<LineRenderer>("Gun").enabled && Game.Find<AudioSource>("Gun").isPlaying);
        // The drawn shot line runs from z -20 to z 80, 100 units along the level.
        Assert.Equal(new[] { -20f, 80f }, new[] { 0, 1 }.Select(i => Game.Find<LineRenderer>("Gun").GetPosition(i).z));
        Driver.Frame();
        // The gun light is already off one frame after the shot.
        Assert.False(Game.Find<Light>("Gun").enabled);
        Driver.Run(2.5f);
        // With health at zero, a next shot would be due by then, yet health stays at 0 and Level01
        // is still loaded 0.6 s later.
        Health.currentHealth = 0;
        Driver.Run(0.6f);
        Assert.Equal("Level01", Application.loadedLevelName);
        Assert.Equal(0, Health.currentHealth);
    }

    [Fact]
    public void TheGuardAttacksEveryThreeSecondsWhileThePlayerIsInsideItsTriggerAndOnItsRay()
    {
        Game.Load("Level1.1");
        Transform player = GameObject.Find("Player").transform;
        AudioSource audio = Game.Find<AudioSource>("Guard");
        Animation model = Game.Find<Animation>("Model");
        // At (20,0,30) the guard begins its attack animation at 3 s but deals no damage. At
        // (0,0,15) a hit of 10 lands between 2.9 and 3.1 s and plays the clip checked below. At z
        // -10 no damage lands over 3.1 s.
        player.position = new Vector3(20, 0, 30);
        Driver.Run(2.9f);
        Assert.False(model.IsPlaying("ShootStraight"));
        Driver.Run(0.1f);
        Assert.True(model.IsPlaying("ShootStraight"));
        Assert.Equal(100, Health.currentHealth);
        player.position = new Vector3(0, 0, 15);
        Driver.Run(2.9f);
        Assert.Equal(100, Health.currentHealth);
        Driver.Run(0.2f);
        Assert.Equal(90, Health.currentHealth);
        Assert.True(audio.isPlaying);
        Assert.Equal("deathClip", audio.clip.name);
        player.position = new Vector3(0, 0, -10);
        Driver.Run(3.1f);
        Assert.Equal(90, Health.currentHealth);
    }

    [Fact]
    public void NoHealthLoadsGameOverAfterTheRestartDelay()
    {
        Game.Load("Level1.2");
        Health.currentHealth = 0;
        // The restart delay falls between 0.96 s and 1.02 s after health reaches zero.
        Driver.Run(0.96f);
        Assert.Equal("Level1.2", Application.loadedLevelName);
        Driver.Run(0.06f);
        Assert.Equal("GameOver", Application.loadedLevelName);
    }

    [Fact]
    public void EscapeInALevelShowsAnAdAndLoadsWorld1()
    {
        Game.Load("Level03");
        Assert.Equal(new[] { "interstitial ad shown", "scene World1" }, Game.Tap("Escape"));
    }

    [Fact]
    public void ReachingTheLevelUpScoreUnlocksTheNextLevelAndLoadsComplete()
    {
        Game.Load("Level1.3");
        // A score of 20 meets this level's target. In that same frame level 4 is unlocked and the
        // label updates, and about one second later the ad line and the complete scene are logged.
        ScoreManager.score = 20;
        Driver.Frame();
        Assert.Equal(1, PlayerPrefs.GetInt("level1:4", 0));
        Assert.Equal("Score: 20", Label("Score"));
        Driver.Run(0.9f);
        Assert.Equal("Level1.3", Application.loadedLevelName);
        Driver.Run(0.1f);
        Assert.Equal(new[] { "interstitial ad shown", "scene complete" }, Driver.Lines.TakeLast(2));
    }

    [Fact]
    public void TheTimedLevelShowsScoreAndLevelUpAndCountsDownToGameOver()
    {
        Game.Load("Level1.3");
        // The timer label starts at 19.98. It reaches exactly 0 after that much time, then
        // GameOver follows after the same delay of about one second.
        Assert.Equal(new[] { "Score: 0", "/ 20", "Time: 19.98" }, new[] { Label("Score"), Label("LevelUp"), Label("Time") });
        Driver.Run(19.98f);
        Assert.Equal(0, Game.Find<Timer>("Time").timer);
        Driver.Run(0.96f);
        Assert.Equal("Level1.3", Application.loadedLevelName);
        Driver.Run(0.06f);
        Assert.Equal("GameOver", Application.loadedLevelName);
    }

    [Fact]
    public void QuitLevelLoadsMain()
    {
        Game.Load("Level1.5");
        // Quitlevel is called directly, and the scene change only shows after the next frame.
        Game.Find<Shooter>("Quit").Quitlevel();
        Driver.Frame();
        Assert.Equal("Main", Application.loadedLevelName);
    }
}
