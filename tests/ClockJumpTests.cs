/* The clock-jump game: the menu (donggan) and the game (dongganGame), their scenes built by the
 * host at each load as the scenes hold them; taps by Input, animation events and contacts by
 * SendMessage. */
using System;
using System.Linq;
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>
/// Drives the clock-jump menu and game scenes through the World host. Hosted hooks sceneLoaded so
/// that each load of "donggan" or "dongganGame" rebuilds that scene's objects, which means ui, gm,
/// player, hand and jumping are reassigned on every game load. Game loads the menu and then the
/// game, so the menu's AudioManager is alive during play. Tap holds the mouse for one tick, and
/// Land follows it with the landing messages, optionally preceded by the trigger from the
/// platform's jumping collider. Tests then read PlayerPrefs keys, UI texts, animator parameters,
/// played clips and the active scene name.
/// </summary>
public class ClockJumpTests : World
{
    GameUI ui;
    GameManager gm;
    GameObject player, hand;
    Collider jumping;

    static string Scene => SceneManager.GetActiveScene().name;
    /// <summary>
    /// Looks up the AudioManager singleton's sound by name. Heard checks whether that sound's clip
    /// is in the AudioSource.Played record, so it throws on a name that is not one of the four
    /// built in Audio.
    /// </summary>
    static Sound Sound(string n) => Array.Find(AudioManager._instance.sounds, s => s.name == n);
    static bool Heard(string n) => AudioSource.Played.Contains(Sound(n).clip);
    static int Key(string k) => PlayerPrefs.GetInt(k);

    static GameObject NewObject(string name, Transform parent = null, string tag = "Untagged")
    {
        // The tag is set on creation, and worldPositionStays false keeps the child's local
        // transform as given.
        var go = new GameObject(name) { tag = tag };
        if (parent != null) go.transform.SetParent(parent, false);
        return go;
    }

    // Components are set up on an inactive object, as the scene holds them before Awake.
    static T Make<T>(GameObject go, Action<T> set = null) where T : Component
    {
        // The prior active state is restored after set runs, so Awake sees the configured fields
        // and an inactive object passed in stays inactive.
        bool was = go.activeSelf;
        go.SetActive(false);
        var c = go.AddComponent<T>();
        set?.Invoke(c);
        go.SetActive(was);
        return c;
    }

    /// <summary>
    /// Builds four sounds, each with its own clip named after it, and only BG loops; the menu test
    /// expects one AudioSource per sound, four in all.
    /// </summary>
    static void Audio() => Make<AudioManager>(NewObject("AudioManager"), a => a.sounds = new[] { "BG", "Jump", "Next", "Fail" }
        .Select(n => new Sound { name = n, clip = new AudioClip { name = n }, volume = 1, pitch = 1, loop = n == "BG" }).ToArray());

    /// <summary>
    /// Ring01 and Base start black so a recolour on a counted landing can be detected. The
    /// "jumping" child is the landing trigger, and the two hands tagged "Clocks" are the hazards;
    /// RotationScript runs only when turning is true.
    /// </summary>
    static GameObject Platform(bool turning)
    {
        var p = NewObject("Platform", null, "Model");
        foreach (var n in new[] { "Ring01", "Base" }) NewObject(n, p.transform).AddComponent<MeshRenderer>().material.color = Color.black;
        NewObject("jumping", p.transform).AddComponent<BoxCollider>();
        Make<RotationScript>(p, r =>
        {
            r.ClockHand1 = NewObject("Hand1", p.transform, "Clocks").AddComponent<BoxCollider>().transform;
            r.Clockhand2 = NewObject("Hand2", p.transform, "Clocks").AddComponent<BoxCollider>().transform;
            r.enabled = turning;
        });
        return p;
    }

    /// <summary>
    /// The handler stays subscribed for the test, so every later Load of either scene, including
    /// reloads from Restart or Home, rebuilds that scene.
    /// </summary>
    void Hosted() => SceneManager.sceneLoaded += (s, m) =>
    {
        if (s.name == "donggan")
        {
            Audio();
            NewObject("Menu").AddComponent<Menu>();
        }
        if (s.name == "dongganGame") GameScene();
    };

