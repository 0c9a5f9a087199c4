/* Hub (MainUI, MainUI2, prize wheel), the platform callbacks of Service, Service_HotDog and
 * Service_SuperDog, the back key in every scene, purchases and play services. */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static UnityEngine.AndroidActivity;

public class HubTests : World
{
    static string Scene => SceneManager.GetActiveScene().name;
    static void Tick() => Engine.Tick(.02f);
    static int Coin => GlobalValue.Coin;

    // The object at path "a/b/c", made (active unless `on` is false) where missing.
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

    static T Add<T>(string path, bool on = true) where T : Component => P(path, on).AddComponent<T>();
    static void F(object o, string f, object v) => o.GetType().GetField(f, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(o, v);

    static string Log(Action a)
    {
        var (o, w) = (Console.Out, new StringWriter());
        Console.SetOut(w);
        a();
        Console.SetOut(o);
        return w.ToString();
    }

    static MainUI Hub()
    {
        var ui = MainCamera(typeof(Service), typeof(MainUI)).GetComponent<MainUI>();
        (ui.CoinPanBtn, ui.Game5Lock, ui.CoinShowText, ui.CoinPanText) = (P("Pan"), P("Lock"), Add<Text>("T1"), Add<Text>("T2"));
        Tick();
        return ui;
    }

    static string Texts(MainUI ui) => ui.CoinShowText.text + " " + ui.CoinPanText.text;

    [Fact]
    public void MainUI_ShowsSavedCoinsAndEachButtonOpensItsGame()
    {
        foreach (var g in "BuildingClickDown BuildingMainMenu RollingHotDogClick RollingHotDogMainScene LXZZClickDown LXZZ FirarmHeroClick FirearmHero SquareSprint EVVETRAMainMenu".Split().Chunk(2))
        {
            Engine.Reset();
            GlobalValue.Coin = 120;
            var ui = Hub();
            Assert.True(Texts(ui) == "120 120" && ui.CoinPanBtn.activeSelf);
            Calls.Clear();
            ui.SendMessage(g[0]);
            Tick();
            Assert.Equal((g[1][0] == 'B' ? "get_UI_Type," : "") + "get_Show_Video_Button,get_Show_Cm_Button", string.Join(",", Calls));
            Assert.Equal(g[1], Scene);
        }
        Hub().Cdkey();
        Assert.Contains("show_Ex_Dialog", Calls);
    }

    [Fact]
    public void MainUI_SuperDogStaysLockedUntilTheCommentIsPaid()
    {
        var ui = Hub();
        ui.SuperGogClickDown();
        Tick();
        Assert.True(Calls.Contains("show_Cm_Dialog 2") && Scene == "" && ui.Game5Lock.activeSelf);
        ui.SendMessage("GetCmCallback", "true"); // the paid answer to the pending order 2
        Assert.False(ui.Game5Lock.activeSelf);
        Assert.Equal(1, PlayerPrefsExtend.GetIntArray("TheRecordNumber", 0, 10)[6]);
        ui.SuperGogClickDown();
        Tick();
        Assert.Equal("SuperDogMainScene", Scene);
    }

    [Fact]
    public void MainUI_FlagsOffHideTheCoinButtonAndOpenSuperDog()
    {
        Video = Comment = "0";
        var ui = Hub();
        Assert.False(ui.CoinPanBtn.activeSelf || ui.Game5Lock.activeSelf);
        ui.SuperGogClickDown();
        Tick();
        Assert.Equal("SuperDogMainScene", Scene);
    }

    static MainManager Hub2()
    {
        var m = MainCamera(typeof(Service_SuperDog), typeof(MainManager)).GetComponent<MainManager>();
        (m.service, m.cointext, m.soundon, m.soundoff, m.Lock) = (m.GetComponent<Service_SuperDog>(), Add<Text>("C"), P("On"), P("Off"), P("Lock"));
        Tick();
        return m;
    }

    [Fact]
    public void MainUI2_ButtonsLoadScenesSwitchSoundAndShowCoins()
    {
        foreach (var g in "wxg SuperDogMainScene block chongchong gun chiji Knife 1.Home danggan donggan people buddyMenu".Split().Chunk(2))
        {
            Engine.Reset();
            Comment = "0";
            Hub2().SendMessage(g[0]);
            Tick();
            Assert.Equal(g[1], Scene);
        }
        Engine.Reset();
        var m = Hub2();
        var music = Add<AudioSource>("Music");
        music.gameObject.AddComponent<MainTwoAudio>();
        GlobalValue.Coin = 70;
        m.people();
        m.SoundOn();
        Tick();
        Assert.True(m.cointext.text == "70" && Calls.Contains("show_Cm_Dialog 2") && Scene == "");
        Assert.True(m.soundoff.activeSelf && !m.soundon.activeSelf && !music.enabled);
        m.SoundOff();
        Tick();
        Assert.True(!m.soundoff.activeSelf && m.soundon.activeSelf && music.enabled);
    }

    Button spin, back;
    Transform wheel;
    RouletteUI.RewardData[] rewards;

    void Wheel()
    {
        Hub();
        var r = Add<RouletteUI>("Roulette");
        var part = Add<RoulettePart>("Part");
        foreach (var f in "Base icon".Split()) F(part, f, Add<Image>("Part/" + f));
        foreach (var f in "message subText".Split()) F(part, f, Add<Text>("Part/" + f));
        Engine.Prefab(part.gameObject);
        rewards = new UnityAction[] { r.RewardOfAddCoinsOne, r.RewardOfAddCoinsTwo, r.RewardOfAddCoinsThree }.Select((a, i) =>
        {
            var d = new RouletteUI.RewardData { probability = new[] { .5f, .3f, .2f }[i], subText = "+" + (i + 1) * 100, text = "coins", PartBasePrefab = part, action = new UnityEvent() };
            d.action.AddListener(a);
            return d;
        }).ToArray();
        (spin, back, wheel, r.coinsPrefab, r.targetPos) = (Add<Button>("Spin"), Add<Button>("Back"), P("Wheel").transform, Engine.Prefab(new GameObject("Coins")), P("Target").transform);
        var line = Engine.Prefab(new GameObject("Line")).AddComponent<Image>();
        foreach (var (f, v) in new (string, object)[] { ("StartSpinButton", spin), ("BackButton", back), ("rouletteRotaterBase", wheel), ("roulettePartitionPrefab", line), ("RewardViewBase", P("View").transform), ("RewardViewIcon", Add<Image>("Icon")), ("RewardViewName", Add<Text>("Name")), ("rewards", rewards) })
            F(r, f, v);
        Engine.Run(.5f);
    }

    [Fact]
    public void PrizeWheel_VideoSpinStopsInTheDrawnSliceAndPaysIt()
    {
        Wheel();
        Assert.Equal(6, wheel.childCount);
        Assert.Equal(.3f, wheel.GetChild(1).Find("Base").GetComponent<Image>().fillAmount);
        Assert.Equal(72f, wheel.GetChild(5).localEulerAngles.z, 2);
        spin.onClick.Invoke();
        Assert.Contains("show_Inter_Video_Ad 16", Calls);
        Engine.Run(8.6f);
        var d = rewards[Coin / 100 - 1];
        Assert.InRange(wheel.localEulerAngles.z, d.accumulationProb * 360, (d.accumulationProb + d.probability) * 360);
        Assert.Equal(d.subText + " coins", P("Name").GetComponent<Text>().text);
        Assert.Equal(Coin + "", P("T1").GetComponent<Text>().text);
        Assert.False(back.gameObject.activeSelf);
        Engine.Run(3.2f);
        Assert.True(back.gameObject.activeSelf && spin.gameObject.activeSelf);
    }

    [Fact]
    public void PrizeWheel_SpinsAtOnceOnlyWhenTheVideoFlagIsZero()
    {
        Wheel();
        GlobalValue.VideoAppear = 2;
        spin.onClick.Invoke();
        Assert.True(back.gameObject.activeSelf);
        GlobalValue.VideoAppear = 0;
        spin.onClick.Invoke();
        Assert.False(back.gameObject.activeSelf);
        Engine.Run(8.6f);
        Assert.True(!Calls.Contains("show_Inter_Video_Ad 16") && Coin > 0);
    }

    [Fact]
    public void Service_FlagCallbacksStoreInGlobalValueAndCallsReachThePlatform()
    {
        (UIType, NoTest, AdLevel) = ("2", "40", "3");
        var s = MainCamera(typeof(Service)).GetComponent<Service>();
        s.CallUIType();
        s.CallGetNoTest_BL();
        s.CallShowAdsLevel();
        Assert.Equal((1, 1, 2, 40, 3), (GlobalValue.VideoAppear, GlobalValue.CommentAppear, GlobalValue.UITpyeAppear, GlobalValue.GetNoTest_BL, GlobalValue.GetShowAdsLevel));
        var info = P("Canvas/Information", false);
        s.OpenInfo();
        s.SharkPhone();
        s.CallShowToast("hi");
        s.CallShowAds();
        Assert.True(info.activeSelf && Toasts.Single() == "hi");
        Assert.Equal("show_Phone_Vibrator,showToast hi,show_Inter_Ad", string.Join(",", Calls.TakeLast(3)));
    }

    [Fact]
    public void Service_PayAddsCoinsOnlyWhenPaidByTheOrderAndBudanReplaysIt()
    {
        var cam = MainCamera(typeof(Service));
        var buy1 = P("Canvas/MainMenuBackground/Shop/MainMenuShop(Clone)/Commodity1/Buy1");
        var add = new[] { 500, 1000, 5000, 10000, 20000 };
        for (int i = 0, c = 0; i < 5; c = Coin, i++)
        {
            cam.SendMessage("CallPay" + (i + 1), 7);
            Assert.True(Calls.Last() == $"SDKPay 7 {i + 1}" && Coin == c);
            cam.SendMessage("GetPayCallback", "true");
            cam.SendMessage("GetPayCallback", "true"); // no order pending any more
            Assert.Equal(c + add[i], Coin);
        }
        Assert.True(!buy1.activeSelf && GlobalValue.TheRecordNumber[0] == 1);
        cam.SendMessage("CallBudan");
        cam.SendMessage("GetBudanCallback", "3");
        Assert.Equal(41500, Coin);
    }

    [Fact]
    public void Service_RedeemCodesAndThePaidCommentAddCoins()
    {
        var ui = Hub();
        for (int i = 1; i <= 10; i++)
            ui.SendMessage("GetEx_ID", i + "");
        Assert.Equal("27500 27500", Texts(ui));
        ui.SendMessage("CallComment", 1);
        Assert.Equal(27500, Coin);
        ui.SendMessage("GetCmCallback", "true");
        Assert.Equal(32500, Coin);
    }

    [Fact]
    public void Service_VideoRewardsReachTheClassesThatGiveThem()
    {
        var s = MainCamera(typeof(Service)).GetComponent<Service>();
        var rolling = P("Rolling", false).AddComponent<ShopManager_Rolling>();
        rolling.playGroup = new[] { "I0", "I1" }.Select(n =>
        {
            foreach (var c in "Buy Select Selected".Split()) P(n + "/" + c);
            Add<Text>(n + "/Spendcoin").text = "300";
            return P(n).transform;
        }).ToArray();
        rolling.service = s;
        rolling.gameObject.SetActive(true);
        var shop = Add<ShopHandler>("Shop");
        shop.selectedItem = new ShopHandler.ShopItem();
        var score = Add<ScoreHandler>("Score");
        PlayerPrefs.SetInt("CurrentChar", 4);
        var character = Add<PlayerLock>("4");
        character.isLock = true;
        Service.ce = "Dashy3";
        var lockIcon = Add<DashyCube.CharacterScroller>("Chars").lockIcon = P("LockIcon");
        Add<DashyCube.CoinManager>("CoinManager");
        Add<SgLib.DailyRewardController>("Daily");
        var reward = Add<RewardUIManager>("Reward").rewardText = Add<Text>("RT", false);
        rolling.ShopItemBuy(1); // too few coins: video 4
        foreach (var n in new[] { 5, 7, 8, 9, 11, 12, 13, 17 })
            s.CallVideo(n);
        Assert.True(PlayerPrefs.GetInt("BuyItem1") == 1 && P("I1/Select").activeSelf && !P("I1/Buy").activeSelf);
        Assert.Equal((500, 1, true, 30), (Coin, PlayerPrefs.GetInt("NumberTime"), shop.selectedItem.Bought, score.specialPoints));
        Assert.False(character.isLock || PlayerPrefs.GetInt("4", 1) == 1 || lockIcon.activeSelf || PlayerPrefs.GetInt("Dashy3") != 1);
        int r = int.Parse(reward.text.Substring(1));
        Assert.True(r % 5 == 0 && reward.gameObject.activeSelf && PlayerPrefs.GetInt(GlobalValue.sglib_coins) == 50 + r);
    }

    [Fact]
    public void Service_BuildingVideoRewardsReachTheLevel()
    {
        Load("Building_Level_1");
        var (addHeart, count) = (P("UICanvas/GamePanel/AddHeart"), P("UICanvas/GamePanel/Text", false));
        P("UICanvas/AnimatedPanel/GameOver", false);
        var s = MainCamera(typeof(Service)).GetComponent<Service>();
        var audio = Add<AudioManagerBuilding>("Audio");
        (audio.SoundSource, audio.BonusSound) = (audio.gameObject.AddComponent<AudioSource>(), new AudioClip());
        var money = Add<UpdateUI>("Money").MoneyText = Add<Text>("MT");
        var stars = Add<StarController>("Stars");
        (stars.AllStarTextInGame, stars.AllStarTextInGameOver) = (Add<Text>("S1"), Add<Text>("S2"));
        var shop = P("ItemShop", false).AddComponent<ItemShop>();
        (shop.ItemsList, shop.selectedPanID) = (new List<Item> { new Item(), new Item() }, 1);
        shop.gameObject.SetActive(true);
        Tick();
        var gm = Add<BuildingGameManager>("GM");
        (gm.HeartObject, gm.TimeController, gm.spawn, gm._EventSystem) = (P("Heart", false), Add<TimeController>("TC"), P("Spawn"), P("ES"));
        (gm.CameraAnim, gm.PanelsAnim, gm.timetext) = (Add<Animator>("CA"), Add<Animator>("PA"), Add<Text>("TT", false));
        s.CallVideo(3);
        Assert.True(shop.ItemsList[1].Bought && !shop.ItemsList[0].Bought && money.text == "50 ");
        s.CallVideo(14);
        Assert.Equal("150 ", money.text);
        s.CallVideo(15);
        Assert.True(gm.HaveHeart && !addHeart.activeSelf && count.activeSelf && !gm.timetext.gameObject.activeSelf);
        gm.TakeHeart(false);
        s.CallVideo(2);
        Assert.True(gm.HaveHeart && gm.timetext.gameObject.activeSelf);
        Assert.Equal(3, AudioSource.Played.Count(c => c == audio.BonusSound));
    }

    // The comment (orders 2 and 1) and redeem-code callbacks that Service_HotDog and Service_SuperDog share.
    static void CommentAndRedeem(GameObject cam)
    {
        int c = Coin;
        cam.SendMessage("CallComment", 2);
        cam.SendMessage("GetCmCallback", "true");
        Assert.Equal(1, PlayerPrefsExtend.GetIntArray("TheRecordNumber", 0, 10)[6]);
        cam.SendMessage("CallComment", 1);
        cam.SendMessage("GetCmCallback", "true");
        for (int i = 1; i <= 10; i++)
            cam.SendMessage("GetEx_ID", i + "");
        Assert.Equal(c + 32500, Coin);
    }

    [Fact]
    public void HotDogAndSuperDog_VideoCommentAndRedeemCallbacks()
    {
        UIType = "2";
        var hd = MainCamera(typeof(Service_HotDog)).GetComponent<Service_HotDog>();
        var (coins, score) = (Add<DashyCube.CoinManager>("CoinManager"), Add<ScoreHandler>("Score"));
        var pm = Add<PlayerMovment>("PlayerManager");
        (pm.beginsize, pm._Camera, pm._Text, pm._StartMainMenu, pm._Relife, pm._GameOver, pm.relifeTimer) = (1, Add<CameraMove>("Cam").gameObject, Add<MeshRenderer>("Txt").gameObject, P("SM"), P("RL"), P("GO"), 5);
        Add<SpriteRenderer>("Head/Skin");
        pm.BodyPart.Add(P("Head").transform);
        foreach (var (g, r) in new[] { (0, 1), (3, 2), (2, 2), (4, 2), (5, 2), (6, 2), (3, 1) })
            hd.CallVideo(g, r);
        Assert.Equal((1000, 100, 1, 30, 1, 1), (Coin, coins.Coins, PlayerPrefs.GetInt("NumberTime"), score.specialPoints, GlobalValue.VideoAppear, GlobalValue.CommentAppear));
        Assert.True(pm._isPlay && !pm._GameOver.activeSelf && pm.relifeTimer == -1);
        hd.GetChangeScene();
        Assert.Equal(2, Service_HotDog.scene01);
        CommentAndRedeem(hd.gameObject);

        Engine.Reset();
        var sd = MainCamera(typeof(Service_SuperDog)).GetComponent<Service_SuperDog>();
        (coins, score) = (Add<DashyCube.CoinManager>("CoinManager"), Add<ScoreHandler>("Score"));
        PlayerPrefs.SetInt("CurrentChar", 2);
        var character = Add<PlayerLock>("2");
        character.isLock = true;
        var over = Add<GamePlayManager>("GamePlayManager").gameOverPanel = P("Over");
        var apple = Add<GeneralFunction>("GeneralFunction").appleText = Add<Text>("Apple");
        int skin = Service_SuperDog.skinitem;
        foreach (var (g, r) in new[] { (0, 1), (1, 2), (2, 2), (3, 2), (4, 2), (7, 2), (8, 1), (8, 2) })
            sd.CallVideo(g, r);
        Assert.Equal((500, 50, skin + 1, 100, 30, "50"), (Coin, coins.Coins, Service_SuperDog.skinitem, PlayerPrefs.GetInt("Bill"), score.specialPoints, apple.text));
        Assert.False(character.isLock || PlayerPrefs.GetInt("2", 1) == 1 || over.activeSelf);
        CommentAndRedeem(sd.gameObject);
    }

    // Back key in a scene built as Service.Start looks for it: `on` paths before Start, `off` ones hidden after.
    static string Back(string scene, string on = "", string off = "", Action set = null)
    {
        Engine.Reset();
        Load(scene);
        set?.Invoke();
        foreach (var p in on.Split(',', StringSplitOptions.RemoveEmptyEntries)) P(p);
        var cam = MainCamera(typeof(Service));
        Tick();
        foreach (var p in off.Split(',', StringSplitOptions.RemoveEmptyEntries)) P(p).SetActive(false);
        cam.SendMessage("GameExit");
        Tick();
        return Scene;
    }

    const string Menu = "Canvas/StartPanel/BackIslandImage/Image", Level = "UICanvas/AnimatedPanel/GameOver,UICanvas/GamePanel/AddHeart,UICanvas/GamePanel/Text",
        Evvetra = "MainCanvas/BackBtn,rootShop/CharacterSelectionUI", Lxzz = "Canvas1/GameOver/GameEnd,Canvas1/BackBtn", Firearm = "GUIs/MainMenuGUI,GUIs/GameOverGUI";

    static GameObject Kept(string tag)
    {
        var g = new GameObject(tag) { tag = tag };
        UnityEngine.Object.DontDestroyOnLoad(g);
        return g;
    }

    [Fact]
    public void BackKey_LeavesEverySceneItNames()
    {
        foreach (var hub in new[] { "MainUI", "MainUI2" })
            Assert.True(Back(hub) == hub && Calls.Contains("gameExit"));
        GameObject a = null, b = null;
        Assert.Equal("MainUI2", Back("BuildingMainMenu", Menu, Menu, () => (UIType, a, b) = ("2", Kept("BuildAudio"), Kept("BuildService"))));
        Assert.False(a || b);
        foreach (var n in "123")
            Assert.Equal("BuildingMainMenu", Back("Building_Level_" + n, Level));
        Assert.Equal("MainUI2", Back("EVVETRAMainMenu", Evvetra, "", () => GlobalValue.UITpyeAppear = 2));
        Assert.Equal("EVVETRAMainMenu", Back("EVVETRAMainMenu", Evvetra, "MainCanvas"));
        Assert.True(GameObject.Find("MainCanvas") && !GameObject.Find("CharacterSelectionUI"));
        Assert.Equal("MainUI", Back("LXZZ", Lxzz));
        Assert.Equal("MainUI", Back("SuperDogMainScene"));
        Assert.Equal("MainUI", Back("FirearmHero", Firearm, "GUIs/GameOverGUI"));
        foreach (var l in "L1 L2 L3 L4 L5 L6 Paudium".Split())
            Assert.Equal("SuperDogMainScene", Back(l, "Canvas/Banner"));
        const string rolling = "Canvas/ShopPanel,Canvas/OtherPanel,Hand,Sausage";
        Assert.Equal("RollingHotDogMainScene", Back("RollingHotDogMainScene", rolling, "Canvas/OtherPanel,Hand,Sausage"));
        Assert.True(!GameObject.Find("ShopPanel") && GameObject.Find("OtherPanel") && GameObject.Find("Hand") && GameObject.Find("Sausage"));
        Assert.Equal("MainUI", Back("RollingHotDogMainScene", rolling, "Canvas/ShopPanel"));
    }

    [Fact]
    public void BackKey_StaysWhileTheSceneIsBusy()
    {
        Assert.Equal("BuildingMainMenu", Back("BuildingMainMenu", Menu));
        Assert.Equal("Building_Level_2", Back("Building_Level_2", Level, "UICanvas/AnimatedPanel/GameOver"));
        Assert.Equal("EVVETRAMainMenu", Back("EVVETRAMainMenu", Evvetra, "MainCanvas/BackBtn"));
        Assert.Equal("LXZZ", Back("LXZZ", Lxzz, "Canvas1/BackBtn"));
        Assert.Equal("FirearmHero", Back("FirearmHero", Firearm));
    }

    // A paid store of the test's own: it hands every purchase to ProcessPurchase.
    class PaidStore : IStoreController, IExtensionProvider
    {
        public Purchaser buyer;
        public ProductCollection products { get; set; }
        public void InitiatePurchase(Product product) => buyer.ProcessPurchase(new PurchaseEventArgs(product));
    }

    static Purchaser Store()
    {
        var p = Add<Purchaser>("Purchaser");
        p.OnInitialized(null, null); // drops a store an earlier test left in the static field
        Tick();
        return p;
    }

    [Fact]
    public void Purchaser_StartsTheStoreWithFiveProductsAndEveryBuyFailsUnpaid()
    {
        var p = Store();
        var log = Log(() => { p.BuyNoAds(); p.Buy500(); p.Buy1000(); p.Buy1500(); p.Buy2500(); });
        foreach (var id in "no_ads 500 1000 1500 2500".Split())
            Assert.Contains($"OnPurchaseFailed: FAIL. Product: 'buy_{id}'", log);
        Assert.True(PlayerPrefs.GetInt("Star") == 0 && PlayerPrefs.GetInt("BuyAds") == 0);
    }

    [Fact]
    public void Purchaser_PaidStoreAddsStarsThroughShopManagerOrSavesBuyAds()
    {
        var money = Add<UpdateUI>("Money").MoneyText = Add<Text>("MT");
        Add<ShopManager>("Shop");
        var p = Store();
        var store = (IStoreController)typeof(Purchaser).GetField("m_StoreController", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
        var paid = new PaidStore { buyer = p, products = store.products };
        p.OnInitialized(paid, paid);
        var buys = new (Action, int)[] { (p.Buy500, 500), (p.Buy1000, 1500), (p.Buy1500, 3000), (p.Buy2500, 5500) };
        foreach (var (buy, stars) in buys)
        {
            buy();
            Assert.True(PlayerPrefs.GetInt("Star") == stars && money.text == stars + " " && PlayerPrefs.GetInt("BuyAds") == 0);
        }
        p.BuyNoAds();
        Assert.Equal(1, PlayerPrefs.GetInt("BuyAds"));
        p.OnInitialized(null, null);
    }

    [Fact]
    public void ServicesManager_KeptOnceSignsInWhenOnlineAndShowsTheBoard()
    {
        Application.internetReachability = NetworkReachability.NotReachable;
        Assert.DoesNotContain("Authenticate", Log(() => { Add<ServicesManager>("Offline"); Tick(); }));
        Engine.Reset();
        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        Assert.Contains("NO Authenticate", Log(() => { Add<ServicesManager>("First"); Tick(); }));
        Add<ServicesManager>("Second");
        Load("BuildingMainMenu");
        Assert.Equal("First", UnityEngine.Object.FindObjectsOfType<ServicesManager>().Single().name);
        var add = Add<Additionally>("Menu");
        foreach (var (i, board) in new[] { (0, "AXE"), (1, "HUMMER"), (2, "PICK") })
        {
            add.LeaderboardButton(i);
            Assert.Equal("LEADERBOARD_ID_" + board, Social.shownLeaderboard);
        }
    }
}
