/* The Building game (BuildingMainMenu, Building_Level_1..3), built as the scenes hold them. */
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static UnityEngine.PlayerPrefs;
using IT = ItemController.ItemType;
using ST = ToolController.SceneType;

/// <summary>
/// Each test builds its objects by hand with NewObject and Make, advances the engine with Tick and
/// Run, and checks PlayerPrefs, the names of played clips and what AndroidActivity recorded.
/// </summary>
public class BuildingTests : World
{
    /// <summary>
    /// minis keeps the UpdateMiniTool of each of the three pages Menu makes, at the index of its
    /// tool type.
    /// </summary>
    BuildingMenuController menu; UpdateMiniTool[] minis = new UpdateMiniTool[3];
    BuildingGameManager gm; ScoreController score; StarController stars; Tool tool;

    public BuildingTests()
    {
        // CurrentPage is static and BuildingMenu swipes it to page 1; xUnit makes a new instance
        // for each test, so resetting it here keeps that page from leaking into the next test.
        ScrollSnapRect.CurrentPage = 0;
    }

    static GameObject NewObject(string name, GameObject parent = null, bool on = true, string tag = "Untagged")
    {
        // A null parent leaves the object at the root; SetParent with false keeps its zero local
        // position, so a child sits at its parent's position.
        var go = new GameObject(name) { tag = tag };
        go.transform.SetParent(parent?.transform, false);
        go.SetActive(on);
        return go;
    }

    // Adds the scripts (T last) and fills their fields with clips, inactive objects or components.
    static T Make<T>(GameObject go, params System.Type[] types) where T : Component
    {
        foreach (var t in types.Append(typeof(T))) go.AddComponent(t);
        // Every public instance field of every script on the object is assigned, not just T's: a
        // clip named after the field, so Played() reports names such as BonusSound; an inactive
        // child named after the field, or three for an array; for a component type, the one
        // already on the object if any, else a new active child holding it. Components made on
        // children keep their own defaults, and other fields keep their values.
        foreach (var c in go.GetComponents<MonoBehaviour>())
            foreach (var f in c.GetType().GetFields().Where(f => !f.IsStatic))
                f.SetValue(c, f.FieldType == typeof(AudioClip) ? new AudioClip { name = f.Name } : f.FieldType == typeof(GameObject) ? NewObject(f.Name, go, false)
                    : f.FieldType == typeof(GameObject[]) ? new[] { NewObject(f.Name, go, false), NewObject(f.Name, go, false), NewObject(f.Name, go, false) }
                    : f.FieldType.IsSubclassOf(typeof(Component)) ? go.GetComponent(f.FieldType) ?? NewObject(f.Name, go).AddComponent(f.FieldType) : f.GetValue(c));
        return go.GetComponent<T>();
    }

    /// <summary>
    /// Menu and Level call this only while AudioManagerBuilding.Instance is unset or destroyed, so
    /// a manager still alive after a scene load is reused rather than doubled.
    /// </summary>
    static void Audio() => Make<AudioManagerBuilding>(NewObject("Audio", null, true, "BuildAudio"));
    static void Tick() => Engine.Tick(0.02f);
    static void Run(float s) => Engine.Run(s);
    static string[] Played() => AudioSource.Played.Select(c => c.name).ToArray();

    // BuildingMainMenu; each page holds a tool's mini image.
    void Menu()
    {
        Load("BuildingMainMenu");
        if (!AudioManagerBuilding.Instance) Audio();
        var canvas = NewObject("Canvas");
        NewObject("Image", NewObject("BackIslandImage", NewObject("StartPanel", canvas))).AddComponent<Button>();
        // All these scripts sit on the main camera, so Make fills their component fields with each
        // other wherever the types match.
        var shops = Make<CreateShop>(MainCamera(), typeof(Animator), typeof(AnimationController), typeof(BuildingMenuController), typeof(Additionally), typeof(ShopManager), typeof(UpdateUI), typeof(Service));
        (menu, shops.ShopPanent, shops.ShopPrefabs) = (shops.GetComponent<BuildingMenuController>(), canvas.transform, new[] { Shop(), Shop(), Shop() });
        var pages = NewObject("Pages", canvas);
        canvas.AddComponent<ScrollSnapRect>().container = pages.AddComponent<RectTransform>();
        for (int i = 0; i < 3; i++) (minis[i] = Make<UpdateMiniTool>(NewObject("Page", pages))).CurrentToolType = (UpdateMiniTool.ToolType)i;
        Tick();
    }

