/* The crowd game LXZZ on a scene built as it holds it: leaders (ControlScript, KillEvent body,
 * NameHolder) and their MiniBots, HUD, start UI, end UIs, labels over leaders. */
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Runs the LXZZ crowd game on a scene built in the constructor. The player has five bots at x 0,
/// and three AI leaders have 3, 5 and 8 bots at x 10, 20 and 30. The camera carries Service,
/// FSGlobal and LCameraFollow, the canvas holds the HUD texts, joystick, labels and two end
/// screens, and an AiManager's prefab is a leader with no bots. The static flags and timer are
/// reset first because they outlive a test. Tests start a round through TapToStart, send contact
/// triggers to both leaders' bodies, and read HUD texts, NextSlot, bot followers, Time.timeScale
/// and recorded Android calls.
/// </summary>
public class CrowdTests : World
{
    readonly GameObject cam, joy, hud, endText, endButton, winImage, theWinner, startUi, field, back, boom;
    readonly ControlScript player, a, b, c;
    readonly TapToStart tap;
    readonly AiManager ai;

    static GameObject NewObject(string name, GameObject parent = null, bool active = true, string tag = "Untagged")
    {
        var g = new GameObject(name) { tag = tag };
        // Unity's object truth check skips parenting when no parent is given, and the active state
        // is applied last.
        if (parent) g.transform.SetParent(parent.transform, false);
        g.SetActive(active);
        return g;
    }

    static Text NewText(string name, GameObject parent, bool active = true) => NewObject(name, parent, active).AddComponent<Text>();

    ControlScript Leader(string tag, int bots, float x, bool asset = false)
    {
        // A leader is built inactive so its ControlScript, body and bots are in place before
        // Awake, and is activated at the end.
        var l = NewObject(tag + x, null, false, tag);
        l.transform.position = new Vector3(x, 0, 0);
        // One texture is shared by a leader and its bots; a capture test checks that taken bots
        // end up with the winner's texture.
        var tex = new Texture2D();
        l.AddComponent<MeshRenderer>().material.mainTexture = tex;
        var cs = l.AddComponent<ControlScript>();
        // 200 follow slots run behind the leader along -z, with slot i at z -(i+1), so slot 7 sits
        // at z -8.
        cs.PlayerOffsetList.AddRange(Enumerable.Range(0, 200).Select(i => new Vector3(0, 0, -i - 1)));
        var body = NewObject("Body", l);
        body.AddComponent<BoxCollider>();
        var k = body.AddComponent<KillEvent>();
        (k.particleExplosion, k.text, k.button) = (boom, endText, endButton);
        NewObject("NameHolder", l).AddComponent<FSNamePostion>();
        // NextSlot advances once per bot, so it ends equal to the bot count. Each bot follows its
        // slot's offset with its collider off.
        for (; cs.NextSlot < bots; cs.NextSlot++)
        {
            var bot = NewObject("Bot", null, true, "MiniBot");
            bot.AddComponent<MeshRenderer>().material.mainTexture = tex;
            bot.AddComponent<BoxCollider>().enabled = false;
            var f = bot.AddComponent<FollowTheCollidedPlayer>();
            (f.target, f.CurrentOffset, f.follow) = (l, cs.PlayerOffsetList[cs.NextSlot], true);
        }
        // Registering as a prefab happens before activation, so the asset copy is still inactive
        // at that point.
        if (asset) Engine.Prefab(l);
        l.SetActive(true);
        return cs;
    }

    GameObject Label(ControlScript leader, string name)
    {
        var g = NewObject(name, hud);
        g.AddComponent<Text>();
        // Each label tracks its leader's NameHolder child.
        g.AddComponent<FSTrackGameObject>().TrackObject = leader.transform.Find("NameHolder").gameObject;
        return g;
    }

    void EndUi(GameObject g, bool isW)
    {
        // isW is true only for the win screen. Both screens get Rank and Out children plus three
        // rank texts and three size texts.
        var w = g.AddComponent<Winner>();
        (w.isW, w.service, w.rank, w.outtext) = (isW, cam.GetComponent<Service>(), NewObject("Rank", g), NewObject("Out", g));
        w.paiming = new[] { NewText("P1", g), NewText("P2", g), NewText("P3", g) };
        w.taotai = new[] { NewText("N1", g), NewText("N2", g), NewText("N3", g) };
    }

