/* Hub (MainUI, MainUI2, prize wheel), the platform callbacks of Service, Service_HotDog and
 * Service_SuperDog, the back key in every scene, purchases and play services. */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;
using static GlobalValue;
using static UnityEngine.AndroidActivity;
using static UnityEngine.PlayerPrefs;

public class HubTests : World, IStoreController, IExtensionProvider
{
    const BindingFlags All = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;
    static string Scene => UnityEngine.SceneManagement.SceneManager.GetActiveScene().name;
    static void Tick() => Engine.Tick(.02f);
    static T Cam<T>() where T : Component => MainCamera(typeof(T)).GetComponent<T>();
    static string[] W(string s) => s.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    static bool On(string path) => GameObject.Find(path);

    // The object at path "a/b/c", made where missing.
    static GameObject P(string path, bool on = true)
    {
        Transform t = null;
        foreach (var n in path.Split('/'))
        {
            var c = t ? t.Find(n) : GameObject.Find(n)?.transform;
            if (!c) (c = new GameObject(n).transform).SetParent(t);
            t = c;
        }
        if (!on) t.gameObject.SetActive(false);
        return t.gameObject;
    }

    // As the scene holds it: each empty field of an engine type (GameObject, Transform, Text...) gets a child of its name.
    static T Fill<T>(T c) where T : Component
    {
        foreach (var f in c.GetType().GetFields(All & ~BindingFlags.Static))
            if (f.GetValue(c) == null && (f.FieldType == typeof(GameObject) || f.FieldType.IsSubclassOf(typeof(Component)) && f.FieldType.Assembly == typeof(Text).Assembly))
            {
                var g = new GameObject(f.Name);
                g.transform.SetParent(c.transform);
                f.SetValue(c, f.FieldType == typeof(GameObject) ? g : f.FieldType == typeof(Transform) ? g.transform : g.AddComponent(f.FieldType));
            }
        return c;
    }

    static T A<T>(string name, Action<T> set = null) where T : Component
    {
        var c = Fill(P(name, false).AddComponent<T>());
        set?.Invoke(c);
        c.gameObject.SetActive(true);
        return c;
    }

    static string Log(Action a)
    {
        var (o, w) = (Console.Out, new StringWriter());
        Console.SetOut(w);
        a();
        Console.SetOut(o);
        return w.ToString();
    }

    static T Hub<T>(Type service = null) where T : Component
    {
        var ui = Fill(MainCamera(service ?? typeof(Service), typeof(T)).GetComponent<T>());
        Tick();
        return ui;
    }

    [Fact]
    public void MainUI_ShowsCoinsAndOpensEachGame()
    {
        foreach (var g in W("BuildingClickDown BuildingMainMenu RollingHotDogClick RollingHotDogMainScene LXZZClickDown LXZZ FirarmHeroClick FirearmHero SquareSprint EVVETRAMainMenu").Chunk(2))
        {
            Engine.Reset();
            Coin = 120;
            var ui = Hub<MainUI>();
            Assert.True(ui.CoinShowText.text + ui.CoinPanText.text == "120120" && ui.CoinPanBtn.activeSelf);
            Calls.Clear();
            ui.SendMessage(g[0]); Tick();
            Assert.Equal((g[1][0] == 'B' ? "get_UI_Type " : "") + "get_Show_Video_Button get_Show_Cm_Button " + g[1], string.Join(" ", Calls) + " " + Scene);
        }
        Hub<MainUI>().Cdkey();
        Assert.Contains("show_Ex_Dialog", Calls);
    }

    [Fact]
    public void MainUI_SuperDogLockedWhileCommentFlagAndNoSlot6()
    {
        var ui = Hub<MainUI>();
        ui.SuperGogClickDown(); Tick();
        Assert.True(Calls.Contains("show_Cm_Dialog 2") && Scene == "" && ui.Game5Lock.activeSelf);
        ui.SendMessage("GetCmCallback", "true"); // paid
        Assert.True(!ui.Game5Lock.activeSelf && PlayerPrefsExtend.GetIntArray("TheRecordNumber", 0, 10)[6] == 1);
        ui.SuperGogClickDown(); Tick();
        Assert.Equal("SuperDogMainScene", Scene);
        Engine.Reset();
        Video = Comment = "0";
        ui = Hub<MainUI>();
        Assert.False(ui.CoinPanBtn.activeSelf || ui.Game5Lock.activeSelf);
        ui.SuperGogClickDown(); Tick();
        Assert.Equal("SuperDogMainScene", Scene);
    }

