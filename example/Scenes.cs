/*
 * Builds each scene of the example game by registering a builder with Driver under a scene name.
 * Driver runs the builder on every load, before Awake is sent, so the fields a builder sets are in
 * place when the scripts wake. Objects meant only for cloning go through Driver.Prefab, which
 * takes them out of the scene so only their Instantiate copies get messages. Shared helpers make
 * child objects, sphere colliders, one object per label field, and blank textures for unset
 * texture fields.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The scene table: what each scene holds, built anew each time it loads.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        // Every menu scene puts AdmobManager on the same object as its menu script, both here and
        // in Menu.
        Driver.AddScene("Menu", () =>
        {
            GameObject menu = new GameObject("MainMenu");
            Add<MainMenuScript>(menu);
            Add<AdmobManager>(menu);
            Add<LockLevel>(new GameObject("LockLevel"));
            Add<GooglePlayCenterWrapper>(new GameObject("GooglePlay"));
        });
        Driver.AddScene("inters", () => Add<inters>(new GameObject("Inters")));
        Driver.AddScene("World1", () => Menu<LevelSelectionScript>("LevelSelection"));
        Driver.AddScene("GameOver", () => Menu<GameOverMenu>("GameOverMenu"));
        Driver.AddScene("Main", () => Menu<MainMenuHandler>("MainMenu"));
        Driver.AddScene("Exit", () => Menu<ExitMenu>("ExitMenu"));
        Driver.AddScene("Level", AirCombat);
        // Gives "Level01" to "Level04", all built by the same Hunting builder.
        for (int level = 1; level <= 4; level++)
            Driver.AddScene("Level0" + level, Hunting);
        // No zero padding here: names run from "Level1.1" to "Level1.19".
        for (int level = 1; level <= 19; level++)
            Driver.AddScene("Level1." + level, Timed);
    }

    /// <summary>
    /// The camera sits at z = -100 and is tagged MainCamera, so Camera.main finds it. Explosion,
    /// debris, bullets, rock and fighters are prefabs. Only the player and the label, arrow, plaque
    /// and game-over objects stay in the scene.
    /// </summary>
    static void AirCombat()
    {
        GameObject camera = new GameObject("Main Camera") { tag = "MainCamera" };
        camera.AddComponent<Camera>();
        camera.transform.position = new Vector3(0, 0, -100);

        // Components added after Prefab still belong to the prefab, and Instantiate copies them
        // onto each clone.
        GameObject explosion = Driver.Prefab(new GameObject("Explosion"));
        explosion.AddComponent<Rigidbody>();
        explosion.AddComponent<RagdollForce>().startingVelocity = new Vector3(0, 2, 0);
        GameObject debris = Driver.Prefab(new GameObject("Debris"));
        debris.AddComponent<Rigidbody>();
        GameObject enemyBullet = Bullet("EnemyBullet");
        enemyBullet.AddComponent<EnemyBullet>();
        GameObject rock = Driver.Prefab(new GameObject("Rock"));
        Sphere(rock, 1);
        rock.AddComponent<SimpleConstantTransform>().rotation = new Vector3(0, 1, 0);

        GameObject player = new GameObject("Player") { tag = "Player" };
        Player pilot = Add<Player>(player);
        Add<AdmobManager>(player);
        player.AddComponent<Rigidbody>().isKinematic = true;
        Sphere(player, 2);
        // The spawn point is 4 units ahead of the player along its local z.
        pilot.spawnPoint = Child(player, "SpawnPoint", 4);
        pilot.bullet = Bullet("Bullet");
        pilot.explosion = explosion;
        pilot.rock = rock;
        // The three fighters differ only in name and type 1, 2 or 3. They share one enemy bullet,
        // explosion and debris prefab.
        pilot.enemyFighter = Fighter("EnemyFighter", 1, enemyBullet, explosion, debris);
        pilot.enemyFighter2 = Fighter("EnemyFighter2", 2, enemyBullet, explosion, debris);
        pilot.enemyFighter3 = Fighter("EnemyFighter3", 3, enemyBullet, explosion, debris);
        // This gives each public GUIText field of Player its own scene object named after the
        // field. That object is what PrintScreen lists.
        Labels<GUIText>(pilot);
        pilot.lookDirectionArrow = new GameObject("LookDirectionArrow");
        pilot.waveCompletePlaque = new GameObject("WaveCompletePlaque");
        // Inactive objects get no messages and are skipped by PrintScreen until something
        // activates them.
        pilot.waveCompletePlaque.SetActive(false);
        pilot.gameOverScreen = new GameObject("GameOverScreen");
        pilot.gameOverScreen.SetActive(false);
    }

    /// <summary>
    /// The name and tag are both the given string. The bullet has a non-kinematic Rigidbody and a
    /// 0.5 radius sphere.
    /// </summary>
    static GameObject Bullet(string tag)
    {
        GameObject bullet = Driver.Prefab(new GameObject(tag) { tag = tag });
        bullet.AddComponent<Rigidbody>();
        Sphere(bullet, 0.5f);
        return bullet;
    }

    /// <summary>
    /// The spawn point child is made before Driver.Prefab, so it leaves the scene together with the
    /// fighter. Both enemyBullet fields point to the same prefab.
    /// </summary>
    static GameObject Fighter(string name, int type, GameObject bullet, GameObject explosion, GameObject debris)
    {
        GameObject fighter = new GameObject(name) { tag = "Enemy" };
        EnemyHandler handler = fighter.AddComponent<EnemyHandler>();
        handler.type = type;
        handler.enemyBullet = bullet;
        handler.enemyBullet2 = bullet;
        handler.explosion = explosion;
        handler.seriousExplosion = debris;
        handler.spawnPoint = Child(fighter, "SpawnPoint", 4);
        fighter.AddComponent<Rigidbody>().isKinematic = true;
        Sphere(fighter, 2);
        return Driver.Prefab(fighter);
    }

    /// <summary>The hunting level: a soldier that GameManager places for the saved level.</summary>
    static void Hunting()
    {
        // The soldier has a Model child at its origin with an Animation, and a Gun child that
        // carries the particle, line, audio and light components. GameManager gets the player, the
        // soldier and a Spawner object, and its UI Text fields each get a label object.
        GameObject player = Hunter();
        GameObject soldier = new GameObject("Enemy");
        Enemy enemy = soldier.AddComponent<Enemy>();
        enemy.Myself = Child(soldier, "Model", 0);
        enemy.Myself.gameObject.AddComponent<Animation>();
        enemy.rotationDamping = 5;
        soldier.AddComponent<NavMeshAgent>();
        soldier.AddComponent<Rigidbody>();
        Sphere(soldier, 1);
        GameObject gun = Child(soldier, "Gun", 0).gameObject;
        gun.AddComponent<ParticleSystem>();
        gun.AddComponent<LineRenderer>();
        gun.AddComponent<AudioSource>();
        gun.AddComponent<Light>();
        GameManager manager = new GameObject("GameManager").AddComponent<GameManager>();
        manager.Spawner = new GameObject("Spawner");
        manager.Player = player;
        manager.Enemy = soldier;
        Labels<UnityEngine.UI.Text>(manager);
    }

    /// <summary>The timed level: a guard 40 units in front of the player, facing it.</summary>
    static void Timed()
    {
        // The player that Hunter returns is not kept here.
        Hunter();
        GameObject time = new GameObject("Time");
        time.AddComponent<UnityEngine.UI.Text>();
        time.AddComponent<Timer>();
        GameObject guard = new GameObject("Guard");
        guard.transform.position = new Vector3(0, 0, 40);
        // Looking along -z gives the quaternion (0,1,0,0), a half turn about y. LookRotation takes
        // the u.y > f.z branch with s = 4.
        guard.transform.rotation = Quaternion.LookRotation(new Vector3(0, 0, -1));
        EnemyAttack attack = guard.AddComponent<EnemyAttack>();
        attack.myself = Child(guard, "Model", 0);
        attack.myself.gameObject.AddComponent<Animation>();
        attack.deathClip = new AudioClip { name = "deathClip" };
        guard.AddComponent<AudioSource>();
        // The trigger sphere is centred at (0,0,40) with radius 30. Along the z axis it spans z =
        // 10 to 70, so it does not cover the origin.
        Sphere(guard, 30).isTrigger = true;
    }

    /// <summary>What both kinds of hunting level hold: the player, the game-over manager, score and quit.</summary>
    static GameObject Hunter()
    {
        // The player has a kinematic Rigidbody and a radius 1 sphere. GameOverManager gets its
        // PlayerHealth and a Levelup of 20. It also gets score and level-up text objects and an
        // object named Quit that carries Shooter. Only Hunting uses the returned player.
        GameObject player = new GameObject("Player") { tag = "Player" };
        PlayerHealth health = player.AddComponent<PlayerHealth>();
        Sphere(player, 1);
        player.AddComponent<Rigidbody>().isKinematic = true;
        GameObject manager = new GameObject("GameOverManager");
        GameOverManager gameOver = manager.AddComponent<GameOverManager>();
        gameOver.playerHealth = health;
        gameOver.Levelup = 20;
        Add<AdmobManager>(manager);
        GameObject score = new GameObject("Score");
        score.AddComponent<UnityEngine.UI.Text>();
        score.AddComponent<ScoreManager>();
        GameObject levelUp = new GameObject("LevelUp");
        levelUp.AddComponent<UnityEngine.UI.Text>();
        levelUp.AddComponent<LevelUp>();
        new GameObject("Quit").AddComponent<Shooter>();
        return player;
    }

    /// <summary>
    /// The parent is set before localPosition, so ahead is measured along the parent's own z axis.
    /// </summary>
    static Transform Child(GameObject parent, string name, float ahead)
    {
        Transform child = new GameObject(name).transform;
        child.parent = parent.transform;
        child.localPosition = new Vector3(0, 0, ahead);
        return child;
    }

    /// <summary>Gives each label field of the script its own object, named after the field.</summary>
    static void Labels<L>(Component script) where L : Component, new()
    {
        // Matches only fields whose type is exactly L, which skips subclasses. A new object
        // replaces any label already set.
        foreach (FieldInfo field in script.GetType().GetFields().Where(f => f.FieldType == typeof(L)))
            field.SetValue(script, new GameObject(field.Name).AddComponent<L>());
    }

    /// <summary>
    /// Returns the collider so that callers can set isTrigger on it, as Timed does.
    /// </summary>
    static SphereCollider Sphere(GameObject go, float radius)
    {
        SphereCollider sphere = go.AddComponent<SphereCollider>();
        sphere.radius = radius;
        return sphere;
    }

    /// <summary>
    /// One object named after the menu, carrying the menu script and AdmobManager.
    /// </summary>
    static void Menu<T>(string name) where T : MonoBehaviour, new()
    {
        GameObject menu = new GameObject(name);
        Add<T>(menu);
        Add<AdmobManager>(menu);
    }

    /// <summary>
    /// Adds the component and gives each of its empty texture fields a blank placeholder named
    /// after the field.
    /// </summary>
    static T Add<T>(GameObject go) where T : Component, new()
    {
        // Only public instance fields of a Texture type that are still null get a placeholder. The
        // placeholder's name appears in the IMGUI lines that PrintScreen shows. Components added
        // with plain AddComponent, such as EnemyHandler, get none.
        T component = go.AddComponent<T>();
        foreach (FieldInfo field in typeof(T).GetFields(BindingFlags.Instance | BindingFlags.Public))
            if (typeof(Texture).IsAssignableFrom(field.FieldType) && field.GetValue(component) == null)
                field.SetValue(component, new Texture2D(1, 1) { name = field.Name });
        return component;
    }
}
