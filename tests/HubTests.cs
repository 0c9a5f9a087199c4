/* Hub (MainUI, MainUI2, prize wheel), the platform callbacks of Service, Service_HotDog and
 * Service_SuperDog, the back key in every scene, purchases and play services. */
using System;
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

/// <summary>
/// The class is also a store controller and extension provider, so the purchase test can hand
/// itself to Purchaser.OnInitialized.
/// </summary>
public class HubTests : World, IStoreController, IExtensionProvider
{
    /// <summary>
    /// Public and non-public, instance and static: the reflection lookups reach private fields such
    /// as rewards and m_StoreController.
    /// </summary>
    const BindingFlags All = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;
    static string Scene => UnityEngine.SceneManagement.SceneManager.GetActiveScene().name;
    static void Tick() => Engine.Tick(.02f);
    static T CameraWith<T>() where T : Component => MainCamera(typeof(T)).GetComponent<T>();
    static string[] Words(string s) => s.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    /// <summary>
    /// True when GameObject.Find returns an object for the name or path.
    /// </summary>
    static bool Shown(string path) => GameObject.Find(path);

    /// <summary>
    /// The first segment is searched by name in the whole scene; later ones with Transform.Find
    /// under the previous one. Any missing segment is created under its parent. Example:
    /// "Canvas/Information" makes Canvas, then Information inside it, if absent.
    /// </summary>
    static GameObject ObjectAt(string path) // the object at "a/b/c", made where missing
    {
        Transform t = null;
        foreach (var n in path.Split('/'))
        {
            var c = t ? t.Find(n) : GameObject.Find(n)?.transform;
            if (!c) (c = new GameObject(n).transform).SetParent(t);
            t = c;
        }
        return t.gameObject;
    }

    // As in the scene: each empty engine-typed field (GameObject, Text...) gets a child of its name.
    static T Fill<T>(T c) where T : Component
    {
        // Takes all instance fields, public or not, that are null and hold a GameObject or a
        // component type from the assembly that defines Text.
        foreach (var f in c.GetType().GetFields(All & ~BindingFlags.Static))
            if (f.GetValue(c) == null && (f.FieldType == typeof(GameObject) || f.FieldType.IsSubclassOf(typeof(Component)) && f.FieldType.Assembly == typeof(Text).Assembly))
            {
                // The child path is the component's object name plus the field name, e.g.
                // Money/MoneyText for UpdateUI at "Money".
                var g = ObjectAt(c.name + "/" + f.Name);
                // A Transform field gets the child's own transform instead of an added one, since
                // every object already has exactly one.
                f.SetValue(c, f.FieldType == typeof(GameObject) ? g : f.FieldType == typeof(Transform) ? g.transform : g.AddComponent(f.FieldType));
            }
        return c;
    }

    /// <summary>
    /// Finds or makes the object at name, adds T and fills its empty fields. Only then does set
    /// run, so set can replace what Fill put in.
    /// </summary>
    static T AddAt<T>(string name, Action<T> set = null) where T : Component
    {
        var c = Fill(ObjectAt(name).AddComponent<T>());
        set?.Invoke(c);
        return c;
    }

    /// <summary>
    /// Redirects Console output while a runs and returns what was written, so the tests can look
    /// for log lines.
    /// </summary>
    static string Log(Action a)
    {
        var (o, w) = (Console.Out, new System.IO.StringWriter());
        Console.SetOut(w);
        a();
        Console.SetOut(o);
        return w.ToString();
    }

    /// <summary>
    /// Adds the hub component T to a main camera together with Service, or the given service type.
    /// Fill wires its fields, and one tick runs Start.
    /// </summary>
    static T Hub<T>(Type service = null) where T : Component
    {
        var ui = Fill(MainCamera(service ?? typeof(Service), typeof(T)).GetComponent<T>());
        Tick();
        return ui;
    }

