/* The Building game (BuildingMainMenu, Building_Level_1..3): menu, tool shop, level start and belt,
 * swing and hit, score and stars, game over and continue, each driven through the game's own code. */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using IT = ItemController.ItemType;
using ST = ToolController.SceneType;

public class BuildingTests : World
{
    BuildingMenuController menu; Additionally add; ScrollSnapRect pages; CreateShop shops; UpdateMiniTool[] minis = new UpdateMiniTool[3];
    BuildingGameManager gm; ScoreController score; StarController stars; Tool tool;

    public BuildingTests()
    {
        ShopManager.UpdateUI = ShopManager.DownAnimation = AnimationController.ChangeMiniTool = BuildingGameManager.OnContinue = Service._UpdateUI = null;
        ScrollSnapRect.CurrentPage = 0;
    }

    static GameObject Go(string name, GameObject parent = null, bool on = true, string tag = "Untagged")
    {
        var go = new GameObject(name) { tag = tag };
        go.transform.SetParent(parent?.transform, false);
        go.SetActive(on);
        return go;
    }

    // Sets the public fields of go's scripts: clips and inactive objects named after the field,
    // components of go or of new child objects.
    static GameObject Fill(GameObject go)
    {
        foreach (var c in go.GetComponents<MonoBehaviour>())
            foreach (var f in c.GetType().GetFields().Where(f => !f.IsStatic))
                f.SetValue(c, f.FieldType == typeof(AudioClip) ? new AudioClip { name = f.Name } : f.FieldType == typeof(GameObject) ? Go(f.Name, go, false)
                    : f.FieldType.IsSubclassOf(typeof(Component)) ? go.GetComponent(f.FieldType) ?? Go(f.Name, go).AddComponent(f.FieldType) : f.GetValue(c));
        return go;
    }

    static void Audio() => Fill(Go("Audio", null, true, "BuildAudio").AddComponent<AudioManagerBuilding>().gameObject);
    static string[] Played() => AudioSource.Played.Select(c => c.name).ToArray();

    // BuildingMainMenu: kept audio and services; the camera with Service, the menu and the shop manager;
    // the canvas with the back button, the pages, a mini tool image per page and the shop parent.
    void Menu()
    {
        Load("BuildingMainMenu");
        if (!AudioManagerBuilding.Instance) Audio();
        if (!GameObject.FindWithTag("BuildService")) Object.DontDestroyOnLoad(Go("Services", null, true, "BuildService"));
        var canvas = Go("Canvas");
        Go("Image", Go("BackIslandImage", Go("StartPanel", canvas))).AddComponent<Button>();
        var cam = Fill(MainCamera(typeof(Animator), typeof(AnimationController), typeof(BuildingMenuController), typeof(Additionally), typeof(ShopManager), typeof(UpdateUI), typeof(CreateShop), typeof(Service)));
        (menu, add, shops) = (cam.GetComponent<BuildingMenuController>(), cam.GetComponent<Additionally>(), cam.GetComponent<CreateShop>());
        (shops.ShopPanent, shops.ShopPrefabs) = (Go("ShopParent", canvas).transform, new[] { Shop(), Shop(), Shop() });
        pages = Go("Scroll", canvas).AddComponent<ScrollSnapRect>();
        pages.container = Go("Pages", canvas).AddComponent<RectTransform>();
        for (int i = 0; i < 3; i++)
        {
            Go("Page", pages.container.gameObject);
            minis[i] = Go("Mini", canvas).AddComponent<UpdateMiniTool>();
            minis[i].CurrentToolType = (UpdateMiniTool.ToolType)i;
            Fill(minis[i].gameObject);
        }
        Engine.Tick(0.02f);
    }

    // A shop page prefab: three items priced 0, 30 and 100, a BuyButton with its icon for each.
    static GameObject Shop()
    {
        var s = Engine.Prefab(Go("Shop", null, true, "Shop")).AddComponent<ItemShop>();
        (s.ItemsList, s.BoughtIcon, s.BuyIcon) = (new List<Item>(), new Sprite { name = "bought" }, new Sprite { name = "buy" });
        for (int i = 0; i < 3; i++)
        {
            s.ItemsList.Add(new Item { Id = i, Price = new[] { 0, 30, 100 }[i] });
            var b = Go("Buy", s.gameObject).AddComponent<BuyButton>();
            b.ItemId = i;
            Fill(b.gameObject);
        }
        return s.gameObject;
    }

    BuyButton[] Buttons()
    {
        shops.Create();
        Engine.Tick(0.02f);
        return ItemShop.Instance.GetComponentsInChildren<BuyButton>();
    }

