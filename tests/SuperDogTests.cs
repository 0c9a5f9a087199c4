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

/// <summary>
/// Levels, the menu and the podium are built from code. Contacts and triggers are delivered by
/// SendMessage rather than by the physics.
/// </summary>
public class SuperDogTests : World
{
    /// <summary>
    /// Like an Add helper on a fresh object: the object is inactive while `set` fills fields, then
    /// woken.
    /// </summary>
    static T Wake<T>(string name, Action<T> set = null) where T : Component
    {
        var go = new GameObject(name);
        go.SetActive(false);
        var c = go.AddComponent<T>();
        set?.Invoke(c);
        go.SetActive(true);
        return c;
    }

    /// <summary>
    /// The object initializer sets transform.parent, so the child is created and reparented in one
    /// expression.
    /// </summary>
    static GameObject Child(GameObject parent, string name, params Type[] types) => new GameObject(name, types) { transform = { parent = parent.transform } };

    // A character: body, "Chr_v001" model with its avatar, a name handler.
    static GameObject Character(string tag, int avatar, params Type[] types)
    {
        // Every character gets a Rigidbody and a BoxCollider on top of the given types, and is
        // tagged with its own name.
        var go = new GameObject(tag, types.Append(typeof(Rigidbody)).Append(typeof(BoxCollider)).ToArray()) { tag = tag };
        // The avatar is named "Chr_v00" + n + "Avatar". Levels save this name, and the podium
        // looks up the clones by it.
        Child(go, "Chr_v001", typeof(Animator)).GetComponent<Animator>().avatar = new Avatar { name = "Chr_v00" + avatar + "Avatar" };
        // Only the player's name handler carries the OurPlayerNameHandler tag.
        Child(go, "NameHandler", typeof(GetThisName)).tag = tag == "Player" ? "OurPlayerNameHandler" : "Untagged";
        return go;
    }

    /// <summary>
    /// Set by Level so the tests can drive drags and arena contacts directly.
    /// </summary>
    PDFloatingJoystick joystick;
    GameObject arena;

    // A level: kill count, arena, joystick, rivals at these x, the camera that spawns the player.
    WCameraFollow Level(params float[] rivals)
    {
        Wake<Global_SuperDog>("Global");
        arena = new GameObject("Arena", typeof(BoxCollider)) { tag = "Arena" };
        // The joystick gets background and handle RectTransforms before it wakes.
        joystick = Wake<PDFloatingJoystick>("Joystick", j => (j.background, j.handle) = (Child(j.gameObject, "Bg").AddComponent<RectTransform>(), Child(j.gameObject, "Handle").AddComponent<RectTransform>()));
        // Each rival is tagged Target, uses avatar 2, and stands at its given x.
        foreach (var x in rivals) Character("Target", 2, typeof(NavMeshAgent), typeof(EnemyBehaviour)).transform.position = Vector3.right * x;
        var follow = Wake<WCameraFollow>("Main Camera", f =>
        {
            f.tag = "MainCamera";
            f.gameObject.AddComponent<Camera>();
            // char1 to char6 are filled by reflection with prefabs of player characters 1 to 6,
            // and the camera spawns one of them.
            for (int i = 1; i <= 6; i++) typeof(WCameraFollow).GetField("char" + i).SetValue(f, Engine.Prefab(Character("Player", i, typeof(PlayerMovement))));
            (f.Yoffset, f.Zoffset, f.SizeUp, f.Continuebutton) = (10, -10, new GameObject("SizeUp", typeof(Image)), new GameObject("Continue"));
            // Continue starts hidden; a fall shows it.
            f.Continuebutton.SetActive(false);
        });
        // One frame lets the camera spawn the player. Speed is set afterwards because the player
        // does not exist before.
        Engine.Tick(0.02f);
        Player.Speed = 5;
        return follow;
    }

    /// <summary>
    /// Both properties search the live scene, so they find spawned clones.
    /// </summary>
    static PlayerMovement Player => UnityEngine.Object.FindObjectOfType<PlayerMovement>();
    static EnemyBehaviour[] Rivals => UnityEngine.Object.FindObjectsOfType<EnemyBehaviour>();
    /// <summary>
    /// Puts the object at y = -5, below the arena.
    /// </summary>
    static void Drop(Component c) => c.transform.position = Vector3.down * 5;
    static void Bump(Component a, Component b) => a.SendMessage("OnCollisionEnter", new Collision(b.gameObject));
    static string Pref(string key) => PlayerPrefs.GetString(key);
    static string Scene => SceneManager.GetActiveScene().name;