    [Fact]
    public void MainUI2_ButtonsSoundAndCoins()
    {
        foreach (var g in W("wxg SuperDogMainScene block chongchong gun chiji Knife 1.Home danggan donggan people buddyMenu").Chunk(2))
        {
            Engine.Reset();
            Comment = "0";
            Hub<MainManager>(typeof(Service_SuperDog)).SendMessage(g[0]); Tick();
            Assert.Equal(g[1], Scene);
        }
        Engine.Reset();
        var (m, music) = (Hub<MainManager>(typeof(Service_SuperDog)), A<AudioSource>("Music"));
        (m.service, Coin) = (m.GetComponent<Service_SuperDog>(), 70);
        music.gameObject.AddComponent<MainTwoAudio>();
        m.people(); m.SoundOn(); Tick();
        Assert.True(m.cointext.text == "70" && Calls.Contains("show_Cm_Dialog 2") && Scene == "");
        Assert.True(m.soundoff.activeSelf && !m.soundon.activeSelf && !music.enabled);
        m.SoundOff(); Tick();
        Assert.True(!m.soundoff.activeSelf && m.soundon.activeSelf && music.enabled);
    }

    [Fact]
    public void PrizeWheel_SpinStopsInTheDrawnSliceAndPays()
    {
        Hub<MainUI>();
        RouletteUI.RewardData[] rewards = null;
        var part = Engine.Prefab(A<RoulettePart>("Part").gameObject).GetComponent<RoulettePart>();
        A<RouletteUI>("Roulette", r =>
        {
            UnityAction[] acts = { r.RewardOfAddCoinsOne, r.RewardOfAddCoinsTwo, r.RewardOfAddCoinsThree };
            rewards = acts.Select((a, i) => new RouletteUI.RewardData { probability = new[] { .5f, .3f, .2f }[i], subText = "+" + (i + 1) * 100, text = "coins", PartBasePrefab = part, action = new UnityEvent() }).ToArray();
            for (int i = 0; i < 3; i++) rewards[i].action.AddListener(acts[i]);
            typeof(RouletteUI).GetField("rewards", All).SetValue(r, rewards);
        });
        var (spin, wheel) = (P("Roulette/StartSpinButton").GetComponent<Button>(), P("Roulette/rouletteRotaterBase").transform);
        Engine.Run(.5f);
        Assert.True(wheel.childCount == 6 && wheel.GetChild(1).Find("Base").GetComponent<Image>().fillAmount == .3f);
        spin.onClick.Invoke();
        Assert.Contains("show_Inter_Video_Ad 16", Calls);
        Engine.Run(8.6f);
        var d = rewards[Coin / 100 - 1];
        Assert.InRange(wheel.localEulerAngles.z, d.accumulationProb * 360, (d.accumulationProb + d.probability) * 360);
        Assert.Equal(d.subText + " coins" + Coin, P("Roulette/RewardViewName").GetComponent<Text>().text + Camera.main.GetComponent<MainUI>().CoinShowText.text);
        Assert.False(On("Roulette/BackButton"));
        Engine.Run(3.2f);
        Assert.True(On("Roulette/BackButton") && On("Roulette/StartSpinButton"));
        int coins = Coin; // then video flag 2 does nothing, and 0 spins at once, with no video
        VideoAppear = 2;
        spin.onClick.Invoke();
        Assert.True(On("Roulette/BackButton"));
        VideoAppear = 0;
        Calls.Clear();
        spin.onClick.Invoke(); Engine.Run(8.6f);
        Assert.True(Calls.Count == 0 && Coin > coins);
    }

    [Fact]
    public void Service_FlagsRedeemCodesCommentAndPlatformCalls()
    {
        (UIType, NoTest, AdLevel) = ("2", "40", "3");
        var ui = Hub<MainUI>();
        var s = ui.GetComponent<Service>();
        s.CallUIType(); s.CallGetNoTest_BL(); s.CallShowAdsLevel();
        Assert.Equal((1, 1, 2, 40, 3), (VideoAppear, CommentAppear, UITpyeAppear, GetNoTest_BL, GetShowAdsLevel));
        P("Canvas/Information", false);
        s.OpenInfo(); s.SharkPhone(); s.CallShowToast("hi"); s.CallShowAds();
        Assert.True(On("Information") && Toasts.Single() == "hi");
        Assert.Equal("show_Phone_Vibrator,showToast hi,show_Inter_Ad", string.Join(",", Calls.TakeLast(3)));
        for (int i = 1; i <= 10; i++) s.GetEx_ID(i + "");
        Assert.Equal("2750027500", ui.CoinShowText.text + ui.CoinPanText.text);
        s.CallComment(1);
        Assert.Equal(27500, Coin);
        s.GetCmCallback("true");
        Assert.Equal(32500, Coin);
    }