    public CrowdTests()
    {
        // The statics are cleared before the scene loads because an earlier test may have ended a
        // round or started the timer.
        Winner.isgameover = KillEvent.isend = FSGlobal.gamestart = TimeBehaviour.isTime = false;
        TimeBehaviour.timer = 0;
        Load("LXZZ");
        cam = MainCamera(typeof(Service), typeof(FSGlobal), typeof(LCameraFollow));
        var canvas = NewObject("Canvas1");
        back = NewObject("BackBtn", canvas);
        // GameEnd is built as a child of GameOver on the canvas; nothing here holds a reference to
        // either.
        NewObject("GameEnd", NewObject("GameOver", canvas));
        boom = Engine.Prefab(NewObject("Explosion"));
        hud = NewObject("HUD", canvas);
        (endText, endButton, winImage, theWinner) = (NewObject("EndText", canvas, false), NewObject("Retry", canvas, false), NewObject("Win", canvas, false), NewObject("TheWinner", canvas, false));
        EndUi(endText, false);
        EndUi(theWinner, true);
        endButton.AddComponent<retry>();
        player = Leader("Player", 5, 0);
        (a, b, c) = (Leader("AI", 3, 10), Leader("AI", 5, 20), Leader("AI", 8, 30));
        // OurPlayers lists player, a, b and c in that order.
        cam.GetComponent<FSGlobal>().OurPlayers = new[] { player.gameObject, a.gameObject, b.gameObject, c.gameObject };
        var follow = cam.GetComponent<LCameraFollow>();
        (follow.FollowedObject, follow.SizeUp) = (player.transform, NewObject("SizeUp", canvas));
        // SizeUp starts fully transparent; the growth test expects alpha 1 after a milestone.
        follow.SizeUp.AddComponent<Image>().color = new Color(1, 1, 1, 0);
        Label(player, "OurPlayerName_FS").AddComponent<OurPlayerName>();
        foreach (var l in new[] { a, b, c }) Label(l, "Name").AddComponent<GenerateNameForTopBoth>();

        // The five HUD texts start inactive, and the start test expects StartGame to show them.
        var timer = NewText("Timer", hud, false).gameObject.AddComponent<TimeBehaviour>();
        (timer.WinImage, timer.TheWinner) = (winImage, theWinner);
        NewText("Elimination", hud, false).gameObject.AddComponent<EliminationTextBehaviour>();
        NewText("First", hud, false);
        NewText("Second", hud, false).gameObject.AddComponent<secondText>();
        NewText("Third", hud, false).gameObject.AddComponent<thirdtext>();
        joy = NewObject("Joystick", canvas, false);
        var stick = joy.AddComponent<LFixedJoystick>();
        (stick.background, stick.handle) = (NewObject("Bg", joy).AddComponent<RectTransform>(), NewObject("Handle", joy).AddComponent<RectTransform>());
        // The joystick background is centred at (100, 100) and is 200 by 200, so a drag to (300,
        // 100) points straight along +x.
        stick.background.position = new Vector3(100, 100, 0);
        stick.background.sizeDelta = new Vector2(200, 200);
        ai = NewObject("AiManager").AddComponent<AiManager>();
        (ai.enabled, ai.aiprefab, ai.playAiGroup) = (false, Leader("AI", 0, 0, true).gameObject, new[] { NewObject("G1"), NewObject("G2") });
        ai.playAiGroup[1].transform.position = new Vector3(50, 0, 50);

        field = NewObject("InputField", canvas);
        startUi = NewObject("TapToStart");
        startUi.AddComponent<SpriteRenderer>();
        tap = startUi.AddComponent<TapToStart>();
        (tap.inputname, tap.inputFiled, tap.back, tap.aimanager, tap.mjoystick) = (NewText("Name", field), field, back, ai, joy);
        (tap.logo, tap.videoreward, tap.timer, tap.elimination) = (NewObject("Logo", canvas), NewObject("Video", canvas), Find("Timer"), Find("Elimination"));
        (tap.first, tap.second, tap.third) = (Find("First"), Find("Second"), Find("Third"));
        // One tick runs the start-up code, after which the name field holds its default text.
        Engine.Tick(0.02f);
    }