    static SpawnController.SpawnObject Spawn(string name, float min) =>
        new SpawnController.SpawnObject { SpawGameObject = Engine.Prefab(Go(name, null, true, name)), MinSpawnProbability = min, MaxSpawnProbability = 99 };

    // Building_Level_n: the camera holds Service and the game's controllers; the UI canvas; the tool
    // above the belt at the origin, looking down with its right along -z; a spawner of stumps far off.
    void Level(int n, ST scene = ST.Chop)
    {
        Load("Building_Level_" + n);
        if (!AudioManagerBuilding.Instance) Audio();
        var ui = Go("UICanvas");
        var cam = Fill(MainCamera(typeof(Service), typeof(BuildingGameManager), typeof(TimeController), typeof(ScoreController), typeof(StarController)));
        (gm, score, stars) = (cam.GetComponent<BuildingGameManager>(), cam.GetComponent<ScoreController>(), cam.GetComponent<StarController>());
        (gm.LevelNumber, gm.CurrentToolType, gm.BackgroundMaterial, gm.ConveyorMoveSpeed) = (n, (BuildingGameManager.ToolType)(n - 1), new Material(), 1);
        (gm.CrackObjects, stars.adsButtons) = (new[] { Go("Crack", null, false), Go("Crack", null, false) }, new[] { Go("Ad"), Go("Ad"), Go("Ad") });
        gm.HeartObject.AddComponent<Animator>();
        gm.GamePanel = Go("GamePanel", ui);
        gm.GameOverPanel = Go("GameOver", Go("AnimatedPanel", ui), false);
        (gm.AddHeartBtn, gm.timetext) = (Go("AddHeart", gm.GamePanel), Go("Text", gm.GamePanel).AddComponent<Text>());
        gm._EventSystem.SetActive(true);
        (gm.spawn = gm.SpawnController.gameObject).transform.position = new Vector3(0, 0, 30);
        (gm.SpawnController.SpawnTransform, gm.SpawnController.Item, gm.SpawnController.MinSpawnTime) = (gm.spawn.transform, new[] { Spawn("Stump", 0) }, 1);
        var t = Go("Tool");
        t.transform.position = new Vector3(0, 3, 0);
        t.transform.rotation = Quaternion.Euler(90, 90, 0);
        gm.ToolAnim = t.AddComponent<Animator>();
        tool = t.AddComponent<Tool>();
        Fill(t.AddComponent<ToolController>().gameObject);
        (tool.ToolController.CurrentSceneType, tool.ToolController.CutMaterial, tool.ToolController.EnablePerfectEffect) = (scene, new Material[3], true);
        Engine.Tick(0.02f);
    }

    // A belt item of that type at z, with its renderer, collider, rigidbody and hidden broken version.
    static ItemController Item(IT type, float z = 0)
    {
        var go = Go(type.ToString(), null, false);
        go.transform.position = new Vector3(0, 0, z);
        go.AddComponent<BoxCollider>();
        go.AddComponent<MeshRenderer>();
        go.AddComponent<Rigidbody>();
        go.AddComponent<ItemController>().CurrentItemType = type;
        Fill(go).SetActive(true);
        return go.GetComponent<ItemController>();
    }

    void Swipe(float dx)
    {
        pages.OnPointerDown(new PointerEventData { position = new Vector2(500, 0) });
        pages.OnPointerUp(new PointerEventData { position = new Vector2(500 + dx, 0) });
    }

    [Fact]
    public void MenuSetsSoundSwipesPlaysThePageLevelExitsAndGoesBack()
    {
        PlayerPrefs.SetInt("Sounds", 1);
        Menu();
        var a = AudioManagerBuilding.Instance;
        add.MusicButton();
        Assert.Equal((true, true, true, true), (a.SoundSource.mute, add.SoundImage.enabled, a.MusicSource.mute, add.MusicImage.enabled));
        add.SoundButton();
        Assert.False(a.SoundSource.mute || add.SoundImage.enabled);
        Audio();
        Engine.Tick(0.02f);
        Assert.Single(Object.FindObjectsOfType<AudioManagerBuilding>());
        foreach (var dx in new[] { -300, -300, 100, -20 }) Swipe(dx);
        add.LoadLevel();
        Engine.Tick(0.02f);
        Assert.Equal("Building_Level_2", SceneManager.GetActiveScene().name);
        add.Exit();
        Assert.True(a && Application.quitRequested);
        AndroidActivity.UIType = "2";
        Menu();
        menu.BackToMainUI();
        Engine.Tick(0.02f);
        Assert.Equal("MainUI2", SceneManager.GetActiveScene().name);
        Assert.False(a || GameObject.FindWithTag("BuildService"));
    }