    /// <summary>
    /// The hub shows 120 coins in both texts. Each button message loads its paired scene.
    /// </summary>
    [Fact]
    public void MainUI_CoinsAndGameButtons()
    {
        Coin = 120;
        var ui = Hub<MainUI>();
        // The hub is kept across loads, so later SendMessage calls still reach it after each scene
        // change.
        UnityEngine.Object.DontDestroyOnLoad(ui.gameObject);
        Assert.True(ui.CoinShowText.text + ui.CoinPanText.text == "120120" && ui.CoinPanBtn.activeSelf);
        // Chunk(2) pairs each button message with the scene it loads.
        foreach (var g in Words("BuildingClickDown BuildingMainMenu RollingHotDogClick RollingHotDogMainScene LXZZClickDown LXZZ FirarmHeroClick FirearmHero SquareSprint EVVETRAMainMenu").Chunk(2))
        {
            Calls.Clear();
            ui.SendMessage(g[0]); Tick();
            // Scene name and call count are joined, e.g. "BuildingMainMenu3", so the Building
            // button makes three Service calls and the others two.
            Assert.Equal(g[1] + (g[1][0] == 'B' ? 3 : 2), Scene + Calls.Count); // its Service calls
        }
        ui.Cdkey();
        Assert.Equal("show_Ex_Dialog", Calls.Last());
    }

    /// <summary>
    /// Without payment SuperGog opens comment dialog 2, loads nothing and shows Game5Lock. After a
    /// paid callback it unlocks, sets TheRecordNumber[6] to 1 and loads SuperDogMainScene. With
    /// Video and Comment both "0" it goes straight through and hides CoinPanBtn.
    /// </summary>
    [Fact]
    public void MainUI_SuperDogLockAndFlags()
    {
        var ui = Hub<MainUI>();
        ui.SuperGogClickDown(); Tick();
        Assert.True(Calls.Contains("show_Cm_Dialog 2") && Scene == "" && ui.Game5Lock.activeSelf);
        ui.SendMessage("GetCmCallback", "true"); // paid
        ui.SuperGogClickDown(); Tick();
        Assert.True(!ui.Game5Lock.activeSelf && TheRecordNumber[6] == 1 && Scene == "SuperDogMainScene");
        Engine.Reset();
        Video = Comment = "0";
        ui = Hub<MainUI>();
        ui.SuperGogClickDown(); Tick();
        Assert.True(!ui.CoinPanBtn.activeSelf && !ui.Game5Lock.activeSelf && Scene == "SuperDogMainScene");
    }

    /// <summary>
    /// people while unpaid opens comment dialog 2 instead of a scene. SoundOn disables the music
    /// source and shows soundoff; SoundOff undoes both. After the comment reply "0", each button in
    /// the list loads its paired scene.
    /// </summary>
    [Fact]
    public void MainUI2_ButtonsSoundAndCoins()
    {
        var (m, music) = (Hub<MainManager>(typeof(Service_SuperDog)), AddAt<AudioSource>("Music"));
        (m.service, Coin) = (m.GetComponent<Service_SuperDog>(), 70);
        music.gameObject.AddComponent<MainTwoAudio>();
        m.people(); m.SoundOn(); Tick();
        Assert.True(m.cointext.text == "70" && Calls.Contains("show_Cm_Dialog 2") && Scene == "" && m.soundoff.activeSelf && !m.soundon.activeSelf && !music.enabled);
        m.SoundOff(); Tick();
        UnityEngine.Object.DontDestroyOnLoad(m.gameObject);
        Assert.True(!m.soundoff.activeSelf && music.enabled);
        m.service.GetValueOfCommentCallback("0");
        foreach (var g in Words("wxg SuperDogMainScene block chongchong gun chiji Knife 1.Home danggan donggan people buddyMenu").Chunk(2))
        {
            m.SendMessage(g[0]); Tick();
            Assert.Equal(g[1], Scene);
        }
    }