    GameObject Find(string name) => hud.transform.Find(name).gameObject;

    Text HudText(string name) => Find(name).GetComponent<Text>();

    /// <summary>
    /// Reads the NameHolder's name, which the label test expects to equal the AI label's text.
    /// </summary>
    static string LeaderName(ControlScript l) => l.transform.Find("NameHolder").GetComponent<FSNamePostion>().name;

    /// <summary>
    /// The true argument includes bodies on inactive leaders.
    /// </summary>
    static KillEvent Body(ControlScript l) => l.GetComponentInChildren<KillEvent>(true);

    // Both bodies get the trigger, as the physics sends it.
    static void Touch(ControlScript x, ControlScript y)
    {
        Body(x).SendMessage("OnTriggerEnter", Body(y).GetComponent<Collider>());
        Body(y).SendMessage("OnTriggerEnter", Body(x).GetComponent<Collider>());
        // One tick lets the outcome of the contact apply before the test reads it.
        Engine.Tick(0.02f);
    }

    /// <summary>
    /// Bots are matched by their follower's target, so captured bots count for their new leader.
    /// </summary>
    static GameObject[] Bots(ControlScript l) => GameObject.FindGameObjectsWithTag("MiniBot").Where(m => Follower(m).target == l.gameObject).ToArray();

    static FollowTheCollidedPlayer Follower(GameObject m) => m.GetComponent<FollowTheCollidedPlayer>();

    // The round started and its first ten seconds gone.
    void Play()
    {
        tap.StartGame();
        Engine.Tick(0.02f);
        // The timer counts down from 120 ("02 : 00"), so 109 puts the round past its opening ten
        // seconds.
        TimeBehaviour.timer = 109;
    }

    [Fact]
    public void StartGame_StartsTheRoundOnce()
    {
        PlayerPrefs.SetInt("NumberTime", 2);
        Assert.Equal("小天才", tap.inputname.text);
        tap.inputname.text = "Ann"; // typed before the start
        Engine.Tick(0.02f);
        // The second StartGame, with a different name typed, leaves the saved FSName as "Ann", so
        // only the first call starts the round.
        tap.StartGame();
        tap.inputname.text = "Other";
        tap.StartGame();
        Assert.Equal("Ann", PlayerPrefs.GetString("FSName"));
        Assert.True(FSGlobal.gamestart);
        Assert.True(new[] { "Timer", "Elimination", "First", "Second", "Third" }.All(n => Find(n).activeSelf) && joy.activeSelf && ai.enabled);
        Assert.False(startUi.activeSelf || field.activeSelf || back.activeSelf);
        Engine.Tick(0.02f);
        Assert.Equal("02 : 00", HudText("Timer").text);
        // After 1.1 s the start sprite has faded to alpha 0, the logo sits at local x 10, and the
        // AiManager has spawned four clones.
        Engine.Run(1.1f);
        Assert.Equal(0f, startUi.GetComponent<SpriteRenderer>().color.a);
        Assert.Equal(10f, tap.logo.transform.localPosition.x);
        var crowds = GameObject.FindGameObjectsWithTag("AI").Where(g => g.name.EndsWith("(Clone)")).ToArray();
        Assert.Equal(4, crowds.Length);
        Assert.Equal(2, crowds.Count(g => g.transform.position == new Vector3(50, 0, 50)));
    }

