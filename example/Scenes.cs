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
    }

    static void AirCombat()
    {
        GameObject camera = new GameObject("Main Camera") { tag = "MainCamera" };
        camera.AddComponent<Camera>();
        camera.transform.position = new Vector3(0, 0, -100);

        GameObject explosion = new GameObject("Explosion");
        explosion.AddComponent<Rigidbody>();
        explosion.AddComponent<RagdollForce>().startingVelocity = new Vector3(0, 2, 0);
        GameObject debris = new GameObject("Debris");
        debris.AddComponent<Rigidbody>();
        GameObject enemyBullet = Bullet("EnemyBullet");
        enemyBullet.AddComponent<EnemyBullet>();
        GameObject rock = new GameObject("Rock");
        Sphere(rock, 1);
        rock.AddComponent<SimpleConstantTransform>().rotation = new Vector3(0, 1, 0);

        GameObject player = new GameObject("Player") { tag = "Player" };
        Player pilot = Add<Player>(player);
        Add<AdmobManager>(player);
        player.AddComponent<Rigidbody>().isKinematic = true;
        Sphere(player, 2);
        pilot.spawnPoint = SpawnPoint(player);
        pilot.bullet = Driver.Prefab(Bullet("Bullet"));
        pilot.explosion = Driver.Prefab(explosion);
        pilot.rock = Driver.Prefab(rock);
        pilot.enemyFighter = Fighter("EnemyFighter", 1, enemyBullet, explosion, debris);
        pilot.enemyFighter2 = Fighter("EnemyFighter2", 2, enemyBullet, explosion, debris);
        pilot.enemyFighter3 = Fighter("EnemyFighter3", 3, enemyBullet, explosion, debris);
        Driver.Prefab(enemyBullet);
        Driver.Prefab(debris);
        foreach (FieldInfo field in typeof(Player).GetFields().Where(f => f.FieldType == typeof(GUIText)))
            field.SetValue(pilot, new GameObject(field.Name).AddComponent<GUIText>());
        pilot.lookDirectionArrow = new GameObject("LookDirectionArrow");
        pilot.waveCompletePlaque = new GameObject("WaveCompletePlaque");
        pilot.waveCompletePlaque.SetActive(false);
        pilot.gameOverScreen = new GameObject("GameOverScreen");
        pilot.gameOverScreen.SetActive(false);
    }

    static GameObject Bullet(string tag)
    {
        GameObject bullet = new GameObject(tag) { tag = tag };
        bullet.AddComponent<Rigidbody>();
        Sphere(bullet, 0.5f);
        return bullet;
    }

    static GameObject Fighter(string name, int type, GameObject bullet, GameObject explosion, GameObject debris)
    {
        GameObject fighter = new GameObject(name) { tag = "Enemy" };
        EnemyHandler handler = fighter.AddComponent<EnemyHandler>();
        handler.type = type;
        handler.enemyBullet = bullet;
        handler.enemyBullet2 = bullet;
        handler.explosion = explosion;
        handler.seriousExplosion = debris;
        handler.spawnPoint = SpawnPoint(fighter);
        fighter.AddComponent<Rigidbody>().isKinematic = true;
        Sphere(fighter, 2);
        return Driver.Prefab(fighter);
    }

    /// <summary>A child 4 units ahead on local +z.</summary>
    static Transform SpawnPoint(GameObject parent)
    {
        Transform point = new GameObject("SpawnPoint").transform;
        point.parent = parent.transform;
        point.localPosition = new Vector3(0, 0, 4);
        return point;
    }

    static void Sphere(GameObject go, float radius)
    {
        go.AddComponent<SphereCollider>().radius = radius;
    }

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
        T component = go.AddComponent<T>();
        foreach (FieldInfo field in typeof(T).GetFields(BindingFlags.Instance | BindingFlags.Public))
            if (typeof(Texture).IsAssignableFrom(field.FieldType) && field.GetValue(component) == null)
                field.SetValue(component, new Texture2D(1, 1) { name = field.Name });
        return component;
    }
}
