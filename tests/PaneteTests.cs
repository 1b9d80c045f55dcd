/*
 * Checks the boss called the panete from its arrival at 50 points, through its laser cycles and
 * hit zones, to its death and the finish screen that follows. Game.Panete sets the score to 50 and
 * runs two frames so the boss exists before a test acts on it, and Game.Until returns how many
 * seconds each laser phase took. The last tests share Finish, which kills the boss at once and
 * waits for the restart countdown, then follow the countdown, R and Escape from there.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PaneteTests
{
    [Fact]
    public void PaneteArrivesAtFiftyPoints()
    {
        Game.Start();
        GlobalVars.score = 50;
        Game.Run(Game.Frame);
        // Once the boss arrives, its spawner is gone.
        Assert.Null(GameObject.Find("paneteSpawner"));
        Assert.Single(Game.All("paneteMusic(Clone)"));
        var panete = Game.All("panetegear(Clone)").Single().GetComponent<PaneteGearScript>();
        Game.Run(2 * Game.Frame);
        Assert.Contains("Boss Health: 1000", Game.Texts);
        Assert.True(panete.animation.IsPlaying("panete_start"));
    }

    [Fact]
    public void PaneteChargesAndFiresLasersAtThePlayerInCycles()
    {
        Game.Start();
        Game.The<BasicSpawnerScript>().creationTime = float.MaxValue;
        var panete = Game.Panete();
        GlobalVars.playerHealth = 1000;
        // The start animation lasts 3 s, then the panete faces the player for 5 s.
        Game.Near(8, Game.Until(() => GameObject.Find("laserTarget(Clone)")), 0.05f);
        Assert.True(panete.transform.forward.z < -0.99f);
        Assert.Equal(2, Game.All("laserCharge(Clone)").Count);
        // The charge lasts about 2 s and then becomes the two lasers.
        Game.Near(2, Game.Until(() => GameObject.Find("laser(Clone)")), 0.05f);
        Assert.Empty(Game.All("laserCharge(Clone)"));
        Assert.Equal(2, Game.All("laser(Clone)").Count);
        Game.Run(0.5f);
        Assert.Single(Game.All("particleLaser(Clone)"));
        var target = GameObject.Find("laserTarget(Clone)").transform;
        // Moving the player shows that the target chases it: within 1 s it is less than 1.5 units
        // away.
        Game.Player.transform.position = new Vector3(3, 0, 0);
        Game.Run(1);
        Assert.True(Vector3.Distance(target.position, Game.Player.transform.position) < 1.5f);
        // The firing lasts 0.5 + 1 + 2.5 = 4 s in all.
        Game.Near(2.5f, Game.Until(() => !GameObject.Find("laser(Clone)")), 0.05f);
        Assert.Null(GameObject.Find("laserTarget(Clone)"));
        Assert.Empty(Game.All("particleLaser(Clone)"));
        // 3 of health every 0.2 s while the target touches the player, for 4 s less the chase.
        Assert.Equal(0, (1000 - GlobalVars.playerHealth) % 3);
        // At most 4 / 0.2 = 20 ticks fit in the firing time; the catch-up after the move lowers
        // the count.
        Assert.InRange((1000 - GlobalVars.playerHealth) / 3, 16, 21);
        // The second cycle repeats it: 5 s facing the player, 2 s charging and 4 s firing.
        Game.Near(5, Game.Until(() => GameObject.Find("laserTarget(Clone)")), 0.05f);
        Game.Near(2, Game.Until(() => GameObject.Find("laser(Clone)")), 0.05f);
        Game.Near(4, Game.Until(() => !GameObject.Find("laser(Clone)")), 0.05f);
    }

    [Fact]
    public void BulletsOnTheHitZonesTakeFourTwoAndOneTimesTheirDamage()
    {
        Game.Start();
        var panete = Game.Panete();
        // From 1000, one player bullet of 50 takes 200 at the head, 100 at the chest and 50 at
        // each arm, so health falls to 800, 700, 650 and then 600.
        foreach (var (zone, health) in new[] { ("head", 800), ("chest", 700), ("armR", 650), ("armL", 600) })
        {
            Game.Spawn(Game.The<ShootScript>().Bullet, GameObject.Find(zone).transform.position);
            Game.Run(2 * Game.Frame);
            Assert.Equal(health, panete.paneteHealth);
            Assert.Empty(Game.All("bullet(Clone)"));
            Assert.Contains(Game.All("sparks(Clone)"), s => s.transform.parent == GameObject.Find(zone).transform);
        }
    }

    [Fact]
    public void PaneteDiesInExplosionsAndEndsTheLevel()
    {
        Game.Start();
        // An ordinary enemy is placed to show that the boss's death removes it as well.
        var enemy = Game.Enemy(new Vector3(0, 1, -30));
        var panete = Game.Panete();
        // Waiting for the target lets the test check that death also clears a charge already in
        // progress.
        Game.Until(() => GameObject.Find("laserTarget(Clone)"));
        panete.paneteHealth = 0;
        Game.Run(Game.Frame);
        Assert.Null(GameObject.Find("laserTarget(Clone)"));
        Assert.Empty(Game.All("laserCharge(Clone)"));
        Game.Run(3);
        // One every 0.2 s from 0.6 s on, each gone after 2 s.
        Assert.InRange(Game.All("explosionSound(Clone)").Count, 9, 11);
        Game.Run(2.1f);
        Assert.True(panete == null);
        Assert.True(GlobalVars.paneteDead);
        Assert.Single(Game.All("paneteDiesSound(Clone)"));
        Assert.Equal(6, Game.All("paneteDiesEffect(Clone)").Count);
        Assert.Contains("REINICIO EN 10", Game.Texts);
        Assert.True(enemy == null);
        Assert.Null(GameObject.Find("enemySpawner"));
    }

    // The finish screen comes when the panete dies with the player alive.
    static void Finish()
    {
        Game.Start();
        // The spawner is not held back here.
        Game.Panete().paneteHealth = 0;
        Game.Run(5.1f);
        Assert.Contains("REINICIO EN 10", Game.Texts);
    }

    [Fact]
    public void FinishScreenCountsDownToTheMenuAndRStartsAgain()
    {
        Finish();
        // The countdown lasts ten seconds: lvl1 is still loaded 9.8 s after the text appears and
        // the menu by 10.1 s.
        Game.Run(9.8f);
        Assert.Equal("lvl1", Application.loadedLevelName);
        Game.Run(0.3f);
        Assert.Equal("menu", Application.loadedLevelName);

        Finish();
        // These counters are changed first so that R can be seen to reset them; the panete
        // spawner's return shows that lvl1 was reloaded.
        GlobalVars.score = 9;
        GlobalVars.playerDetected = true;
        GlobalVars.enemiesCreated = 3;
        Game.Press("r");
        Assert.NotNull(GameObject.Find("paneteSpawner"));
        Assert.Equal((0, 100f, false, 0, false), (GlobalVars.score, GlobalVars.playerHealth, GlobalVars.playerDetected, GlobalVars.enemiesCreated, GlobalVars.paneteDead));
    }

    [Fact]
    public void EscapeOnTheFinishScreenGoesToTheMenuAndLeavesNoPause()
    {
        Finish();
        Game.Press("escape");
        Assert.Equal("menu", Application.loadedLevelName);
        Game.Press("space");
        Game.Run(Game.Frame);
        Game.Press("Fire1");
        // A shot fired after the restart uses one round, so no pause carried over from the finish
        // screen.
        Assert.Equal(29, GlobalVars.currentAmmo);
    }
}