    // Bumps until the 2-in-3 roll grabs; returns the bumps it took.
    static int Grab(Component rival)
    {
        // Capped at 100 bumps, so a rival that can never be grabbed returns exactly 100. A grab on
        // the first bump returns 1.
        int n = 0;
        for (; !Player.HaveSomethingInTheHand && n < 100; n++) Bump(Player, rival);
        return n;
    }

    // SuperDogMainScene: camera with Service, the name field's text, six characters.
    static GetTheName Menu()
    {
        var service = MainCamera(typeof(Service)).GetComponent<Service>();
        // Character 1 starts unlocked and 2 to 6 start locked.
        for (int i = 1; i <= 6; i++) Wake<PlayerLock>(i.ToString(), l => l.isLock = i > 1);
        return Wake<GetTheName>("GetTheName", m => (m.Ui, m.OurCharacterNumber, m.service) = (new GameObject("Text", typeof(Text)), 6, service));
    }

    /// <summary>
    /// An AudioManager with no sounds is added first. The check is that it is gone once the click
    /// has changed the scene.
    /// </summary>
    static void Back(Action click, string scene)
    {
        Wake<AudioManager>("AudioManager", a => a.sounds = new Sound[0]);
        click();
        Engine.Tick(0.02f);
        Assert.Equal(scene, Scene);
        Assert.Null(GameObject.Find("AudioManager"));
    }

    [Fact]
    public void MenuSavesNameStepsCharactersUnlocksStartsAndReturns()
    {
        var menu = Menu();
        menu.GetInput("Rex");
        Assert.Equal("Rex", Pref("Name"));
        // Stepping right selects character 2. VideoReward unlocks it and saves 0 under the key
        // "2".
        menu.RightButtonPlus();
        menu.VideoReward();
        Assert.Equal((false, 0), (GameObject.Find("2").GetComponent<PlayerLock>().isLock, PlayerPrefs.GetInt("2", 1)));
        menu.StartButton();
        Engine.Tick(0.02f);
        Assert.Matches("^L[1-6]$", Scene);
        Back(Wake<GetTheName>("Back").gotomainmenu, "SuperDogMainScene");
        Back(Wake<wSoundManager>("Back").OnBackBtnClick, "MainUI");
    }

    [Fact]
    public void MenuNameFallbacksRandomNamesWrapAllLevelsAndNoVideoToast()
    {
        var menu = Menu();
        // An empty first name saves the default name. A later empty name keeps the one already
        // saved.
        menu.GetInput("");
        Assert.Equal("外星狗", Pref("Name"));
        menu.GetInput("Rex");
        menu.GetInput("");
        Assert.Equal("Rex", Pref("Name"));
        // Twenty random names give more than five distinct values.
        Assert.True(Enumerable.Range(0, 20).Select(_ => { menu.GetInputName(); return Pref("Name"); }).Distinct().Count() > 5);
        // The character choice wraps both ways: left from 1 gives 6, and right from 6 gives 1.
        menu.LeftButtonMinus();
        Assert.Equal(6, PlayerPrefs.GetInt("CurrentChar"));
        menu.RightButtonPlus();
        Assert.Equal(1, PlayerPrefs.GetInt("CurrentChar"));
        // Two hundred starts reach all six levels.
        var seen = Enumerable.Range(0, 200).Select(_ => { menu.StartButton(); Engine.Tick(0.02f); return Scene; });
        Assert.Equal(new[] { "L1", "L2", "L3", "L4", "L5", "L6" }, seen.Distinct().OrderBy(s => s));
        // With VideoAppear at 0, VideoReward shows a toast and asks for no video ad.
        GlobalValue.VideoAppear = 0;
        menu.VideoReward();
        Assert.Equal(new[] { "击败总数不足" }, AndroidActivity.Toasts);
        Assert.DoesNotContain(AndroidActivity.Calls, c => c.StartsWith("show_Inter_Video_Ad"));
    }

