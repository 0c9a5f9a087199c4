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
        Assert.Equal(0, WCameraFollow.PlayersAmount);
        Engine.Run(0.2f);
        Assert.Equal(2, WCameraFollow.PlayersAmount);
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

    [Fact]
    public void RivalWandersChasesGrabsAndThrows()
    {
        Level(20);
        var rival = UnityEngine.Object.FindObjectOfType<EnemyBehaviour>();
        Engine.Run(2);
        Assert.True(rival.transform.position.x != 20 && rival.transform.position.y == 0);
        Assert.InRange(State(rival), 2, 4);
        rival.SendMessage("OnTriggerEnter", Player.GetComponent<BoxCollider>());
        Engine.Tick(0.02f);
        Assert.Equal(Player.transform.position, rival.agent.destination);
        rival.SendMessage("OnCollisionEnter", new Collision(Player.gameObject));
        Assert.Same(rival.transform, Player.transform.parent);
        Assert.False(Player.Walk);
        Engine.Run(7);
        Assert.Null(Player.transform.parent);
        Assert.True(Player.GetComponent<Rigidbody>().velocity.y > 0);
        Engine.Run(1.2f);
        Assert.False(rival.HaveSomethingInTheHand);
        Player.SendMessage("OnCollisionEnter", new Collision(arena));
        Assert.True(Player.Walk);
    }

    [Fact]
    public void RivalForgetsWhomItChasesLaterOrWhenItIsGone()
    {
        Level(20, 40);
        var rivals = UnityEngine.Object.FindObjectsOfType<EnemyBehaviour>();
        rivals[0].SendMessage("OnTriggerEnter", Player.GetComponent<BoxCollider>());
        rivals[1].SendMessage("OnTriggerEnter", rivals[0].GetComponent<BoxCollider>());
        Player.gameObject.SetActive(false);
        Engine.Tick(0.02f);
        Assert.False(rivals[0].isAware);
        Assert.True(rivals[1].isAware);
        Engine.Run(8);
        Assert.False(rivals[1].isAware);
    }

    [Fact]
    public void RivalGrabsAnotherRivalAndMarksItsThrower()
    {
        Level(20, 21);
        var rivals = UnityEngine.Object.FindObjectsOfType<EnemyBehaviour>();
        rivals[0].SendMessage("OnCollisionEnter", new Collision(rivals[1].gameObject));
        Assert.Same(rivals[0].gameObject, rivals[1].WhoShootedMe);
        Assert.True(rivals[1].IsInHand && !rivals[1].Walk);
        rivals[0].SendMessage("OnCollisionEnter", new Collision(Player.gameObject));
        Assert.Null(Player.transform.parent);
    }

    // Three rivals; who threw each is set as a grab would set it.
    [Fact]
    public void FallenRivalsSavePlacesCountKillsGrowTheirThrowerAndLeave()
    {
        var follow = Level(5, 10, 15);
        var kills = Wake<Text>("Kills", t => t.gameObject.AddComponent<KillTexting>());
        var r = UnityEngine.Object.FindObjectsOfType<EnemyBehaviour>();
        for (int i = 0; i < 3; i++) r[i].transform.Find("NameHandler").GetComponent<GetThisName>().ThisName = "R" + i;
        Engine.Run(1);
        r[0].WhoShootedMe = r[1].gameObject;
        r[0].transform.position = new Vector3(0, -5, 0);
        Engine.Run(0.5f);
        Assert.False(r[0].gameObject.activeSelf);
        Assert.Equal("淘汰 : 1", kills.text);
        Assert.Equal(1.1f, r[1].transform.localScale.x, 3);
        Assert.Equal(0, PlayerPrefs.GetInt("OurLevel"));
        Assert.Equal("", PlayerPrefs.GetString("thirdplace"));
        r[1].WhoShootedMe = Player.gameObject;
        r[1].transform.position = new Vector3(0, -5, 0);
        Engine.Run(1);
        Assert.Equal(("R1", "Chr_v002Avatar"), (PlayerPrefs.GetString("thirdplace"), PlayerPrefs.GetString("ThirdPlaceAvatar")));
        Assert.Equal(1, PlayerPrefs.GetInt("OurLevel"));
        Assert.Equal(10.5f, follow.Yoffset, 2);
        Assert.Equal("", SceneManager.GetActiveScene().name);
        r[2].WhoShootedMe = Player.gameObject;
        r[2].transform.position = new Vector3(0, -5, 0);
        Engine.Run(0.1f);
        Assert.Equal(("R2", "Chr_v002Avatar"), (PlayerPrefs.GetString("secondplace"), PlayerPrefs.GetString("SecondPlaceAvatar")));
        Assert.Equal(3, Global_SuperDog.KillsNumber);
        Assert.Equal("Paudium", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void NameLabelsKeepNamesOverTheirOwnersAndHandThemOn()
    {
        PlayerPrefs.SetString("Name", "Rex");
        Level(5);
        var rival = UnityEngine.Object.FindObjectOfType<EnemyBehaviour>();
        var handler = rival.transform.Find("NameHandler").gameObject;
        var label = Wake<Text>("Name", t =>
        {
            t.gameObject.AddComponent<GenerateName>();
            t.gameObject.AddComponent<TrackGameObject>().TrackObject = handler;
        });
        var mine = Wake<Text>("OurPlayerName", t => t.gameObject.AddComponent<OurPlayerName>().gameObject.AddComponent<TrackGameObject>().Offset = Vector3.up);
        Engine.Run(1.1f);
        var names = Resources.Load<TextAsset>("OurListOfNames").text.Split('\n');
        Assert.Contains(label.text, names);
        Assert.Equal(label.text, handler.GetComponent<GetThisName>().ThisName);
        Assert.Equal(Camera.main.WorldToScreenPoint(handler.transform.position), label.transform.position);
        Assert.Equal("Rex", mine.text);
        Assert.Same(Player.transform.Find("NameHandler").gameObject, mine.GetComponent<TrackGameObject>().TrackObject);
        Assert.Equal(Camera.main.WorldToScreenPoint(Player.transform.Find("NameHandler").position) + Vector3.up, mine.transform.position);
        rival.gameObject.SetActive(false);
        Engine.Tick(0.02f);
        Assert.False(label);
    }

    // Paudium: the avatar prefabs, the three name lines, the result line, the ad.
    static Text[] Podium()
    {
        MainCamera();
        var a = Enumerable.Range(1, 6).Select(i => Engine.Prefab(new GameObject("Chr_v00" + i + "Avatar"))).ToArray();
        Wake<PaudiamInstantiation>("Podium", p => (p.Chr_v001Avatar, p.Chr_v002Avatar, p.Chr_v003Avatar, p.Chr_v004Avatar, p.Chr_v005Avatar, p.Chr_v006Avatar) = (a[0], a[1], a[2], a[3], a[4], a[5]));
        Wake<Win>("Win");
        return new[] { typeof(NameOfNumberOneWinner), typeof(NameOfNumberTwoWinner), typeof(NameOfNumberThreeWinner), typeof(WinnerText) }
            .Select(t => Wake<Text>(t.Name, x => x.gameObject.AddComponent(t))).ToArray();
    }

    [Fact]
    public void PodiumPlacesAvatarsShowsNamesAndResultAndReturns()
    {
        foreach (var (k, v) in new[] { ("Name", "Rex"), ("secondplace", "B"), ("thirdplace", "C"), ("OurPlayerAvatar", "Chr_v003Avatar"), ("SecondPlaceAvatar", "Chr_v005Avatar"), ("ThirdPlaceAvatar", "Chr_v001Avatar") })
            PlayerPrefs.SetString(k, v);
        Global_SuperDog.KillsNumber = WCameraFollow.PlayersAmount = 3;
        var texts = Podium();
        Engine.Tick(0.02f);
        Assert.NotNull(GameObject.Find("Chr_v003Avatar(Clone)"));
        Assert.Equal(new Vector3(-5.18f, -5.87f, -2.3f), GameObject.Find("Chr_v005Avatar(Clone)").transform.position);
        Assert.Equal(new Vector3(6.32f, -8.55f, -2.3f), GameObject.Find("Chr_v001Avatar(Clone)").transform.position);
        Assert.Equal(new[] { "1. Rex", "2. B", "3. C", "[Rex] 赢了比赛 !" }, texts.Select(t => t.text));
        Assert.Contains("show_Inter_Ad", AndroidActivity.Calls);
        Music();
        texts[3].GetComponent<WinnerText>().gotomainmenu();
        Engine.Tick(0.02f);
        Assert.Equal("SuperDogMainScene", SceneManager.GetActiveScene().name);
        Assert.Null(GameObject.Find("AudioManager"));
    }

    // The level's rival count reaches the podium: won when every rival is out, else out.
    [Fact]
    public void PodiumSaysWonAfterEveryRivalIsOutAndOutAfterAFall()
    {
        Text result = null;
        SceneManager.sceneLoaded += (s, m) => result = Podium()[3];
        Level(5);
        Engine.Run(1);
        var rival = UnityEngine.Object.FindObjectOfType<EnemyBehaviour>();
        rival.WhoShootedMe = Player.gameObject;
        rival.transform.position = new Vector3(0, -5, 0);
        Engine.Run(0.1f);
        Assert.Equal("[外星狗] 赢了比赛 !", result.text);
        Level(5);
        Engine.Run(1);
        Player.transform.position = new Vector3(0, -5, 0);
        Load("Paudium");
        Engine.Tick(0.02f);
        Assert.Equal("[外星狗] 被淘汰了", result.text);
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
