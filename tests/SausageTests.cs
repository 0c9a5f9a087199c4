/* The sausage game: the main scene's shop, skins, menu and music; a level's sausage, holders, arrow,
 * launch, bounds, bar and camera; the finish line and the level-complete panel. */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class SausageTests : World
{
    GameObject sausage, shopPanel, other, videoBtn, panel;
    ShopManager_Rolling shop;
    GGameManager gm;
    SoundManager sound;
    SausageControl control;
    SausageDirect arrow;
    XCameraFollow follow;
    InGame bar;
    /// <summary>
    /// The twelve shop rows, each with Buy shown and Select, Selected hidden, plus a Spendcoin
    /// price of 100 times its index.
    /// </summary>
    Transform[] items = new Transform[12];

    /// <summary>
    /// soundon is static, so each test starts with sound on whatever an earlier one left.
    /// </summary>
    public SausageTests() => SoundManager.soundon = true;

    /// <summary>
    /// SetParent with false keeps the new object's local position as given, and on sets whether it
    /// starts active.
    /// </summary>
    static GameObject NewObject(string name, Transform parent = null, bool on = true, params System.Type[] types)
    {
        var go = new GameObject(name, types);
        go.transform.SetParent(parent, false);
        go.SetActive(on);
        return go;
    }

    static T NewComponent<T>(string name, Transform parent = null) where T : Component => NewObject(name, parent, true, typeof(T)).GetComponent<T>();
    /// <summary>
    /// Runs act first, then one 0.02 s frame, so each step takes effect before the next assertion.
    /// </summary>
    static void Tick(System.Action act = null)
    {
        act?.Invoke();
        Engine.Tick(0.02f);
    }

    static string Scene => SceneManager.GetActiveScene().name;
    /// <summary>
    /// Invokes the button's click then runs a frame, as a tap on it would.
    /// </summary>
    static void Click(string button) => Tick(GameObject.Find(button).GetComponent<Button>().onClick.Invoke);
    bool ItemChildShown(int item, string child) => items[item].Find(child).gameObject.activeSelf;
    GameObject Part(int i) => sausage.transform.Find("part-" + i).gameObject;
    Rigidbody2D Body(int i) => Part(i).GetComponent<Rigidbody2D>();
    /// <summary>
    /// Whether the music object's own AudioSource is playing.
    /// </summary>
    static bool Music => XAudioManager.Instance.GetComponent<AudioSource>().isPlaying;
    string Skin(int i) => Part(i).GetComponent<SpriteRenderer>().sprite.name;

    // Five parts; and the main scene's music object, kept across the levels.
    void Sausage()
    {
        // Five parts on x 1 to 5, each with a body, a collider and a sprite.
        sausage = new GameObject("Sausage");
        for (int i = 1; i <= 5; i++)
            NewObject("part-" + i, sausage.transform, true, typeof(Rigidbody2D), typeof(Collider2D), typeof(SpriteRenderer)).transform.position = new Vector3(i, 0, 0);
        // A "Sound Manger" kept from an earlier scene is reused rather than doubled.
        if (GameObject.Find("Sound Manger")) return;
        var music = NewComponent<AudioSource>("Sound Manger");
        music.clip = new AudioClip();
        music.gameObject.AddComponent<XAudioManager>();
    }

    /// <summary>
    /// The shop panel starts hidden and the other panel shown.
    /// </summary>
    void MainScene()
    {
        Load("RollingHotDogMainScene");
        var cam = MainCamera(typeof(AudioSource), typeof(Service));
        cam.GetComponent<AudioSource>().clip = new AudioClip();
        var canvas = new GameObject("Canvas").transform;
        (shopPanel, other) = (NewObject("ShopPanel", canvas, false), NewObject("OtherPanel", canvas));
        Sausage();
        for (int i = 0; i < 12; i++)
        {
            items[i] = NewObject("Item" + i, shopPanel.transform).transform;
            foreach (var n in new[] { "Buy", "Select", "Selected" }) NewObject(n, items[i], n == "Buy");
            NewComponent<Text>("Spendcoin", items[i]).text = (100 * i).ToString();
        }
        shop = shopPanel.AddComponent<ShopManager_Rolling>();
        (shop.playGroup, shop.service, shop.coinText) = (items, cam.GetComponent<Service>(), NewComponent<Text>("Coins"));
        shop.videoReward = videoBtn = NewObject("VideoReward", shopPanel.transform);
        // The game manager starts inactive so its panels, hand, player and sprites are set before
        // it wakes.
        var g = NewObject("GameManager", null, false);
        gm = g.AddComponent<GGameManager>();
        (gm.shopPanel, gm.otherPanel, gm.hand, gm.player) = (shopPanel, other, NewObject("Hand"), sausage);
        gm.spriteGroup = Resources.LoadAll<Sprite>("Picture");
        g.SetActive(true);
        NewComponent<XMenu>("Menu");
        sound = NewComponent<SoundManager>("Sound");
        (sound.soundgameobjecton, sound.soundgameobjectoff) = (NewObject("On"), NewObject("Off"));
        Tick();
    }

    // A level, its camera at z -10 as in a 2D scene, the arrow placed on the sausage's end.
    void Level(string name = "7")
    {
        // The level is built with the camera at z -10 and four backgrounds. The sausage gets speed
        // 10, and the arrow goes at part 5. There is a Holder tagged Static, an Attachable and a
        // boundary, plus the finish at x 20 with its particle prefab and a hidden complete panel
        // with its buttons.
        Load(name);
        follow = MainCamera(typeof(XCameraFollow)).GetComponent<XCameraFollow>();
        follow.transform.position = new Vector3(0, 0, -10);
        NewComponent<SpriteRenderer>("BG", follow.transform);
        follow.bg = Resources.LoadAll<Sprite>("Picture").Take(4).ToArray();
        Sausage();
        (control = sausage.AddComponent<SausageControl>()).speed = 10;
        arrow = NewObject("Arrow", null, true, typeof(SpriteRenderer), typeof(SausageDirect)).GetComponent<SausageDirect>();
        arrow.transform.position = Part(5).transform.position;
        NewObject("Holder", null, true, typeof(Collider2D), typeof(FixedJoint2D), typeof(Holder)).tag = "Static";
        NewObject("Attachable", null, true, typeof(Collider2D), typeof(FixedJoint2D), typeof(Attachable));
        NewComponent<Boundaries>("Boundary");
        var finish = NewComponent<FinishLine>("FinishLine");
        (finish.tag, finish.transform.position) = ("Finish", new Vector3(20, 0, 0));
        finish.particleEffect = Engine.Prefab(new GameObject("Particles"));
        panel = NewObject("LevelComplete", null, false);
        foreach (var b in new[] { "Back", "Reset" }) NewComponent<Button>(b);
        foreach (var b in new[] { "CHome", "CRetry", "CNext", "VideoReward" }) NewComponent<Button>(b, panel.transform);
        bar = NewComponent<InGame>("InGame");
        (bar.fillImg, bar.currentLvl, bar.nextLvl) = (NewComponent<Image>("Fill"), NewComponent<Text>("Cur"), NewComponent<Text>("Next"));
        panel.AddComponent<LevelComplete>().bg = NewComponent<Image>("Bg");
        NewComponent<UICanvas>("UICanvas").levelComplete = panel;
        Tick();
    }

    /// <summary>
    /// Builds a level and crosses the finish inside one step.
    /// </summary>
    void Complete(string name = "7") => Tick(() => { Level(name); Finish(); });
    /// <summary>
    /// Moves part 3, which the camera and the bar follow, then runs a frame.
    /// </summary>
    void Place(float x) => Tick(() => Part(3).transform.position = new Vector3(x, 0, 0));
    static void Press(bool down) => Tick(() => Input.SetMouseButton(0, down));
    void OpenShop() => Tick(gm.ShopBtnClick);

    /// <summary>
    /// Sends a collision from the given part to the named object's OnCollisionEnter2D; Finish sends
    /// part 5's collider to the finish trigger.
    /// </summary>
    void Touch(string holder, int part) => GameObject.Find(holder).SendMessage("OnCollisionEnter2D", new Collision2D(Part(part)));
    void Finish() => GameObject.Find("FinishLine").SendMessage("OnTriggerEnter2D", Part(5).GetComponent<Collider2D>());

    /// <summary>
    /// Item 3 is owned, skin 5 selected and 500 coins held. Item 0 is selectable without buying.
    /// Buying item 4 costs its 400 price, leaving 100, and hides its price.
    /// </summary>
    [Fact]
    public void ShopRestoresSkinsAndBuysWithCoins()
    {
        PlayerPrefs.SetInt("BuyItem3", 1);
        PlayerPrefs.SetInt("PlaySelected", 5);
        GlobalValue.Coin = 500;
        MainScene();
        OpenShop();
        Assert.True(ItemChildShown(3, "Select") && !ItemChildShown(3, "Buy") && ItemChildShown(5, "Selected") && ItemChildShown(0, "Select") && ItemChildShown(1, "Buy"));
        shop.ShopItemBuy(4);
        Assert.Equal((100, 1), (GlobalValue.Coin, PlayerPrefs.GetInt("BuyItem4")));
        Assert.True(ItemChildShown(4, "Select") && !ItemChildShown(4, "Buy") && !ItemChildShown(4, "Spendcoin"));
    }

    /// <summary>
    /// With no coins but the video flag on, buying item 4 plays video 4 and unlocks it; the shop
    /// video adds 500 coins.
    /// </summary>
    [Fact]
    public void ShopVideosUnlockASkinOrGive500Coins()
    {
        MainScene();
        OpenShop();
        Assert.True(videoBtn.activeSelf);
        shop.ShopItemBuy(4);
        Assert.Contains("show_Inter_Video_Ad 4", AndroidActivity.Calls);
        Assert.True(PlayerPrefs.GetInt("BuyItem4") == 1 && ItemChildShown(4, "Select") && !ItemChildShown(4, "Buy"));
        Tick(shop.VideoReward);
        Assert.Equal("500", shop.coinText.text);
    }

    /// <summary>
    /// With Video "0" a buy without coins shows a toast and stores nothing. The video buttons stay
    /// hidden in the shop and on the complete panel.
    /// </summary>
    [Fact]
    public void WithoutVideoFlagShopToastsAndVideoButtonsHide()
    {
        AndroidActivity.Video = "0";
        MainScene();
        OpenShop();
        shop.ShopItemBuy(4);
        Assert.Equal(new[] { "金币不足" }, AndroidActivity.Toasts);
        Assert.False(PlayerPrefs.HasKey("BuyItem4") || videoBtn.activeSelf);
        Complete();
        Assert.False(GameObject.Find("VideoReward"));
    }

    /// <summary>
    /// Opening the shop hides the other panel and the sausage. Select saves skin 2, and Back shows
    /// the sausage painted with sprite "2".
    /// </summary>
    [Fact]
    public void SelectingSavesTheSkinAndBackPaintsIt()
    {
        PlayerPrefs.SetInt("BuyItem2", 1);
        MainScene();
        OpenShop();
        Assert.True(shopPanel.activeSelf && !other.activeSelf && !sausage.activeSelf);
        shop.ShopItemSelect(2);
        Assert.True(PlayerPrefs.GetInt("PlaySelected") == 2 && ItemChildShown(2, "Selected") && ItemChildShown(0, "Select") && !ItemChildShown(0, "Selected"));
        gm.Back();
        Assert.True(!shopPanel.activeSelf && other.activeSelf && sausage.activeSelf && Skin(1) == "2");
    }

    /// <summary>
    /// The sound buttons start and stop the camera music and swap their icons. Going to MainUI
    /// destroys the kept music object. A new main scene with sound on makes another, which still
    /// plays in level 3.
    /// </summary>
    [Fact]
    public void SoundButtonsSwitchMusicThatPlaysAcrossLevels()
    {
        SoundManager.soundon = false;
        MainScene();
        var music = Camera.main.GetComponent<AudioSource>();
        Assert.False(music.isPlaying || Music || sound.soundgameobjecton.activeSelf);
        sound.OnSoundOffBtnClick();
        Assert.True(music.isPlaying && SoundManager.soundon && !sound.soundgameobjectoff.activeSelf);
        sound.OnSoundOnBtnClick();
        Assert.False(music.isPlaying || SoundManager.soundon || sound.soundgameobjecton.activeSelf);
        sound.OnSoundOffBtnClick();
        Tick(gm.BackMain);
        Assert.True(Scene == "MainUI" && !GameObject.Find("Sound Manger"));
        MainScene(); // sound on: a new music object
        Load("3");
        Assert.True(Music);
    }

    /// <summary>
    /// A level paints every part with the selected skin 7. Reset reloads the level, leaving the old
    /// sausage destroyed. Back returns to the main scene without the kept music.
    /// </summary>
    [Fact]
    public void LevelPaintsSkinAndItsButtonsReloadOrLeave()
    {
        PlayerPrefs.SetInt("PlaySelected", 7);
        Level();
        Assert.True(Skin(1) == "7" && Skin(5) == "7");
        Click("Reset");
        Assert.True(Scene == "7" && !sausage);
        Level();
        Click("Back");
        Assert.True(Scene == "RollingHotDogMainScene" && !GameObject.Find("Sound Manger"));
    }

    /// <summary>
    /// The five part bodies are found in order, and the arrow moves under part 5.
    /// </summary>
    [Fact]
    public void SausageControlFindsPartsAndPutsArrowOnLast()
    {
        Level();
        Assert.Equal(new[] { 1, 2, 3, 4, 5 }.Select(Body), new[] { control.tempRB1, control.tempRB2, control.tempRB3, control.tempRB4, control.tempRB5 });
        Assert.Same(Part(5).transform, arrow.transform.parent);
    }

    /// <summary>
    /// A holder fixes the touched part, stops it and makes it kinematic; the far end becomes
    /// movable. Touching part 5 frees part 1. An Attachable makes its part static.
    /// </summary>
    [Fact]
    public void HoldersHoldAPartAndFreeTheOtherEnd()
    {
        Level();
        Body(3).velocity = new Vector2(4, 4);
        Touch("Holder", 3);
        Assert.True(control.isBodyAttached && control.holderGO.name == "Holder" && control.attachedGO == Part(3) && control.movableGO == Part(5));
        Assert.Same(Body(3), control.holderGO.GetComponent<FixedJoint2D>().connectedBody);
        Assert.Equal((RigidbodyType2D.Kinematic, Vector2.zero), (Body(3).bodyType, Body(3).velocity));
        Level();
        Touch("Holder", 5);
        Assert.Same(Part(1), control.movableGO);
        Level();
        Touch("Attachable", 1);
        Assert.True(control.isBodyAttached && control.movableGO == Part(5) && control.holderGO.name == "Attachable");
        Assert.Equal(RigidbodyType2D.Static, Body(1).bodyType);
    }

    /// <summary>
    /// At 192 pixels a unit the pointer goes to (6, 1), one up and one right of part 5 at (5, 0),
    /// so the arrow points at 45 degrees. Holding slows time to 0.15.
    /// </summary>
    [Fact]
    public void HeldPressSlowsTimeAndAimsArrowReleaseLaunches()
    {
        Level();
        Touch("Attachable", 1);
        Input.mousePosition = new Vector3(540, 960, 0);
        Press(true);
        Input.mousePosition = new Vector3(540 + 3 * 192, 960 + 192, 0); // from (3, 0) to (6, 1), part-5 at (5, 0)
        Engine.Run(0.1f);
        Assert.True(Time.timeScale == 0.15f && arrow.sprRen.enabled);
        Assert.True(Vector3.Distance(new Vector3(0.7071f, 0.7071f, 0), arrow.transform.up) < 1e-3f);
        Assert.Equal(3, arrow.transform.localScale.y, 3);
        Press(false);
        Assert.False(Time.timeScale < 1 || arrow.sprRen.enabled || control.isBodyAttached);
        // A launch of 10 along (0.7071, 0.7071) is capped at √90 ≈ 9.487, giving 6.708 on each
        // axis.
        Assert.True((new Vector2(6.708f, 6.708f) - Body(5).velocity).magnitude < 1e-2f); // 10 along the arrow, capped at √90
        Assert.Equal(RigidbodyType2D.Dynamic, Body(1).bodyType);
    }

    /// <summary>
    /// A speed of 300 is cut to √90 in one frame, and spins of ±1000 to ±300.
    /// </summary>
    [Fact]
    public void PartSpeedsAreCappedEveryFrame()
    {
        Level();
        Body(2).velocity = new Vector2(300, 0);
        Body(2).angularVelocity = 1000;
        Body(4).angularVelocity = -1000;
        Tick();
        Assert.Equal(new Vector2(Mathf.Sqrt(90), 0), Body(2).velocity); // the cap is the root of sqrmaxSpeed
        Assert.Equal((300f, -300f), (Body(2).angularVelocity, Body(4).angularVelocity));
    }

    /// <summary>
    /// The boundary reloads the level only while it is not complete.
    /// </summary>
    [Fact]
    public void BoundaryReloadsTheLevelUnlessComplete()
    {
        Level();
        control.levelCompleted = true;
        Tick(() => Touch("Boundary", 2));
        Assert.True(sausage);
        control.levelCompleted = false;
        Tick(() => Touch("Boundary", 2));
        Assert.False(sausage);
    }

    /// <summary>
    /// Progress is part 3's x over the finish's 20. At start 3/20 gives 0.15; at 10 it is 0.5, and
    /// moving back to 5 keeps 0.5. Past the finish, at 30, the bar is full at 1.
    /// </summary>
    [Fact]
    public void BarFillsWithProgressToFinish()
    {
        PlayerPrefs.SetInt("level", 4);
        Level();
        Assert.Equal(("4", "5"), (bar.currentLvl.text, bar.nextLvl.text));
        Assert.Equal(0.15f, bar.fillImg.fillAmount, 3);
        Place(10);
        Place(5);
        Assert.Equal(0.5f, bar.fillImg.fillAmount, 3);
        Place(30);
        Assert.Equal(1f, bar.fillImg.fillAmount);
    }

    /// <summary>
    /// The camera centres on part 3's x and takes one of the four backgrounds.
    /// </summary>
    [Fact]
    public void CameraFollowsPart3OnABackground()
    {
        Level();
        Assert.Equal(3, follow.transform.position.x, 3);
        Assert.Contains(follow.bgSprRen.sprite, follow.bg);
        Place(6);
        Assert.Equal(6, follow.transform.position.x, 3);
    }

    /// <summary>
    /// The panel shows and time slows. Particles appear at (18, -4), two before and four below the
    /// finish. The finish sound plays, then a vibration and an ad are called. A second crossing
    /// adds no ad.
    /// </summary>
    [Fact]
    public void CrossingTheFinishCompletesTheLevel()
    {
        Level();
        Finish();
        Assert.True(panel.activeSelf && follow.isTimeSlowingDown);
        Assert.Equal(new Vector3(18, -4, 0), GameObject.Find("Particles(Clone)").transform.position);
        Assert.Equal("finish", AudioSource.Played.Last().name);
        Assert.Equal(new[] { "show_Phone_Vibrator", "show_Inter_Ad" }, AndroidActivity.Calls.TakeLast(2));
        Tick();
        Assert.True(Time.timeScale < 1 && control.levelCompleted);
        Finish(); // shown already: counts once
        Assert.Single(AndroidActivity.Calls, "show_Inter_Ad");
    }

    /// <summary>
    /// Next from level 7 loads "8" and saves 8 as both level and lastlevel, and Play then loads 8.
    /// After level 35, Next loads "0" and resets lastlevel to 0.
    /// </summary>
    [Fact]
    public void NextSavesAndLoadsTheNextLevelThatPlayLoads()
    {
        PlayerPrefs.SetInt("level", 7);
        Complete("7");
        Click("CNext");
        Assert.Equal(("8", 8, 8), (Scene, PlayerPrefs.GetInt("level"), PlayerPrefs.GetInt("lastlevel")));
        MainScene();
        Tick(UnityEngine.Object.FindObjectOfType<XMenu>().PlayBtnpressed);
        Assert.Equal("8", Scene);
        Complete("35");
        Click("CNext");
        Assert.Equal(("0", 0), (Scene, PlayerPrefs.GetInt("lastlevel")));
    }

    /// <summary>
    /// The panel's video gives 500 coins and Retry reloads the level. Home returns to the main
    /// scene and the kept music object is gone.
    /// </summary>
    [Fact]
    public void CompletePanelRetriesGoesHomeAndVideo5Gives500()
    {
        Complete();
        Click("VideoReward");
        Assert.Equal(500, GlobalValue.Coin);
        Click("CRetry");
        Assert.True(Scene == "7" && !sausage);
        Complete();
        Click("CHome");
        Assert.True(Scene == "RollingHotDogMainScene" && !GameObject.Find("Sound Manger"));
    }
}
