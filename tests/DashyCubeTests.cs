/*
 * DashyCube (EVVETRAMainMenu), its scene built as the scene holds it: play in its three modes, game
 * over and restart, power-ups and obstacles, coins and characters.
 */
using System.Linq;
using DashyCube;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// Each test starts from the EVVETRAMainMenu scene that the constructor loads and Build fills. The
/// fields below point into that scene, and Build replaces them on every load of it.
/// </summary>
public class DashyCubeTests : World
{
    /// <summary>
    /// Obstacles are the four prefab names the tests treat as deadly and whose x positions Newest
    /// scans. Powers are the five power-up names that All(Powers) counts.
    /// </summary>
    static readonly string[] Obstacles = { "Stone", "StoneColumn", "BarGroup", "FloatStone" },
        Powers = { "SuperPower", "SlowPower", "GlassesPower", "MagnetPower", "CoinPower" };
    /// <summary>
    /// One prefab per name in Obstacles, Powers and the seven extra names: 16 in all. Build hands
    /// them to the ObjectPool, so pooled objects carry these names.
    /// </summary>
    readonly GameObject[] prefabs;
    EvveTraGameManager gm;
    EvveTraUIManager ui;
    PlayerController player;
    DashyCube.SoundManager sound;
    Service service;
    GameObject back, lockIcon;

    public DashyCubeTests()
    {
        prefabs = Obstacles.Concat(Powers).Concat(new[] { "ShortSheet", "LongSheet", "Chain", "Diamond", "Boss", "GlassesLine", "SuctionArea" })
            .Select(n => Engine.Prefab(new GameObject(n))).ToArray();
        // Every prefab gets a Collider2D so Touch can pass it to OnTriggerEnter2D; FloatStone,
        // GlassesPower, MagnetPower and both sheets also get their controller.
        foreach (var p in prefabs)
        {
            p.AddComponent<Collider2D>();
            if (p.name == "FloatStone") p.AddComponent<FloatStoneController>();
            if (p.name == "GlassesPower") p.AddComponent<GlassesPower>();
            if (p.name == "MagnetPower") p.AddComponent<MagnetPowerController>();
            if (p.name.EndsWith("Sheet")) p.AddComponent<SheetController>();
        }
        // Build runs on every load of EVVETRAMainMenu, including the reload in CoinsAndCharacters.
        // Play relies on it to find a new gm after RestartGame.
        SceneManager.sceneLoaded += (s, m) => { if (s.name == "EVVETRAMainMenu") Build(); };
        Load("EVVETRAMainMenu");
    }

    // Unloading the scene runs OnDisable, which drops the manager from the static events; then
    // World checks the logged exceptions.
    public override void Dispose()
    {
        Load("");
        base.Dispose();
    }

    /// <summary>
    /// Creates the scene's named objects, then wires the game manager and adds the UI manager last.
    /// </summary>
    void Build()
    {
        service = MainCamera(typeof(Service)).GetComponent<Service>();
        var canvas = new GameObject("MainCanvas");
        back = Child(canvas, "BackBtn");
        // The Lock object sits at rootShop/CharacterSelectionUI/Lock; the CharacterScroller gets
        // it so CoinsAndCharacters can watch whether it is shown.
        lockIcon = Child(Child(new GameObject("rootShop"), "CharacterSelectionUI"), "Lock");
        new GameObject("BoundaryController").AddComponent<BoundaryController>();
        new GameObject("ObjectPool").AddComponent<ObjectPool>().objectPrefabs = prefabs;
        new GameObject("ScoreManager").AddComponent<ScoreManager>();
        new GameObject("CoinManager").AddComponent<CoinManager>();
        new GameObject("CharacterScroller").AddComponent<CharacterScroller>().lockIcon = lockIcon;
        sound = new GameObject("SoundManager").AddComponent<DashyCube.SoundManager>();
        sound.background = new AudioClip();
        sound.gameOver = new AudioClip();
        sound.powerUp = new AudioClip();
        player = new GameObject("Player") { tag = "Player" }.AddComponent<PlayerController>();
        player.gameObject.AddComponent<Collider2D>();
        var go = new GameObject("GameManager");
        // The GameManager object stays inactive while its fields are set, so its Awake and
        // OnEnable only run once player, service and BackBtn are in place.
        go.SetActive(false);
        gm = go.AddComponent<EvveTraGameManager>();
        gm.playerController = player;
        gm.service = service;
        gm.BackBtn = back;
        go.SetActive(true);
        ui = canvas.AddComponent<EvveTraUIManager>();
    }