    /// <summary>
    /// Three slices with chances 3/6, 2/6 and 1/6 pay 100, 200 and 300. Slice 1's base is filled to
    /// its 2/6 chance.
    /// </summary>
    [Fact]
    public void PrizeWheel_StopsInTheDrawnSliceAndPays()
    {
        Hub<MainUI>();
        var part = Engine.Prefab(AddAt<RoulettePart>("Part").gameObject).GetComponent<RoulettePart>();
        var rewards = new RouletteUI.RewardData[3];
        AddAt<RouletteUI>("Roulette", r =>
        {
            UnityAction[] acts = { r.RewardOfAddCoinsOne, r.RewardOfAddCoinsTwo, r.RewardOfAddCoinsThree };
            // Probabilities are (3 - i)/6: 0.5, 1/3, 1/6, which sum to one.
            for (int i = 0; i < 3; i++) (rewards[i] = new RouletteUI.RewardData { probability = (3 - i) / 6f, subText = "+" + (i + 1) * 100, text = "coins", PartBasePrefab = part, action = new UnityEvent() }).action.AddListener(acts[i]);
            typeof(RouletteUI).GetField("rewards", All).SetValue(r, rewards);
        });
        var (spin, wheel) = (ObjectAt("StartSpinButton").GetComponent<Button>(), ObjectAt("rouletteRotaterBase").transform);
        Engine.Run(.5f);
        Assert.True(wheel.childCount == 6 && wheel.GetChild(1).Find("Base").GetComponent<Image>().fillAmount == 2 / 6f);
        spin.onClick.Invoke();
        Assert.Contains("show_Inter_Video_Ad 16", Calls);
        Engine.Run(8.6f);
        // Coins start at zero here, so Coin/100 - 1 picks the drawn reward. Example: 200 coins
        // means reward 1, whose slice spans accumulationProb*360 to (accumulationProb + 2/6)*360
        // degrees.
        var d = rewards[Coin / 100 - 1];
        Assert.InRange(wheel.localEulerAngles.z, d.accumulationProb * 360, (d.accumulationProb + d.probability) * 360);
        Assert.Equal(d.subText + " coins" + Coin, ObjectAt("RewardViewName").GetComponent<Text>().text + ObjectAt("CoinShowText").GetComponent<Text>().text);
        // The back button stays hidden for the rest of the spin and comes back 3.2 s later.
        Assert.True(!Shown("BackButton"));
        Engine.Run(3.2f);
        Assert.True(Shown("BackButton") && Shown("StartSpinButton"));
        int coins = Coin; // flag 0: spins at once
        VideoAppear = 0;
        Calls.Clear();
        spin.onClick.Invoke(); Engine.Run(8.6f);
        Assert.True(Calls.Count == 0 && Coin > coins);
    }

    /// <summary>
    /// UIType "2", NoTest "40" and AdLevel "3" map to the flags (1, 1, 2, 40, 3). Codes 1 to 10
    /// give 27500, the paid comment 5000, and the five pay callbacks 36500. The budan callback
    /// brings the total to 74000.
    /// </summary>
    [Fact]
    public void Service_FlagsPayCodesAndComment()
    {
        (UIType, NoTest, AdLevel) = ("2", "40", "3");
        var ui = Hub<MainUI>();
        var s = ui.GetComponent<Service>();
        s.CallUIType(); s.CallGetNoTest_BL(); s.CallShowAdsLevel();
        Assert.Equal((1, 1, 2, 40, 3), (VideoAppear, CommentAppear, UITpyeAppear, GetNoTest_BL, GetShowAdsLevel));
        ObjectAt("Canvas/Information").SetActive(false);
        // Buy1 is created so the check at the end can see it removed.
        ObjectAt("Canvas/MainMenuBackground/Shop/MainMenuShop(Clone)/Commodity1/Buy1");
        s.OpenInfo();
        Assert.True(Shown("Information"));
        for (int i = 1; i <= 10; i++) s.GetEx_ID(i + "");
        Assert.Equal("2750027500", ui.CoinShowText.text + ui.CoinPanText.text);
        s.CallComment(1); s.GetCmCallback("true"); // unpaid, then paid: 5000
        int[] add = { 500, 1000, 5000, 10000, 20000 };
        // c takes the new coin count after each pass, so each assertion checks just that pass's
        // amount.
        for (int i = 0, c = Coin; i < 5; c = Coin, i++)
        {
            s.SendMessage("CallPay" + (i + 1), 7); // unpaid
            s.GetPayCallback("true"); s.GetPayCallback("true"); // paid, then no order
            Assert.Equal(c + add[i], Coin);
        }
        s.CallBudan(); s.GetBudanCallback("3");
        s.GetEx_ID("0"); // an unknown code leaves the coins
        Assert.True(!Shown("Buy1") && TheRecordNumber[0] == 1 && Coin == 74000);
    }

