using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the example's scenes as the program does: starts at the menu, sets input and steps frames.
/// </summary>
public class GameTests
{
    static void Run(int frames)
    {
        for (int i = 0; i < frames; i++)
        {
            Host.Step();
        }
    }

    /// <summary>
    /// Sets one axis for the given frames, then clears every axis, not just that one, so two holds
    /// never overlap.
    /// </summary>
    static void Hold(string axis, float value, int frames)
    {
        Host.axes[axis] = value;
        Run(frames);
        Host.axes.Clear();
    }

    /// <summary>
    /// Holds a mouse button for that many frames; clearing all buttons afterwards means the next
    /// Click begins from a release.
    /// </summary>
    static void Click(int button, int frames = 1)
    {
        Host.buttons.Add(button);
        Run(frames);
        Host.buttons.Clear();
    }

    /// <summary>
    /// GameObject.Find returns only live, active objects, the first one made winning, so a
    /// destroyed or inactive object reads as null; Count looks only at roots.
    /// </summary>
    static GameObject Get(string name) => GameObject.Find(name);

    static int Count(string name) => Host.roots.Count(g => g.name == name);

    static int Scene => SceneManager.GetActiveScene().buildIndex;

    static Scenes Buttons => Object.FindObjectOfType<Scenes>();

    /// <summary>
    /// Host.Start wipes every object, timer and input and loads scene 0; the single Step then runs
    /// Awake and Start on the menu's scripts before a test calls them.
    /// </summary>
    static void Menu()
    {
        Levels.Register();
        Host.Start(0);
        Run(1);
    }

    /// <summary>
    /// The level from the menu's start button; the named objects are moved out of the way.
    /// </summary>
    static void Level(params string[] away)
    {
        // A scene load takes effect only at the end of a Step, and the new scene's objects get
        // Awake and Start in the Step after that, hence two frames after the button.
        Menu();
        Buttons.StartGame();
        Run(2);
        foreach (string name in away)
        {
            Get(name).transform.position = new Vector3(100, 0, -100);
        }
    }

    static float Distance(string a, string b) => Vector3.Distance(Get(a).transform.position, Get(b).transform.position);

    static int PlayerHp => Get("player").GetComponent<playerHealth>().hp;

    [Fact]
    public void AxesMoveThePlayerAlongItsFacing()
    {
        Level();
        Transform player = Get("player").transform;
        Hold("Vertical", 1, 60);
        // 60 frames of 1/60 s with the axis at 1 make one second, so a z of 5 means the player
        // moves 5 units a second.
        Assert.Equal(5, player.position.z, 0.01);
        // After this 90 degree turn forward points along +x, so the next second of Vertical adds 5
        // to x and leaves z at 5.
        Hold("Mouse X", 1, 45);
        Hold("Vertical", 1, 60);
        Assert.Equal(5, player.position.x, 0.01);
        // Turned 90 degrees, local right points to -z, so Horizontal -1 for half a second adds 2.5
        // to z: 5 becomes 7.5.
        Hold("Horizontal", -1, 30);
        Assert.Equal(7.5, player.position.z, 0.01);
    }

    [Fact]
    public void MouseTurnsThePlayerAndPitchesTheCameraUpTo70Degrees()
    {
        Level();
        Hold("Mouse X", 1, 45);
        Assert.Equal(90, Get("player").transform.rotation.eulerAngles.y, 0.1);
        Hold("Mouse Y", 1, 30);
        // Pitching up gives a negative x angle, and eulerAngles wraps -30 to 330; holding down for
        // 200 frames must stop at 70.
        Assert.Equal(330, Get("camera").transform.rotation.eulerAngles.x, 0.1);
        Hold("Mouse Y", -1, 200);
        Assert.Equal(70, Get("camera").transform.rotation.eulerAngles.x, 0.1);
    }

    [Fact]
    public void LeftMouseThrowsTomatoesThatHurtEnemiesAndRemoveMissiles()
    {
        Level();
        Click(0);
        Transform tomato = Get("tomato").transform;
        Assert.Equal(Get("attackPosition").transform.position, tomato.position);
        Assert.Equal(1, tomato.forward.z, 0.001);
        // With the button held 30 frames in all, one tomato exists; by 33 frames a second one has
        // been thrown.
        Click(0, 29);
        Assert.Equal(1, Count("tomato"));
        Click(0, 3);
        Assert.Equal(2, Count("tomato"));
        Run(20);
        Assert.Equal(30, Get("bomber").GetComponent<robotsHp>().hp);
        Assert.NotNull(Get("splash"));

        // Level restarts everything through Host.Start, so this second part begins from a fresh
        // scene.
        Level("drone", "bomber", "boss");
        Get("robot").transform.position = new Vector3(0, 0, 7);
        Run(2);
        Get("missile").transform.position = new Vector3(0.3f, -0.2f, 3);
        Click(0, 10);
        Assert.Null(Get("missile"));
        Assert.Equal(0, Count("tomato"));
        Assert.Equal(100, PlayerHp);
    }