    /// <summary>
    /// Makes a new object with the given name under parent and returns it, so paths such as
    /// MainCanvas/BackBtn exist as the scene has them.
    /// </summary>
    static GameObject Child(GameObject parent, string name)
    {
        var c = new GameObject(name);
        c.transform.SetParent(parent.transform);
        return c;
    }

    static GameObject[] All(params string[] names) => UnityEngine.Object.FindObjectsOfType<GameObject>().Where(g => names.Contains(g.name)).ToArray();
    /// <summary>
    /// Largest x among the obstacle objects, i.e. the furthest-placed obstacle. LINQ Max throws
    /// when no obstacle exists.
    /// </summary>
    static float Newest() => All(Obstacles).Max(o => o.transform.position.x);
    /// <summary>
    /// The x of entry i of the boundary's border list; the tests read entries 0 and 2.
    /// </summary>
    static float Border(int i) => BoundaryController.Instance.border[i].x;
    static Collider2D Collider2DOf(GameObject go) => go.GetComponent<Collider2D>();
    /// <summary>
    /// Calls target's OnTriggerEnter2D with by's collider, as an overlap would. SendMessage reaches
    /// every component on target that has the method.
    /// </summary>
    void Touch(GameObject target, GameObject by) => target.SendMessage("OnTriggerEnter2D", Collider2DOf(by));
    /// <summary>
    /// Pulls an object of the named type from the pool and puts it at (x, y, 0).
    /// </summary>
    GameObject Take(string name, float x, float y)
    {
        var o = ObjectPool.Instance.GetObjectForType(name, true);
        o.transform.position = new Vector3(x, y, 0);
        return o;
    }

    /// <summary>
    /// Holds mouse button 0 for one 0.02 s frame, releases it, then runs one second so the dash and
    /// any spawning finish before the caller asserts.
    /// </summary>
    void Tap()
    {
        Input.SetMouseButton(0, true);
        Engine.Tick(0.02f);
        Input.SetMouseButton(0, false);
        Engine.Run(1f);
    }

    /// <summary>
    /// Play waits in Prepare until a mode is chosen. Mode 0 starts music and hides the back button,
    /// and each tap lands the player 1.2 past the next obstacle. Example: with Border(0) at 0, the
    /// first obstacle is at 4.5 or 5.5, and after a tap the player is at 5.7 or 6.7.
    /// </summary>
    [Fact]
    public void Play()
    {
        Engine.Tick(0.02f);
        Assert.Equal(EvveTraGameState.Prepare, gm.GameState);
        ui.SelectMode(0);
        Assert.Equal(EvveTraGameState.Playing, gm.GameState);
        Assert.True(sound.music.isPlaying);
        Assert.False(back.activeSelf);
        Engine.Tick(0.02f);
        float first = Newest();
        Assert.Contains(first - (Border(0) + 0.5f), new[] { 4f, 5f });
        Tap();
        Assert.Equal(first + 1.2f, player.transform.position.x, 3);
        Assert.Contains(Newest() - first, new[] { 4f, 5f });

        // GameCount is static and lasts across tests, so the check compares it with its value
        // before the death rather than with a fixed number.
        int games = EvveTraGameManager.GameCount;
        // Touching any obstacle ends the game: interstitial ad call, music off, game-over clip
        // played, one more game counted, back button shown.
        Touch(player.gameObject, All(Obstacles)[0]);
        Assert.Contains("show_Inter_Ad", AndroidActivity.Calls);
        Assert.False(sound.music.isPlaying);
        Assert.Contains(sound.gameOver, AudioSource.Played);
        Assert.Equal(games + 1, EvveTraGameManager.GameCount);
        Assert.True(back.activeSelf);

        // RestartGame is expected to reload the scene, so gm becomes the new manager that Build
        // made. Play resumes without another SelectMode, with a single milestone.
        var old = gm;
        gm.RestartGame();
        Engine.Run(0.1f);
        Assert.NotSame(old, gm);
        Assert.Equal(EvveTraGameState.Playing, gm.GameState);
        Assert.Single(player.MileStoneList);
        gm.BackToMainUI();
        Engine.Tick(0.02f);
        Assert.Equal("MainUI", SceneManager.GetActiveScene().name);
    }