    /// <summary>
    /// Videos 5, 7, 8, 9, 14 and 17 together give 500 coins, NumberTime 2 to 3, a bought shop item,
    /// 30 special points and money text "150 ". They also give a reward that is a multiple of five,
    /// stored under sglib_coins, with the bonus clip as the only sound.
    /// </summary>
    [Fact]
    public void Service_VideoRewardsReachTheirClasses()
    {
        var s = CameraWith<Service>();
        var bonus = AddAt<AudioManagerBuilding>("Audio", a => a.BonusSound = new AudioClip()).BonusSound;
        var money = AddAt<UpdateUI>("Money").MoneyText;
        AddAt<StarController>("Stars"); Tick();
        var (shop, score) = (AddAt<ShopHandler>("Shop", h => h.selectedItem = new ShopHandler.ShopItem()), AddAt<ScoreHandler>("Score"));
        AddAt<DashyCube.CoinManager>("CoinManager"); AddAt<SgLib.DailyRewardController>("Daily");
        var reward = AddAt<RewardUIManager>("Reward").rewardText;
        SetInt("NumberTime", 2); // counted in an earlier session
        foreach (var n in new[] { 5, 7, 8, 9, 14, 17 }) s.CallVideo(n);
        Assert.Equal((500, 3, true, 30, "150 "), (Coin, GetInt("NumberTime"), shop.selectedItem.Bought, score.specialPoints, money.text));
        int r = int.Parse(reward.text.Substring(1));
        Assert.True(r % 5 == 0 && GetInt(sglib_coins) == r && AudioSource.Played.Single() == bonus);
    }

    /// <summary>
    /// A paid comment and redeem codes 1 to 10 add 32500, the same 5000 + 27500 the Service test
    /// sees.
    /// </summary>
    static void CommentAndRedeem(GameObject cam)
    {
        int c = Coin;
        cam.SendMessage("CallComment", 1); cam.SendMessage("GetCmCallback", "true");
        for (int i = 1; i <= 10; i++) cam.SendMessage("GetEx_ID", i + "");
        Assert.Equal(c + 32500, Coin);
    }

