// The example's scenes, registered by build index as the engine's build settings list them. Art is a
// blank placeholder: each object is a named point, with a sphere collider where it needs one.
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds each example scene in code: it creates named points, attaches components and wires their
/// fields, and Register stores the three builders in Host.scenes. Make is the shared constructor.
/// Inactive, Pickup and Enemy build on it, while Body starts from Host.Template instead. Level
/// shares one missile body and one bullet body among every shooting enemy, and keeps the player's
/// health component for the player bar built last. Menu sends its scene changer to index 2 and
/// Level sends its changer back to index 0, so those fields must stay in step with the slots set in
/// Register.
/// </summary>
public static class Levels
{
    /// <summary>
    /// Only method groups are stored here, so no scene is built until its slot is invoked.
    /// </summary>
    public static void Register()
    {
        Host.scenes[0] = Menu;
        Host.scenes[1] = Level;
        Host.scenes[2] = RollABall;
    }

    /// <summary>
    /// Position is always world space, so children get absolute coordinates: a bar made at y + 1.5
    /// for an enemy at y 0 sits at world y 1.5. A radius of zero or less, the default, adds no
    /// collider.
    /// </summary>
    static GameObject Make(string name, float x, float y, float z, Transform parent = null, float radius = 0)
    {
        GameObject g = new GameObject(name);
        g.transform.parent = parent;
        g.transform.position = new Vector3(x, y, z);
        if (radius > 0)
        {
            g.AddComponent<Collider>().radius = radius;
        }
        return g;
    }

    /// <summary>
    /// Built at the origin with no collider and disabled at once, so panels and scene changers made
    /// here start hidden.
    /// </summary>
    static GameObject Inactive(string name, Transform parent = null)
    {
        GameObject g = Make(name, 0, 0, 0, parent);
        g.SetActive(false);
        return g;
    }

    /// <summary>
    /// Unlike Make, this sets no position or parent. It takes the object from Host.Template and
    /// adds only the collider radius.
    /// </summary>
    static GameObject Body(string name, float radius)
    {
        GameObject g = Host.Template(name);
        g.AddComponent<Collider>().radius = radius;
        return g;
    }

    /// <summary>
    /// Every pickup sits at y 0 with a 0.5 collider, and its effect comes from the same
    /// "pickupEffect" template.
    /// </summary>
    static void Pickup(float x, float z)
    {
        GameObject pickup = Make("pickup", x, 0, z, null, 0.5f);
        pickup.AddComponent<PowerUp>().pickupEffect = Host.Template("pickupEffect");
        pickup.AddComponent<Rotator>().y = 2;
    }

    static void Menu()
    {
        GameObject menu = Make("menu", 0, 0, 0);
        Scenes scenes = menu.AddComponent<Scenes>();
        scenes.SceneChanger = Inactive("changer", menu.transform);
        // Slot 2 is the one Register gives RollABall.
        scenes.index = 2;
        menu.AddComponent<Quit>();
        // The mixer is a separate root object, not a child of menu.
        GameObject mixer = Make("soundMixer", 0, 0, 0);
        mixer.AddComponent<AudioSource>();
        mixer.AddComponent<dontDestroy>();
    }

    /// <summary>
    /// Every enemy gets a 0.5 collider, a robotsHp with the given hp, and a bar 1.5 above it. That
    /// same robotsHp instance is handed to enemyHealthBar. The enemy is returned so the caller can
    /// add its behaviour component.
    /// </summary>
    static GameObject Enemy(string name, float x, float y, float z, int hp, Transform parent)
    {
        GameObject enemy = Make(name, x, y, z, parent, 0.5f);
        robotsHp health = enemy.AddComponent<robotsHp>();
        health.hp = hp;
        health.Set("explousion", Host.Template("explosion")).Set("destroySound", new AudioClip("blast", 1));
        GameObject bar = Make("bar", x, y + 1.5f, z, enemy.transform);
        bar.AddComponent<lookAtScript>();
        enemy.AddComponent<enemyHealthBar>().Set("scrollbar", bar.AddComponent<Scrollbar>()).Set("rbHP", health);
        return enemy;
    }