    void GameScene()
    {
        // The camera carries Service_SuperDog, which GameUI receives as its service.
        var cam = MainCamera(typeof(Service_SuperDog));
        Text NewText() => NewObject("Text").AddComponent<Text>();
        ui = Make<GameUI>(NewObject("GameUI"), u =>
        {
            (u.LevelFail, u.Hud, u.videoReward) = (NewObject("LevelFail"), NewObject("Hud"), NewObject("Video"));
            (u.JumpTaken, u.Jumptaken1, u.JumpRemailing, u.StageText1, u.stagetext2) = (NewText(), NewText(), NewText(), NewText(), NewText());
            u.service = cam.GetComponent<Service_SuperDog>();
        });
        // The first platform turns and becomes gm.PreviousPlatform; its Hand1 and jumping
        // colliders are kept for messages sent to the player.
        var first = Platform(true);
        hand = first.transform.Find("Hand1").gameObject;
        jumping = first.transform.Find("jumping").GetComponent<Collider>();
        // The template is built with its hands still and registered as a prefab. The platform-swap
        // test nevertheless expects the spawned copy's RotationScript to be enabled.
        var template = Platform(false);
        Engine.Prefab(template);
        gm = Make<GameManager>(NewObject("GameManager"), g =>
            (g.AfterjumpEffect, g.Platform, g.PreviousPlatform) = (Engine.Prefab(NewObject("Effect")), template, first.transform));
        player = NewObject("Player");
        // The player is built inactive so its children and components exist before Awake. Child
        // order is Body, Ball, Circle and Broken, with only the first two active.
        player.SetActive(false);
        foreach (var n in new[] { "Body", "Ball", "Circle", "Broken" }) NewObject(n, player.transform).SetActive(n != "Circle" && n != "Broken");
        Make<CircleCol>(player.transform.GetChild(2).gameObject).gameObject.AddComponent<SpriteRenderer>();
        player.AddComponent<Animator>();
        // playOnAwake is off so the "Hop" clip is played only by a jump, which the tap test
        // counts.
        var hop = player.AddComponent<AudioSource>();
        (hop.clip, hop.playOnAwake) = (new AudioClip { name = "Hop" }, false);
        player.AddComponent<PlayerScript>().clip = hop;
        player.SetActive(true);
    }

    // A game run entered from the menu: the kept AudioManager plays, then the game scene loads.
    void Game()
    {
        Hosted();
        Load("donggan");
        Load("dongganGame");
        // One tick lets Start run on the freshly built game objects.
        Engine.Tick(0.02f);
    }

    void Tap()
    {
        // The button is held for exactly one tick, so the press is seen on one frame only.
        Input.SetMouseButton(0, true);
        Engine.Tick(0.02f);
        Input.SetMouseButton(0, false);
    }

    void Land(bool counted)
    {
        Tap();
        // Only a counted landing reports the jumping trigger before JumpEnd. In the landing test
        // every landing raises Jumps, but only the counted one raises gm.currnetHumpcoint (0, then
        // 1, then still 1).
        if (counted) player.SendMessage("OnTriggerEnter", jumping);
        player.SendMessage("JumpEnd");
        Engine.Tick(0.02f);
    }

    /// <summary>
    /// The tests expect this to be between 1 and 4 while airborne and 0 after JumpEnd.
    /// </summary>
    int JumpParam => player.GetComponent<Animator>().GetInteger("Jump");
    GameObject Child(int i) => player.transform.GetChild(i).gameObject;