    // A shop page prefab: items priced 0, 40, 80 and 120.
    static GameObject Shop()
    {
        // Only item 0 starts bought; the sprites are named bought and buy so a button's icon can
        // be checked by name.
        var s = Engine.Prefab(NewObject("Shop", null, true, "Shop")).AddComponent<ItemShop>();
        (s.ItemsList, s.BoughtIcon, s.BuyIcon) = (Enumerable.Range(0, 4).Select(i => new Item { Id = i, Price = 40 * i, Bought = i == 0 }).ToList(), new Sprite { name = "bought" }, new Sprite { name = "buy" });
        for (int i = 0; i < 4; i++) Make<BuyButton>(NewObject("Buy", s.gameObject)).ItemId = i;
        return s.gameObject;
    }

    BuyButton[] Buttons()
    {
        // Create runs on each call, so the second call in ToolShop reads the buttons of a freshly
        // built shop, which must still show earlier purchases.
        menu.GetComponent<CreateShop>().Create();
        Tick();
        return ItemShop.Instance.GetComponentsInChildren<BuyButton>();
    }

    static SpawnController.SpawnObject Spawn(string name, float min) =>
        new SpawnController.SpawnObject { SpawGameObject = Engine.Prefab(NewObject(name, null, true, name)), MinSpawnProbability = min, MaxSpawnProbability = 99 };

    // Building_Level_n; the tool looks down on the origin, its right along the belt (-z).
    void Level(int n, ST scene = ST.Chop)
    {
        Load("Building_Level_" + n);
        if (!AudioManagerBuilding.Instance) Audio();
        var ui = NewObject("UICanvas");
        // The game manager and its helpers share the main camera; below, level n gets tool type n
        // - 1, so level 1 is type 0.
        gm = Make<BuildingGameManager>(MainCamera(), typeof(Service), typeof(TimeController), typeof(ScoreController), typeof(StarController));
        (score, stars) = (gm.GetComponent<ScoreController>(), gm.GetComponent<StarController>());
        (gm.LevelNumber, gm.CurrentToolType, gm.BackgroundMaterial) = (n, (BuildingGameManager.ToolType)(n - 1), new Material());
        // Make left HeartObject as a bare inactive child; HeartAndFreeContinue reads the Activate
        // flag from this Animator.
        gm.HeartObject.AddComponent<Animator>();
        gm.GameOverPanel = NewObject("GameOver", NewObject("AnimatedPanel", ui), false);
        (gm.AddHeartBtn, gm.timetext) = (NewObject("AddHeart", gm.GamePanel = NewObject("GamePanel", ui)), NewObject("Text", gm.GamePanel).AddComponent<Text>());
        // Make creates _EventSystem inactive; HeartAndFreeContinue expects it off once a heart is
        // gained and on again at the end, so it has to start on.
        gm._EventSystem.SetActive(true);
        var sc = gm.SpawnController;
        (gm.spawn, sc.SpawnTransform, sc.Item, sc.MinSpawnTime) = (sc.gameObject, sc.transform, new[] { Spawn("Stump", 0) }, 1);
        // Euler(90, 90, 0) turns x first: forward (0, 0, 1) goes to (0, -1, 0), then the y turn
        // takes right from (1, 0, 0) to (0, 0, -1); from y = 3 the tool thus faces the origin.
        var tc = Make<ToolController>(NewObject("Tool"), typeof(Animator), typeof(Tool));
        (tc.transform.position, tc.transform.rotation, tc.CurrentSceneType, tc.CutMaterial, tc.EnablePerfectEffect) = (new Vector3(0, 3, 0), Quaternion.Euler(90, 90, 0), scene, new Material[3], true);
        gm.ToolAnim = (tool = tc.GetComponent<Tool>()).ToolAnim;
        Tick();
    }

    static ItemController Item(IT type, float z = 0)
    {
        // Under a tool looking straight down at the origin, an item at z = 0.3 is still in reach,
        // since its unit bounds box spans z -0.2 to 0.8, while one at z = 5 spans 4.5 to 5.5 and
        // is not.
        var i = Make<ItemController>(NewObject(type.ToString()), typeof(BoxCollider), typeof(MeshRenderer), typeof(Rigidbody));
        (i.CurrentItemType, i.transform.position) = (type, new Vector3(0, 0, z));
        return i;
    }