    [Fact]
    public void Service_PayAddsCoinsOnlyWhenPaidByTheOrder()
    {
        var s = Cam<Service>();
        P("Canvas/MainMenuBackground/Shop/MainMenuShop(Clone)/Commodity1/Buy1");
        var add = new[] { 500, 1000, 5000, 10000, 20000 };
        for (int i = 0, c = 0; i < 5; c = Coin, i++)
        {
            s.SendMessage("CallPay" + (i + 1), 7);
            Assert.True(Calls.Last() == $"SDKPay 7 {i + 1}" && Coin == c);
            s.GetPayCallback("true"); s.GetPayCallback("true"); // the second finds no order
            Assert.Equal(c + add[i], Coin);
        }
        Assert.True(!On("Buy1") && TheRecordNumber[0] == 1);
        s.CallBudan(); s.GetBudanCallback("3");
        Assert.Equal(41500, Coin);
    }

    [Fact]
    public void Service_VideoRewardsReachTheirClasses()
    {
        Load("Building_Level_1");
        foreach (var p in W("UICanvas/GamePanel/AddHeart UICanvas/AnimatedPanel/GameOver UICanvas/GamePanel/Text I0/Buy I0/Select I0/Selected I1/Buy I1/Select I1/Selected")) P(p);
        P("GameOver").SetActive(false); P("GamePanel/Text").SetActive(false);
        A<Text>("I1/Spendcoin").text = "300";
        var s = Cam<Service>();
        var bonus = A<AudioManagerBuilding>("Audio", a => a.BonusSound = new AudioClip()).BonusSound;
        var (money, items) = (A<UpdateUI>("Money").MoneyText, A<ItemShop>("ItemShop", i => (i.ItemsList, i.selectedPanID) = (new[] { new Item(), new Item() }.ToList(), 1)).ItemsList);
        A<StarController>("Stars"); Tick();
        var gm = A<BuildingGameManager>("GM", g => g.TimeController = A<TimeController>("TC"));
        A<ShopManager_Rolling>("Rolling", r => (r.playGroup, r.service) = (new[] { P("I0").transform, P("I1").transform }, s)).ShopItemBuy(1); // too few coins: video 4
        var (shop, score) = (A<ShopHandler>("Shop", h => h.selectedItem = new ShopHandler.ShopItem()), A<ScoreHandler>("Score"));
        (Service.ce, A<PlayerLock>("4").isLock) = ("Dashy3", true);
        SetInt("CurrentChar", 4);
        A<DashyCube.CharacterScroller>("Chars"); A<DashyCube.CoinManager>("CoinManager"); A<SgLib.DailyRewardController>("Daily");
        var reward = A<RewardUIManager>("Reward").rewardText;
        foreach (var n in new[] { 3, 5, 7, 8, 9, 11, 12, 13, 14, 15, 17 }) s.CallVideo(n);
        Assert.True(GetInt("BuyItem1") == 1 && On("I1/Select") && !On("I1/Buy") && items[1].Bought && !items[0].Bought);
        Assert.Equal((500, 1, true, 30, "150 "), (Coin, GetInt("NumberTime"), shop.selectedItem.Bought, score.specialPoints, money.text));
        Assert.False(P("4").GetComponent<PlayerLock>().isLock || GetInt("4", 1) == 1 || On("Chars/lockIcon") || GetInt("Dashy3") != 1);
        int r = int.Parse(reward.text.Substring(1));
        Assert.True(r % 5 == 0 && GetInt(sglib_coins) == 50 + r);
        Assert.True(gm.HaveHeart && !On("AddHeart") && On("GamePanel/Text") && gm.timetext.text == "");
        gm.TakeHeart(false); s.CallVideo(2);
        Assert.True(gm.HaveHeart && gm.timetext.text == "3" && AudioSource.Played.Count(c => c == bonus) == 3);
    }