    [Fact]
    public void RightMouseHurtsTheEnemyAtTheScreensCentreOnly()
    {
        Level();
        Click(1);
        Assert.Equal(15, Get("bomber").GetComponent<robotsHp>().hp);
        Assert.Equal(15.5, Get("bee").transform.position.z, 0.01);
        // After turning 90 degrees the other way, the centre ray must meet none of the listed
        // enemies, so their hp stays as it was, the bomber still at 15 from the first shot.
        Hold("Mouse X", -1, 45);
        Click(1);
        Assert.Equal(1, Count("bee"));
        Assert.Equal(new[] { 50, 30, 15, 100 }, new[] { "robot", "drone", "bomber", "boss" }.Select(n => Get(n).GetComponent<robotsHp>().hp));
    }

    [Fact]
    public void EnemiesExplodeAtZeroHpAndTheBossShowsTheWinPanel()
    {
        Level();
        Click(1, 31);
        Click(1);
        Assert.Null(Get("bomber"));
        AudioSource sound = Get("soundMixer").GetComponent<AudioSource>();
        Assert.True(sound.isPlaying);
        Assert.Equal("blast", sound.clip.name);
        Assert.Equal(0, Vector3.Distance(Get("explosion").transform.position, sound.transform.position), 0.001);
        // damage and getHp are called directly, between Steps, so their effects are in place
        // before the next frame runs.
        Get("boss").GetComponent<robotsHp>().damage(100);
        Run(1);
        Assert.Null(Get("boss"));
        Assert.NotNull(Get("winPanel"));
    }

    [Fact]
    public void RobotChasesInsideItsRangeAndItsMissilesHitThePlayer()
    {
        Level("drone", "bomber", "boss");
        Run(60);
        Assert.Equal(11.66, Distance("robot", "player"), 0.01);
        Hold("Vertical", 1, 30);
        Run(300);
        Assert.InRange(Distance("robot", "player"), 2.9, 3.1);
        Assert.InRange(PlayerHp, 0, 90);
        Assert.Equal(0, PlayerHp % 10);
        Level("drone", "bomber", "boss");
        Get("robot").GetComponent<robotsHp>().damage(1);
        Run(60);
        Assert.InRange(Distance("robot", "player"), 9.5, 9.8);
    }

    [Fact]
    public void DroneChasesOnceHitTiltingAndItsBulletsHitThePlayer()
    {
        Level("robot", "bomber", "boss");
        Get("drone").GetComponent<robotsHp>().damage(1);
        Run(10);
        Assert.Equal(10, Get("drone").transform.rotation.eulerAngles.x, 0.1);
        Run(200);
        Assert.InRange(Distance("drone", "player"), 4.9, 5);
        Assert.InRange(PlayerHp, 0, 95);
        Assert.Equal(0, PlayerHp % 5);
    }

    [Fact]
    public void BomberBlowsUpBesideThePlayer()
    {
        Level("robot", "drone", "boss");
        Get("player").transform.position = new Vector3(3, 0, 10);
        Run(150);
        Assert.InRange(Distance("bomber", "player"), 1.9, 2);
        Assert.Equal(100, PlayerHp);
        Run(60);
        Assert.Equal(80, PlayerHp);
        Assert.Null(Get("bomber"));
    }

    [Fact]
    public void BossWalksInAndFiresMissilesAndBurstsOfBullets()
    {
        Level("robot", "drone", "bomber");
        Get("player").transform.position = new Vector3(5, 0, 12);
        var seen = new HashSet<GameObject>();
        var shots = new List<int>();
        bool missile = false;
        // 480 frames are eight seconds; seen.Add inside the filter lets each bullet through only
        // on the first frame it exists, so shots holds spawn frames: five shots within 48 to 56
        // frames, then a gap of 240 to 260 frames, about four seconds.
        for (int i = 0; i < 480; i++)
        {
            Run(1);
            missile |= Get("missile") != null;
            foreach (GameObject bullet in Host.roots.Where(g => g.name == "bullet" && seen.Add(g)))
            {
                shots.Add(Host.frame);
            }
        }
        Assert.True(missile);
        Assert.InRange(Distance("boss", "player"), 6, 7);
        Assert.InRange(shots[4] - shots[0], 48, 56);
        Assert.InRange(shots[5] - shots[4], 240, 260);
    }