    /// <summary>
    /// With coinFrequency 1, every obstacle gets one Diamond at its x. The diamond sits at y 0.3 to
    /// 4.8, at least 0.7 below each raised stone, and at least 1.3 above a grounded Stone or 4.3
    /// above a grounded StoneColumn. Example: a StoneColumn at y 0 leaves the diamond between 4.3
    /// and 4.8.
    /// </summary>
    [Fact]
    public void Mode0LaysEachObstacleWithItsMilestoneChainAndDiamondInTheGap()
    {
        gm.coinFrequency = 1;
        ui.SelectMode(0);
        Engine.Tick(0.02f);
        float x = Newest();
        for (int i = 0; i < 25; i++)
        {
            // One obstacle can be several stones sharing an x; those at the newest x form the
            // current obstacle.
            var parts = All(Obstacles).Where(o => o.transform.position.x == x).ToArray();
            // StartsWith("Stone") takes in both Stone and StoneColumn. Each raised one must have a
            // Chain at exactly its position.
            var raised = parts.Where(o => o.transform.position.y > 0 && o.name.StartsWith("Stone")).ToArray();
            var chains = All("Chain").Where(c => c.transform.position.x == x).ToArray();
            Assert.Equal(raised.Select(o => o.transform.position), chains.Select(c => c.transform.position));
            float d = Assert.Single(All("Diamond"), c => c.transform.position.x == x).transform.position.y;
            Assert.InRange(d, 0.3f, 4.8f);
            // The 1e-4 margin lets values that sit right on the limit pass despite float rounding.
            foreach (var p in raised) Assert.True(d <= p.transform.position.y - 0.7f + 1e-4f);
            foreach (var p in parts.Where(o => o.transform.position.y <= 0 && o.name.StartsWith("Stone")))
                Assert.True(d >= p.transform.position.y + (p.name == "Stone" ? 1.3f : 4.3f) - 1e-4f);
            Tap();
            Assert.Equal(x + 1.2f, player.transform.position.x, 3);
            Assert.Contains(Newest() - x, new[] { 4f, 5f });
            x = Newest();
        }
        // powerUpFrequency is left as the scene sets it, and 25 taps place no power-up.
        Assert.Empty(All(Powers));
    }

    /// <summary>
    /// coinFrequency 0 removes the diamonds, and powerUpFrequency 1 offers a power-up each time.
    /// powerMax 2 stops them after two, so five taps leave exactly two, with PowerCount matching.
    /// </summary>
    [Fact]
    public void Mode0PowerUpsStopAtPowerMax()
    {
        gm.coinFrequency = 0;
        gm.powerUpFrequency = 1;
        gm.powerMax = 2;
        ui.SelectMode(0);
        Engine.Tick(0.02f);
        for (int i = 0; i < 5; i++) Tap();
        var powers = All(Powers);
        Assert.Equal(2, powers.Length);
        Assert.Equal(2, gm.PowerCount);
        Assert.Empty(All("Diamond"));
    }

    /// <summary>
    /// Mode 1 sets the player at Border(0)+0.65 with the single milestone 7. Over 300 frames of
    /// 0.05 s (15 s), sheets come in waves, counted whenever SheetCount rises. A wave has at most
    /// three sheets, each in its own slot 1, 2 or 3 left of Border(2), at y 0.39 to 7.5. A still
    /// sheet has one active Chain child 1 above it; a moving sheet has none.
    /// </summary>
    [Fact]
    public void Mode1DropsWavesOfSheetsAtDistinctSlotsMovingOrChained()
    {
        ui.SelectMode(1);
        Assert.Equal(Border(0) + 0.65f, player.transform.position.x, 3);
        Assert.Equal(new[] { 7f }, player.MileStoneList);
        int waves = 0, last = 0;
        for (int i = 0; i < 300; i++)
        {
            Engine.Tick(0.05f);
            var sheets = All("ShortSheet", "LongSheet");
            if (gm.SheetCount > last) waves++;
            last = gm.SheetCount;
            Assert.Equal(sheets.Length, gm.SheetCount);
            Assert.InRange(sheets.Length, 0, 3);
            Assert.Equal(sheets.Length, sheets.Select(s => s.transform.position.x).Distinct().Count());
            foreach (var s in sheets)
            {
                Assert.Contains(Border(2) - s.transform.position.x, new[] { 1f, 2f, 3f });
                Assert.InRange(s.transform.position.y, 0.39f, 7.5f);
                var chain = s.transform.Cast<Transform>().Where(c => c.name == "Chain" && c.gameObject.activeSelf).ToArray();
                Assert.Equal(s.GetComponent<SheetController>().isMove ? 0 : 1, chain.Length);
                foreach (var c in chain) Assert.Equal(s.transform.position.y + 1, c.position.y, 3);
            }
        }
        Assert.True(waves >= 3);
        // Two StoneColumns stand 0.2 right of Border(2), at y 0 and y 4.
        Assert.Equal(new[] { 0f, 4f }, All("StoneColumn").Where(c => c.transform.position.x == Border(2) + 0.2f).Select(c => c.transform.position.y).OrderBy(y => y));
    }