    [Fact]
    public void MenuPlaysMusicFadesToTheGameAndBackDropsTheAudioManager()
    {
        Hosted();
        Load("donggan");
        Engine.Tick(0.02f);
        var kept = AudioManager._instance;
        Assert.True(Sound("BG").source.isPlaying);
        Assert.Equal(4, kept.GetComponents<AudioSource>().Length);
        // Jumps is set to 9 to show that PlayButton zeroes it at once.
        PlayerPrefs.SetInt("Jumps", 9);
        Object.FindObjectOfType<Menu>().PlayButton();
        Assert.Equal(0, Key("Jumps"));
        // The scene is still the menu after 0.9 s and the game after 1.1 s, so the delayed load
        // falls between the two.
        Engine.Run(0.9f);
        Assert.Equal("donggan", Scene);
        Engine.Run(0.2f);
        Assert.Equal("dongganGame", Scene);
        // The Unity bool check shows the kept AudioManager survived the load, and BG is still
        // playing.
        Assert.True(kept && Sound("BG").source.isPlaying);
        ui.Home();
        Engine.Tick(0.02f);
        // Reloading the menu runs Audio again, yet a single AudioManager remains and it is the
        // kept one.
        Assert.Same(kept, Assert.Single(Object.FindObjectsOfType<AudioManager>()));
        Object.FindObjectOfType<Menu>().Back();
        Engine.Tick(0.02f);
        Assert.Equal("Main", Scene);
        // After Back loads "Main", the kept AudioManager has been destroyed.
        Assert.False(kept);
    }

    [Fact]
    public void GameUISetsTheLevelFromNextAndShowsIt()
    {
        Game();
        // A fresh start gives level 0, a target of 2 jumps, and stage text showing level 1.
        Assert.Equal((0, 2, "2"), (Key("CurrentLevel"), ui.CurrentJumpToTake, ui.JumpRemailing.text));
        Assert.Equal("关卡 1", ui.StageText1.text);
        Assert.True(ui.Hud.activeSelf && ui.videoReward.activeSelf && !ui.LevelFail.activeSelf);
        // With Next 1 and level 4, the load raises the level to 5, clears Next, sets the target to
        // 4 and shows stage 6. The 7 saved jumps appear in both taken texts.
        PlayerPrefs.SetInt("CurrentLevel", 4);
        PlayerPrefs.SetInt("Next", 1);
        PlayerPrefs.SetInt("Jumps", 7);
        Load("dongganGame");
        Engine.Tick(0.02f);
        Assert.Equal((5, 0, 4), (Key("CurrentLevel"), Key("Next"), ui.CurrentJumpToTake));
        Assert.Equal(("关卡 6", "关卡 6", "7", "7", "4"), (ui.StageText1.text, ui.stagetext2.text, ui.JumpTaken.text, ui.Jumptaken1.text, ui.JumpRemailing.text));
        // Loading again without Next resets the level to 0 and the target to 2.
        Load("dongganGame");
        Engine.Tick(0.02f);
        Assert.Equal((0, 2), (Key("CurrentLevel"), ui.CurrentJumpToTake));
    }

    [Fact]
    public void TapJumpsOnceAndPlaysTheClip()
    {
        Game();
        Tap();
        int j = JumpParam;
        Assert.InRange(j, 1, 4);
        Assert.Single(AudioSource.Played, c => c.name == "Hop");
        // A second tap while airborne leaves the Jump value and plays no second Hop.
        Tap();
        Assert.Equal(j, JumpParam);
        Assert.Single(AudioSource.Played, c => c.name == "Hop");
        player.SendMessage("JumpEnd");
        Assert.Equal(0, JumpParam);
        Tap();
        Assert.InRange(JumpParam, 1, 4);
    }