    [Fact]
    public void TheRound_MovesTakesCrowdsAndEndsAtZero()
    {
        tap.StartGame();
        Engine.Run(0.1f);
        var stick = joy.GetComponent<LFixedJoystick>();
        stick.OnPointerDown(new PointerEventData { position = new Vector2(150, 100) });
        stick.OnDrag(new PointerEventData { position = new Vector2(300, 100) });
        Engine.Run(1);
        stick.OnPointerUp(null);
        // Holding the drag for one second moves the player about 10 units along x.
        Assert.Equal(10f, player.transform.position.x, 1);
        Engine.Run(10);
        Assert.Equal("01 : 49", HudText("Timer").text);
        // Player (5) takes a (3), so NextSlot becomes 8 and the three bots with offset z below -5
        // (slots 5 to 7) are the taken ones.
        Touch(player, a);
        Assert.False(a);
        Assert.Equal(8, player.NextSlot);
        var taken = Bots(player).Where(m => Follower(m).CurrentOffset.z < -5).ToArray();
        Assert.Equal(3, taken.Length);
        Assert.All(taken, m => Assert.Same(player.GetComponent<Renderer>().material.mainTexture, m.GetComponent<Renderer>().material.mainTexture));
        Engine.Run(1);
        Assert.Equal("1", HudText("Elimination").text);
        // The last taken bot settles on slot 7, 8 units behind the player.
        Assert.True(Vector3.Distance(player.transform.position + new Vector3(0, 0, -8), taken.Last().transform.position) < 0.01f);
        // With the timer at 1 the win screens are still hidden after 1 s, and appear with the
        // timer at "00 : 00" after the next second. Time.timeScale is then 0 and gamestart is
        // false.
        TimeBehaviour.timer = 1;
        Engine.Run(1);
        Assert.False(winImage.activeSelf);
        Engine.Run(1);
        Assert.Equal("00 : 00", HudText("Timer").text);
        Assert.True(winImage.activeSelf && theWinner.activeSelf);
        Assert.Equal(0f, Time.timeScale);
        Assert.False(FSGlobal.gamestart);
    }

    [Fact]
    public void ContactsInTheFirstTenSecondsAndEqualCrowdsDoNothing()
    {
        tap.StartGame();
        // This round skips Play, so the contact at 10 s falls in the opening window and a
        // survives. At 11.2 s, two crowds of 5 touching change nothing.
        Engine.Run(10);
        Touch(player, a);
        Assert.True(a);
        Engine.Run(1.2f);
        Touch(player, b);
        Assert.True(b && player.gameObject.activeSelf);
        Assert.Equal((5, 5), (player.NextSlot, b.NextSlot));
        Assert.Equal(3, Bots(a).Length);
    }

    [Fact]
    public void PlayerGrowsAndCameraDrawsBackAtEachMilestonePassed()
    {
        // 79 plus the 78 bots taken from big gives 157. The camera offset target of 18 × 1.15 ×
        // 1.15 shows two milestones were passed, and the eased Yoffset reaches the same 23.805.
        player.NextSlot = 79;
        var big = Leader("AI", 78, 40);
        Play();
        Touch(player, big);
        Assert.Equal(157, player.NextSlot);
        Assert.Equal(18f * 1.15f * 1.15f, LCameraFollow.newyoffset, 3);
        Engine.Run(1);
        var f = cam.GetComponent<LCameraFollow>();
        Assert.Equal(1.2f, Body(player).transform.localScale.x, 3);
        Assert.Equal(23.805f, f.Yoffset, 1);
        Assert.Equal(1f, f.SizeUp.GetComponent<Image>().color.a);
    }

    [Fact]
    public void BiggerCrowdCatchingThePlayerEndsTheRoundOnce()
    {
        // NumberTime is set to 3 so the end screen can be shown to reset it to 0.
        PlayerPrefs.SetInt("NumberTime", 3);
        Play();
        // c (8) catches the player (5): the player is deactivated, the round stops and the lose
        // screen and retry show.
        Touch(c, player);
        Assert.False(player.gameObject.activeSelf || FSGlobal.gamestart);
        Assert.True(endText.activeSelf && endButton.activeSelf && Winner.isgameover);
        var bots = GameObject.FindGameObjectsWithTag("MiniBot");
        // Every bot's collider is enabled, and the player's five bots stop following.
        Assert.All(bots, m => Assert.True(m.GetComponent<BoxCollider>().enabled));
        Assert.Equal(5, bots.Count(m => !Follower(m).follow));
        Engine.Tick(0.02f);
        // The lose screen shows Out and hides Rank, and after one more second exactly one
        // interstitial ad call is made.
        Assert.True(endText.transform.Find("Out").gameObject.activeSelf);
        Assert.False(endText.transform.Find("Rank").gameObject.activeSelf);
        Assert.Equal((0, 0f, false), (PlayerPrefs.GetInt("NumberTime"), Time.timeScale, KillEvent.isend));
        Engine.Run(1);
        Assert.Single(AndroidActivity.Calls, "show_Inter_Ad");
    }