    /// <summary>
    /// Mode 2 keeps one Boss at (Border(2)-1, 7.5) and makes it the player's only target. After
    /// RestartGame the mode, the milestone 7 and a single boss target come back.
    /// </summary>
    [Fact]
    public void Mode2KeepsOneBossInTheTargetsAndRestartKeepsTheMode()
    {
        ui.SelectMode(2);
        Engine.Run(2f);
        var boss = Assert.Single(All("Boss"));
        Assert.Equal(new Vector3(Border(2) - 1f, 7.5f, 0), boss.transform.position);
        Assert.Equal(boss.transform, Assert.Single(player.TargetList));
        gm.RestartGame();
        Engine.Run(1f);
        Assert.Equal(EvveTraGameState.Playing, gm.GameState);
        Assert.Equal(new[] { 7f }, player.MileStoneList);
        Assert.Equal(Assert.Single(All("Boss")).transform, Assert.Single(player.TargetList));
    }

    /// <summary>
    /// Diamonds and chains don't kill. The sheet's collider is on a child without its own
    /// controller and still kills. A second obstacle touch after death adds no game and no second
    /// ad: Assert.Single counts exactly one matching call.
    /// </summary>
    [Fact]
    public void OnlyObstaclesKillAndOnlyOnce()
    {
        ui.SelectMode(0);
        Engine.Tick(0.02f);
        int games = EvveTraGameManager.GameCount;
        Touch(player.gameObject, Take("Diamond", 0, 0));
        Touch(player.gameObject, Take("Chain", 0, 0));
        Assert.False(player.IsDie);
        var sheet = Take("LongSheet", 0, 0);
        Child(sheet, "Part").AddComponent<Collider2D>();
        Touch(player.gameObject, sheet.transform.GetChild(0).gameObject);
        Assert.True(player.IsDie);
        Touch(player.gameObject, All(Obstacles)[0]);
        Assert.Equal(games + 1, EvveTraGameManager.GameCount);
        Assert.Single(AndroidActivity.Calls, "show_Inter_Ad");
    }

    /// <summary>
    /// powerUpFrequency 0 keeps pooled power-ups out. PowerCount 1 stands for the one glasses
    /// power-up taken by hand, and it drops to 0 when the power ends.
    /// </summary>
    [Fact]
    public void PowerUpsAndObstacles()
    {
        gm.powerUpFrequency = 0;
        ui.SelectMode(0);
        Engine.Tick(0.02f);
        gm.PowerCount = 1;
        var glasses = Take("GlassesPower", 1, 2);
        Touch(glasses, player.gameObject);
        Assert.True(player.IsGlasses);
        Assert.Contains(sound.powerUp, AudioSource.Played);
        var line = Assert.Single(All("GlassesLine"));
        // After the tap the line sits 0.5 above the player. It is still shown about 4.5 s after
        // pickup (the tap's 1.02 s plus 3.5 s) and gone one second later.
        Tap();
        Assert.Equal(player.transform.position + new Vector3(0, 0.5f, 0), line.transform.position);
        Engine.Run(3.5f);
        Assert.True(line.activeSelf);
        Engine.Run(1f);
        Assert.False(line.activeSelf || glasses.activeSelf || player.IsGlasses);
        Assert.Equal(0, gm.PowerCount);

        // A new gear turns to 150 degrees about z in one second; precision 0 rounds the angle.
        var gear = new GameObject("Gear").AddComponent<GearController>();
        Engine.Run(1f);
        Assert.Equal(150f, gear.transform.eulerAngles.z, 0);
    }