    static void Level()
    {
        GameObject player = Make("player", 0, 0, 0, null, 0.5f);
        player.tag = "Player";
        player.layer = 8;
        player.AddComponent<playerMvt>().Set("speed", 5f);
        player.AddComponent<AudioSource>();
        // Kept in a local because the player bar near the end of this method is wired to this same
        // instance.
        playerHealth health = player.AddComponent<playerHealth>();
        health.hp = 100;
        health.damageSfx = new AudioClip("hurt", 0.5f);
        health.deathSfx = new AudioClip("death", 2);
        health.deathPanel = Inactive("deathPanel");
        player.AddComponent<PassLevel>();
        // The camera is a child of the player, placed at the player's point.
        GameObject camera = Make("camera", 0, 0, 0, player.transform);
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        GameObject tomato = Body("tomato", 0.2f);
        tomato.layer = 9;
        tomato.AddComponent<movePlayerBullet>().Set("speed", 20f).Set("vfx", Host.Template("splash"));
        aiming aim = camera.AddComponent<aiming>();
        aim.damage = 10;
        aim.leftHandDmg = 25;
        aim.sensibility = 2;
        // The camera sits at the origin, so attackPosition's world coordinates equal its offset
        // from the camera: 0.3, -0.2, 0.6.
        aim.Set("shootTime", 0.5f).Set("shootTime2", 0.5f).Set("range", 50f).Set("tomato", tomato).Set("bee", Host.Template("bee"))
            .Set("attackPosition", Make("attackPosition", 0.3f, -0.2f, 0.6f, camera.transform).transform).Set("animator", camera.AddComponent<Animator>());

        // These two bodies are shared by robot, drone and boss alike.
        GameObject missileBody = Body("missile", 0.2f), bulletBody = Body("bullet", 0.1f);
        GameObject enemys = Make("enemys", 0, 0, 0);
        enemys.AddComponent<enemiesLeft>().Set("enemys", enemys.transform);
        GameObject walker = Enemy("robot", -6, 0, 10, 50, enemys.transform);
        walker.AddComponent<Animator>();
        // Shoot points are world positions. The robot stands at z 10 and both points sit at z
        // 10.6, 0.6 ahead, so moving the robot means moving them too.
        walker.AddComponent<robot>().Set("speed", 2f).Set("distanceToStop", 3f).Set("missileSpeed", 6f).Set("shootMissleTime", 2f)
            .Set("distanceToShoot", 8f).Set("bulletSpeed", 10f).Set("shootBulletTime", 0.2f).Set("bomb", missileBody).Set("bullet", bulletBody)
            .Set("missleShootPosition", Make("missilePoint", -6, 1, 10.6f, walker.transform).transform)
            .Set("bulletsShootPosition", Make("bulletPoint", -6, 0.5f, 10.6f, walker.transform).transform)
            .Set("missleDmg", 10).Set("BulletDmg", 5).Set("startChasing", 10f);
        GameObject flyer = Enemy("drone", 6, 2, 10, 30, enemys.transform);
        // The drone at y 2 fires from y 1.6, 0.4 below it.
        flyer.AddComponent<drone>().Set("speed", 3f).Set("distanceToStop", 5f).Set("fireRate", 1f).Set("bulletSpeed", 8f).Set("hittingRange", 5f)
            .Set("bullets", bulletBody).Set("shootingPoint", Make("shootingPoint", 6, 1.6f, 10, flyer.transform).transform)
            .Set("Bulletdamage", 5).Set("startChasing", 10f);
        Enemy("bomber", 0, 0, 16, 40, enemys.transform).AddComponent<bombingEnemy>().Set("speed", 0.5f).Set("distanceToStop", 2f)
            .Set("radious", 1f).Set("maxDis", 2f).Set("dmg", 20).Set("startChasing", 8f);

        GameObject winPanel = Inactive("winPanel");
        // A null parent keeps the boss outside the enemys transform that enemiesLeft is given.
        GameObject boss = Enemy("boss", 0, 0, 30, 100, null);
        boss.AddComponent<Animator>();
        boss.AddComponent<bossScripte>().Set("speed", 2f).Set("distanceToStop", 6f).Set("missileSpeed", 5f).Set("shootMissleTime", 3f)
            .Set("distanceToShoot", 15f).Set("bulletSpeed", 12f).Set("shootBulletTime", 0.2f).Set("bomb", missileBody).Set("bullet", bulletBody)
            .Set("missleShootPosition", Make("missilePoint", 0, 2, 30.6f, boss.transform).transform)
            .Set("bulletsShootPosition", Make("bulletPoint", 0.5f, 1, 30.6f, boss.transform).transform)
            .Set("missleDmg", 10).Set("BulletDmg", 2).Set("startChasing", 20f);
        boss.AddComponent<Boss>().winPanel = winPanel;

        GameObject bar = Make("playerBar", 0, 0, 0);
        bar.AddComponent<playerHealthBar>().Set("scrollbar", bar.AddComponent<Scrollbar>()).Set("rbHP", health);
        // The exit is a radius 1 collider at z -8, found by its "next" tag.
        Make("exit", 0, 0, -8, null, 1).tag = "next";
        Pickup(3, 0);
        GameObject buttons = Make("buttons", 0, 0, 0);
        Scenes scenes = buttons.AddComponent<Scenes>();
        scenes.SceneChanger = Inactive("changer", buttons.transform);
        // Slot 0 is Menu.
        scenes.index = 0;
    }

    static void RollABall()
    {
        // The ball gets a Rigidbody on top of its 0.5 collider. The pickups sit 3 units away, on
        // +z and on -x.
        GameObject ball = Make("ball", 0, 0, 0, null, 0.5f);
        ball.tag = "Player";
        ball.AddComponent<Rigidbody>();
        ball.AddComponent<PlayerController>().Speed = 10;
        Pickup(0, 3);
        Pickup(-3, 0);
    }
}