    [Fact]
    public void MenuShowsTheLastAndBestScoreEachLevelSaved()
    {
        foreach (int points in new[] { 12, 3 })
        {
            Level(2);
            for (int i = 0; i < points; i++) score.AddScore(1);
            gm.GameOver();
        }
        Menu();
        Assert.Equal(("3", "12", "0", "50 "), (menu.LastScoreHummer.text, menu.BestScoreHummer.text, menu.BestScoreAxe.text, menu.StarText.text));
    }

    [Fact]
    public void ShopBuysWithStarsThenUsesTheBoughtToolAndKeepsItBought()
    {
        Menu();
        Swipe(-300);
        var b = Buttons()[1];
        Assert.Equal("buy", b.ButtonIcon.sprite.name);
        b.ButItem();
        Assert.Equal((20, "20 ", "bought", "BonusSound"), (PlayerPrefs.GetInt("Star"), Object.FindObjectOfType<UpdateUI>().MoneyText.text, b.ButtonIcon.sprite.name, Played().Single()));
        b.ButItem();
        Assert.Equal((1, "1", "0", true), (PlayerPrefs.GetInt("Hammers"), minis[1].ToolImage.sprite.name, minis[0].ToolImage.sprite.name, Object.FindObjectOfType<AnimationController>().PanelAnim.GetBool("Down")));
        Engine.Run(0.52f);
        Assert.False(b);
        Assert.Equal("bought", Buttons()[1].ButtonIcon.sprite.name);
    }

    [Fact]
    public void TooFewStarsShowAToastOrAskForTheVideoThatUnlocksTheItem()
    {
        AndroidActivity.Video = "0";
        Menu();
        Buttons()[2].ButItem();
        Assert.Equal("金币不足", AndroidActivity.Toasts.Single());
        AndroidActivity.Video = "1";
        var b = Buttons()[2];
        Assert.Equal("buy", b.ButtonIcon.sprite.name);
        b.ButItem();
        Assert.Contains("show_Inter_Video_Ad 3", AndroidActivity.Calls);
        Assert.Equal(new[] { false, false, true }, ItemShop.Instance.ItemsList.Select(i => i.Bought));
        Assert.Equal(("bought", 50, "BonusSound"), (b.ButtonIcon.sprite.name, PlayerPrefs.GetInt("Star"), Played().Last()));
    }

    [Fact]
    public void LevelLoadsItsBackgroundAndToolAndTheBeltLoops()
    {
        PlayerPrefs.SetInt("Hammers", 3);
        Level(2);
        Assert.Equal(("2", "3(Clone)", true), (gm.BackgroundMaterial.mainTexture.name, gm.ToolAnim.transform.GetChild(0).name, gm.AddHeartBtn.activeSelf));
        gm.ConveyorMoveSpeed = 2;
        var belt = Go("Belt").AddComponent<ConveyorMove>();
        belt.transform.position = new Vector3(0, -2, 8);
        (belt.Direction, belt.gameManager, belt.ResetPosoition) = (Vector3.forward, gm, Go("Reset").transform);
        belt.ResetPosoition.position = new Vector3(3, -2, 10);
        Go("Detector", belt.gameObject, true, "MoveColliderDetection").AddComponent<BoxCollider>();
        Go("End").AddComponent<EndMovePoint>().transform.position = new Vector3(5, -2, 10);
        Engine.Run(0.5f);
        Assert.Equal(9, belt.transform.position.z, 2);
        Engine.Run(0.3f);
        Assert.InRange(belt.transform.position.z, -1.54f, -1.3f);
        AndroidActivity.Video = "0";
        Level(3);
        Assert.Equal(("0(Clone)", false), (gm.ToolAnim.transform.GetChild(0).name, gm.AddHeartBtn.activeSelf));
    }

    [Fact]
    public void SpawnerSpawnsFiveOpeningItemsThenEachItemWhoseRangeHoldsTheRoll()
    {
        Level(1);
        gm.SpawnController.Item = new[] { Spawn("Stump", 100), Spawn("Star", 0), Spawn("Bomb", 0) };
        int Count(string tag) => GameObject.FindGameObjectsWithTag(tag).Length;
        Engine.Run(0.46f);
        Assert.Equal(0, Count("Stump"));
        Engine.Run(3.94f);
        Assert.Equal((true, 0, 30f), (Count("Stump") is 3 or 4, Count("Star"), GameObject.FindWithTag("Stump").transform.position.z));
        Engine.Run(3.7f);
        Assert.Equal((5, true, Count("Star")), (Count("Stump"), Count("Star") > 0, Count("Bomb")));
    }

