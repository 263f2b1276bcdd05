/*
 * Drives the air-combat level end to end: each test calls Game.Load, which resets the driver,
 * saves the given prefs and runs the scene's first frame, then advances time with Driver.Run or
 * Driver.Frame while pressing keys, setting axes or moving the mouse. Results are read back from
 * the GUIText labels, from clones counted by their "(Clone)" names, from lines the host prints and
 * from private script fields through Game.Get and Game.Set. The helpers look objects up again on
 * every use, so they follow a scene loaded a second time within one test. Tests never run in
 * parallel, because the driver and prefs are shared static state.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class AirCombatTests
{
    /// <summary>
    /// Found by name on each read, so after a second Game.Load it gives the new scene's player, not
    /// the old one.
    /// </summary>
    static Player Pilot => Game.Find<Player>("Player");
    static string Label(string name) => Game.Find<GUIText>(name).text;
    /// <summary>
    /// Only active objects tagged Enemy are returned; tests use the first few entries just as
    /// distinct fighters, whichever they are.
    /// </summary>
    static EnemyHandler[] Fighters => GameObject.FindGameObjectsWithTag("Enemy").Select(o => o.GetComponent<EnemyHandler>()).ToArray();

    static EnemyHandler Spawn(GameObject prefab, float x, float y)
    {
        return ((GameObject)UnityEngine.Object.Instantiate(prefab, new Vector3(x, y, 0), Quaternion.identity)).GetComponent<EnemyHandler>();
    }

    [Fact]
    public void WaveStartContinuesTheStoredWaveWithFightersRocksAndAnAd()
    {
        Game.Load("Level", ("StartFromWave", 2), ("ContinueGameScore", 700));
        Assert.Contains("interstitial ad shown", Driver.Lines);
        // A stored wave of 2 gives six fighters, 50 rocks and a wave label of "3", one above the
        // stored number, while the score carries over unchanged.
        Assert.Equal(6, Game.Named("EnemyFighter(Clone)").Length);
        Assert.Equal(50, Game.Named("Rock(Clone)").Length);
        Assert.Equal(2, PlayerPrefs.GetInt("CurrentWave", -1));
        Assert.Equal(700, PlayerPrefs.GetInt("ContinueGameScore", -1));
        Assert.Equal(new[] { "3", "100%", "6   E N E M I E S   L E F T", "700" },
            new[] { Label("waveLabel"), Label("hullDamageLabel"), Label("enemiesLeftLabel"), Label("scoreLabel") });
    }

    [Fact]
    public void FighterTypesFollowTheWave()
    {
        Game.Load("Level", ("StartFromWave", 5));
        // Wave 5 brings nine fighters with type two among them but no type three, which first
        // shows at wave 9.
        Assert.Equal(9, Fighters.Length);
        Assert.NotEmpty(Game.Named("EnemyFighter2(Clone)"));
        Assert.Empty(Game.Named("EnemyFighter3(Clone)"));
        Game.Load("Level", ("StartFromWave", 9));
        Assert.NotEmpty(Game.Named("EnemyFighter3(Clone)"));
    }

    [Fact]
    public void KeysAxesAndTheMouseSteerAndThePlaneSpeedsUp()
    {
        Game.Load("Level");
        Driver.Run(1);
        // After one second the speed label reads "40 km", and the altitude label shows the plane's
        // x and y rounded to whole units.
        Assert.Equal("40 km", Label("speedLabel"));
        Vector3 p = Pilot.transform.position;
        Assert.Equal(p.x.ToString("0") + " / " + p.y.ToString("0"), Label("altitudeLabel"));
        // Holds a key for half a second and checks the heading; each call starts from the heading
        // the previous one left.
        void Hold(string key, Func<Vector3, bool> heading)
        {
            Driver.Press(key);
            Driver.Run(0.5f);
            Driver.Release(key);
            Assert.True(heading(Pilot.transform.forward), key);
        }
        Hold("W", f => f.y > 0);
        Hold("A", f => f.x < 0);
        Hold("S", f => f.y < 0);
        Hold("D", f => f.x > 0);
        // Each axis turns the plane within a tenth of a second and is set back to zero before the
        // next check.
        Driver.SetAxis("Vertical", 1);
        Driver.Run(0.1f);
        Assert.True(Pilot.transform.forward.y > 0);
        Driver.SetAxis("Vertical", 0);
        Driver.SetAxis("Horizontal", -1);
        Driver.Run(0.1f);
        Assert.True(Pilot.transform.forward.x < 0);
        Driver.SetAxis("Horizontal", 0);
        // Pixel 1900,540 lies near the right edge at mid height; holding the left button there
        // must bring the heading within about 8 degrees of +x, since cos 8° is about 0.99.
        Driver.SetMouse(1900, 540);
        Hold("Mouse0", f => f.x > 0.99f);
    }

    [Theory]
    [InlineData("Space")]
    [InlineData("joystick button 0")]
    [InlineData("Mouse1")]
    [InlineData("Escape")]
    public void FireKeysShootFromTheSpawnPointAlongTheHeadingEveryTenthSecond(string key)
    {
        Game.Load("Level");
        Driver.Run(0.4f);
        Driver.Press(key);
        Driver.Frame();
        GameObject bullet = Assert.Single(Game.Named("Bullet(Clone)"));
        // The first bullet starts 4 units ahead of the plane in x and moves at 100 units a second
        // along x.
        Assert.Equal(Pilot.transform.position.x + 4, bullet.transform.position.x, 1);
        Assert.Equal(100, bullet.GetComponent<Rigidbody>().velocity.x, 1);
        Driver.Run(0.5f);
        // Half a second more at one shot per tenth of a second adds five bullets: 1 + 0.5 / 0.1 =
        // 6.
        Assert.Equal(6, Game.Named("Bullet(Clone)").Length);
    }

    [Fact]
    public void HoldingTheMouseFiresOverAnEnemyOnly()
    {
        Game.Load("Level");
        Driver.Run(0.4f);
        // With the cursor at pixel 100,100 and no fighter under it, holding the left button for
        // 0.2 s fires nothing.
        Driver.SetMouse(100, 100);
        Driver.Press("Mouse0");
        Driver.Run(0.2f);
        Assert.Empty(Game.Named("Bullet(Clone)"));
        Fighters[0].transform.position = new Vector3(Pilot.transform.position.x + 20, 30, 0);
        // Maps the fighter's world spot to a pixel at about 9.35 pixels per unit around centre
        // 960,540; with the plane at x = 0 the fighter at (20, 30) lands near (1147, 821).
        Driver.SetMouse(960 + (20 + Pilot.transform.position.x) / 57.735f * 540, 540 + 30 / 57.735f * 540);
        Driver.Frame();
        Assert.Single(Game.Named("Bullet(Clone)"));
    }

    [Fact]
    public void BulletsDamageFightersThatBurnAndBreakUp()
    {
        Game.Load("Level");
        EnemyHandler fighter = Fighters[0];
        fighter.HP = 2;
        // The bullet starts 4 units ahead, so the remaining 8 units at 100 a second take 0.08 s,
        // within the 0.1 s run; with 2 HP the first hit damages and the second kills.
        fighter.transform.position = Pilot.transform.position + new Vector3(12, 0, 0);
        Pilot.Shoot();
        Driver.Run(0.1f);
        Assert.Empty(Game.Named("Bullet(Clone)"));
        Assert.Equal(1, fighter.HP);
        // A hit that does not kill removes the bullet, gives 50 points and one explosion.
        Assert.Equal("50", Label("scoreLabel"));
        Assert.Single(Game.Named("Explosion(Clone)"));
        fighter.transform.position = Pilot.transform.position + new Vector3(12, 0, 0);
        Pilot.Shoot();
        Driver.Run(0.1f);
        Assert.True(fighter.IsDead);
        // Parked at (0, 200, 0) out of the plane's path; within 0.9 s the wreck makes more than
        // five explosions, and by 2 s it has broken into five debris, left the scene and raised
        // the score from 50 to 600.
        fighter.transform.position = new Vector3(0, 200, 0);
        Driver.Run(0.9f);
        Assert.True(Game.Named("Explosion(Clone)").Length > 5);
        Driver.Run(1.1f);
        Assert.Equal("600", Label("scoreLabel"));
        Assert.Equal(5, Game.Named("Debris(Clone)").Length);
        Assert.DoesNotContain(fighter.gameObject, Driver.Objects);
    }

    [Fact]
    public void HittingATypeTwoFighterAlertsAllAndRammingFightersLoseTwoHP()
    {
        Game.Load("Level");
        EnemyHandler[] wave = Fighters;
        Spawn(Pilot.enemyFighter2, Pilot.transform.position.x + 12, 0);
        Pilot.Shoot();
        Driver.Run(0.1f);
        // One hit on a type-two fighter puts every fighter of the wave into state 2 with
        // decitionTime above 59.
        Assert.All(wave, f => Assert.Equal(2, Game.Get<int>(f, "state")));
        Assert.All(wave, f => Assert.True(Game.Get<float>(f, "decitionTime") > 59));
        int hp0 = wave[0].HP, hp1 = wave[1].HP;
        // Brought one unit apart, the two collide in the next frame and each loses exactly 2 HP.
        wave[1].transform.position = wave[0].transform.position + new Vector3(1, 0, 0);
        Driver.Frame();
        Assert.Equal(new[] { hp0 - 2, hp1 - 2 }, new[] { wave[0].HP, wave[1].HP });
    }

    [Fact]
    public void FightersSwitchStatesByHeightTimeAndBound()
    {
        Game.Load("Level");
        EnemyHandler low = Fighters[0], far = Fighters[1], deciding = Fighters[2];
        // Each fighter is set up for one rule: low at height 10, far at x = 650, deciding with its
        // time nearly run out, and two type-two fighters in states 1 and 2.
        EnemyHandler alerted = Spawn(Pilot.enemyFighter2, 0, 100), leading = Spawn(Pilot.enemyFighter2, 0, -100);
        low.transform.position = new Vector3(-200, 10, 0);
        low.SetState(1);
        far.transform.position = new Vector3(650, 100, 0);
        deciding.SetDecitionTime(0.01f);
        alerted.SetState(1);
        leading.SetState(2);
        Driver.Frame();
        // After one frame: low is in state 3, far in 4, deciding has a new time of 0.9 to 30 and a
        // state of 1 to 4, and the type-two fighters go from 1 to 3 and from 2 to 4.
        Assert.Equal(3, Game.Get<int>(low, "state"));
        Assert.Equal(4, Game.Get<int>(far, "state"));
        float next = Game.Get<float>(deciding, "decitionTime");
        Assert.InRange(next, 0.9f, 30);
        Assert.InRange(Game.Get<int>(deciding, "state"), 1, 4);
        Assert.Equal(new[] { 3, 4 }, new[] { Game.Get<int>(alerted, "state"), Game.Get<int>(leading, "state") });
    }

    [Fact]
    public void FightersFireWhenTheirHeadingRayHitsThePlayer()
    {
        Game.Load("Level");
        Vector3 p = Pilot.transform.position;
        EnemyHandler aiming = Fighters[0], missing = Fighters[1];
        // Both sit 30 units lower in x than the plane, but only the one level with it fires, one
        // bullet faster than 90 along x; the one 20 units higher fires nothing.
        aiming.transform.position = p + new Vector3(-30, 0, 0);
        missing.transform.position = p + new Vector3(-30, 20, 0);
        Game.Set(aiming, "shootTimer", 0f);
        Game.Set(missing, "shootTimer", 0f);
        Driver.Frame();
        GameObject shot = Assert.Single(Game.Named("EnemyBullet(Clone)"));
        Assert.True(shot.GetComponent<Rigidbody>().velocity.x > 90);
    }

    [Fact]
    public void TypeTwoFiresWithinEightyAndAddsAnAimedShotWithinForty()
    {
        Game.Load("Level");
        Vector3 p = Pilot.transform.position;
        // At 60 units a type-two fighter fires one bullet; the level is loaded again so that at 30
        // units its two shots, one starting above y = 4, are counted alone.
        Game.Set(Spawn(Pilot.enemyFighter2, p.x - 60, 0), "shootTimer", 0f);
        Driver.Frame();
        Assert.Single(Game.Named("EnemyBullet(Clone)"));
        Game.Load("Level");
        p = Pilot.transform.position;
        Game.Set(Spawn(Pilot.enemyFighter2, p.x - 30, 0), "shootTimer", 0f);
        Driver.Frame();
        GameObject[] shots = Game.Named("EnemyBullet(Clone)");
        Assert.Equal(2, shots.Length);
        Assert.Contains(shots, s => s.transform.position.y > 4);
    }

    [Fact]
    public void EnemyBulletsAndRammingDamageTheHullAndOtherHitsBounce()
    {
        Game.Load("Level");
        GameObject enemyBullet = Fighters[0].enemyBullet;
        Vector3 p = Pilot.transform.position;
        // The player's bullet meeting this enemy bullet is removed while the enemy bullet stays.
        UnityEngine.Object.Instantiate(enemyBullet, p + new Vector3(12, 0, 0), Quaternion.identity);
        Pilot.Shoot();
        Driver.Run(0.1f);
        Assert.Empty(Game.Named("Bullet(Clone)"));
        GameObject shot = Assert.Single(Game.Named("EnemyBullet(Clone)"));
        // Sent back at the plane, the enemy bullet takes the hull from 100% to 99% and is removed.
        shot.GetComponent<Rigidbody>().velocity = new Vector3(-100, 0, 0);
        Driver.Run(0.2f);
        Assert.Equal("99%", Label("hullDamageLabel"));
        Assert.Empty(Game.Named("EnemyBullet(Clone)"));
        Pilot.AddScore(60);
        // A fighter placed on the plane lowers the hull four more points to 95% and the score from
        // 60 to 0.
        Fighters[0].transform.position = Pilot.transform.position;
        Driver.Frame();
        Assert.Equal("95%", Label("hullDamageLabel"));
        Assert.Equal("0", Label("scoreLabel"));
        // A rock placed on the plane leaves the plane's direction with almost no length.
        Game.Named("Rock(Clone)")[0].transform.position = Pilot.transform.position;
        Driver.Frame();
        Assert.True(Pilot.GetDirection().magnitude < 0.1f);
    }

    [Fact]
    public void NoHullLeftEndsTheGameAndRestartLoadsMain()
    {
        Game.Load("Level", ("Highscore", 100));
        Pilot.AddScore(300);
        // With no hull left the game ends within one second, and 300 beats the stored high score
        // of 100 and is saved.
        Game.Set(Pilot, "hullDamage", 0);
        Driver.Run(1);
        Assert.True(Pilot.gameOverScreen.activeSelf);
        Assert.Equal("H I G H S C O R E: 300", Label("highscoreLabel"));
        Assert.Equal(300, PlayerPrefs.GetInt("Highscore", 0));
        Assert.True(Game.Named("Explosion(Clone)").Length >= 4);
        Assert.Contains("texture vImg 0 0 1920 1080", Driver.Drawn);
        // The last line printed by a click at 960,500 must be the request to load Main.
        Assert.Equal("scene Main", Game.Click(960, 500).Last());
        // With 500 stored and a score of 0, game over leaves the saved high score at 500.
        Game.Load("Level", ("Highscore", 500));
        Game.Set(Pilot, "hullDamage", 0);
        Driver.Frame();
        Assert.Equal(500, PlayerPrefs.GetInt("Highscore", 0));
    }

    [Fact]
    public void ClearingAWaveBringsTheNextAfterFiveSecondsAndMainOffersIt()
    {
        Game.Load("Level");
        // Hull at 80 lets the "100%" check below show that the next wave restores it.
        Game.Set(Pilot, "hullDamage", 80);
        foreach (EnemyHandler fighter in Fighters) UnityEngine.Object.Destroy(fighter.gameObject);
        Driver.Run(0.04f);
        Assert.Equal("G R E A T !", Label("enemiesLeftLabel"));
        Assert.True(Pilot.waveCompletePlaque.activeSelf);
        // 0.04 + 4.9 = 4.94 s is still short of five seconds with no fighters; 0.1 s more reaches
        // 5.04 s, when five fighters of wave 2 arrive.
        Driver.Run(4.9f);
        Assert.Empty(Fighters);
        Driver.Run(0.1f);
        Assert.Equal(5, Fighters.Length);
        Assert.Equal(new[] { "2", "100%" }, new[] { Label("waveLabel"), Label("hullDamageLabel") });
        Assert.False(Pilot.waveCompletePlaque.activeSelf);
        // Main then offers a button for level 2, drawn by the host as a line starting with button
        // play2.
        Driver.LoadScene("Main");
        Driver.Frame();
        Assert.Contains(Driver.Drawn, d => d.StartsWith("button play2 \"LEVEL2\""));
    }

    [Fact]
    public void TheArrowPointsAtTheNearestLivingFighterAndHidesWithNone()
    {
        Game.Load("Level");
        GameObject arrow = Pilot.lookDirectionArrow;
        EnemyHandler nearest = Fighters[0], further = Fighters[1];
        // All fighters are parked 500 up, then one is put 50 units above the plane and another 90
        // below, so the nearest is the one above.
        foreach (EnemyHandler fighter in Fighters) fighter.transform.position = new Vector3(0, 500, 0);
        nearest.transform.position = Pilot.transform.position + new Vector3(0, 50, 0);
        further.transform.position = Pilot.transform.position + new Vector3(0, -90, 0);
        Driver.Run(0.3f);
        Vector3 toward = (nearest.transform.position - Pilot.transform.position).normalized;
        // A dot above 0.99 keeps the arrow within about 8 degrees of the direction to that
        // fighter.
        Assert.True(Vector3.Dot(arrow.transform.forward, toward) > 0.99f);
        foreach (EnemyHandler fighter in Fighters) UnityEngine.Object.Destroy(fighter.gameObject);
        Driver.Run(0.3f);
        Assert.False(arrow.activeSelf);
    }

    [Fact]
    public void ExplosionsGetTheirStartingVelocityAndRocksTurnEachFrame()
    {
        Game.Load("Level");
        GameObject explosion = (GameObject)UnityEngine.Object.Instantiate(Pilot.explosion, Vector3.zero, Quaternion.identity);
        Transform rock = Game.Named("Rock(Clone)")[0].transform;
        Quaternion before = rock.rotation;
        Driver.Frame();
        // One frame after it is made, an explosion moves upward at exactly 2.
        Assert.Equal(2, explosion.GetComponent<Rigidbody>().velocity.y);
        Quaternion after = rock.rotation;
        // The angle between two unit quaternions is 2·acos(|dot|); the absolute value treats q and
        // −q as one rotation, and Math.Min keeps rounding above 1 out of acos, so the rock must
        // turn 1 degree in one frame, to two decimals.
        float dot = Math.Abs(before.x * after.x + before.y * after.y + before.z * after.z + before.w * after.w);
        Assert.Equal(1, 2 * Math.Acos(Math.Min(1, dot)) * 180 / Math.PI, 2);
    }
}