    /// <summary>
    /// HotDog's four rewards give 1000 coins, NumberTime 3, 30 special points and both appear
    /// flags.
    /// </summary>
    [Fact]
    public void HotDogAndSuperDog_Callbacks()
    {
        var hd = CameraWith<Service_HotDog>();
        var score = AddAt<ScoreHandler>("Score");
        SetInt("NumberTime", 2); // counted in an earlier session
        foreach (var (g, r) in new[] { (0, 1), (3, 2), (5, 2), (6, 2) }) hd.CallVideo(g, r);
        Assert.Equal((1000, 3, 30, 1, 1), (Coin, GetInt("NumberTime"), score.specialPoints, VideoAppear, CommentAppear));
        CommentAndRedeem(hd.gameObject);
        Engine.Reset();
        var sd = CameraWith<Service_SuperDog>();
        (score, AddAt<PlayerLock>("2").isLock) = (AddAt<ScoreHandler>("Score"), true);
        // skinitem is static, so it is read before the calls and compared as one more.
        var (over, apple, skin) = (AddAt<GamePlayManager>("GamePlayManager").gameOverPanel, AddAt<GeneralFunction>("GeneralFunction").appleText, Service_SuperDog.skinitem);
        SetInt("CurrentChar", 2);
        // SuperDog's calls give 500 coins and one more skin. They also set Bill to 100, give 30
        // points and apple text "50", unlock PlayerLock "2", store "2" as something other than 1
        // (the default read is 1) and hide the game-over panel.
        foreach (var (g, r) in new[] { (0, 1), (1, 2), (3, 2), (4, 2), (7, 2), (8, 1), (8, 2) }) sd.CallVideo(g, r);
        Assert.Equal((500, skin + 1, 100, 30, "50"), (Coin, Service_SuperDog.skinitem, GetInt("Bill"), score.specialPoints, apple.text));
        Assert.True(!(ObjectAt("2").GetComponent<PlayerLock>().isLock || GetInt("2", 1) == 1 || over.activeSelf));
        CommentAndRedeem(sd.gameObject);
    }

    // The back key where Service.Start finds the `on` paths; `off` ones hidden after Start.
    static string BackKey(string scene, string on = "", string off = "", Action set = null)
    {
        Engine.Reset();
        // set and the on paths run before Service is added, so its Start sees them. The off paths
        // are hidden after that first tick.
        Load(scene);
        set?.Invoke();
        foreach (var p in Words(on)) ObjectAt(p);
        var s = CameraWith<Service>();
        Tick();
        foreach (var p in Words(off)) ObjectAt(p).SetActive(false);
        // The active scene after one more tick is returned, or the same scene where the key does
        // nothing.
        s.SendMessage("GameExit"); Tick(); // as the activity sends the back key
        return Scene;
    }

    /// <summary>
    /// Hubs stay and call gameExit. Building menus go to MainUI2 when UIType is "2" and destroy the
    /// kept tagged objects. Building levels return to their menu while the game over is shown.
    /// EVVETRA closes the shop first, and SuperDog levels return while the banner shows. Rolling
    /// closes the shop, or goes to MainUI when it is hidden.
    /// </summary>
    [Fact]
    public void BackKey_InEverySceneItNames()
    {
        const string menu = "Canvas/StartPanel/BackIslandImage/Image", level = "UICanvas/AnimatedPanel/GameOver UICanvas/GamePanel/AddHeart UICanvas/GamePanel/Text",
            evvetra = "MainCanvas/BackBtn rootShop/CharacterSelectionUI", rolling = "Canvas/ShopPanel Canvas/OtherPanel Hand Sausage";
        foreach (var hub in Words("MainUI MainUI2")) Assert.True(BackKey(hub) == hub && Calls.Contains("gameExit"));
        Assert.Equal("MainUI2", BackKey("BuildingMainMenu", menu, menu, () =>
        {
            UIType = "2";
            foreach (var t in Words("BuildAudio BuildService")) UnityEngine.Object.DontDestroyOnLoad(new GameObject(t) { tag = t }); // kept
        }));
        Assert.True(!Shown("BuildAudio") && !Shown("BuildService"));
        foreach (var n in "123") Assert.Equal("BuildingMainMenu", BackKey("Building_Level_" + n, level));
        Assert.Equal("BuildingMainMenu", BackKey("BuildingMainMenu", menu)); // back button shown: nothing
        Assert.Equal("Building_Level_1", BackKey("Building_Level_1", level, "GameOver")); // no game over: nothing
        Assert.Equal("EVVETRAMainMenu", BackKey("EVVETRAMainMenu", evvetra, "MainCanvas"));
        Assert.True(Shown("MainCanvas") && !Shown("CharacterSelectionUI"));
        Assert.Equal("MainUI MainUI MainUI MainUI", string.Join(" ", BackKey("EVVETRAMainMenu", evvetra), BackKey("LXZZ", "Canvas1/GameOver/GameEnd Canvas1/BackBtn"), BackKey("SuperDogMainScene"), BackKey("FirearmHero", "GUIs/MainMenuGUI GUIs/GameOverGUI", "GameOverGUI")));
        foreach (var l in Words("L1 L2 L3 L4 L5 L6 Paudium")) Assert.Equal("SuperDogMainScene", BackKey(l, "Canvas/Banner"));
        Assert.Equal("L1", BackKey("L1", "Canvas/Banner", "Banner")); // banner hidden: nothing
        Assert.Equal("RollingHotDogMainScene", BackKey("RollingHotDogMainScene", rolling, "OtherPanel Hand Sausage"));
        Assert.True(!Shown("ShopPanel") && Shown("OtherPanel") && Shown("Hand") && Shown("Sausage"));
        Assert.Equal("MainUI", BackKey("RollingHotDogMainScene", rolling, "ShopPanel"));
    }

