/*
 * Plays the player's side of lvl1: the menu keys, firing, reloading, ammo pick-ups, the HUD texts,
 * health and death, the death screen and pausing. Input goes in through Game.Press, which holds a
 * key for a single frame, and results are read back from GlobalVars, clone names and GUI texts.
 * Several tests change GlobalVars before a restart, so the assertion afterwards shows that the
 * restart put score, health, detection, the enemy count and the boss flag back to 0, 100, false, 0
 * and false.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PlayerTests
{
    [Fact]
    public void MenuSpaceStartsANewGameAndEscapeQuits()
    {
        Game.Menu();
        GlobalVars.score = 7;
        GlobalVars.playerHealth = 0;
        GlobalVars.playerDetected = true;
        GlobalVars.enemiesCreated = 9;
        GlobalVars.paneteDead = true;
        // Escape on the menu only sets quitRequested; space still loads lvl1 afterwards.
        Game.Press("escape");
        Assert.True(Application.quitRequested);
        Game.Press("space");
        Assert.Equal("lvl1", Application.loadedLevelName);
        Assert.Equal((0, 100f, false, 0, false), (GlobalVars.score, GlobalVars.playerHealth, GlobalVars.playerDetected, GlobalVars.enemiesCreated, GlobalVars.paneteDead));
    }

    [Fact]
    public void Fire1ShootsABulletFromTheCamera()
    {
        Game.Start();
        // The game starts with a reserve of 120 out of 120 and a clip of 30 out of 30.
        Assert.Equal((120, 120, 30, 30), (GlobalVars.magazineAmmo, GlobalVars.maxMagazineAmmo, GlobalVars.currentAmmo, GlobalVars.maxCurrentAmmo));
        // Turning the player checks the shot against the camera's turned direction rather than the
        // default one.
        Game.Player.transform.rotation = Quaternion.Euler(0, 90, 0);
        Transform camera = Camera.main.transform;
        Game.Press("Fire1");
        Assert.Equal(29, GlobalVars.currentAmmo);
        var bullet = Game.All("bullet(Clone)").Single().transform;
        Game.Near(0, Vector3.Distance(camera.position + camera.forward * 2, bullet.position));
        Game.Near(0, Vector3.Distance(camera.forward, bullet.forward));
        // Pushed by 1600, that is 1600 * 0.02 units a second.
        Game.Near(0, Vector3.Distance(camera.forward * 32, bullet.rigidbody.velocity));
        Game.Run(0.5f);
        // After half a second the bullet is 2 + 32 × 0.5 = 18 units out.
        Game.Near(0, Vector3.Distance(camera.position + camera.forward * 18, bullet.position), 0.05f);
        var shootArea = Game.The<ShootScript>().shootArea;
        Assert.Equal(shootArea, GameObject.Find("muzzleFlash(Clone)").transform.parent);
        Assert.Equal(shootArea, GameObject.Find("shootingSound(Clone)").transform.parent);
    }

    [Fact]
    public void ReloadFillsTheClipAfterFourSecondsAndBlocksFiring()
    {
        Game.Start();
        // A clip of 12 needs 18 rounds to refill.
        GlobalVars.currentAmmo = 12;
        Game.Press("r");
        Assert.True(Game.The<ShootScript>().reloading);
        Assert.Single(Game.All("reloadGUI(Clone)"));
        Assert.NotNull(GameObject.Find("reloadingSound(Clone)"));
        // Neither a shot nor a second R during the reload fires or restarts anything.
        Game.Press("Fire1");
        Game.Press("r");
        Game.Run(3.8f);
        Assert.Equal((12, 120), (GlobalVars.currentAmmo, GlobalVars.magazineAmmo));
        Assert.Empty(Game.All("bullet(Clone)"));
        Game.Run(0.2f);
        // About 4 s after R the clip is full, and the reserve has lost the 18 rounds it gave: 120
        // - 18 = 102.
        Assert.Equal((30, 102), (GlobalVars.currentAmmo, GlobalVars.magazineAmmo));
        Assert.Empty(Game.All("reloadGUI(Clone)"));
    }

    [Fact]
    public void ReloadTakesWhatTheReserveHasAndStartsOnAnEmptyClip()
    {
        Game.Start();
        // R on a full clip starts nothing.
        Game.Press("r");
        Assert.False(Game.The<ShootScript>().reloading);
        GlobalVars.currentAmmo = 12;
        GlobalVars.magazineAmmo = 10;
        Game.Press("r");
        Game.Run(4);
        // With only 10 in reserve, the reload gives 12 + 10 = 22 and empties the reserve.
        Assert.Equal((22, 0), (GlobalVars.currentAmmo, GlobalVars.magazineAmmo));
        Game.Press("r");
        // R with an empty reserve plays the no-ammo sound instead of reloading.
        Assert.NotNull(GameObject.Find("noAmmoSound(Clone)"));
        Assert.False(Game.The<ShootScript>().reloading);
        Assert.Equal((22, 0), (GlobalVars.currentAmmo, GlobalVars.magazineAmmo));
        GlobalVars.currentAmmo = 0;
        GlobalVars.magazineAmmo = 50;
        // Firing on an empty clip shoots nothing but starts a reload: 30 from 50 leaves 20.
        Game.Press("Fire1");
        Assert.Empty(Game.All("bullet(Clone)"));
        Game.Run(4);
        Assert.Equal((30, 20), (GlobalVars.currentAmmo, GlobalVars.magazineAmmo));
    }

    [Fact]
    public void AmmoBoxRefillsTheReserveAndAnItemAddsItsRounds()
    {
        Game.Start();
        GlobalVars.magazineAmmo = 50;
        GameObject.Find("ammoBox").transform.position = Game.Player.transform.position;
        Game.Run(Game.Frame);
        // The ammo box refills the reserve to its maximum of 120 and plays the pick-up sound.
        Assert.Equal(120, GlobalVars.magazineAmmo);
        Assert.Single(Game.All("pickUpAmmo(Clone)"));
        GlobalVars.magazineAmmo = 50;
        var item = Game.The<AmmoScript>();
        item.transform.position = Game.Player.transform.position;
        Game.Run(Game.Frame);
        Assert.InRange(item.weaponAmmo, 1, 5);
        Assert.Equal(50 + item.weaponAmmo, GlobalVars.magazineAmmo);
        Assert.Equal(2, Game.All("pickUpAmmo(Clone)").Count);
        // The item adds its 1 to 5 rounds and then removes itself.
        Assert.Null(GameObject.Find("ammo"));
    }

    [Fact]
    public void PickUpsDoNothingAtAFullReserveAndTheReserveIsCapped()
    {
        Game.Start();
        var item = Game.The<AmmoScript>();
        item.transform.position = GameObject.Find("ammoBox").transform.position = Game.Player.transform.position;
        Game.Run(2 * Game.Frame);
        // At a full reserve neither pick-up sounds or is used up.
        Assert.Empty(Game.All("pickUpAmmo(Clone)"));
        Assert.NotNull(GameObject.Find("ammo"));
        GlobalVars.magazineAmmo = 119;
        item.weaponAmmo = 5;
        // A frame away and a frame back put the item on the player again with the new values.
        item.transform.position = new Vector3(50, 0, 0);
        Game.Run(Game.Frame);
        item.transform.position = Game.Player.transform.position;
        Game.Run(Game.Frame);
        Assert.Equal(124, GlobalVars.magazineAmmo);
        Game.Run(Game.Frame);
        // 119 + 5 gives 124 for one frame, and the next frame caps it back to 120.
        Assert.Equal(120, GlobalVars.magazineAmmo);
    }

    [Fact]
    public void HudShowsTheCountsAndTheRestartCountdown()
    {
        Game.Start();
        GlobalVars.score = 3;
        GlobalVars.highScore = 9;
        Game.Run(Game.Frame);
        // The HUD lists the clip, the reserve, health, points and then the score with the high
        // score, in that order.
        Assert.Equal(new[] { "Cargador: 30", "Municion total: 120", "Vida: 100", "Puntos: 3", "Puntuacion: 3\n HighScore: 9" }, Game.Texts);
        GlobalVars.playerHealth = 0;
        Game.Run(3 * Game.Frame);
        // On death the HUD gives way to a restart countdown that falls one a second: 10, and 7
        // three seconds later.
        Assert.DoesNotContain("Cargador: 30", Game.Texts);
        Assert.Contains("REINICIO EN 10", Game.Texts);
        Game.Run(3);
        Assert.Contains("REINICIO EN 7", Game.Texts);
    }

    [Fact]
    public void PlayerBulletGoesAfterFiveSecondsFarAwayOrOnTerrain()
    {
        Game.Start();
        Game.Player.transform.rotation = Quaternion.Euler(0, 180, 0);
        // The terrain sits 6 units ahead once the player faces -z, so the first bullet is gone
        // within 0.3 s.
        var terrain = Levels.Make("Terrain", "Untagged", 0.5f, at: new Vector3(0, 1, -6));
        Game.Press("Fire1");
        Game.Run(0.3f);
        Assert.Empty(Game.All("bullet(Clone)"));
        UnityEngine.Object.Destroy(terrain);
        Game.Press("Fire1");
        // At 32 units a second the second bullet is about 2 + 32 × 0.22 ≈ 9 units out after these
        // frames, still inside 10, and about 15 out 0.2 s later.
        Game.The<BasicBulletScript>().destroyDistance = 10;
        Game.Run(0.2f);
        Assert.Single(Game.All("bullet(Clone)"));
        Game.Run(0.2f);
        Assert.Empty(Game.All("bullet(Clone)"));
        Game.Press("Fire1");
        // With nothing in its way, the third bullet lasts its 5 s.
        Game.Run(4.9f);
        Assert.Single(Game.All("bullet(Clone)"));
        Game.Run(0.2f);
        Assert.Empty(Game.All("bullet(Clone)"));
    }

    [Fact]
    public void PlayerStartsTheStatsAndAHitShowsABloodScreen()
    {
        // The cursor is shown first, so it is the game that hides it.
        Screen.showCursor = true;
        Game.Start();
        Assert.False(Screen.showCursor);
        Assert.Single(Game.All("statScreen(Clone)"));
        var health = Game.The<PlayerHealthScript>();
        // The count starts at 5, so ten screens come while hits keep coming within four seconds.
        for (var i = 0; i < 12; i++)
        {
            health.hit = true;
            Game.Run(Game.Frame);
        }
        Assert.Equal(10, Game.All("bloodScreen(Clone)").Count);
        // The hit that was held back shows once four seconds pass without a screen.
        Game.Run(4.1f);
        Assert.Single(Game.All("bloodScreen(Clone)"));
    }

    [Fact]
    public void PlayerDeathKeepsTheHigherScore()
    {
        Game.Start();
        GlobalVars.highScore = 4;
        GlobalVars.score = 7;
        GlobalVars.playerHealth = -2;
        Game.Run(Game.Frame);
        // Death raises the high score from 4 to 7 and clamps health from -2 to 0, and the player
        // gives way to a death camera.
        Assert.Equal((7, 0f), (GlobalVars.highScore, GlobalVars.playerHealth));
        Assert.Null(Game.Player);
        Assert.Equal("deathCamera(Clone)", Camera.main.gameObject.name);
        Game.Press("r");
        GlobalVars.score = 2;
        GlobalVars.playerHealth = 0;
        Game.Run(Game.Frame);
        // A later death with 2 points keeps the high score at 7.
        Assert.Equal(7, GlobalVars.highScore);
    }

    [Fact]
    public void DeathScreenRestartsOnROrAfterTenSecondsAndEscapeGoesToTheMenu()
    {
        // The death screen is left three ways: R, waiting (null) and Escape.
        foreach (var key in new[] { "r", null, "escape" })
        {
            Game.Start();
            GlobalVars.playerHealth = 0;
            Game.Run(2 * Game.Frame);
            GlobalVars.score = 3;
            GlobalVars.playerDetected = true;
            GlobalVars.enemiesCreated = 4;
            GlobalVars.paneteDead = true;
            if (key != null) Game.Press(key);
            else
            {
                // With no key pressed, the restart comes between 9.9 and 10.1 s.
                Game.Run(9.9f);
                Assert.Null(Game.Player);
                Game.Run(0.2f);
            }
            Assert.Equal(key == "escape" ? "menu" : "lvl1", Application.loadedLevelName);
            if (key == "escape") continue;
            Assert.NotNull(Game.Player);
            Assert.Equal((0, 100f, false, 0, false), (GlobalVars.score, GlobalVars.playerHealth, GlobalVars.playerDetected, GlobalVars.enemiesCreated, GlobalVars.paneteDead));
        }
    }

    [Fact]
    public void EffectsRemoveThemselves()
    {
        Game.Start();
        Game.Spawn(Game.The<BasicSpawnerScript>().enemy.GetComponent<BasicEnemyScript>().enemyRagdoll, default);
        // Both effects are spawned at the origin; the shot adds a muzzle flash.
        Game.Spawn(Game.The<PlayerHealthScript>().bloodScreen, default);
        Game.Press("Fire1");
        Game.Run(1.9f);
        Assert.Equal(3, Game.All("enemyRagdoll(Clone)").Count + Game.All("bloodScreen(Clone)").Count + Game.All("muzzleFlash(Clone)").Count);
        Game.Run(0.2f);
        // The ragdoll and the flash last about 2 s, so only the blood screen is left.
        Assert.Equal(1, Game.All("enemyRagdoll(Clone)").Count + Game.All("bloodScreen(Clone)").Count + Game.All("muzzleFlash(Clone)").Count);
        Game.Run(1.7f);
        Assert.Single(Game.All("bloodScreen(Clone)"));
        Game.Run(0.3f);
        // The blood screen lasts about 4 s.
        Assert.Empty(Game.All("bloodScreen(Clone)"));
    }

    [Fact]
    public void EscapePausesTheGameAndEscapeAgainResumes()
    {
        Game.Start();
        Game.Press("escape");
        Assert.Single(Game.All("pauseGUI(Clone)"));
        Game.Press("Fire1");
        // While paused, Fire1 neither uses a round nor makes a bullet.
        Assert.Equal(30, GlobalVars.currentAmmo);
        Assert.Empty(Game.All("bullet(Clone)"));
        Game.Press("escape");
        Assert.Empty(Game.All("pauseGUI(Clone)"));
        Game.Press("Fire1");
        Assert.Equal(29, GlobalVars.currentAmmo);
        Game.Press("r");
        Game.Run(1);
        // The pause comes 1 s into a reload, and the 10 s spent paused does not finish it.
        Game.Press("escape");
        Game.Run(10);
        Assert.Equal(29, GlobalVars.currentAmmo);
        Game.Press("escape");
        // After resuming, 1 + 3.1 s passes the reload's 4 s and the clip is back to 30.
        Game.Run(3.1f);
        Assert.Equal(30, GlobalVars.currentAmmo);
    }
}