    // The comment (orders 2, then 1) and redeem-code callbacks, alike in Service_HotDog and Service_SuperDog.
    static void CommentAndRedeem(GameObject cam)
    {
        int c = Coin;
        cam.SendMessage("CallComment", 2); cam.SendMessage("GetCmCallback", "true");
        Assert.True(PlayerPrefsExtend.GetIntArray("TheRecordNumber", 0, 10)[6] == 1 && Coin == c);
        cam.SendMessage("CallComment", 1); cam.SendMessage("GetCmCallback", "true");
        for (int i = 1; i <= 10; i++) cam.SendMessage("GetEx_ID", i + "");
        Assert.Equal(c + 32500, Coin);
    }

    [Fact]
    public void HotDogAndSuperDog_VideoCommentAndRedeemCallbacks()
    {
        UIType = "2";
        var hd = Cam<Service_HotDog>();
        var (coins, score) = (A<DashyCube.CoinManager>("CoinManager"), A<ScoreHandler>("Score"));
        var pm = A<PlayerMovment>("PlayerManager", p =>
        {
            (p.beginsize, p.relifeTimer) = (1, 5);
            p._Camera.AddComponent<CameraMove>(); p._Text.AddComponent<MeshRenderer>();
            p.BodyPart.Add(A<SpriteRenderer>("Head/Skin").transform.parent);
        });
        foreach (var (g, r) in new[] { (0, 1), (3, 2), (2, 2), (4, 2), (5, 2), (6, 2), (3, 1) }) hd.CallVideo(g, r);
        hd.GetChangeScene();
        Assert.Equal((1000, 100, 1, 30, 1, 1, 2), (Coin, coins.Coins, GetInt("NumberTime"), score.specialPoints, VideoAppear, CommentAppear, Service_HotDog.scene01));
        Assert.True(pm._isPlay && !pm._GameOver.activeSelf && pm.relifeTimer == -1);
        CommentAndRedeem(hd.gameObject);

        Engine.Reset();
        var sd = Cam<Service_SuperDog>();
        (coins, score, A<PlayerLock>("2").isLock) = (A<DashyCube.CoinManager>("CoinManager"), A<ScoreHandler>("Score"), true);
        var (over, apple, skin) = (A<GamePlayManager>("GamePlayManager").gameOverPanel, A<GeneralFunction>("GeneralFunction").appleText, Service_SuperDog.skinitem);
        SetInt("CurrentChar", 2);
        foreach (var (g, r) in new[] { (0, 1), (1, 2), (2, 2), (3, 2), (4, 2), (7, 2), (8, 1), (8, 2) }) sd.CallVideo(g, r);
        Assert.Equal((500, 50, skin + 1, 100, 30, "50"), (Coin, coins.Coins, Service_SuperDog.skinitem, GetInt("Bill"), score.specialPoints, apple.text));
        Assert.False(P("2").GetComponent<PlayerLock>().isLock || GetInt("2", 1) == 1 || over.activeSelf);
        CommentAndRedeem(sd.gameObject);
    }

    // The back key in a scene built as Service.Start looks for it: `on` paths made before Start, `off` ones hidden after.
    static string BackKey(string scene, string on = "", string off = "", Action set = null)
    {
        Engine.Reset();
        Load(scene);
        set?.Invoke();
        foreach (var p in W(on)) P(p);
        var s = Cam<Service>();
        Tick();
        foreach (var p in W(off)) P(p).SetActive(false);
        s.GameExit(); Tick();
        return Scene;
    }