    [Fact]
    public void LandingCountsJumpsAndOnlyAfterTheJumpingTriggerTheLevel()
    {
        Game();
        // An uncounted landing raises Jumps to 1 but leaves the remaining target (2) and the
        // counter (0). It shows the circle scaled within 0.2 to 1.2, plays no Jump sound and
        // leaves the ring black.
        Land(false);
        Assert.Equal((1, "1", 2, 0), (Key("Jumps"), ui.JumpTaken.text, ui.currentJumptemp, gm.currnetHumpcoint));
        Assert.True(Child(2).activeSelf);
        Assert.InRange(Child(2).transform.localScale.x, 0.2f, 1.2f);
        Assert.False(Heard("Jump"));
        var ring = GameObject.FindWithTag("Model").transform.Find("Ring01").GetComponent<MeshRenderer>();
        Assert.Equal(Color.black, ring.material.color);
        Engine.Run(0.6f);
        Assert.False(Child(2).activeSelf);
        // A counted landing leaves 1 jump remaining, spawns the effect clone, gives the ring and
        // base one new shared colour, and plays Jump.
        Land(true);
        Assert.Equal((2, "1", 1), (Key("Jumps"), ui.JumpRemailing.text, gm.currnetHumpcoint));
        Assert.NotNull(GameObject.Find("Effect(Clone)"));
        Assert.NotEqual(Color.black, ring.material.color);
        Assert.Equal(ring.material.color, ring.transform.parent.Find("Base").GetComponent<MeshRenderer>().material.color);
        Assert.True(Heard("Jump"));
        Land(false);
        Assert.Equal((3, 1), (Key("Jumps"), gm.currnetHumpcoint));
    }

    [Fact]
    public void ReachingTheTargetSwapsThePlatformAndRaisesTheLevel()
    {
        Game();
        var old = gm.PreviousPlatform;
        // The first counted landing of the two needed plays no Next, and the second reaches the
        // target. That resets the counters, keeps the target at 2 and raises the level to 1.
        Land(true);
        Assert.False(Heard("Next"));
        Land(true);
        Assert.True(Heard("Next"));
        Assert.True(player.GetComponent<Animator>().GetBool("next"));
        Assert.Equal((1, 0, 0, 2), (Key("CurrentLevel"), Key("Next"), gm.currnetHumpcoint, ui.currentJumptemp));
        // After 0.12 s the stage text shows level 2 and the player is above y 3; after another 0.4
        // s the player is back at y 0.
        Engine.Run(0.12f);
        Assert.Equal("关卡 2", ui.StageText1.text);
        Assert.True(player.transform.position.y > 3);
        Engine.Run(0.4f);
        Assert.Equal(0, player.transform.position.y, 2);
        var neu = gm.PreviousPlatform;
        Assert.NotSame(old, neu);
        // The old platform is moved to x -10 and later destroyed. The new one at x 0 turns its
        // hand at a speed from 30 up to but not including 50, leaving one "Model" object.
        Assert.Equal((-10f, 0f), (old.position.x, neu.position.x));
        var turn = neu.GetComponent<RotationScript>();
        Assert.True(turn.enabled && turn.clockhan1speed >= 30 && turn.clockhan1speed < 50);
        var before = turn.ClockHand1.eulerAngles.y;
        Engine.Run(1f);
        Assert.NotEqual(before, turn.ClockHand1.eulerAngles.y);
        Assert.False(old);
        Assert.Single(GameObject.FindGameObjectsWithTag("Model"));
    }

    [Fact]
    public void ClockHandTriggerFlipsAndAFlipCannotBeHit()
    {
        Game();
        Tap();
        // Touching a hand trigger mid-jump sets Flip, shows the circle and tilts the hand to z 1.
        player.SendMessage("OnTriggerEnter", hand.GetComponent<Collider>());
        Assert.True(player.GetComponent<Animator>().GetBool("Flip"));
        Assert.True(Child(2).activeSelf);
        Assert.Equal(1f, hand.transform.eulerAngles.z, 2);
        Engine.Run(0.22f);
        // IEEERemainder maps 359.99 to -0.01, so a hand back at either side of zero compares equal
        // to 0.
        Assert.Equal(0, System.Math.IEEERemainder(hand.transform.eulerAngles.z, 360), 2);
        // A hand collision during the flip does not fail the level.
        player.SendMessage("OnCollisionEnter", new Collision(hand));
        Assert.False(ui.LevelFail.activeSelf);
        player.SendMessage("OnTriggerEnter", jumping);
        // The jumping trigger followed by FlipEnd counts as a landing: Jumps 1, Jump 0, counter 1,
        // and one jump remaining.
        player.SendMessage("FlipEnd");
        Assert.Equal((1, 0, 1, 1), (Key("Jumps"), JumpParam, gm.currnetHumpcoint, ui.currentJumptemp));
        player.SendMessage("OnCollisionEnter", new Collision(hand));
        Assert.True(ui.LevelFail.activeSelf);
    }