    [Fact]
    public void BuildingMenu()
    {
        // With Sounds set to 1, one MusicButton press is expected to leave both sources muted and
        // both mute icons shown.
        SetInt("Sounds", 1);
        Menu();
        var (a, add) = (AudioManagerBuilding.Instance, menu.GetComponent<Additionally>());
        add.MusicButton();
        Assert.Equal((true, true, true, true), (a.SoundSource.mute, add.SoundImage.enabled, a.MusicSource.mute, add.MusicImage.enabled));
        var p = Object.FindObjectOfType<ScrollSnapRect>();
        // Releasing at x = -300 swipes from page 0 to page 1, and LoadLevel then opens
        // Building_Level_2, so page i leads to level i + 1.
        p.OnPointerDown(new PointerEventData());
        p.OnPointerUp(new PointerEventData { position = new Vector2(-300, 0) });
        add.LoadLevel();
        Tick();
        Assert.Equal(("Building_Level_2", true), (SceneManager.GetActiveScene().name, (bool)a));
        add.Exit();
        // UIType "2" is expected to send BackToMainUI to the scene MainUI2, with a, the first
        // audio manager, gone by then.
        AndroidActivity.UIType = "2";
        Menu();
        menu.BackToMainUI();
        Tick();
        Assert.Equal(("MainUI2", true, false), (SceneManager.GetActiveScene().name, Application.quitRequested, (bool)a));
    }

    [Fact]
    public void ToolShop()
    {
        Menu();
        var b = Buttons();
        Assert.Equal("bought", b[0].ButtonIcon.sprite.name);
        // Item 1 costs 40 and 10 stars are expected to remain, so the player starts with 50, the
        // figure ScoreAndStars sees on the menu.
        b[1].ButItem();
        Assert.Equal((10, "10 ", "bought", "BonusSound"), (GetInt("Star"), Object.FindObjectOfType<UpdateUI>().MoneyText.text, b[1].ButtonIcon.sprite.name, Played().Single()));
        // Pressing an owned item again is expected to choose it for page 0: Axes becomes its Id 1,
        // page 0's mini image shows sprite 1 while page 1's stays 0, and the Animator gets Down.
        b[1].ButItem();
        Assert.Equal((1, "1", "0", true), (GetInt("Axes"), minis[0].ToolImage.sprite.name, minis[1].ToolImage.sprite.name, Object.FindObjectOfType<Animator>().GetBool("Down")));
        // Item 2 (price 80) is expected to end up bought although only 10 stars remain; item 3
        // stays unbought.
        b[2].ButItem();
        Assert.Equal(new[] { true, true, true, false }, ItemShop.Instance.ItemsList.Select(i => i.Bought));
        Run(0.52f);
        // With Video set to "0", pressing item 3 (price 120) is expected to give a single toast,
        // while the rebuilt shop still marks items 1 and 2 bought.
        AndroidActivity.Video = "0";
        b = Buttons();
        b[3].ButItem();
        Assert.Equal(("bought", "bought", "金币不足"), (b[1].ButtonIcon.sprite.name, b[2].ButtonIcon.sprite.name, AndroidActivity.Toasts.Single()));
    }

    [Fact]
    public void LevelStartAndBelt()
    {
        // With Hammers at 3, level 2 is expected to hang a copy named 3(Clone) under the tool's
        // Animator and use the background texture named 2.
        SetInt("Hammers", 3);
        Level(2);
        Assert.Equal(("2", "3(Clone)", true), (gm.BackgroundMaterial.mainTexture.name, gm.ToolAnim.transform.GetChild(0).name, gm.AddHeartBtn.activeSelf));
        gm.SpawnController.Item = new[] { Spawn("Stump", 100), Spawn("Star", 0), Spawn("Bomb", 0) };
        int Count(string tag) => GameObject.FindGameObjectsWithTag(tag).Length;
        gm.ConveyorMoveSpeed = 2;
        var belt = NewObject("Belt").AddComponent<ConveyorMove>();
        (belt.Direction, belt.gameManager, belt.ResetPosoition, belt.transform.position) = (Vector3.forward, gm, NewObject("Reset").transform, new Vector3(0, 0, 8));
        NewObject("Detector", belt.gameObject, true, "MoveColliderDetection").AddComponent<BoxCollider>();
        NewObject("End").AddComponent<EndMovePoint>().transform.position = new Vector3(5, 0, 10);
        // The belt moves along +z at ConveyorMoveSpeed 2: 8 + 2 × 0.46 = 8.92, and no stump exists
        // yet.
        Run(0.46f);
        Assert.Equal((8.92, 0), (System.Math.Round(belt.transform.position.z, 2), Count("Stump")));
        Run(0.34f);
        Assert.InRange(belt.transform.position.z, -11.54f, -11.3f);
        // After 8.1 s in all, five stumps, at least one star and exactly as many bombs as stars
        // are expected.
        Run(7.3f);
        Assert.Equal((5, true, Count("Star")), (Count("Stump"), Count("Star") > 0, Count("Bomb")));
    }