    // The test is a paid store too: it hands each purchase to ProcessPurchase.
    Purchaser buyer;
    /// <summary>
    /// Before passing itself in, the test copies the products of the Purchaser's own store, so the
    /// Buy methods find their products.
    /// </summary>
    public ProductCollection products { get; set; }
    public void InitiatePurchase(Product product) => buyer.ProcessPurchase(new PurchaseEventArgs(product));

    /// <summary>
    /// Before a store exists, five purchases fail (Split gives one more piece than matches) and
    /// nothing is stored. With the test as store, 500 + 1000 + 1500 + 2500 = 5500 stars, and no-ads
    /// sets BuyAds 1.
    /// </summary>
    [Fact]
    public void Purchaser_UnpaidFailsAPaidStorePays()
    {
        var money = AddAt<UpdateUI>("Money").MoneyText;
        AddAt<ShopManager>("Shop");
        buyer = AddAt<Purchaser>("Purchaser");
        buyer.OnInitialized(null, null); // none left by an earlier run
        Tick();
        Action buy = () => { buyer.Buy500(); buyer.Buy1000(); buyer.Buy1500(); buyer.Buy2500(); };
        Assert.Equal(5, Log(() => { buyer.BuyNoAds(); buy(); }).Split("OnPurchaseFailed").Length - 1);
        Assert.True(GetInt("Star") == 0 && GetInt("BuyAds") == 0);
        products = ((IStoreController)typeof(Purchaser).GetField("m_StoreController", All).GetValue(null)).products;
        buyer.OnInitialized(this, this);
        buy();
        Assert.True(GetInt("Star") == 5500 && money.text == "5500 ");
        buyer.BuyNoAds();
        Assert.Equal(1, GetInt("BuyAds"));
    }

    /// <summary>
    /// Offline, no authentication is attempted. Online, the first manager logs "NO Authenticate"
    /// and stays the instance after a scene load, despite a second one. Leaderboard buttons 0 to 2
    /// show the AXE, HUMMER and PICK boards.
    /// </summary>
    [Fact]
    public void ServicesManager_SignsInAndShowsBoards()
    {
        Application.internetReachability = NetworkReachability.NotReachable;
        Assert.DoesNotContain("Authenticate", Log(() => { AddAt<ServicesManager>("Offline"); Tick(); }));
        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        Engine.Reset();
        Assert.Contains("NO Authenticate", Log(() => { AddAt<ServicesManager>("First"); Tick(); }));
        AddAt<ServicesManager>("Second");
        Load("BuildingMainMenu");
        Assert.Equal("First", ServicesManager.Instance.name);
        var add = AddAt<Additionally>("Menu");
        for (int i = 0; i < 3; i++)
        {
            add.LeaderboardButton(i);
            Assert.Equal("LEADERBOARD_ID_" + Words("AXE HUMMER PICK")[i], GooglePlayGames.PlayGamesPlatform.shownLeaderboard);
        }
    }
}
