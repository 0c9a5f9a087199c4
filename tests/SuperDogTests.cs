/*
 * The grab-and-throw game: the menu (SuperDogMainScene), a level (L1..L6) and the podium (Paudium),
 * built as the scenes hold them; drags go to the joystick, contacts are sent as the physics would.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class SuperDogTests : World
{
    static T Wake<T>(string name, Action<T> set = null, string tag = "Untagged") where T : Component
    {
        var go = new GameObject(name) { tag = tag };
        go.SetActive(false);
        var c = go.AddComponent<T>();
        set?.Invoke(c);
        go.SetActive(true);
        return c;
    }

    static GameObject Child(GameObject parent, string name, params Type[] types)
    {
        var go = new GameObject(name, types);
        go.transform.SetParent(parent.transform, false);
        return go;
    }

    // A character: body, "Chr_v001" model with its avatar, a name handler.
    static GameObject Character(string tag, int avatar, params Type[] types)
    {
        var go = new GameObject(tag, types.Concat(new[] { typeof(Rigidbody), typeof(BoxCollider) }).ToArray()) { tag = tag };
        Child(go, "Chr_v001", typeof(Animator)).GetComponent<Animator>().avatar = new Avatar { name = "Chr_v00" + avatar + "Avatar" };
        Child(go, "NameHandler", typeof(GetThisName)).tag = tag == "Player" ? "OurPlayerNameHandler" : "Untagged";
        return go;
    }

    static EnemyBehaviour Rival(float x, int avatar = 2) =>
        Character("Target", avatar, typeof(NavMeshAgent), typeof(EnemyBehaviour)).GetComponent<EnemyBehaviour>().Also(r => r.transform.position = new Vector3(x, 0, 0));

    PDFloatingJoystick joystick;
    GameObject arena;

    // A level: kill counter, arena, joystick, rivals, and the camera that spawns the player.
    WCameraFollow Level(params float[] rivals)
    {
        Wake<Global_SuperDog>("Global");
        arena = new GameObject("Arena", typeof(BoxCollider)) { tag = "Arena" };
        joystick = Wake<PDFloatingJoystick>("Joystick", j =>
        {
            j.background = Child(j.gameObject, "Background").AddComponent<RectTransform>();
            j.background.sizeDelta = new Vector2(200, 200);
            j.handle = Child(j.background.gameObject, "Handle").AddComponent<RectTransform>();
        });
        foreach (var x in rivals) Rival(x);
        var chars = Enumerable.Range(1, 6).Select(i => Engine.Prefab(Character("Player", i, typeof(PlayerMovement)).Also(p => p.GetComponent<PlayerMovement>().Speed = 5))).ToArray();
        var follow = Wake<WCameraFollow>("Main Camera", f =>
        {
            f.gameObject.AddComponent<Camera>();
            (f.char1, f.char2, f.char3, f.char4, f.char5, f.char6) = (chars[0], chars[1], chars[2], chars[3], chars[4], chars[5]);
            (f.Yoffset, f.Zoffset) = (10, -10);
            f.SizeUp = new GameObject("SizeUp", typeof(Image));
            f.Continuebutton = new GameObject("Continue");
            f.Continuebutton.SetActive(false);
        }, "MainCamera");
        Engine.Tick(0.02f);
        return follow;
    }

    static PlayerMovement Player => UnityEngine.Object.FindObjectOfType<PlayerMovement>();
    static int State(Component c) => c.transform.Find("Chr_v001").GetComponent<Animator>().GetInteger("CurrentStat");

    void Drag(float x, float y)
    {
        Input.SetMouseButton(0, true);
        joystick.OnPointerDown(new PointerEventData { position = new Vector2(500, 500) });
        joystick.OnDrag(new PointerEventData { position = new Vector2(500 + x, 500 + y) });
    }

    // Bumps until the 2-in-3 roll grabs; returns the bumps it took.
    static int Grab(GameObject grabber, GameObject other)
    {
        int n = 0;
        while (!grabber.GetComponent<PlayerMovement>().HaveSomethingInTheHand && n < 100)
        {
            n++;
            grabber.SendMessage("OnCollisionEnter", new Collision(other));
        }
        return n;
    }

    // SuperDogMainScene: the camera with Service, the name field's text, the six characters.
    GetTheName Menu()
    {
        var service = MainCamera(typeof(Service)).GetComponent<Service>();
        for (int i = 1; i <= 6; i++) Wake<PlayerLock>(i.ToString(), l => l.isLock = i > 1);
        return Wake<GetTheName>("GetTheName", m =>
        {
            (m.Ui, m.OurCharacterNumber, m.service) = (new GameObject("Text", typeof(Text)), 6, service);
            m.Ui.GetComponent<Text>().text = "Rex";
        });
    }

    static AudioManager Music() => Wake<AudioManager>("AudioManager", a => a.sounds = new Sound[0]);

    [Fact]
    public void MenuSavesNameStepsCharactersUnlocksStartsAndReturns()
    {
        var menu = Menu();
        menu.GetInput("Rex");
        Assert.Equal("Rex", PlayerPrefs.GetString("Name"));
        Assert.Equal("", menu.Ui.GetComponent<Text>().text);
        menu.RightButtonPlus();
        Assert.Equal(2, PlayerPrefs.GetInt("CurrentChar"));
        menu.VideoReward();
        Assert.Contains("show_Inter_Video_Ad 11", AndroidActivity.Calls);
        Assert.False(GameObject.Find("2").GetComponent<PlayerLock>().isLock);
        Assert.Equal(0, PlayerPrefs.GetInt("2", 1));
        menu.StartButton();
        Engine.Tick(0.02f);
        Assert.Matches("^L[1-6]$", SceneManager.GetActiveScene().name);
        Music();
        Wake<GetTheName>("Back").gotomainmenu();
        Engine.Tick(0.02f);
        Assert.Equal("SuperDogMainScene", SceneManager.GetActiveScene().name);
        Assert.Null(GameObject.Find("AudioManager"));
    }

    [Fact]
    public void EmptyNameKeepsTheSavedOneOrItsDefault()
    {
        var menu = Menu();
        menu.GetInput("");
        Assert.Equal("外星狗", PlayerPrefs.GetString("Name"));
        menu.GetInput("Rex");
        menu.GetInput("");
        Assert.Equal("Rex", PlayerPrefs.GetString("Name"));
    }

    [Fact]
    public void GetInputNamePicksRandomNamesFromItsList()
    {
        var menu = Menu();
        var picked = Enumerable.Range(0, 20).Select(_ => { menu.GetInputName(); return PlayerPrefs.GetString("Name"); }).ToList();
        Assert.True(picked.Distinct().Count() > 5);
        Assert.DoesNotContain("", picked);
    }

    [Fact]
    public void CharacterButtonsWrapAroundBothEnds()
    {
        var menu = Menu();
        menu.LeftButtonMinus();
        Assert.Equal(6, PlayerPrefs.GetInt("CurrentChar"));
        menu.RightButtonPlus();
        Assert.Equal(1, PlayerPrefs.GetInt("CurrentChar"));
        menu.LeftButtonMinus();
        menu.LeftButtonMinus();
        Assert.Equal(5, PlayerPrefs.GetInt("CurrentChar"));
    }

    [Fact]
    public void StartButtonReachesEveryLevel()
    {
        var menu = Menu();
        var seen = Enumerable.Range(0, 200).Select(_ => { menu.StartButton(); Engine.Tick(0.02f); return SceneManager.GetActiveScene().name; });
        Assert.Equal(new[] { "L1", "L2", "L3", "L4", "L5", "L6" }, seen.Distinct().OrderBy(s => s));
    }

    [Fact]
    public void VideoRewardWithoutVideosShowsAToast()
    {
        AndroidActivity.Video = "0";
        Menu().VideoReward();
        Assert.DoesNotContain(AndroidActivity.Calls, c => c.StartsWith("show_Inter_Video_Ad"));
        Assert.Equal(new[] { "击败总数不足" }, AndroidActivity.Toasts);
    }

    [Fact]
    public void HubBackButtonReturnsToMainUIAndDropsTheMusic()
    {
        Music();
        Wake<wSoundManager>("SoundManager").OnBackBtnClick();
        Engine.Tick(0.02f);
        Assert.Equal("MainUI", SceneManager.GetActiveScene().name);
        Assert.Null(GameObject.Find("AudioManager"));
    }

    [Fact]
    public void LevelSpawnsTheSavedCharacterAndCountsRivals()
    {
        PlayerPrefs.SetInt("CurrentChar", 3);
        var follow = Level(5, -5);
        Assert.Equal("Player(Clone)", Player.name);
        Assert.Equal("Chr_v003Avatar", PlayerPrefs.GetString("OurPlayerAvatar"));
        Assert.Same(Player.transform, follow.FollowedObject);
        Engine.Run(0.7f);
        Assert.Equal(0, follow.PlayersAmount);
        Engine.Run(0.2f);
        Assert.Equal(2, follow.PlayersAmount);
    }

    [Fact]
    public void CameraTrailsThePlayerAndEasesOffsetsThatScaleRaises()
    {
        var follow = Level(5);
        Player.transform.position = new Vector3(3, 0, 4);
        Engine.Run(3);
        Assert.True(Vector3.Distance(follow.transform.position, new Vector3(3, 10, -6)) < 0.01f);
        Player.Scale();
        Engine.Run(1);
        Assert.Equal(10.5f, follow.Yoffset, 2);
        Assert.Equal(-10.5f, follow.Zoffset, 2);
        Assert.Equal(1.1f, Player.transform.localScale.x, 3);
        Assert.Equal(1f, follow.SizeUp.GetComponent<Image>().color.a, 3);
    }

    [Fact]
    public void PlayerWalksByTheJoystickAndFacesItsWay()
    {
        Level(50);
        Drag(100, 0);
        Engine.Run(1);
        Assert.Equal(5f, Player.transform.position.x, 1);
        Assert.Equal(90f, Player.transform.eulerAngles.y, 1);
        Assert.InRange(State(Player), 2, 4);
        joystick.OnPointerUp(new PointerEventData());
        Engine.Tick(0.02f);
        Assert.Equal(1, State(Player));
    }

    [Fact]
    public void PlayerGrabsABumpedRivalAndThrowsItOnRelease()
    {
        Level();
        var rival = Rival(1);
        Engine.Tick(0.02f);
        Input.SetMouseButton(0, true);
        Grab(Player.gameObject, rival.gameObject);
        Assert.Same(Player.transform, rival.transform.parent);
        Assert.Same(Player.gameObject, rival.WhoShootedMe);
        Assert.False(rival.GetComponent<NavMeshAgent>().enabled || rival.GetComponent<BoxCollider>().enabled);
        Engine.Run(1);
        Assert.True(Vector3.Distance(new Vector3(0.015f, 2.2f, 0), rival.transform.localPosition) < 1e-4f);
        Input.SetMouseButton(0, false);
        Engine.Tick(0.02f);
        Assert.Null(rival.transform.parent);
        Assert.True(rival.GetComponent<Rigidbody>().velocity.y > 0);
        Engine.Run(0.2f);
        Assert.True(rival.GetComponent<BoxCollider>().enabled);
        Assert.True(Player.HaveSomethingInTheHand);
        Engine.Run(1);
        Assert.False(Player.HaveSomethingInTheHand);
        rival.SendMessage("OnCollisionEnter", new Collision(arena));
        Assert.True(rival.Walk && rival.GetComponent<NavMeshAgent>().enabled);
    }

    [Fact]
    public void PlayerGrabsTwoBumpsInThreeAndOnlyWithBothHandsEmpty()
    {
        Level();
        var rival = Rival(1);
        Engine.Tick(0.02f);
        int bumps = 0;
        for (int i = 0; i < 300; i++, Player.HaveSomethingInTheHand = false) bumps += Grab(Player.gameObject, rival.gameObject);
        Assert.InRange(bumps, 360, 540);
        rival.HaveSomethingInTheHand = true;
        Assert.Equal(100, Grab(Player.gameObject, rival.gameObject));
    }

    [Fact]
    public void PlayerFallShowsContinueAndAsksOneAd()
    {
        var follow = Level(5);
        Player.transform.position = new Vector3(0, -5, 0);
        var player = Player;
        Engine.Run(1);
        Assert.True(follow.Continuebutton.activeSelf);
        Assert.False(player.gameObject.activeSelf);
        Assert.Single(AndroidActivity.Calls, "show_Inter_Ad");
    }
}

static class TestExtensions
{
    public static T Also<T>(this T value, Action<T> act)
    {
        act(value);
        return value;
    }
}