    /// <summary>
    /// PowerCount 2 stands for both magnets. An obstacle touching a magnet does nothing; the
    /// player's touch turns the magnet on, and its SuctionArea sits at player + (0.7, 0.35). Death
    /// turns off the area, the first magnet and the flag. The second magnet, touched while the
    /// power was on, stays out and is still counted, leaving PowerCount at 1.
    /// </summary>
    [Fact]
    public void MagnetEndsAtDeathAndAPickupWaitsWhileItsPowerIsOn()
    {
        ui.SelectMode(0);
        Engine.Tick(0.02f);
        gm.PowerCount = 2;
        var magnet = Take("MagnetPower", 1, 2);
        var second = Take("MagnetPower", 2, 2);
        Touch(magnet, All(Obstacles)[0]);
        Assert.False(player.IsMagnet);
        Touch(magnet, player.gameObject);
        Touch(second, player.gameObject);
        Engine.Tick(0.02f);
        var area = Assert.Single(All("SuctionArea"));
        Assert.Equal(player.transform.position + new Vector3(0.7f, 0.35f, 0), area.transform.position);
        Touch(player.gameObject, All(Obstacles)[0]);
        Engine.Run(0.1f);
        Assert.False(area.activeSelf || magnet.activeSelf || player.IsMagnet);
        Assert.True(second.activeSelf);
        Assert.Equal(1, gm.PowerCount);
    }

    /// <summary>
    /// Over 200 frames (4 s) the far stone's y ranges between about 0.44..0.5 and 5..5.06.
    /// </summary>
    [Fact]
    public void FloatStoneMovesBetweenItsBoundsShakesAndGoesBackSixUnitsBehind()
    {
        ui.SelectMode(0);
        Engine.Tick(0.02f);
        // A tap dashes the player 2.89 or 3.89 on.
        var stone = Take("FloatStone", player.transform.position.x - 3.5f, 2);
        var near = Take("FloatStone", player.transform.position.x - 2, 2);
        float low = 9, high = -9;
        for (int i = 0; i < 200; i++)
        {
            Engine.Tick(0.02f);
            low = Mathf.Min(low, stone.transform.position.y);
            high = Mathf.Max(high, stone.transform.position.y);
        }
        Assert.InRange(low, 0.44f, 0.5f);
        Assert.InRange(high, 5f, 5.06f);
        // After the jitter the next frame moves 0.06 in y, i.e. 3 units per second at 0.02 s a
        // frame.
        var start = stone.transform.position;
        Touch(stone, player.gameObject);
        // It jitters within 0.1 for 0.15 s, back at its start at the end, then moves on.
        for (int i = 0; stone.transform.position != start || i == 0; i++)
        {
            Engine.Tick(0.02f);
            Assert.True((stone.transform.position - start).magnitude <= 0.1f && i < 9);
        }
        Engine.Tick(0.02f);
        Assert.Equal(0.06f, Mathf.Abs(stone.transform.position.y - start.y), 3);
        // A dash of 2.89 or 3.89 leaves the far stone 6.39 or 7.39 behind and the near one 4.89 or
        // 5.89. Only the far stone is past six units, so only it goes.
        Tap();
        Assert.False(stone.activeSelf);
        Assert.True(near.activeSelf);
    }

    /// <summary>
    /// Video 13 pays 50 coins, and the count survives a reload of the scene. Build has by then
    /// pointed lockIcon at the new scene's Lock. With Service.ce set to Character3 the lock shows;
    /// video 12 hides it and stores Character3 as 1.
    /// </summary>
    [Fact]
    public void CoinsAndCharacters()
    {
        service.CallVideo(13);
        Assert.Equal(50, CoinManager.Instance.Coins);
        Load("EVVETRAMainMenu");
        Assert.Equal(50, CoinManager.Instance.Coins);
        Service.ce = "Character3";
        Assert.True(lockIcon.activeSelf);
        service.CallVideo(12);
        Assert.False(lockIcon.activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("Character3"));
    }

    /// <summary>
    /// Only the second argument 2 pays: game 2 on HotDog, game 4 on HotDog and game 2 on SuperDog
    /// add 50 each, 150 in all.
    /// </summary>
    [Fact]
    public void HotDogAndSuperDogVideosOfGames2And4PayCoins()
    {
        var hotDog = service.gameObject.AddComponent<Service_HotDog>();
        var superDog = service.gameObject.AddComponent<Service_SuperDog>();
        hotDog.CallVideo(2, 1);
        Assert.Equal(0, CoinManager.Instance.Coins);
        hotDog.CallVideo(2, 2);
        hotDog.CallVideo(4, 2);
        superDog.CallVideo(2, 2);
        Assert.Equal(150, CoinManager.Instance.Coins);
    }
}