    [Fact]
    public void ToolSwingsOnceUntilResetAndChopCutsItemsWithPerfectStarAndHeartBonuses()
    {
        Level(1);
        tool.PlayAnimation();
        gm.ToolAnim.ResetTrigger("Kick");
        tool.PlayAnimation();
        Assert.False(gm.ToolAnim.GetBool("Kick"));
        tool.ResetAnim();
        tool.PlayAnimation();
        Assert.True(gm.ToolAnim.GetBool("Kick"));
        var item = Item(IT.Item, 0.3f);
        tool.Kick();
        var piece = Object.FindObjectsOfType<Rigidbody>().Single(r => r.mass == 3).gameObject;
        Assert.True(!item.Coll.enabled && item.gameObject.layer == 8 && piece.layer == 8);
        Assert.Equal(("1", false, "StumpSound"), (score.scoreTextInGame.text, tool.ToolController.PerfectAnim.GetBool("IsPerfect"), Played().Single()));
        Engine.Run(2.02f);
        Assert.False(item || piece);
        foreach (var type in new[] { IT.Item, IT.Star, IT.Heart })
        {
            Item(type, 0);
            tool.Kick();
            Engine.Run(2.02f);
        }
        Assert.Equal(("8", 56, true, true), (score.scoreTextInGame.text, PlayerPrefs.GetInt("Star"), tool.ToolController.PerfectAnim.GetBool("IsPerfect"), gm.HaveHeart));
    }

    [Fact]
    public void NailSetsTheItemDownAndPickCrushesIt()
    {
        Level(2, ST.Nail);
        var nail = Item(IT.Item);
        tool.Kick();
        Assert.Equal((1f, true, "1"), (nail.transform.position.y, nail.RB.isKinematic, score.scoreTextInGame.text));
        Level(3, ST.Pick);
        var rock = Item(IT.Item);
        tool.Kick();
        Assert.Equal((true, false, "1"), (rock.CrashedObject.activeSelf, rock.MR.enabled, score.scoreTextInGame.text));
        Assert.Equal(new[] { "NailSound", "RockSound" }, Played());
        Engine.Run(2.02f);
        Assert.False(rock);
    }

    [Fact]
    public void BombOrMissCracksTheScreenAndEndsTheGame()
    {
        Level(1);
        var bomb = Item(IT.Bomb);
        tool.Kick();
        Engine.Tick(0.02f);
        Assert.True(!bomb && gm.CrackObjects[1].activeSelf && gm.GameOverPanel.activeSelf && Played().Contains("ExplosionSound"));
        tool.Kick();
        Assert.Equal("AxeMissSound", Played().Last());
        Level(3, ST.Pick);
        tool.Kick();
        Assert.Equal(("PickerMissSound", true, true), (Played().Last(), gm.CrackObjects[0].activeSelf, gm.GameOverPanel.activeSelf));
    }

    [Fact]
    public void ScoreRaisesSpeedEveryTenAndSavesAtGameOverWithContinueOnceAndStarPrice()
    {
        Level(1);
        for (int i = 0; i < 9; i++) score.AddScore(1);
        Assert.Equal(1, gm.ConveyorMoveSpeed);
        score.AddScore(1);
        Assert.Equal((1.1f, 0.99f), (gm.ConveyorMoveSpeed, gm.SpawnController.MinSpawnTime));
        gm.GameOver();
        Assert.Equal(("得 分: 10", 10, "最高分: 10", "复活  20"), (score.scoreTextInGameOver.text, PlayerPrefs.GetInt("LastScoreBuilding_Level_1"), score.bestScoreText.text, stars.ContinueStarCostText.text));
        Assert.Equal(new[] { true, true, true, false, true }, new[] { score.highScoreObject, score.continueButton }.Concat(stars.adsButtons).Select(b => b.activeSelf));
        gm.ContinueButton();
        Engine.Run(1.02f);
        for (int i = 0; i < 21; i++) score.AddScore(1);
        gm.GameOver();
        Assert.Equal(("复活  46", 2, false), (stars.ContinueStarCostText.text, PlayerPrefs.GetInt("LoseValue"), score.continueButton.activeSelf));
        gm.GameOver();
        gm.GameOver();
        Assert.Equal(0, PlayerPrefs.GetInt("LoseValue"));
        AndroidActivity.Video = "0";
        Level(1);
        gm.GameOver();
        Assert.DoesNotContain(stars.adsButtons.Append(score.continueButton), b => b.activeSelf);
    }