    [Fact]
    public void LevelSpawnsSavedCharacterCountsRivalsAndCameraTrailsAndGrows()
    {
        PlayerPrefs.SetInt("CurrentChar", 3);
        var follow = Level(5, -5);
        // CurrentChar 3 spawns avatar 3, saves its name under OurPlayerAvatar, and becomes the
        // camera's target.
        Assert.Equal(("Chr_v003Avatar", Player.transform), (Pref("OurPlayerAvatar"), follow.FollowedObject));
        Engine.Run(0.7f);
        var before = WCameraFollow.PlayersAmount;
        Engine.Run(0.2f);
        // The rivals are counted between 0.7 and 0.9 s, which gives 2 here.
        Assert.Equal((0, 2), (before, WCameraFollow.PlayersAmount));
        Player.transform.position = new Vector3(3, 0, 4);
        Engine.Run(3);
        // The camera settles at the player plus (0, 10, -10), which is (3, 10, -6).
        Assert.True(Vector3.Distance(follow.transform.position, new Vector3(3, 10, -6)) < 0.01f);
        Player.Scale();
        Engine.Run(1);
        // Growing the player to 1.1 scales both camera offsets to 10.5 and -10.5.
        Assert.Equal((10.5f, -10.5f, 1.1f), (MathF.Round(follow.Yoffset, 2), MathF.Round(follow.Zoffset, 2), MathF.Round(Player.transform.localScale.x, 2)));
        Engine.Run(1.5f);
        Assert.Equal(1, MathF.Round(follow.SizeUp.transform.localScale.x, 3)); // the size-up sign pops and comes back
    }

    [Fact]
    public void PlayerWalksByTheJoystickAndFacesItsWay()
    {
        Level(50);
        Input.SetMouseButton(0, true);
        joystick.OnPointerDown(new PointerEventData());
        joystick.OnDrag(new PointerEventData { position = new Vector2(25, 0) }); // half the radius of a 100 wide background
        Assert.Equal((0.5f, 25f), (joystick.Horizontal, joystick.handle.anchoredPosition.x));
        // Holding the stick fully right for 1 s at speed 5 moves the player 5 units and turns it
        // to face 90 degrees.
        joystick.OnDrag(new PointerEventData { position = new Vector2(100, 0) });
        Engine.Run(1);
        Assert.Equal((5f, 90f), (MathF.Round(Player.transform.position.x, 1), MathF.Round(Player.transform.eulerAngles.y)));
        joystick.OnPointerUp(new PointerEventData());
        Player.GetComponent<Rigidbody>().velocity = Vector3.up; // falling with the stick centred keeps the facing
        Engine.Tick(0.02f);
        Assert.Equal(90f, MathF.Round(Player.transform.eulerAngles.y));
    }

    [Fact]
    public void PlayerGrabsABumpedRivalAndThrowsItOnRelease()
    {
        Level(1);
        var rival = Rivals[0];
        Input.SetMouseButton(0, true);
        Grab(rival);
        // A grab parents the rival to the player, records the player as its thrower and disables
        // its agent.
        Assert.True(rival.transform.parent == Player.transform && rival.WhoShootedMe == Player.gameObject && !rival.agent.enabled);
        Engine.Run(1);
        Input.SetMouseButton(0, false);
        Engine.Run(0.22f);
        // 0.22 s after release the rival is unparented, moving upward and has its collider back.
        Assert.True(rival.transform.parent == null && rival.GetComponent<Rigidbody>().velocity.y > 0 && rival.GetComponent<BoxCollider>().enabled);
        var thrown = rival.GetComponent<Rigidbody>().velocity;
        Input.SetMouseButton(0, true); // a second tap while the hand counts as full throws nothing more
        Engine.Tick(0.02f);
        Input.SetMouseButton(0, false);
        Engine.Tick(0.02f);
        Assert.Equal(thrown, rival.GetComponent<Rigidbody>().velocity);
        Engine.Run(1);
        // The hand counts as empty again 1 s after the throw.
        Assert.False(Player.HaveSomethingInTheHand);
        Bump(rival, arena.transform);
        // Landing on the arena makes the rival walk with its agent again.
        Assert.True(rival.Walk && rival.agent.enabled);
    }

    [Fact]
    public void PlayerGrabsTwoBumpsInThreeWithBothHandsEmpty()
    {
        Level(1);
        int bumps = 0;
        // The hand is cleared after each grab. At two grabs in three bumps, 300 grabs average 450
        // bumps; 360 to 540 allows for chance.
        for (int i = 0; i < 300; i++, Player.HaveSomethingInTheHand = false) bumps += Grab(Rivals[0]);
        Assert.InRange(bumps, 360, 540);
        // A rival whose hand is full is never grabbed, so Grab hits its cap.
        Rivals[0].HaveSomethingInTheHand = true;
        Assert.Equal(100, Grab(Rivals[0]));
    }