    [Fact]
    public void SwingAndHit()
    {
        Level(1);
        tool.PlayAnimation();
        tool.ToolAnim.ResetTrigger("Kick");
        // A second PlayAnimation before ResetAnim is expected not to set Kick again.
        tool.PlayAnimation();
        Assert.False(tool.ToolAnim.GetBool("Kick"));
        tool.ResetAnim();
        tool.PlayAnimation();
        // This item is 0.3 off centre: the kick scores 1 but is not perfect.
        Item(IT.Item, 0.3f);
        tool.Kick();
        Assert.Equal((true, "1", false, "StumpSound", 2), (tool.ToolAnim.GetBool("Kick"), score.scoreTextInGame.text, tool.ToolAnim.GetBool("IsPerfect"), Played().Single(), Object.FindObjectsOfType<MeshRenderer>().Length));
        // These items sit at z = 0, right under the tool, and IsPerfect is expected true by the
        // end; the bomb comes last, so ExplosionSound is the last clip.
        foreach (var type in new[] { IT.Item, IT.Star, IT.Heart, IT.Bomb })
        {
            Run(2.02f);
            Item(type);
            tool.Kick();
        }
        Assert.Equal(("8", 56, true, true, "ExplosionSound"), (score.scoreTextInGame.text, GetInt("Star"), tool.ToolAnim.GetBool("IsPerfect"), gm.CrackObjects[1].activeSelf, Played().Last()));
        // Level rebuilds everything, so the score restarts; with the nail tool the hit item is
        // expected to stop at y = 1 as a kinematic body.
        Level(2, ST.Nail);
        var nail = Item(IT.Item);
        tool.Kick();
        Assert.Equal((1f, true, "1", "NailSound"), (nail.transform.position.y, nail.RB.isKinematic, score.scoreTextInGame.text, Played().Last()));
        Level(3, ST.Pick);
        var rock = Item(IT.Item);
        tool.Kick();
        Assert.Equal((true, false, "RockSound"), (rock.CrashedObject.activeSelf, rock.MR.enabled, Played().Last()));
        // A second kick at the broken rock is expected to count as a miss with the pick:
        // PickerMissSound, a crack and the game-over panel at once.
        tool.Kick();
        Assert.Equal(("PickerMissSound", true, true), (Played().Last(), gm.CrackObjects[0].activeSelf, gm.GameOverPanel.activeSelf));
    }

    [Fact]
    public void ScoreAndStars()
    {
        Level(1);
        // Ten points are expected to bring ConveyorMoveSpeed to 0.1 and MinSpawnTime to 0.99.
        for (int i = 0; i < 10; i++) score.AddScore(1);
        Assert.Equal((0.1f, 0.99f), (gm.ConveyorMoveSpeed, gm.SpawnController.MinSpawnTime));
        gm.GameOver();
        Assert.Equal(("得 分: 10", "最高分: 10", "复活  20", 1), (score.scoreTextInGameOver.text, score.bestScoreText.text, stars.ContinueStarCostText.text, GetInt("LoseValue")));
        // The five flags are the high-score object, the continue button and the three ad buttons;
        // only the second ad button is expected hidden.
        Assert.Equal(new[] { true, true, true, false, true }, new[] { score.highScoreObject, score.continueButton }.Concat(stars.adsButtons).Select(b => b.activeSelf));
        // At 31 points and after three more game overs the price reads 46, LoseValue is 0 again
        // and continuing is no longer offered.
        for (int i = 0; i < 21; i++) score.AddScore(1);
        gm.GameOver();
        gm.GameOver();
        gm.GameOver();
        Assert.Equal(("复活  46", 0, false), (stars.ContinueStarCostText.text, GetInt("LoseValue"), score.continueButton.activeSelf));
        Level(1);
        score.AddScore(1);
        gm.GameOver();
        // Level 1 scores count for the axe: the menu shows the last run, 1, and the best, 31,
        // while the hammer best stays 0.
        Menu();
        Assert.Equal(("1", "31", "0", "50 "), (menu.LastScoreAxe.text, menu.BestScoreAxe.text, menu.BestScoreHummer.text, menu.StarText.text));
    }