    [Fact]
    public void PlayerDeathFreezesTheGameUntilTheLevelIsReloaded()
    {
        Level();
        playerHealth health = Get("player").GetComponent<playerHealth>();
        health.getHp(100);
        AudioSource sound = health.GetComponent<AudioSource>();
        Assert.Equal(health.deathSfx, sound.clip);
        // With Time.timeScale 0 a Step adds nothing to game time, so delayed destroys, waits and
        // invokes never come due, while isPlaying is measured against Time.real, which keeps
        // counting.
        Assert.True(sound.isPlaying);
        Assert.Equal(0, Time.timeScale);
        Assert.NotNull(Get("deathPanel"));
        Buttons.ReloadScene();
        Run(2);
        // Host.Load leaves Time.timeScale as it is, so the 1 here has to come from the reloaded
        // level's own scripts.
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(100, PlayerHp);
        Assert.Null(Get("deathPanel"));
    }

    [Fact]
    public void BarsFollowHpAndFaceTheCamera()
    {
        Level();
        Get("player").GetComponent<playerHealth>().getHp(25);
        Get("robot").GetComponent<robotsHp>().damage(25);
        Get("boss").GetComponent<robotsHp>().damage(50);
        Run(1);
        Assert.Equal(0.75, Get("playerBar").GetComponent<Scrollbar>().size, 0.001);
        // GetChild(0) is the first child added to the robot's transform.
        Transform bar = Get("robot").transform.GetChild(0);
        Assert.Equal(0.05, bar.GetComponent<Scrollbar>().size, 0.001);
        Assert.Equal(0.065, Get("boss").transform.GetChild(0).GetComponent<Scrollbar>().size, 0.001);
        // Camera.main is the first active camera tagged MainCamera; the bar's forward must point
        // at it to within 0.01.
        Vector3 toCamera = (Camera.main.transform.position - bar.position).normalized;
        Assert.Equal(0, Vector3.Distance(toCamera, bar.forward), 0.01);
    }

    [Fact]
    public void ScenesChangeAndTheSoundMixerStays()
    {
        Menu();
        Buttons.ChangeScene();
        Run(1);
        Assert.Equal(2, Scene);
        Assert.NotNull(Get("soundMixer"));
        Menu();
        // If this object was inactive since the load, its scripts were never awoken and SetActive
        // sends them nothing at once; the next Step sends Awake and OnEnable, and a load asked for
        // then still takes effect at that Step's end, so one frame is enough.
        Buttons.SceneChanger.SetActive(true);
        Run(1);
        Assert.Equal(2, Scene);
        Level();
        Assert.Equal(1, Scene);
        Hold("Vertical", 1, 10);
        Buttons.ReloadScene();
        Run(1);
        Assert.Equal(0, Get("player").transform.position.z);
        // Load keeps roots marked by DontDestroyOnLoad, so after the reload exactly one soundMixer
        // must remain, the kept one.
        Assert.Single(Host.roots, g => g.name == "soundMixer");
    }

    [Fact]
    public void EscapeAndTheQuitButtonQuit()
    {
        Menu();
        // Step clears keysDown at the end of the frame, so the key counts as pressed for that one
        // frame only.
        Host.keysDown.Add(KeyCode.Escape);
        Run(1);
        Assert.True(Host.quitting);
        Menu();
        // Application.Quit sets Host.quitting at once, so no Step is needed.
        Buttons.QuitGame();
        Assert.True(Host.quitting);
    }

    [Fact]
    public void LevelEndsWhenOneEnemyIsLeftOrAtTheExit()
    {
        Level();
        Get("robot").GetComponent<robotsHp>().damage(50);
        Run(1);
        Assert.Equal(1, Scene);
        Get("drone").GetComponent<robotsHp>().damage(30);
        Run(2);
        Assert.Equal(5, Scene);
        Level();
        // At 5 units a second, 90 frames backward carry the player 7.5 units toward -z.
        Hold("Vertical", -1, 90);
        Assert.Equal(5, Scene);
    }

    [Fact]
    public void BallRollsOntoAPickupThatLeavesItsEffect()
    {
        Menu();
        Buttons.ChangeScene();
        Run(1);
        // In the stub's Roll the ball moves by the cross product of its spin with up, so spin
        // about x moves it along z only and x stays 0; the spin is never damped.
        Hold("Vertical", 1, 60);
        Transform ball = Get("ball").transform;
        Assert.Equal(0, ball.position.x, 0.001);
        Assert.InRange(ball.position.z, 2, 3);
        Assert.NotEqual(0, ball.rotation.eulerAngles.x);
        Transform pickup = Get("pickup").transform;
        Assert.Equal(-3, pickup.position.x);
        Assert.Equal(1, Count("pickupEffect"));
        Assert.InRange(pickup.rotation.eulerAngles.y, 110, 120);
        Hold("Horizontal", 1, 30);
        Assert.InRange(ball.position.x, 0.5, 1);
    }
}