    [Fact]
    public void PlayerFallShowsContinueAsksOneAdAndEndsTheChase()
    {
        var follow = Level(5);
        var player = Player;
        // The trigger first makes the rival aware of the player.
        Rivals[0].SendMessage("OnTriggerEnter", player.GetComponent<BoxCollider>());
        Drop(player);
        Engine.Run(1);
        // After the player falls, Continue shows, the player is deactivated and the rival stops
        // chasing. Exactly one interstitial ad call is made.
        Assert.True(follow.Continuebutton.activeSelf && !player.gameObject.activeSelf && !Rivals[0].isAware);
        Assert.Single(AndroidActivity.Calls, "show_Inter_Ad");
    }

    [Fact]
    public void RivalWandersChasesGrabsAndThrows()
    {
        Level(20);
        var rival = Rivals[0];
        Engine.Run(2);
        // Left alone for 2 s, the rival wanders off x = 20 but stays on the ground.
        Assert.True(rival.transform.position.x != 20 && rival.transform.position.y == 0);
        rival.SendMessage("OnTriggerEnter", Player.GetComponent<BoxCollider>());
        Engine.Tick(0.02f);
        // Once triggered, its agent heads for the player.
        Assert.Equal(Player.transform.position, rival.agent.destination);
        Bump(rival, Player);
        // The rival's grab parents the player to it and stops the player walking. Within 7 s the
        // player is thrown upward.
        Assert.True(Player.transform.parent == rival.transform && !Player.Walk);
        Engine.Run(7);
        Assert.True(Player.transform.parent == null && Player.GetComponent<Rigidbody>().velocity.y > 0);
        // Landing restores the player's walking, and 1 s later the rival is no longer aware.
        Bump(Player, arena.transform);
        Assert.True(Player.Walk);
        Engine.Run(1);
        Assert.False(rival.isAware);
    }

    // The player's throws are set as its grab sets them.
    [Fact]
    public void FallenRivalsSavePlacesCountKillsGrowThrowerAndLeave()
    {
        var follow = Level(5, 10, 15);
        // The kill text is updated by KillTexting.
        var kills = Wake<Text>("Kills", t => t.gameObject.AddComponent<KillTexting>());
        var r = Rivals;
        for (int i = 0; i < 3; i++) r[i].transform.Find("NameHandler").GetComponent<GetThisName>().ThisName = "R" + i;
        Engine.Run(1);
        // r[1] grabs r[0]. The following bump on the player grabs nothing, because r[1]'s hand is
        // full.
        Bump(r[1], r[0]);
        Bump(r[1], Player);
        Assert.True(r[0].WhoShootedMe == r[1].gameObject && r[0].IsInHand && Player.transform.parent == null);
        Drop(r[0]);
        Engine.Run(0.5f);
        // A rival's fall counts a kill and grows its thrower to 1.1. It is not the player's throw,
        // so no level is gained and no place is saved.
        Assert.Equal((false, "淘汰 : 1", 1.1f, 0, ""), (r[0].gameObject.activeSelf, kills.text, MathF.Round(r[1].transform.localScale.x, 2), PlayerPrefs.GetInt("OurLevel"), Pref("thirdplace")));
        r[1].WhoShootedMe = r[2].WhoShootedMe = Player.gameObject;
        Drop(r[1]);
        Engine.Run(1);
        // Thrown by the player, r[1] falls third of three. This saves its name and avatar as third
        // place, raises OurLevel to 1 and grows the camera offset.
        Assert.Equal(("R1", "Chr_v002Avatar", 1, 10.5f, ""), (Pref("thirdplace"), Pref("ThirdPlaceAvatar"), PlayerPrefs.GetInt("OurLevel"), MathF.Round(follow.Yoffset, 2), Scene));
        Drop(r[2]);
        Engine.Run(0.1f);
        // The last rival saves second place, brings the kills to 3 and loads Paudium.
        Assert.Equal(("R2", "Chr_v002Avatar", 3, "Paudium"), (Pref("secondplace"), Pref("SecondPlaceAvatar"), Global_SuperDog.KillsNumber, Scene));
    }