    [Fact]
    public void GameOverAndContinue()
    {
        Level(1);
        // Only the item at z = 0.3 is kicked; the bomb and the second item at z = 5 stay on the
        // belt.
        var left = new[] { Item(IT.Bomb, 5), Item(IT.Item, 0.3f), Item(IT.Item, 5) };
        tool.Kick();
        var zone = NewObject("Zone", null, true, "DestroyZone").AddComponent<BoxCollider>();
        // A bomb or the kicked item reaching the DestroyZone is expected not to end the game; the
        // untouched item does.
        left[0].SendMessage("OnTriggerEnter", zone);
        left[1].SendMessage("OnTriggerEnter", zone);
        Assert.False(gm.isGameOver);
        left[2].SendMessage("OnTriggerEnter", zone);
        var item = Item(IT.Item, 5);
        Assert.Equal((true, false, 0f, true), (gm.GameOverPanel.activeSelf, gm.GamePanel.activeSelf, Time.timeScale, AndroidActivity.Calls.Contains("show_Inter_Ad")));
        Run(0.52f);
        Assert.True(gm.CameraAnim.GetBool("IsUp") && gm.PanelsAnim.GetBool("IsDown") && !(left[0] || left[1] || left[2]));
        // Continuing is expected to cost 20 stars, leaving 30 of the 50.
        gm.ContinueButton();
        Assert.Equal((30, "BonusSound"), (GetInt("Star"), Played().Last()));
        Run(1.02f);
        Assert.Equal((false, true, 1f, false), (gm.GameOverPanel.activeSelf, gm.GamePanel.activeSelf, Time.timeScale, (bool)item));
        for (int i = 0; i < 21; i++) score.AddScore(1);
        gm.GameOver();
        gm.ContinueButton();
        Run(1.02f);
        // At 21 more points the price is not met, so the stars animate, a toast appears, the panel
        // stays and nothing is spent.
        Assert.Equal((true, "星星不够", true, 30), (stars.StarsAnim.GetBool("Scaling"), AndroidActivity.Toasts.Single(), gm.GameOverPanel.activeSelf, GetInt("Star")));
        Level(1);
        gm.Pause();
        // Resuming is expected to keep time stopped and the game panel hidden for about a second.
        gm.ResumeButton();
        Assert.Equal((0f, false), (Time.timeScale, gm.GamePanel.activeSelf));
        Run(1.02f);
        Assert.Equal((1f, true), (Time.timeScale, gm.GamePanel.activeSelf));
    }

    [Fact]
    public void HeartAndFreeContinue()
    {
        Level(1);
        Run(0.52f);
        // After CallVideo(15) the player is expected to hold a heart, with the add-heart button
        // hidden, the timer text at 1, no stumps and the event system off.
        gm.service.CallVideo(15);
        Run(1.52f);
        Assert.Equal((true, "1", false, 0, false), (gm.HaveHeart, gm.timetext.text, gm.AddHeartBtn.activeSelf, GameObject.FindGameObjectsWithTag("Stump").Length, gm._EventSystem.activeSelf));
        Run(2f);
        var item = Item(IT.Item, 5);
        // With a heart, a game over is expected to skip the panel and play the heart's Activate;
        // about a second later play resumes, the heart is spent and the item is gone.
        gm.GameOver();
        Assert.Equal((false, false, 0f, true), (gm.GamePanel.activeSelf, gm.GameOverPanel.activeSelf, Time.timeScale, gm.HeartObject.GetComponent<Animator>().GetBool("Activate")));
        Run(1.02f);
        Assert.Equal((true, 1f, false, false, false), (gm.GamePanel.activeSelf, Time.timeScale, gm.HaveHeart, gm.isGameOver, (bool)item));
        gm.GameOver();
        // After CallVideo(2) on a game over without a heart, play is expected to resume within
        // 3.52 s with the spawner and event system on and the timer text hidden.
        gm.service.CallVideo(2);
        Run(3.52f);
        Assert.Equal((true, true, false, false, false), (gm.spawn.activeSelf, gm._EventSystem.activeSelf, gm.timetext.gameObject.activeSelf, gm.GameOverPanel.activeSelf, gm.HaveHeart));
    }
}