    [Fact]
    public void GameOverShowsThePanelContinuePaysStarsOrPlaysTheStarAnimationPauseResumes()
    {
        Level(1);
        var item = Item(IT.Item, 5);
        gm.GameOver();
        Assert.Equal((true, false, 0f, true), (gm.GameOverPanel.activeSelf, gm.GamePanel.activeSelf, Time.timeScale, AndroidActivity.Calls.Contains("show_Inter_Ad")));
        Engine.Run(0.52f);
        Assert.True(gm.CameraAnim.GetBool("IsUp") && gm.PanelsAnim.GetBool("IsDown"));
        gm.ContinueButton();
        Assert.Equal((30, "BonusSound"), (PlayerPrefs.GetInt("Star"), Played().Last()));
        Engine.Run(1.02f);
        Assert.Equal((false, true, 1f, false), (gm.GameOverPanel.activeSelf, gm.GamePanel.activeSelf, Time.timeScale, (bool)item));
        for (int i = 0; i < 21; i++) score.AddScore(1);
        gm.GameOver();
        gm.ContinueButton();
        Engine.Run(1.02f);
        Assert.Equal((true, "星星不够", true, 30), (stars.StarsAnim.GetBool("Scaling"), AndroidActivity.Toasts.Single(), gm.GameOverPanel.activeSelf, PlayerPrefs.GetInt("Star")));
        Level(1);
        gm.Pause();
        Assert.Equal((0f, false), (Time.timeScale, gm.GamePanel.activeSelf));
        gm.ResumeButton();
        Engine.Run(1.02f);
        Assert.Equal((1f, true), (Time.timeScale, gm.GamePanel.activeSelf));
    }

    [Fact]
    public void AddHeartVideoGivesAHeartThatAbsorbsAGameOverAndPlayResumesASecondLater()
    {
        Level(1);
        gm.service.CallVideo(15);
        Assert.Equal((true, true, false, false), (gm.HaveHeart, gm.timetext.gameObject.activeSelf, gm.spawn.activeSelf, gm.AddHeartBtn.activeSelf));
        Engine.Run(3.52f);
        var item = Item(IT.Item, 5);
        gm.GameOver();
        Assert.Equal((true, false, false, 0f, true), (gm.spawn.activeSelf, gm.GamePanel.activeSelf, gm.GameOverPanel.activeSelf, Time.timeScale, gm.HeartObject.GetComponent<Animator>().GetBool("Activate")));
        Engine.Run(0.98f);
        Assert.Equal(0, Time.timeScale);
        Engine.Run(0.04f);
        Assert.True(gm.GamePanel.activeSelf && Time.timeScale == 1);
        Assert.False(gm.HaveHeart || gm.HeartObject.activeSelf || gm.isGameOver || item);
    }

    [Fact]
    public void FreeContinueClearsStumpsAndCountsDownBeforeSpawningAndInputComeBack()
    {
        Level(1);
        Engine.Run(0.52f);
        gm.GameOver();
        gm.service.CallVideo(2);
        float start = Time.time;
        var shown = gm.timetext.text;
        Engine.Tick(0.02f);
        Assert.Empty(GameObject.FindGameObjectsWithTag("Stump"));
        Assert.False(gm.spawn.activeSelf || gm._EventSystem.activeSelf);
        while (!gm.spawn.activeSelf && Time.time < 9)
        {
            Engine.Tick(0.02f);
            if (!shown.EndsWith(gm.timetext.text)) shown += gm.timetext.text;
        }
        Assert.Equal(("32103", 3.5, true, false, false, false), (shown, System.Math.Round(Time.time - start, 1), gm._EventSystem.activeSelf, gm.timetext.gameObject.activeSelf, gm.GameOverPanel.activeSelf, gm.HaveHeart));
    }

    [Fact]
    public void UncrushedItemAtTheDestroyZoneEndsTheGameOthersJustLeave()
    {
        Level(1);
        var zone = Go("Zone", null, true, "DestroyZone").AddComponent<BoxCollider>();
        zone.transform.position = new Vector3(0, 0, 50);
        var left = new[] { Item(IT.Bomb, 5), Item(IT.Item) };
        tool.Kick();
        foreach (var i in left) i.SendMessage("OnTriggerEnter", zone);
        Engine.Tick(0.02f);
        Assert.False(left[0] || left[1] || gm.isGameOver);
        Item(IT.Item, 5).SendMessage("OnTriggerEnter", zone);
        Assert.True(gm.isGameOver && gm.GameOverPanel.activeSelf);
    }
}