    [Fact]
    public void NameLabelsKeepNamesOverTheirOwnersAndHandThemOn()
    {
        PlayerPrefs.SetString("Name", "Rex");
        Level(5);
        var handler = Rivals[0].transform.Find("NameHandler").gameObject;
        var label = Wake<Text>("Name", t => t.gameObject.AddComponent<GenerateName>().gameObject.AddComponent<TrackGameObject>().TrackObject = handler);
        var mine = Wake<Text>("OurPlayerName", t => t.gameObject.AddComponent<OurPlayerName>().gameObject.AddComponent<TrackGameObject>());
        Engine.Run(1.1f);
        // The label takes a name from the OurListOfNames lines, hands it to the tracked handler,
        // and sits at the handler's screen point.
        Assert.Contains(label.text, Resources.Load<TextAsset>("OurListOfNames").text.Split('\n'));
        Assert.Equal(label.text, handler.GetComponent<GetThisName>().ThisName);
        Assert.Equal(Camera.main.WorldToScreenPoint(handler.transform.position), label.transform.position);
        // The player's own label shows the saved name and tracks the player's name handler.
        Assert.Equal(("Rex", Player.transform.Find("NameHandler").gameObject), (mine.text, mine.GetComponent<TrackGameObject>().TrackObject));
        Rivals[0].gameObject.SetActive(false);
        Engine.Tick(0.02f);
        // Deactivating the owner destroys its label.
        Assert.False(label);
    }

    // Paudium: avatar prefabs, name lines, result line, ad.
    static Text[] Podium()
    {
        MainCamera();
        // Every public field of PaudiamInstantiation is filled by reflection with a prefab named
        // after that field.
        Wake<PaudiamInstantiation>("Podium", p => Array.ForEach(p.GetType().GetFields(), f => f.SetValue(p, Engine.Prefab(new GameObject(f.Name)))));
        Wake<Win>("Win");
        // The returned texts are the first, second and third names, then the result line.
        return new[] { typeof(NameOfNumberOneWinner), typeof(NameOfNumberTwoWinner), typeof(NameOfNumberThreeWinner), typeof(WinnerText) }
            .Select(t => Wake<Text>(t.Name, x => x.gameObject.AddComponent(t))).ToArray();
    }

    [Fact]
    public void PodiumPlacesAvatarsShowsNamesAndResultAndReturns()
    {
        foreach (var p in "Name=Rex secondplace=B thirdplace=C OurPlayerAvatar=Chr_v003Avatar SecondPlaceAvatar=Chr_v005Avatar ThirdPlaceAvatar=Chr_v001Avatar".Split(' '))
            PlayerPrefs.SetString(p.Split('=')[0], p.Split('=')[1]);
        Global_SuperDog.KillsNumber = WCameraFollow.PlayersAmount = 3;
        var texts = Podium();
        Engine.Tick(0.02f);
        var placed = new[] { 3, 5, 1 }.Select(i => GameObject.Find("Chr_v00" + i + "Avatar(Clone)").transform.position);
        // The player's avatar stands at the origin, second place to the left and third place to
        // the right.
        Assert.Equal(new[] { Vector3.zero, new Vector3(-5.18f, -5.87f, -2.3f), new Vector3(6.32f, -8.55f, -2.3f) }, placed);
        Assert.Equal(new[] { "1. Rex", "2. B", "3. C", "[Rex] 赢了比赛 !" }, texts.Select(t => t.text));
        Assert.Contains("show_Inter_Ad", AndroidActivity.Calls);
        Back(texts[3].GetComponent<WinnerText>().gotomainmenu, "SuperDogMainScene");
    }

    // The level's rival count reaches the podium, and so does the continue after a fall; L1 clears the world.
    [Fact]
    public void PodiumSaysWonOrOut()
    {
        Text result = null;
        // When Paudium loads, the podium is built and its result text kept; any other scene clears
        // it.
        SceneManager.sceneLoaded += (s, m) => result = s.name == "Paudium" ? Podium()[3] : null;
        Level(5);
        Engine.Run(1);
        Drop(Rivals[0]); // never carried: it falls alone
        Engine.Run(0.1f);
        // With no saved name, the result uses the default name.
        Assert.Equal("[外星狗] 赢了比赛 !", result.text);
        // Loading L1 clears the world, so the level is built again.
        Load("L1");
        var follow = Level(5);
        Engine.Run(1);
        Drop(Player);
        Engine.Run(1);
        Assert.Equal(("L1", true), (Scene, follow.Continuebutton.activeSelf));
        // Continue after a fall also reaches the podium, which then reports the player as out.
        follow.Continue();
        Engine.Tick(0.02f);
        Assert.Equal("[外星狗] 被淘汰了", result.text);
    }
}