    [Fact]
    public void RanksTwoAndThreeShowNamesAndSizesWhilePlaying()
    {
        Play();
        Engine.Tick(0.02f);
        // With c first, b and the player are tied at 5 and b is ranked second. After taking a, the
        // player (8) moves to second and b drops to third.
        Assert.Equal("2 - " + LeaderName(b) + " (5)", HudText("Second").text);
        Assert.Equal("3 - 小天才 (5)", HudText("Third").text);
        Touch(player, a);
        Assert.Equal("2 - 小天才 (8)", HudText("Second").text);
        Assert.Equal("3 - " + LeaderName(b) + " (5)", HudText("Third").text);
    }

    [Fact]
    public void WinnerFillsTheRankTableFromTheEndWhenTimeIsUp()
    {
        Play();
        // The player takes a (8) and then b (13), leaving c. When time runs out the table lists
        // player, c and the eliminated text, with sizes 13, 8 and an empty slot.
        Touch(player, a);
        Touch(player, b);
        TimeBehaviour.timer = 1;
        Engine.Run(2.1f);
        Assert.Equal(new[] { "小天才", LeaderName(c), "已 淘 汰", "13", "8", "" }, new[] { "P1", "P2", "P3", "N1", "N2", "N3" }.Select(n => theWinner.transform.Find(n).GetComponent<Text>().text));
        Assert.True(theWinner.transform.Find("Rank").gameObject.activeSelf);
        Engine.Run(1);
        Assert.Single(AndroidActivity.Calls, "show_Inter_Ad");
    }

    [Fact]
    public void LabelsOverLeadersShowARandomNameUntilTheLeaderGoes()
    {
        var names = hud.GetComponentsInChildren<GenerateNameForTopBoth>().Select(g => g.GetComponent<Text>()).ToArray();
        // Each AI label shows a name from its own nameGroup, placed at its leader's screen point.
        Assert.All(names, t => Assert.Contains(t.text, t.GetComponent<GenerateNameForTopBoth>().nameGroup));
        Assert.Equal(cam.GetComponent<Camera>().WorldToScreenPoint(a.transform.position), names[0].transform.position);
        Assert.Equal(names[0].text, LeaderName(a));
        Play();
        Touch(player, a);
        Engine.Tick(0.02f);
        // Once a is taken, its label is blanked on the next tick.
        Assert.Equal("", names[0].text);
    }

    [Fact]
    public void OurPlayerNameShowsTheSavedNames()
    {
        var fs = hud.transform.Find("OurPlayerName_FS").GetComponent<Text>();
        var name = NewText("OurPlayerName", hud);
        name.gameObject.AddComponent<OurPlayerName>();
        Engine.Tick(0.02f);
        // Defaults show before any name is saved, and both labels pick up saved names on the next
        // tick.
        Assert.Equal(("粉丝", "外星狗"), (fs.text, name.text));
        PlayerPrefs.SetString("FSName", "Ann");
        PlayerPrefs.SetString("Name", "Bob");
        Engine.Tick(0.02f);
        Assert.Equal(("Ann", "Bob"), (fs.text, name.text));
    }

    [Fact]
    public void BackGoesToTheHubOrLXZZByUITypeAndRetryReloads()
    {
        // With the default UI type, Back loads MainUI; with GlobalValue.UITpyeAppear 2 it reloads
        // LXZZ.
        back.AddComponent<lxzzBack>().Back();
        Engine.Tick(0.02f);
        Assert.Equal("MainUI", SceneManager.GetActiveScene().name);
        GlobalValue.UITpyeAppear = 2;
        new GameObject("B").AddComponent<lxzzBack>().Back();
        Engine.Tick(0.02f);
        Assert.Equal("LXZZ", SceneManager.GetActiveScene().name);
        Load("Other");
        // retryy loads LXZZ from any scene.
        new GameObject("R").AddComponent<retry>().retryy();
        Engine.Tick(0.02f);
        Assert.Equal("LXZZ", SceneManager.GetActiveScene().name);
    }
}