    [Fact]
    public void BackKey_InEverySceneItNames()
    {
        const string menu = "Canvas/StartPanel/BackIslandImage/Image", level = "UICanvas/AnimatedPanel/GameOver UICanvas/GamePanel/AddHeart UICanvas/GamePanel/Text",
            evvetra = "MainCanvas/BackBtn rootShop/CharacterSelectionUI", lxzz = "Canvas1/GameOver/GameEnd Canvas1/BackBtn", firearm = "GUIs/MainMenuGUI GUIs/GameOverGUI",
            rolling = "Canvas/ShopPanel Canvas/OtherPanel Hand Sausage";
        foreach (var hub in W("MainUI MainUI2")) Assert.True(BackKey(hub) == hub && Calls.Contains("gameExit"));
        GameObject a = null, b = null;
        Func<string, GameObject> kept = tag => { var g = new GameObject(tag) { tag = tag }; UnityEngine.Object.DontDestroyOnLoad(g); return g; };
        Assert.Equal("MainUI2", BackKey("BuildingMainMenu", menu, menu, () => (UIType, a, b) = ("2", kept("BuildAudio"), kept("BuildService"))));
        Assert.False(a || b);
        foreach (var n in "123") Assert.Equal("BuildingMainMenu", BackKey("Building_Level_" + n, level));
        Assert.Equal("MainUI2", BackKey("EVVETRAMainMenu", evvetra, "", () => UITpyeAppear = 2));
        Assert.Equal("EVVETRAMainMenu", BackKey("EVVETRAMainMenu", evvetra, "MainCanvas"));
        Assert.True(On("MainCanvas") && !On("CharacterSelectionUI"));
        Assert.Equal("MainUI MainUI MainUI", BackKey("LXZZ", lxzz) + " " + BackKey("SuperDogMainScene") + " " + BackKey("FirearmHero", firearm, "GUIs/GameOverGUI"));
        foreach (var l in W("L1 L2 L3 L4 L5 L6 Paudium")) Assert.Equal("SuperDogMainScene", BackKey(l, "Canvas/Banner"));
        Assert.Equal("RollingHotDogMainScene", BackKey("RollingHotDogMainScene", rolling, "Canvas/OtherPanel Hand Sausage"));
        Assert.True(!On("ShopPanel") && On("OtherPanel") && On("Hand") && On("Sausage"));
        Assert.Equal("MainUI", BackKey("RollingHotDogMainScene", rolling, "Canvas/ShopPanel"));
        // Busy scenes keep the player: back button shown, no game over, menu button hidden, game over up.
        Assert.Equal("BuildingMainMenu Building_Level_2 EVVETRAMainMenu LXZZ FirearmHero", string.Join(" ", BackKey("BuildingMainMenu", menu), BackKey("Building_Level_2", level, "GameOver"),
            BackKey("EVVETRAMainMenu", evvetra, "MainCanvas/BackBtn"), BackKey("LXZZ", lxzz, "Canvas1/BackBtn"), BackKey("FirearmHero", firearm)));
    }

    // The test is also a paid store of its own: it hands every purchase to ProcessPurchase.
    Purchaser buyer;
    public ProductCollection products { get; set; }
    public void InitiatePurchase(Product product) => buyer.ProcessPurchase(new PurchaseEventArgs(product));

    [Fact]
    public void Purchaser_StartsTheStoreAndBuysFailUnpaidButAPaidStorePays()
    {
        var money = A<UpdateUI>("Money").MoneyText;
        A<ShopManager>("Shop");
        buyer = A<Purchaser>("Purchaser");
        buyer.OnInitialized(null, null); // drops a store an earlier run left in the static field
        Tick();
        var log = Log(() => { buyer.BuyNoAds(); buyer.Buy500(); buyer.Buy1000(); buyer.Buy1500(); buyer.Buy2500(); });
        foreach (var id in W("no_ads 500 1000 1500 2500")) Assert.Contains($"OnPurchaseFailed: FAIL. Product: 'buy_{id}'", log);
        Assert.True(GetInt("Star") == 0 && GetInt("BuyAds") == 0);
        products = ((IStoreController)typeof(Purchaser).GetField("m_StoreController", All).GetValue(null)).products;
        buyer.OnInitialized(this, this);
        foreach (var (buy, stars) in new (Action, int)[] { (buyer.Buy500, 500), (buyer.Buy1000, 1500), (buyer.Buy1500, 3000), (buyer.Buy2500, 5500) })
        {
            buy();
            Assert.True(GetInt("Star") == stars && money.text == stars + " " && GetInt("BuyAds") == 0);
        }
        buyer.BuyNoAds();
        buyer.OnInitialized(null, null);
        Assert.Equal(1, GetInt("BuyAds"));
    }

    [Fact]
    public void ServicesManager_KeptOnceSignsInWhenOnlineAndShowsTheBoard()
    {
        Application.internetReachability = NetworkReachability.NotReachable;
        Assert.DoesNotContain("Authenticate", Log(() => { A<ServicesManager>("Offline"); Tick(); }));
        Engine.Reset();
        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        Assert.Contains("NO Authenticate", Log(() => { A<ServicesManager>("First"); Tick(); }));
        A<ServicesManager>("Second");
        Load("BuildingMainMenu");
        Assert.Equal("First", UnityEngine.Object.FindObjectsOfType<ServicesManager>().Single().name);
        var add = A<Additionally>("Menu");
        foreach (var (i, board) in new[] { (0, "AXE"), (1, "HUMMER"), (2, "PICK") })
        {
            add.LeaderboardButton(i);
            Assert.Equal("LEADERBOARD_ID_" + board, Social.shownLeaderboard);
        }
    }
}
