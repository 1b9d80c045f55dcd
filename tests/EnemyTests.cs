/*
 * Drives lvl1 frame by frame through the Game helpers and checks the enemy, its bullet, the
 * spawner and a hand-built turret against timings, distances and the shared GlobalVars counters.
 * Each test begins with Start or Game.Start, which reload the menu and then lvl1, because the
 * scripts keep their state in statics between tests. Enemies and bullets are made from the
 * spawner's own prefabs, and whatever the game creates is found afterwards by its clone name.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class EnemyTests
{
    // Starts lvl1 with the enemy spawner held back, so only the test's enemies play.
    static void Start()
    {
        Game.Start();
        // With creationTime at float.MaxValue the spawner's wait cannot run out within any test's
        // few simulated seconds.
        Game.The<BasicSpawnerScript>().creationTime = float.MaxValue;
    }

    [Fact]
    public void EnemyWandersThenStaresFollowsAndRaisesTheAlarmNearThePlayer()
    {
        Start();
        // At z = 100 the test expects no detection, so this enemy only wanders.
        var wanderer = Game.Enemy(new Vector3(0, 1, 100));
        Game.Run(Game.Frame);
        // Assert.Single with a predicate passes only if exactly one enemySound clone hangs under
        // this enemy.
        Assert.Single(Game.All("enemySound(Clone)"), s => s.transform.parent == wanderer.transform);
        // The lower bound 3 - Frame ≈ 2.983 allows for one frame already taken off a value of at
        // least 3.
        Assert.InRange(wanderer.soundCounter, 3 - Game.Frame, 10);
        Game.Run(20);
        Assert.True(Vector3.Distance(new Vector3(0, 1, 100), wanderer.transform.position) > 0);
        Assert.False(GlobalVars.playerDetected);

        // Four units from the player this enemy notices it at once.
        var enemy = Game.Enemy(new Vector3(0, 1, 4));
        Game.Run(2 * Game.Frame);
        Assert.Equal(0, enemy.isMoving);
        Assert.True(enemy.animation.IsPlaying("stop_pose"));
        // A forward.z below -0.9 means it has turned back along -z to face the player.
        Assert.True(enemy.transform.forward.z < -0.9f);
        Game.Run(1.5f);
        Assert.Equal(3, enemy.isMoving);
        // Counting both frames and the 1.5 s, there is no alarm at about 6.43 s after spawning and
        // there is one by about 6.63 s.
        Game.Run(4.9f);
        Assert.False(GlobalVars.playerDetected);
        Game.Run(0.2f);
        Assert.True(GlobalVars.playerDetected);
    }

    [Fact]
    public void DetectedEnemyChasesThenStopsAndShootsInRange()
    {
        Start();
        GlobalVars.score = 5;
        // The large health keeps the player alive through the shots this test waits for.
        GlobalVars.playerHealth = 10000;
        var enemy = Game.Enemy(new Vector3(0, 1, 30));
        // Turned sideways, yet the next assertion still expects the alarm after a single frame.
        enemy.transform.rotation = Quaternion.Euler(0, 90, 0);
        Game.Run(Game.Frame);
        Assert.True(GlobalVars.playerDetected);
        Game.Run(3);
        Assert.Equal(3, enemy.isMoving);
        Assert.True(enemy.transform.forward.z < -0.9f);
        // In those 3 s of chasing it has closed between 2 and 10 units of its 30 without firing.
        Assert.InRange(enemy.transform.position.z, 20, 28);
        Assert.Empty(Game.All("enemyBullet(Clone)"));
        Game.Run(4);
        Assert.Equal(0, enemy.isMoving);
        Assert.True(enemy.animation.IsPlaying("idle_aim"));
        // It stops to aim once it is 13 to 15 units away, and the drop in health shows that it has
        // fired.
        Assert.InRange(Vector3.Distance(enemy.transform.position, Game.Player.transform.position), 13, 15);
        Assert.True(GlobalVars.playerHealth < 10000);
    }

    [Fact]
    public void EnemiesFireBurstsOfThreeToEightNearAndOneToFourFar()
    {
        // Each tuple holds a distance, the expected spacing of shots in a burst, the range of
        // pauses between bursts and the range of burst sizes.
        foreach (var (distance, gap, pauseMin, pauseMax, shortest, longest) in new[] { (10f, 0.15f, 1f, 5f, 3, 8), (20f, 0.25f, 1.5f, 6.5f, 1, 4) })
        {
            Start();
            // The alarm is set directly and speed 0 keeps the enemy at the chosen distance, so
            // only the distance changes between the two runs.
            GlobalVars.playerDetected = true;
            GlobalVars.playerHealth = 10000;
            var enemy = Game.Enemy(new Vector3(0, 1, distance));
            enemy.speed = 0;
            var shots = new List<float>();
            var seen = new HashSet<GameObject>();
            for (var t = 0f; t < 60; t += Game.Frame)
            {
                Game.Run(Game.Frame);
                // seen.Add returns true only for a bullet not met before, so a frame counts as a
                // shot when at least one new bullet exists.
                if (!Game.All("enemyBullet(Clone)").Where(seen.Add).Any()) continue;
                shots.Add(t);
                // Both lengths are drawn again on every shot.
                Assert.InRange(enemy.randomShots, 3, 8);
                Assert.InRange(enemy.randomShotsMoving, 1, 4);
            }
            var bursts = new List<int>();
            var count = 1;
            // Zip pairs each shot time with the next one. For example, shots at 1.00, 1.15, 1.30
            // and 3.50 give gaps of 0.15, 0.15 and 2.20: the two short gaps make a burst of 3, and
            // the long gap closes it.
            foreach (var between in shots.Zip(shots.Skip(1), (a, b) => b - a))
            {
                if (between < gap + 0.05f)
                {
                    // The slack absorbs rounding to whole 1/60 s frames; 0.15 s is 9 frames.
                    Assert.InRange(between, gap - 0.01f, gap + 0.02f);
                    count++;
                    continue;
                }
                Assert.InRange(between, pauseMin - 0.01f, pauseMax + 0.04f);
                // A burst is recorded only when a pause ends it, so the burst still open at 60 s
                // is never checked.
                bursts.Add(count);
                count = 1;
            }
            Assert.True(bursts.Count >= 5);
            Assert.All(bursts, b => Assert.InRange(b, shortest, longest));
        }
    }

    [Fact]
    public void TwoBulletsKillAnEnemyAndWaterRemovesOneWithoutScore()
    {
        Start();
        // Game.Press holds Fire1 for a single frame, which fires one bullet at the enemy 6 units
        // ahead.
        var enemy = Game.Enemy(new Vector3(0, 1, 6));
        Game.Press("Fire1");
        Game.Run(0.2f);
        // One bullet takes 50 of its health, so the second is fatal.
        Assert.Equal(50, enemy.enemyHealth);
        Assert.Empty(Game.All("bullet(Clone)"));
        Assert.Single(Game.All("blood(Clone)"));
        Assert.Equal(enemy.transform, GameObject.Find("hitSound(Clone)").transform.parent);
        Game.Press("Fire1");
        Game.Run(0.2f);
        // UnityEngine's overloaded == makes a destroyed object compare equal to null.
        Assert.True(enemy == null);
        Assert.Equal(1, GlobalVars.score);
        Assert.Single(Game.All("enemyRagdoll(Clone)"));
        Assert.True(Game.All("enemyWeapon(Clone)").Single().GetComponent<Rigidbody>().velocity.magnitude > 0);

        var swimmer = Game.Enemy(new Vector3(10, 1, 10));
        // Water tagged "Water" is placed on the second enemy.
        Levels.Make("water", "Water", 0.5f, at: new Vector3(10, 1, 10));
        Game.Run(Game.Frame);
        Assert.True(swimmer == null);
        Assert.Equal(1, GlobalVars.score);
        // The first ragdoll is still there after about 0.4 s, so Single shows that the water made
        // no new one.
        Assert.Single(Game.All("enemyRagdoll(Clone)"));
    }

    /// <summary>
    /// The enemy bullet prefab is reached through the enemy prefab that the spawner holds.
    /// </summary>
    static Transform EnemyBullet => Game.The<BasicSpawnerScript>().enemy.GetComponent<BasicEnemyScript>().bullet;

    [Fact]
    public void EnemyBulletHurtsThePlayer()
    {
        Start();
        var bullet = Game.Spawn(EnemyBullet, new Vector3(0, 0, 3));
        // A push of 800 gives about 800 × 0.02 = 16 units a second, so it covers its 3 units in
        // about 0.19 s.
        bullet.rigidbody.AddForce(new Vector3(0, 0, -800));
        Game.Run(0.2f);
        // One enemy bullet takes 3 health from 100.
        Assert.Equal(97, GlobalVars.playerHealth);
        Assert.True(bullet == null);
        Assert.Equal(Game.Player.transform, GameObject.Find("impactSound(Clone)").transform.parent);
        Assert.Single(Game.All("bloodScreen(Clone)"));
    }

    [Fact]
    public void EnemyBulletGoesAfterFiveSecondsFarAwayOrOnTerrainAndEnemies()
    {
        Start();
        Game.Spawn(EnemyBullet, new Vector3(50, 0, 0));
        // Lowering destroyDistance to 10 removes this bullet, 20 units out, on the first frame,
        // while the one at 50 stays under its default.
        Game.Spawn(EnemyBullet, new Vector3(-20, 0, 0)).GetComponent<BasicEnemyBulletScript>().destroyDistance = 10;
        Game.Spawn(EnemyBullet, new Vector3(0, 0, -30));
        // These bullets have no force, so they rest inside the terrain and the Enemy-tagged rock
        // and go on contact.
        Levels.Make("Terrain", "Untagged", 0.5f, at: new Vector3(0, 0, -30));
        Game.Spawn(EnemyBullet, new Vector3(0, 0, -40));
        Levels.Make("rock", "Enemy", 0.5f, at: new Vector3(0, 0, -40));
        Game.Run(Game.Frame);
        Assert.Equal(50, Game.All("enemyBullet(Clone)").Single().transform.position.x);
        Game.Run(4.8f);
        Assert.Single(Game.All("enemyBullet(Clone)"));
        // The bullet at x = 50 goes only once its 5 s lifetime ends.
        Game.Run(0.2f);
        Assert.Empty(Game.All("enemyBullet(Clone)"));
        Assert.Equal(100, GlobalVars.playerHealth);
    }

    [Fact]
    public void SpawnerMakesAnEnemyEveryThreeToEightSecondsAndSlowsPastFifty()
    {
        // Unlike the other tests, the spawner is left running here.
        Game.Start();
        var spawner = Game.The<BasicSpawnerScript>();
        Assert.InRange(spawner.creationTime, 3, 8);
        Game.Run(spawner.creationTime + Game.Frame);
        Assert.Equal(1, GlobalVars.enemiesCreated);
        Vector3 offset = Game.All("enemy(Clone)").Single().transform.position - spawner.transform.position;
        Assert.InRange(offset.x, -4, 3);
        Assert.InRange(offset.z, 1, 3);
        // Every enemy appears exactly 1 unit above the spawner and 1 to 3 units out along z.
        Assert.Equal(1, offset.y);
        Assert.InRange(spawner.creationTime, 3, 8);
        // Far from the player, so that no enemy comes to shoot.
        Game.Player.transform.position = new Vector3(1000, 0, 0);
        // Setting the count past 50 moves the next waits from 3–8 s to 6–12 s.
        GlobalVars.enemiesCreated = 51;
        for (var created = 52; created < 60; created++)
        {
            // Each wait is the freshly drawn creationTime plus one frame, so exactly one enemy
            // comes per pass.
            Game.Run(spawner.creationTime + Game.Frame);
            Assert.Equal(created, GlobalVars.enemiesCreated);
            Assert.InRange(spawner.creationTime, 6, 12);
        }
    }

    [Fact]
    public void SpawnerTakesBulletsOnlyWhenDestroyableAndExplodes()
    {
        Game.Start();
        var spawner = Game.The<BasicSpawnerScript>();
        Game.Press("Fire1");
        Game.Run(1);
        // The bullet is used up on the spawner even while it takes no damage.
        Assert.Empty(Game.All("bullet(Clone)"));
        Assert.Equal(500, spawner.spawnerHealth);
        spawner.destroyable = true;
        Game.Press("Fire1");
        Game.Run(1);
        Assert.Empty(Game.All("bullet(Clone)"));
        // Once the spawner is destroyable, a bullet takes 50 of its 500.
        Assert.Equal(450, spawner.spawnerHealth);
        // Health of zero is enough for it to explode on the next frame.
        spawner.spawnerHealth = 0;
        Game.Run(Game.Frame);
        Assert.True(spawner == null);
        Assert.Single(Game.All("explosion(Clone)"));
    }

    [Fact]
    public void TurretFiresOneBulletEveryTimeToShoot()
    {
        // Only the menu is loaded, so the turret and its bullet are built by hand.
        Game.Menu();
        var bullet = new GameObject("turretBullet");
        bullet.AddComponent<Rigidbody>();
        // Host.Prefab registers the bare object so that it can be instantiated as
        // turretBullet(Clone).
        Host.Prefab(bullet);
        var turret = new GameObject("turret").AddComponent<EnemyShoot>();
        turret.transform.rotation = Quaternion.Euler(0, 90, 0);
        turret.bullet = bullet.transform;
        turret.timeToShoot = 2;
        Game.Run(5);
        // The bullets are sorted by x, so the older one, farther along, comes last.
        var shots = Game.All("turretBullet(Clone)").Select(b => b.transform).OrderBy(b => b.position.x).ToList();
        Assert.Equal(2, shots.Count);
        // Fired at 2 s and 4 s, two units ahead, then 1000 * 0.02 units a second along +x.
        Game.Near(2 + 20 * 1, shots[0].position.x, 1);
        Game.Near(2 + 20 * 3, shots[1].position.x, 1);
        // A push of 1000 gives 1000 × 0.02 = 20 units a second along +x.
        Assert.All(shots, b => Game.Near(0, Vector3.Distance(new Vector3(20, 0, 0), b.GetComponent<Rigidbody>().velocity)));
    }
}
