// The host's part that the engine's scenes and prefabs play: builds the objects of the levels "menu" and
// "lvl1" on the UnityEngine stand-in and wires the scripts' fields. Art and sounds are blank placeholder
// objects; all that happens comes from the scripts in src/.
using System.Linq;
using UnityEngine;

public static class Levels
{
    /// <summary>
    /// Fills Host.levels with one builder per level name. Host.Load clears the scene before calling
    /// the builder, so Register must run before the first Load. A name not added here makes Load
    /// throw KeyNotFoundException.
    /// </summary>
    public static void Register()
    {
        Host.levels["menu"] = () => Make("menu").AddComponent<MenuScript>();
        Host.levels["lvl1"] = Level1;
    }

    /// <summary>
    /// Builds the prefabs first, then the live player, spawners and pickups. Fields wired to a
    /// prefab keep pointing at that prefab in any instantiated copy, because Instantiate remaps
    /// only references inside the copied hierarchy.
    /// </summary>
    static void Level1()
    {
        var bullet = Prefab("bullet", "Bullet", 0.1f);
        bullet.AddComponent<BasicBulletScript>();
        bullet.AddComponent<Rigidbody>();
        var statScreen = Prefab("statScreen");
        // Each counter is a child of the statScreen prefab, stacked 0.05 apart from y 0.2 down to
        // 0 for highScoreCounter (default is the zero vector). All five come along when statScreen
        // is copied.
        Text<AmmoCounter>(Child(statScreen, "ammoCounter", new Vector3(0, 0.2f, 0)));
        Text<MagazineCounter>(Child(statScreen, "magazineCounter", new Vector3(0, 0.15f, 0)));
        Text<HealthCounter>(Child(statScreen, "healthCounter", new Vector3(0, 0.1f, 0)));
        Text<PointCounter>(Child(statScreen, "pointCounter", new Vector3(0, 0.05f, 0)));
        Text<HighScoreCounter>(Child(statScreen, "highScoreCounter", default));
        var deadText = Text<RestartGUIScript>(Prefab("deadText"));
        // It is tagged MainCamera, but as a prefab it stays outside the scene. FindWithTag and
        // Camera.main see only a copy of it once one is instantiated.
        var deathCamera = Prefab("deathCamera", "MainCamera");
        deathCamera.AddComponent<Camera>();
        deathCamera.AddComponent<PlayerDeadScript>().deadText = deadText;

        var player = Make("Player", "Player", 1, true);
        // Sits one unit above the player and is tagged MainCamera so that Camera.main finds it.
        // The player is live, so this child stays in the scene.
        Child(player, "Main Camera", new Vector3(0, 1, 0)).AddComponent<Camera>().gameObject.tag = "MainCamera";
        var health = player.AddComponent<PlayerHealthScript>();
        health.deathCamera = deathCamera;
        health.bloodScreen = Prefab<GUIHitScript>("bloodScreen");
        health.pauseGUI = Prefab<PauseScript>("pauseGUI");
        health.statScreen = statScreen;
        var shoot = player.AddComponent<ShootScript>();
        shoot.Bullet = bullet.transform;
        // With the player at the origin, the shoot point sits at world (0.3, 0.8, 0.6).
        shoot.shootArea = Child(player, "shootArea", new Vector3(0.3f, 0.8f, 0.6f)).transform;
        shoot.muzzleFlash = Effect("muzzleFlash");
        shoot.shootingSound = Effect("shootingSound");
        shoot.reloadingSound = Effect("reloadingSound");
        shoot.noAmmoSound = Effect("noAmmoSound");
        shoot.reloadGUI = Prefab<ReloadGUIScript>("reloadGUI");

        var spawner = Make("enemySpawner", radius: 1.5f, at: new Vector3(0, 0, 20)).AddComponent<BasicSpawnerScript>();
        spawner.enemy = Enemy().transform;
        spawner.explosionEffect = Effect("explosion").transform;
        var paneteSpawner = Make("paneteSpawner", at: new Vector3(0, 0, 30)).AddComponent<PaneteSpawnerScript>();
        paneteSpawner.paneteGear = Panete();
        paneteSpawner.paneteMusic = Prefab("paneteMusic");
        var pickUp = Effect("pickUpAmmo");
        // Both pickups are trigger spheres of radius 0.5, six units to either side. With the
        // player's radius of 1, each sends OnTriggerEnter once the centres come closer than 1.5.
        Make("ammoBox", radius: 0.5f, trigger: true, at: new Vector3(6, 0, 0)).AddComponent<AmmoBoxScript>().pickUpAmmo = pickUp;
        Make("ammo", radius: 0.5f, trigger: true, at: new Vector3(-6, 0, 0)).AddComponent<AmmoScript>().pickUpAmmo = pickUp;
    }

