/* The sausage game: the main scene's shop, skins, menu and music; a level's sausage, holders, arrow,
 * launch, bounds, bar and camera; the finish line and the level-complete panel. */
using System;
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
    XMenu menu;
    Text coins;
    SausageControl control;
    SausageDirect arrow;
    XCameraFollow follow;
    InGame bar;
    readonly Transform[] items = new Transform[12];

    public SausageTests() => SoundManager.soundon = true;

    static GameObject Go(string name, Transform parent = null, params Type[] types)
    {
        var go = new GameObject(name, types);
        go.transform.SetParent(parent, false);
        return go;
    }

    static T C<T>(string name, Transform parent = null) where T : Component => Go(name, parent, typeof(T)).GetComponent<T>();

    static GameObject Off(string name, Transform parent = null)
    {
        var go = Go(name, parent);
        go.SetActive(false);
        return go;
    }

    static string Scene => SceneManager.GetActiveScene().name;
    static void Click(string button) => GameObject.Find(button).GetComponent<Button>().onClick.Invoke();
    bool On(int item, string child) => items[item].Find(child).gameObject.activeSelf;
    GameObject Part(int i) => sausage.transform.Find("part-" + i).gameObject;
    Rigidbody2D Body(int i) => Part(i).GetComponent<Rigidbody2D>();
    string Skin(int i) => Part(i).GetComponent<SpriteRenderer>().sprite.name;

    void Sausage()
    {
        sausage = new GameObject("Sausage");
        for (int i = 1; i <= 5; i++)
            Go("part-" + i, sausage.transform, typeof(Rigidbody2D), typeof(Collider2D), typeof(SpriteRenderer)).transform.position = new Vector3(i, 0, 0);
    }

    // The music object of the main scene, kept across the levels.
    static AudioSource Music()
    {
        var source = C<AudioSource>("Sound Manger");
        source.clip = new AudioClip();
        source.gameObject.AddComponent<XAudioManager>();
        return source;
    }

    void MainScene()
    {
        Load("RollingHotDogMainScene");
        var cam = MainCamera(typeof(AudioSource), typeof(Service));
        cam.GetComponent<AudioSource>().clip = new AudioClip();
        var canvas = new GameObject("Canvas");
        shopPanel = Off("ShopPanel", canvas.transform);
        other = Go("OtherPanel", canvas.transform);
        Sausage();
        for (int i = 0; i < 12; i++)
        {
            items[i] = Go("Item" + i, shopPanel.transform).transform;
            Go("Buy", items[i]);
            Off("Select", items[i]);
            Off("Selected", items[i]);
            C<Text>("Spendcoin", items[i]).text = (100 * i).ToString();
        }
        shop = shopPanel.AddComponent<ShopManager_Rolling>();
        shop.playGroup = items;
        shop.service = cam.GetComponent<Service>();
        shop.coinText = coins = C<Text>("Coins", shopPanel.transform);
        shop.videoReward = videoBtn = Go("VideoReward", shopPanel.transform);
        var g = Off("GameManager");
        gm = g.AddComponent<GGameManager>();
        (gm.shopPanel, gm.otherPanel, gm.hand, gm.player) = (shopPanel, other, Go("Hand"), sausage);
        gm.spriteGroup = Resources.LoadAll<Sprite>("Picture");
        g.SetActive(true);
        menu = C<XMenu>("Menu");
        sound = C<SoundManager>("Sound");
        (sound.soundgameobjecton, sound.soundgameobjectoff) = (Go("On"), Go("Off"));
        Music();
        Engine.Tick(0.02f);
    }

    void Level(string name = "7")
    {
        Load(name);
        follow = MainCamera(typeof(XCameraFollow)).GetComponent<XCameraFollow>();
        follow.transform.position = new Vector3(0, 0, -10);
        C<SpriteRenderer>("BG", follow.transform);
        follow.bg = Resources.LoadAll<Sprite>("Picture").Take(4).ToArray();
        Sausage();
        control = sausage.AddComponent<SausageControl>();
        control.speed = 10;
        arrow = Go("Arrow", null, typeof(SpriteRenderer), typeof(SausageDirect)).GetComponent<SausageDirect>();
        arrow.transform.position = Part(5).transform.position;
        Go("Holder", null, typeof(Collider2D), typeof(FixedJoint2D), typeof(Rigidbody2D), typeof(Holder)).tag = "Static";
        Go("Attachable", null, typeof(Collider2D), typeof(FixedJoint2D), typeof(Attachable));
        C<Boundaries>("Boundary");
        var finish = C<FinishLine>("FinishLine");
        finish.tag = "Finish";
        finish.transform.position = new Vector3(20, 0, 0);
        finish.particleEffect = Engine.Prefab(new GameObject("Particles", typeof(ParticleSystem)));
        var ui = new GameObject("UICanvas");
        C<Button>("Back", ui.transform);
        C<Button>("Reset", ui.transform);
        bar = C<InGame>("InGame", ui.transform);
        (bar.fillImg, bar.currentLvl, bar.nextLvl) = (C<Image>("Fill"), C<Text>("Cur"), C<Text>("Next"));
        panel = Off("LevelComplete", ui.transform);
        foreach (var b in new[] { "CHome", "CRetry", "CNext", "VideoReward" }) C<Button>(b, panel.transform);
        panel.AddComponent<LevelComplete>().bg = C<Image>("Bg", panel.transform);
        ui.AddComponent<UICanvas>().levelComplete = panel;
        if (!GameObject.Find("Sound Manger")) Music();
        Engine.Tick(0.02f);
    }

    void OpenShop()
    {
        gm.ShopBtnClick();
        Engine.Tick(0.02f);
    }

    void Touch(string holder, int part) => GameObject.Find(holder).SendMessage("OnCollisionEnter2D", new Collision2D(Part(part)));
    void Finish() => GameObject.Find("FinishLine").SendMessage("OnTriggerEnter2D", Part(5).GetComponent<Collider2D>());

    [Fact]
    public void ShopRestoresTheBoughtAndSelectedSkins()
    {
        PlayerPrefs.SetInt("BuyItem3", 1);
        PlayerPrefs.SetInt("PlaySelected", 5);
        MainScene();
        OpenShop();
        Assert.True(On(3, "Select") && !On(3, "Buy") && On(5, "Selected") && On(0, "Select") && On(1, "Buy"));
    }

    [Fact]
    public void ShopBuysASkinTheCoinsCover()
    {
        GlobalValue.Coin = 500;
        MainScene();
        OpenShop();
        shop.ShopItemBuy(4);
        Assert.Equal(100, GlobalValue.Coin);
        Assert.Equal(1, PlayerPrefs.GetInt("BuyItem4"));
        Assert.True(On(4, "Select") && !On(4, "Buy") && !On(4, "Spendcoin"));
    }

    [Fact]
    public void ShopWithoutCoinsAsksForVideo4WhichUnlocksTheSkin()
    {
        MainScene();
        OpenShop();
        shop.ShopItemBuy(4);
        Assert.Contains("show_Inter_Video_Ad 4", AndroidActivity.Calls);
        Assert.Equal(1, PlayerPrefs.GetInt("BuyItem4"));
        Assert.True(On(4, "Select") && !On(4, "Buy"));
        Assert.Equal(0, GlobalValue.Coin);
    }

    [Fact]
    public void ShopWithoutCoinsOrVideoShowsAToastAndHidesTheVideoButton()
    {
        AndroidActivity.Video = "0";
        MainScene();
        OpenShop();
        shop.ShopItemBuy(4);
        Assert.Equal(new[] { "金币不足" }, AndroidActivity.Toasts);
        Assert.False(PlayerPrefs.HasKey("BuyItem4"));
        Assert.False(videoBtn.activeSelf);
    }

    [Fact]
    public void SelectingASkinSavesItAndBackPaintsTheSausage()
    {
        PlayerPrefs.SetInt("BuyItem2", 1);
        MainScene();
        Assert.Equal("0", Skin(3));
        OpenShop();
        Assert.True(shopPanel.activeSelf && !other.activeSelf && !sausage.activeSelf);
        shop.ShopItemSelect(2);
        Assert.Equal(2, PlayerPrefs.GetInt("PlaySelected"));
        Assert.True(On(2, "Selected") && On(0, "Select") && !On(0, "Selected"));
        gm.Back();
        Assert.True(!shopPanel.activeSelf && other.activeSelf && sausage.activeSelf);
        Assert.Equal("2", Skin(1));
    }

    [Fact]
    public void CoinTextFollowsTheCoinsAndVideo5Gives500()
    {
        MainScene();
        OpenShop();
        Assert.True(videoBtn.activeSelf);
        shop.VideoReward();
        Engine.Tick(0.02f);
        Assert.Contains("show_Inter_Video_Ad 5", AndroidActivity.Calls);
        Assert.Equal("500", coins.text);
    }

    [Fact]
    public void BackMainReturnsToMainUIWithoutTheMusic()
    {
        MainScene();
        gm.BackMain();
        Engine.Tick(0.02f);
        Assert.Equal("MainUI", Scene);
        Assert.Null(GameObject.Find("Sound Manger"));
    }

    [Fact]
    public void PlayLoadsTheLastLevelPlayed()
    {
        PlayerPrefs.SetInt("lastlevel", 12);
        MainScene();
        menu.PlayBtnpressed();
        Engine.Tick(0.02f);
        Assert.Equal("12", Scene);
    }

    [Fact]
    public void SoundButtonsSwitchTheMusicWhichPlaysAcrossTheLevels()
    {
        MainScene();
        var music = Camera.main.GetComponent<AudioSource>();
        Assert.True(music.isPlaying && sound.soundgameobjecton.activeSelf);
        sound.OnSoundOnBtnClick();
        Assert.False(music.isPlaying || SoundManager.soundon || sound.soundgameobjecton.activeSelf);
        sound.OnSoundOffBtnClick();
        Assert.True(music.isPlaying && SoundManager.soundon && !sound.soundgameobjectoff.activeSelf);
        Load("3");
        Assert.True(XAudioManager.Instance.GetComponent<AudioSource>().isPlaying);
    }

    [Fact]
    public void SoundOffKeepsBothMusicsSilent()
    {
        SoundManager.soundon = false;
        MainScene();
        Assert.False(Camera.main.GetComponent<AudioSource>().isPlaying || XAudioManager.Instance.GetComponent<AudioSource>().isPlaying);
        Assert.True(sound.soundgameobjectoff.activeSelf && !sound.soundgameobjecton.activeSelf);
    }

    [Fact]
    public void LevelPaintsTheSkinAndItsButtonsReloadOrLeave()
    {
        PlayerPrefs.SetInt("PlaySelected", 7);
        Level();
        Assert.All(Enumerable.Range(1, 5), i => Assert.Equal("7", Skin(i)));
        Click("Reset");
        Engine.Tick(0.02f);
        Assert.True(Scene == "7" && !sausage);
        Level();
        Click("Back");
        Engine.Tick(0.02f);
        Assert.Equal("RollingHotDogMainScene", Scene);
        Assert.Null(GameObject.Find("Sound Manger"));
    }

    [Fact]
    public void SausageControlFindsItsPartsAndPutsTheArrowOnTheLast()
    {
        Level();
        Assert.Equal(new[] { 1, 2, 3, 4, 5 }.Select(Body), new[] { control.tempRB1, control.tempRB2, control.tempRB3, control.tempRB4, control.tempRB5 });
        Assert.Same(Part(5).transform, arrow.transform.parent);
    }

    [Fact]
    public void AHolderHoldsATouchingPartAndFreesTheOtherEnd()
    {
        Level();
        Body(3).velocity = new Vector2(4, 4);
        Touch("Holder", 3);
        var holder = GameObject.Find("Holder");
        Assert.True(control.isBodyAttached && control.holderGO == holder && control.attachedGO == Part(3) && control.movableGO == Part(5));
        Assert.Same(Body(3), holder.GetComponent<FixedJoint2D>().connectedBody);
        Assert.Equal(RigidbodyType2D.Kinematic, Body(3).bodyType);
        Assert.Equal(Vector2.zero, Body(3).velocity);
        Assert.True(Physics2D.GetIgnoreCollision(holder.GetComponent<Collider2D>(), Part(3).GetComponent<Collider2D>()));
        Touch("Attachable", 5); // held already: ignored
        Assert.Equal(RigidbodyType2D.Dynamic, Body(5).bodyType);
    }

    [Fact]
    public void HeldByAnEndTheOtherEndIsFree()
    {
        Level();
        Touch("Holder", 5);
        Assert.Same(Part(1), control.movableGO);
        control.isBodyAttached = false;
        Touch("Attachable", 1);
        Assert.True(control.isBodyAttached && control.movableGO == Part(5) && control.holderGO.name == "Attachable");
        Assert.Equal(RigidbodyType2D.Static, Body(1).bodyType);
    }

    [Fact]
    public void PressingSlowsTimeStretchesTheArrowAndReleaseLaunches()
    {
        Level();
        Touch("Attachable", 1);
        Input.mousePosition = new Vector3(540, 960, 0);
        Input.SetMouseButton(0, true);
        Engine.Tick(0.02f);
        Input.mousePosition = new Vector3(540 + 3 * 192, 960 + 192, 0); // from (3, 0) to (6, 1), part-5 at (5, 0)
        Engine.Run(0.1f);
        Assert.Equal(0.15f, Time.timeScale);
        Assert.True(arrow.sprRen.enabled);
        Assert.True(Vector3.Distance(new Vector3(0.7071f, 0.7071f, 0), arrow.transform.up) < 1e-3f);
        Assert.Equal(3, arrow.transform.localScale.y, 3);
        Input.SetMouseButton(0, false);
        Engine.Tick(0.02f);
        Assert.Equal(1f, Time.timeScale);
        Assert.False(arrow.sprRen.enabled || control.isBodyAttached);
        Assert.True((new Vector2(7.071f, 7.071f) - Body(5).velocity).magnitude < 1e-2f);
        Assert.Equal(RigidbodyType2D.Dynamic, Body(1).bodyType);
        Engine.Tick(0.02f);
        Assert.False(Physics2D.GetIgnoreCollision(GameObject.Find("Attachable").GetComponent<Collider2D>(), Part(1).GetComponent<Collider2D>()));
    }

    [Fact]
    public void PressingWhileFreeDoesNothing()
    {
        Level();
        Input.SetMouseButton(0, true);
        Engine.Tick(0.02f);
        Assert.Equal(1f, Time.timeScale);
        Assert.False(control.gameStarted);
    }

    [Fact]
    public void PartSpeedsAreCappedEveryFrame()
    {
        Level();
        Body(2).velocity = new Vector2(300, 0);
        Body(2).angularVelocity = 1000;
        Body(4).angularVelocity = -1000;
        Engine.Tick(0.02f);
        Assert.Equal(new Vector2(90, 0), Body(2).velocity);
        Assert.Equal(300, Body(2).angularVelocity);
        Assert.Equal(-300, Body(4).angularVelocity);
    }

    [Fact]
    public void APartTouchingABoundaryReloadsTheLevelUnlessItIsComplete()
    {
        Level();
        control.levelCompleted = true;
        Touch("Boundary", 2);
        Engine.Tick(0.02f);
        Assert.True(sausage);
        control.levelCompleted = false;
        Touch("Boundary", 2);
        Engine.Tick(0.02f);
        Assert.False(sausage);
    }

    [Fact]
    public void TheBarFillsWithTheProgressTowardTheFinish()
    {
        PlayerPrefs.SetInt("level", 4);
        Level();
        Assert.Equal(("4", "5"), (bar.currentLvl.text, bar.nextLvl.text));
        Assert.Equal(0.15f, bar.fillImg.fillAmount, 3);
        Part(3).transform.position = new Vector3(10, 0, 0);
        Engine.Tick(0.02f);
        Part(3).transform.position = new Vector3(5, 0, 0);
        Engine.Tick(0.02f);
        Assert.Equal(0.5f, bar.fillImg.fillAmount, 3);
        Part(3).transform.position = new Vector3(30, 0, 0);
        Engine.Tick(0.02f);
        Assert.Equal(1f, bar.fillImg.fillAmount);
    }

    [Fact]
    public void TheCameraFollowsTheMiddlePartOnABackground()
    {
        Level();
        Assert.Equal(3, follow.transform.position.x, 3);
        Assert.Contains(follow.bgSprRen.sprite.name, new[] { "0", "1", "2", "3" });
        Part(3).transform.position = new Vector3(6, 0, 0);
        Engine.Tick(0.02f);
        Assert.Equal(6, follow.transform.position.x, 3);
    }

    [Fact]
    public void CrossingTheFinishCompletesTheLevel()
    {
        Level();
        Finish();
        Assert.True(panel.activeSelf && follow.isTimeSlowingDown);
        Assert.Equal(new Vector3(18, -4, 0), GameObject.Find("Particles(Clone)").transform.position);
        Assert.Equal("finish", AudioSource.Played.Last().name);
        Assert.Contains("show_Phone_Vibrator", AndroidActivity.Calls);
        Assert.Contains("show_Inter_Ad", AndroidActivity.Calls);
        Engine.Tick(0.02f);
        Assert.True(Time.timeScale < 1 && control.levelCompleted);
        Finish(); // shown already: counts once
        Assert.Single(AndroidActivity.Calls, "show_Inter_Ad");
    }

    [Fact]
    public void NextSavesTheLevelAndLoadsTheNextOne()
    {
        PlayerPrefs.SetInt("level", 7);
        Level();
        Finish();
        Engine.Tick(0.02f);
        Click("CNext");
        Engine.Tick(0.02f);
        Assert.Equal("8", Scene);
        Assert.Equal((8, 8), (PlayerPrefs.GetInt("level"), PlayerPrefs.GetInt("lastlevel")));
    }

    [Fact]
    public void AfterTheLastLevelComesLevel0()
    {
        Level("35");
        Finish();
        Engine.Tick(0.02f);
        Click("CNext");
        Engine.Tick(0.02f);
        Assert.Equal("0", Scene);
        Assert.Equal(0, PlayerPrefs.GetInt("lastlevel"));
    }

    [Fact]
    public void CompletePanelRetriesGoesHomeAndGives500ForVideo5()
    {
        Level();
        Finish();
        Engine.Tick(0.02f);
        Click("VideoReward");
        Assert.Equal(500, GlobalValue.Coin);
        Click("CRetry");
        Engine.Tick(0.02f);
        Assert.True(Scene == "7" && !sausage);
        Level();
        Finish();
        Engine.Tick(0.02f);
        Click("CHome");
        Engine.Tick(0.02f);
        Assert.Equal("RollingHotDogMainScene", Scene);
        Assert.Null(GameObject.Find("Sound Manger"));
    }

    [Fact]
    public void CompletePanelHidesTheVideoButtonWithoutTheFlag()
    {
        AndroidActivity.Video = "0";
        Level();
        Finish();
        Engine.Tick(0.02f);
        Assert.False(panel.transform.Find("VideoReward").gameObject.activeSelf);
    }
}