    [Fact]
    public void HandCollisionKillsThePlayer()
    {
        Game();
        // Hitting a non-hand collider does not fail the level.
        player.SendMessage("OnCollisionEnter", new Collision(jumping.gameObject));
        Assert.False(ui.LevelFail.activeSelf);
        var broken = Child(3).transform;
        // The player is lifted to y 2 to show that Broken is detached from the player, activated
        // and set at y 0.
        player.transform.position = new Vector3(1, 2, 0);
        player.SendMessage("OnCollisionEnter", new Collision(hand));
        Assert.Null(broken.parent);
        Assert.True(broken.gameObject.activeSelf);
        Assert.Equal(0, broken.position.y);
        Assert.Equal(3, player.transform.childCount);
        Assert.DoesNotContain(player.transform.Cast<Transform>(), t => t.gameObject.activeSelf);
        Assert.True(Heard("Fail"));
        Assert.False(Sound("BG").source.isPlaying);
        Assert.True(ui.LevelFail.activeSelf && !ui.Hud.activeSelf);
        Assert.Contains("show_Inter_Ad", AndroidActivity.Calls);
        // After death a tap does not jump and JumpEnd does not show the circle.
        Tap();
        Assert.Equal(0, JumpParam);
        player.SendMessage("JumpEnd");
        Assert.False(player.transform.GetChild(2).gameObject.activeSelf);
    }

    [Fact]
    public void RestartAndHomeClearTheKeysAndLoadTheirScenes()
    {
        Game();
        Land(true);
        Land(true);
        player.SendMessage("OnCollisionEnter", new Collision(hand));
        // Restart, after reaching level 1 and dying, zeroes all three keys and plays BG again
        // before the game scene reloads with the HUD shown.
        ui.Restart();
        Assert.Equal((0, 0, 0), (Key("Jumps"), Key("CurrentLevel"), Key("Next")));
        Assert.True(Sound("BG").source.isPlaying);
        Engine.Tick(0.02f);
        Assert.Equal("dongganGame", Scene);
        Assert.True(ui.Hud.activeSelf);
        PlayerPrefs.SetInt("Jumps", 4);
        // Home zeroes Jumps at once, and the next tick loads the menu, which Hosted rebuilds with
        // a Menu.
        ui.Home();
        Assert.Equal(0, Key("Jumps"));
        Engine.Tick(0.02f);
        Assert.Equal("donggan", Scene);
        Assert.NotNull(Object.FindObjectOfType<Menu>());
    }

    [Fact]
    public void VideoButtonAsksForGameZeroRewardOne()
    {
        Game();
        ui.OnVideoRewardBtnClick();
        // The call carries arguments 0 and 1, and the coin total reads 500 afterwards.
        Assert.Contains("show_Inter_Video_Ad 0 1", AndroidActivity.Calls);
        Assert.Equal(500, GlobalValue.Coin);
    }

    [Fact]
    public void VideoButtonHiddenUnlessThePlatformShowsVideos()
    {
        // The platform's video flag is set before the scene loads, so GameUI sees it when it
        // decides whether to show the button.
        AndroidActivity.Video = "0";
        Game();
        Assert.False(ui.videoReward.activeSelf);
    }

    [Fact]
    public void JumpsNeededRiseWithTheLevel()
    {
        Game();
        var need = new int[12];
        for (int i = 0; i < need.Length; i++)
        {
            need[i] = ui.CurrentJumpToTake;
            ui.NextLevel();
            // 0.42 s lets each level change finish before the next target is read. Targets for
            // levels 0 to 11 step up by one after runs of 2, 3 and 4 levels.
            Engine.Run(0.42f);
        }
        Assert.Equal(new[] { 2, 2, 3, 3, 3, 4, 4, 4, 4, 5, 5, 5 }, need);
    }
}