    /// <summary>
    /// shootArea is a child of the enemy prefab, so each copy gets its own shootArea. Bullet,
    /// weapon, ragdoll and effects stay shared prefabs.
    /// </summary>
    static GameObject Enemy()
    {
        var enemyBullet = Prefab("enemyBullet", radius: 0.1f);
        enemyBullet.AddComponent<BasicEnemyBulletScript>().impactSound = Effect("impactSound");
        enemyBullet.AddComponent<Rigidbody>();
        var weapon = Prefab("enemyWeapon");
        weapon.AddComponent<Rigidbody>();
        var enemy = Prefab("enemy", "Enemy");
        var script = enemy.AddComponent<BasicEnemyScript>();
        enemy.AddComponent<Animation>();
        script.shootArea = Child(enemy, "shootArea", new Vector3(0.3f, 0.5f, 0.6f)).transform;
        script.bullet = enemyBullet.transform;
        script.enemyRagdoll = Prefab<RagdollDestroyScript>("enemyRagdoll").transform;
        script.enemyWeapon = weapon.transform;
        script.blood = Effect("blood").transform;
        script.hitSound = Effect("hitSound");
        script.playSounds = Effect("enemySound");
        script.muzzleFlash = Effect("enemyMuzzleFlash");
        script.shootingSound = Effect("enemyShootingSound");
        return enemy;
    }

    static GameObject Panete()
    {
        var panete = Prefab("panetegear", "PaneteGear");
        // The indexer makes the "panete_start" state on first use. Length 3 keeps IsPlaying true
        // for three seconds at speed 1, where other states end after one.
        panete.AddComponent<Animation>()["panete_start"].length = 3;
        var script = panete.AddComponent<PaneteGearScript>();
        script.paneteHealth = 1000;
        script.headDamageCounter = Zone(panete, "head", new Vector3(0, 5, 0));
        script.chestDamageCounter = Zone(panete, "chest", new Vector3(0, 3, 0));
        script.armDamageCounterR = Zone(panete, "armR", new Vector3(2, 3, 0));
        script.armDamageCounterL = Zone(panete, "armL", new Vector3(-2, 3, 0));
        // Places six points at x = i - 2.5 for i = 0..5, that is -2.5 to 2.5 in steps of 1.
        // Instantiate remaps this array, so a copy's points are its own children.
        script.explosions = Enumerable.Range(0, 6).Select(i => Child(panete, "explosionPoint", new Vector3(i - 2.5f, 2, 1))).ToArray();
        script.laserCreator1 = Child(panete, "laserCreator", new Vector3(1, 4, 1)).transform;
        script.laserCreator2 = Child(panete, "laserCreator", new Vector3(-1, 4, 1)).transform;
        script.paneteGUI = Text<PaneteGUIScript>(Prefab("paneteGUI"));
        script.finishGUI = Text<FinishGUIScript>(Prefab("finishGUI"));
        script.laserTarget = Prefab("laserTarget", radius: 0.5f, trigger: true);
        var target = script.laserTarget.AddComponent<LaserTargetScript>();
        target.impactSound = Effect("laserImpactSound");
        target.particleLaser = Prefab<ParticleLaserScript>("particleLaser");
        script.laserCharge = Prefab("laserCharge");
        script.laser = Prefab("laser");
        script.laserChargeSound = Effect("laserChargeSound");
        script.laserShootSound = Effect("laserShootSound");
        script.explosionSound = Effect("explosionSound");
        script.explosionEffect = Effect("explosion");
        script.paneteDiesSound = Effect("paneteDiesSound");
        script.paneteDiesEffect = Effect("paneteDiesEffect");
        return panete;
    }

    /// <summary>
    /// The GameObject constructor already adds the object to Host.scene. A positive radius adds a
    /// sphere Collider of that size, while 0 adds none.
    /// </summary>
    public static GameObject Make(string name, string tag = "Untagged", float radius = 0, bool trigger = false, Vector3 at = default)
    {
        var g = new GameObject(name) { tag = tag };
        g.transform.position = at;
        if (radius > 0)
        {
            var collider = g.AddComponent<Collider>();
            collider.radius = radius;
            collider.isTrigger = trigger;
        }
        return g;
    }

    /// <summary>
    /// Host.Prefab walks only the children that exist when it runs, so children attached later are
    /// kept out by Child instead.
    /// </summary>
    static GameObject Prefab(string name, string tag = "Untagged", float radius = 0, bool trigger = false)
    {
        var g = Make(name, tag, radius, trigger);
        Host.Prefab(g);
        return g;
    }

    static GameObject Prefab<T>(string name) where T : Component
    {
        var g = Prefab(name);
        g.AddComponent<T>();
        return g;
    }

    // Effects and sounds remove themselves after two seconds.
    static GameObject Effect(string name) => Prefab<ParticleDestroyScript>(name);

    /// <summary>
    /// Sets the world position before the parent; the parent setter keeps the world pose, so the
    /// child ends at the parent's position plus offset.
    /// </summary>
    static GameObject Child(GameObject parent, string name, Vector3 offset)
    {
        var g = Make(name, at: parent.transform.position + offset);
        g.transform.parent = parent.transform;
        // Make always puts the child in the scene. A child of a prefab is taken out here so that
        // the whole prefab hierarchy stays out of the running scene.
        if (!Host.Objects.Contains(parent)) Host.Prefab(g);
        return g;
    }

    static GameObject Text<T>(GameObject g) where T : Component
    {
        g.AddComponent<GUIText>();
        g.AddComponent<T>();
        return g;
    }

    /// <summary>
    /// Each zone collides with the default radius of 0.5 and is not a trigger. Each call makes its
    /// own "sparks" prefab, so the four zones get four of them.
    /// </summary>
    static GameObject Zone(GameObject panete, string name, Vector3 offset)
    {
        var zone = Child(panete, name, offset);
        zone.AddComponent<Collider>();
        zone.AddComponent<PaneteDamageScript>().sparkSystem = Effect("sparks");
        return zone;
    }
}
