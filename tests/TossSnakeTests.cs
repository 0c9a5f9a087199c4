/* The toss game (buddytoss) and the snake run (PlayerMovment) on scenes built as they hold them:
 * clicks are OnMouseDown and Input, taps the UI's handlers, hits the calls the game's objects make. */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class TossSnakeTests : World
{
    static GameObject NewObject(string name, params Type[] types) => new GameObject(name, types);
    /// <summary>
    /// Creates a fresh object that holds only the component T and returns that component. The name
    /// defaults to empty.
    /// </summary>
    static T Add<T>(string name = "") where T : Component => NewObject(name, typeof(T)).GetComponent<T>();
    /// <summary>
    /// Builds one object holding a Text and the script T, and returns the Text, so assertions can
    /// read whatever T writes into it.
    /// </summary>
    static Text Label<T>() => NewObject("", typeof(Text), typeof(T)).GetComponent<Text>();
    /// <summary>
    /// Calls make once per element, so each of the n entries is its own new object. An n of zero
    /// gives an empty array.
    /// </summary>
    static T[] Many<T>(int n, Func<T> make) => Enumerable.Range(0, n).Select(_ => make()).ToArray();
    // A PlayerMovment field's value: a sprite, a labelled object or a UI part.
    static object Make(Type t) => t == typeof(Sprite) ? new Sprite() : t == typeof(GameObject)
        ? Under("", NewObject("", typeof(TextMesh), typeof(MeshRenderer)), typeof(Text)).transform.parent.gameObject
        : NewObject("", typeof(Text), typeof(Image), typeof(Button)).GetComponent(t);
    /// <summary>
    /// GetComponentInChildren also searches the button itself, so a Text on the button wins over
    /// one on its children.
    /// </summary>
    static string Caption(GameObject button) => button.GetComponentInChildren<Text>().text;
    /// <summary>
    /// Reads the same "Coin" key that Snake seeds; PlayerPrefs.GetInt gives 0 when the key was
    /// never set.
    /// </summary>
    static int Coins => PlayerPrefs.GetInt("Coin");
    static string Scene => SceneManager.GetActiveScene().name;
    static AudioController Audio => AudioController.instance;

    static GameObject Under(string name, GameObject parent, params Type[] types)
    {
        var g = NewObject(name, types);
        g.transform.SetParent(parent.transform);
        return g;
    }

    /// <summary>
    /// Covers both ways a script can see a click: the OnMouseDown message for scripts with that
    /// handler, then mouse button 0 held for one 0.02 s tick for scripts that poll Input. The
    /// button is released only after the tick, so the press lasts exactly one frame.
    /// </summary>
    static void Click(GameObject target)
    {
        target.SendMessage("OnMouseDown");
        Input.SetMouseButton(0, true);
        Engine.Tick(0.02f);
        Input.SetMouseButton(0, false);
    }

    // buddytoss; returns the tap-to-start sprite.
    Text score, last, high, best;
    /// <summary>
    /// Set by Toss and read by the toss tests; each test runs on a fresh world, so they never carry
    /// objects from another test.
    /// </summary>
    GameObject ground, shooter, tuto;
    /// <summary>
    /// Creates SGlobal first and tags the Tuto object before the other scripts are added, so both
    /// exist when those scripts start. The returned TapToStart object is what a click on the prompt
    /// targets.
    /// </summary>
    GameObject Toss()
    {
        Add<SGlobal>();
        (tuto = NewObject("")).tag = "Tuto";
        Add<MoveShootedCharacter>();
        ground = NewObject("", typeof(Rigidbody2D), typeof(GroundBehav));
        shooter = NewObject("", typeof(Rigidbody2D), typeof(Animator), typeof(ShooterBehav));
        (score, last, high, best) = (Label<ScoreTextScript>(), Label<LastScore>(), Label<HighScoreOnBuddytossscene>(), Label<BestScoreScript>());
        return NewObject("TapToStart", typeof(SpriteRenderer), typeof(TapTostart));
    }

    [Fact]
    public void TossGame()
    {
        // Seeds a best score of 80, so the 50.20 run later must leave it unchanged (checked at the
        // end).
        PlayerPrefs.SetFloat("BestScore", 80f);
        // Starts with GameOver set, so the first assertion shows that starting the scene clears
        // it.
        SGlobal.GameOver = true;
        var tap = Toss();
        var sprite = tap.GetComponent<SpriteRenderer>();
        // The prompt's alpha is below 0.1 after one second and above 0.9 after two, so it fades
        // out and back in.
        Engine.Run(1f);
        Assert.False(SGlobal.GameOver);
        Assert.True(sprite.color.a < 0.1f);
        Engine.Run(1f);
        Assert.True(sprite.color.a > 0.9f);
        Assert.Equal((" ", " ", "最高分:80.00米", 0f), (last.text, high.text, best.text, SGlobal.Score));

        // Clicking the prompt starts the throw: the shooter's "Shooting" flag is set at once and
        // cleared within 0.6 s.
        Click(tap);
        Assert.True(shooter.GetComponent<Animator>().GetBool("Shooting"));
        Engine.Run(0.6f);
        Assert.False(shooter.GetComponent<Animator>().GetBool("Shooting"));
        Assert.Equal((-20f, 0f), (tuto.transform.localPosition.x, sprite.color.a));
        // After the throw the shooter moves with exactly the ground's velocity.
        Assert.Equal(ground.GetComponent<Rigidbody2D>().velocity, shooter.GetComponent<Rigidbody2D>().velocity);
        Assert.True(shooter.transform.position.y < -5f);
        Assert.EndsWith("米", score.text);
        Engine.Run(0.5f);
        // Unity's bool conversion is false for destroyed objects, so this checks that both the
        // prompt and Tuto are gone half a second later.
        Assert.False(tap || tuto);

        // Five more seconds end the run with velocity zero. The 50.20 distance appears in the
        // last-score text and the 80 best stays both in the high-score text and in PlayerPrefs.
        Engine.Run(5f);
        Assert.Equal((true, Vector2.zero), (SGlobal.GameOver, ground.GetComponent<Rigidbody2D>().velocity));
        Assert.Equal(("", "50.20m", "最高分: 80.00m"), (score.text, last.text, high.text));
        Assert.Equal(80f, PlayerPrefs.GetFloat("BestScore"));
    }

    // Two runs: the throw alone, then the throw and three shots; the longer distance is saved.
    [Fact]
    public void TossDistanceComesFromTheShots()
    {
        // No BestScore is seeded here, so after one tick the best label shows only a space.
        var tap = Toss();
        Engine.Tick(0.02f);
        Assert.Equal(" ", best.text);
        Click(tap);
        Engine.Run(6f);
        // The third argument compares to two decimal places, so 50.2 matches the stored float.
        Assert.Equal(50.2f, PlayerPrefs.GetFloat("BestScore"), 2);
        Assert.Equal(("最高分: 50.20m", "最高分:50.20米"), (high.text, best.text));

        // Reloads the scene, then rebuilds its objects with Toss for a second run.
        Load("buddytoss");
        tap = Toss();
        Engine.Tick(0.02f);
        Click(tap);
        // Three shots follow the throw, and each Click advances one tick. The run ends at 153.17,
        // which beats 50.20 and replaces the saved best.
        for (int shot = 0; shot < 3; shot++) Click(shooter);
        Engine.Run(20f);
        Assert.Equal((true, "153.17m"), (SGlobal.GameOver, last.text));
        Assert.Equal(153.17f, PlayerPrefs.GetFloat("BestScore"), 2);
    }

    [Fact]
    public void TossButtonsSwayAndSpring()
    {
        var retry = Add<RetryBbutton>().gameObject;
        var body = Add<RotateBody>().transform;
        var spring = Add<Spring>();
        (spring.lr1, spring.lr2) = (Add<LineRenderer>(), Add<LineRenderer>());
        (spring.static1, spring.static2, spring.ball) = (NewObject(""), NewObject(""), NewObject(""));
        spring.static1.transform.position = Vector3.left;
        spring.ball.transform.position = Vector3.down;
        Engine.Run(0.2f);
        // The retry button's scale is about 0.4 at 0.2 s and 0.5 at 0.44 s, compared to one
        // decimal place.
        Assert.Equal(0.4f, retry.transform.localScale.x, 1);
        Assert.Equal((Vector3.left, Vector3.down), (spring.lr1.GetPosition(0), spring.lr2.GetPosition(1)));
        Engine.Run(0.24f);
        Assert.Equal(0.5f, retry.transform.localScale.x, 1);
        Assert.Equal(10f, body.eulerAngles.z, 1);
        Engine.Run(0.5f);
        // eulerAngles wraps into 0 to 360, so 350 here is the body tilted 10 degrees the other way
        // from the earlier 10.
        Assert.Equal(350f, body.eulerAngles.z, 1);
        Click(retry);
        // The tick is needed because a scene load takes effect only on the next frame.
        Engine.Tick(0.02f);
        Assert.Equal("buddytoss", Scene);
        Click(Add<MainMenuButton>().gameObject);
        Engine.Tick(0.02f);
        Assert.Equal("buddyMenu", Scene);
    }

    // The snake scene: Canvas (MainMenu, Gameplay), Main Camera, AudioController, PlayerManager.
    static PlayerMovment Snake(int coins = 0)
    {
        // The coin balance is seeded before PlayerMovment starts, so its coin label shows it on
        // the first tick.
        PlayerPrefs.SetInt("Coin", coins);
        var camera = MainCamera(typeof(AudioSource), typeof(Service_HotDog), typeof(CameraMove));
        var canvas = NewObject("Canvas");
        NewObject("AudioController", typeof(AudioSource), typeof(AudioController));
        (Audio._Sound, Audio.bgm4, Audio.timerSound) = (Many(3, () => new AudioClip()), new AudioClip(), new AudioClip());
        var body = NewObject("Body", typeof(SphereCollider), typeof(MeshRenderer));
        Under("", body, typeof(SpriteRenderer));
        Engine.Prefab(body);
        var p = Add<PlayerMovment>("PlayerManager");
        (p.beginsize, p.bodayprefab, p._Camera) = (4, body, camera);
        // One part already sits under the manager before the game starts.
        p.BodyPart.Add(UnityEngine.Object.Instantiate(body, p.transform).transform);
        p._StartMainMenu = Under("MainMenu", canvas);
        Under("Gameplay", canvas);
        (p._Relife, p._GameOver) = (Under("Relife", canvas), Under("GameOver", canvas));
        // Skin prices by index. With 350 coins, buying skin 3 leaves 50, and then skin 1 at 100 is
        // refused.
        p._PriceOnShop = new[] { 0, 100, 200, 300, 400, 500 };
        // Fills every public field still left null. An array field gets six new values and a
        // single field gets the first of them. Fields set above are non-null and are kept. Value
        // types, including int arrays, are skipped.
        foreach (var f in typeof(PlayerMovment).GetFields())
        {
            // GetElementType returns null for a non-array type, so e is then the field type
            // itself.
            var e = f.FieldType.GetElementType() ?? f.FieldType;
            if (f.GetValue(p) != null || e.IsValueType) continue;
            var a = Array.CreateInstance(e, 6);
            Array.Copy(Many(6, () => Make(e)), a, 6);
            f.SetValue(p, f.FieldType.IsArray ? a : a.GetValue(0));
        }
        // Both panels are hidden before the first tick, so the run starts with neither of them
        // shown.
        p._Relife.SetActive(false);
        p._GameOver.SetActive(false);
        Engine.Tick(0.02f);
        return p;
    }

    /// <summary>
    /// Each _RemoveFirstIndex call is one hit on the head. The 0.2 s run lets what follows from
    /// those hits play out.
    /// </summary>
    static void Crash(PlayerMovment p, int hits)
    {
        for (int i = 0; i < hits; i++) p._RemoveFirstIndex();
        Engine.Run(0.2f);
    }

    [Fact]
    public void SnakeRun()
    {
        // Skin 2 is saved as unlocked and selected. The check below expects skin 1 to show a buy
        // button and skin 2 the selected mark.
        PlayerPrefsExtend.SetIntArray("_UnlockSave", 0, 0, 1, 0, 0, 0);
        PlayerPrefs.SetInt("SelectedID", 2);
        var p = Snake(300);
        Assert.Equal((false, true, false, true), (p._BuyBtm[0].activeSelf, p._BuyBtm[1].activeSelf, p._SelectedBtm[1].activeSelf, p._SelectedBtm[2].activeSelf));
        Assert.Equal((2, "金币 : 300"), (p._SelectedID, p._CoinText[0].text));

        p._StartGame();
        var camera = p._Camera.GetComponent<CameraMove>();
        Assert.Equal((4, "4", "0"), (p.BodyPart.Count, p._Text.GetComponent<TextMesh>().text, p._ScoreText.text));
        Assert.Equal((p.BodyPart[0].gameObject, false), (camera._Ball, p._StartMainMenu.activeSelf));
        // The speed climbs from 39.9 and holds at 40. In the last second the head and the camera
        // both advance 9 units and the tail more than 8.9, so the chain and the camera move
        // together.
        p._TimeCountSpeed = 39.9f;
        Engine.Run(2f);
        var (z, tail, cam) = (p.BodyPart[0].position.z, p.BodyPart[3].position.z, camera.transform.position.z);
        Engine.Run(1f);
        Assert.Equal((40f, 9f, 9f), (p._TimeCountSpeed, MathF.Round(p.BodyPart[0].position.z - z, 1), MathF.Round(camera.transform.position.z - cam, 1)));
        Assert.True(p.BodyPart[3].position.z - tail > 8.9f);

        // Pressing at x 540 and dragging to 810 moves the head to x 1.41 within 0.1 s.
        Input.mousePosition = new Vector3(540, 960, 0);
        p._OnMouseDown();
        Input.mousePosition = new Vector3(810, 960, 0);
        Engine.Run(0.1f);
        Assert.Equal(1.41f, p.BodyPart[0].position.x, 2);
        p._MouseUp();
        // Adding three parts grows the snake from 4 to 7, and the head label follows.
        p.AddBodyPartByInt(3);
        Engine.Run(0.1f);
        Assert.Equal((7, "7"), (p.BodyPart.Count, p._Text.GetComponent<TextMesh>().text));

        var (head, next) = (p.BodyPart[0].gameObject, p.BodyPart[1]);
        camera._isStop = true;
        // Losing the head destroys it and makes the next part the head and the camera's target. It
        // sets the score to 1, enables that part's collider, plays clip 0, and within 0.1 s
        // restarts the camera that had been stopped.
        p._RemoveFirstIndex();
        Engine.Tick(0.02f);
        Assert.False(head);
        Assert.Equal((next, next.gameObject, "1", true), (p.BodyPart[0], camera._Ball, p._ScoreText.text, next.GetComponent<SphereCollider>().enabled));
        Assert.Equal(Audio._Sound[0], AudioSource.Played.Last());
        Engine.Run(0.1f);
        Assert.False(camera._isStop);
        // With 7 parts, the seventh hit ends play: the last part is hidden, the camera stops and
        // the score reads 7.
        Crash(p, 5);
        p._RemoveFirstIndex();
        Assert.Equal((false, false, true, "7"), (p._isPlay, p.BodyPart[0].gameObject.activeSelf, camera._isStop, p._ScoreText.text));
    }

    [Fact]
    public void SnakeRelifeAndGameOver()
    {
        var p = Snake(300);
        p._StartGame();
        // A first death opens Relife with a countdown of 5, the score and the coins, using button
        // sprite 1 while video is on. After 2 s the timer fill is below 0.6.
        Crash(p, 7);
        Assert.Equal((true, "5", "7", "300"), (p._Relife.activeSelf, p.timeOutText.text, p.showRelifeScore.text, p.showRelifeCoin.text));
        Assert.Equal(p.relifeBtnSprite[1], p.RelifeBtn.GetComponent<Image>().sprite);
        Assert.Equal(Audio.timerSound, AudioSource.Played.Last());
        Engine.Run(2f);
        Assert.True(p.adTimerImage.fillAmount < 0.6f);
        // With video on, continuing requests an ad and gives back 4 parts without spending coins.
        p.SpendCoinOrWatchAdToContinue();
        Assert.Contains("show_Inter_Video_Ad 3 1", AndroidActivity.Calls);
        Assert.Equal((true, false, 4, 300), (p._isPlay, p._Relife.activeSelf, p.BodyPart.Count, Coins));
        Engine.Run(3f);
        Assert.False(p._GameOver.activeSelf);

        // The second death skips Relife and goes straight to GameOver. It pays 11 coins (300 to
        // 311) and saves 11 as the high score.
        Crash(p, 4);
        Assert.Equal((false, true), (p._Relife.activeSelf, p._GameOver.activeSelf));
        Assert.Equal(("获得金币 : 11", "历史最高分 : 0", "超越了全国7.9% 的玩家"), (p._GetCoin.text, p._HighScoreTextOver.text, p.RankText.text));
        Assert.Equal((311, 11), (Coins, PlayerPrefs.GetInt("_HighScore")));
        Assert.True(p.VideoBtn.gameObject.activeSelf && p.CommentBtn.gameObject.activeSelf);
        Assert.Contains("show_Inter_Ad", AndroidActivity.Calls);
    }

    [Fact]
    public void WithoutVideoRelifeTakesCoinsOrToastsAndShopHidesVideo()
    {
        // With video off, Relife uses sprite 0 and costs 200 coins: 199 only brings a toast, while
        // 250 continues and leaves 50.
        AndroidActivity.Video = "0";
        var p = Snake(199);
        p._StartGame();
        Crash(p, 4);
        Assert.Equal(p.relifeBtnSprite[0], p.RelifeBtn.GetComponent<Image>().sprite);
        p.SpendCoinOrWatchAdToContinue();
        Assert.Equal(new[] { "金币不足!" }, AndroidActivity.Toasts);
        Assert.True(p._Relife.activeSelf);
        PlayerPrefs.SetInt("Coin", 250);
        Engine.Tick(0.02f);
        p.SpendCoinOrWatchAdToContinue();
        Assert.Equal((true, false, 50), (p._isPlay, p._Relife.activeSelf, Coins));
        p.OpenShop();
        Assert.False(p.ShopVideoBtn.activeSelf);
    }

    [Fact]
    public void RelifeTimeOutEndsTheGameAndFivePointsEarnNothing()
    {
        (AndroidActivity.Video, AndroidActivity.Comment) = ("0", "0");
        PlayerPrefs.SetInt("_HighScore", 9);
        var p = Snake(10);
        p._StartGame();
        Crash(p, 4);
        // The countdown ends the game at 5 s, not at 4.8. This run changes neither the 10 coins
        // nor the high score of 9.
        Engine.Run(4.8f);
        Assert.False(p._GameOver.activeSelf);
        Engine.Run(0.2f);
        Assert.Equal((false, true), (p._Relife.activeSelf, p._GameOver.activeSelf));
        Assert.Equal((10, 9), (Coins, PlayerPrefs.GetInt("_HighScore")));
        Assert.Equal("获得金币 : 0", p._GetCoin.text);
        Assert.Contains("2.9%", p.RankText.text);
        Assert.False(p.VideoBtn.gameObject.activeSelf || p.CommentBtn.gameObject.activeSelf);
        // Another 1197 hits make 1201 in all, which becomes the high score, with a rank of 99.2%.
        Crash(p, 1197);
        p.ShowGameOver();
        Assert.Equal(1201, PlayerPrefs.GetInt("_HighScore"));
        Assert.Contains("99.2%", p.RankText.text);
    }

    [Fact]
    public void SnakeShop()
    {
        var p = Snake(350);
        p.OpenShop();
        Assert.True(p.Shop.activeSelf && p.ShopVideoBtn.activeSelf);
        // Buying skin 3 for 300 of the 350 coins unlocks and selects it and saves the unlock list
        // as "1|0|0|1|0|0". It also switches the start-menu images to skin 3 and plays clip 2.
        p._BuyThis(3);
        Assert.Equal((50, 3, 3, "1|0|0|1|0|0"), (Coins, p._SelectedID, PlayerPrefs.GetInt("SelectedID"), PlayerPrefs.GetString("_UnlockSave")));
        Assert.Equal((false, true), (p._BuyBtm[3].activeSelf, p._SelectedBtm[3].activeSelf));
        Assert.Equal(("已选择", "选择"), (Caption(p._SelectedBtm[3]), Caption(p._SelectedBtm[0])));
        Assert.Equal((p._HeadTexture[3], p._BodyTexture[3], p._TailTexture[3]), (p._StartMenuHeadImage.sprite, p._StartMenuBodyImage[2].sprite, p._StartMenuTailImage.sprite));
        Assert.Equal(Audio._Sound[2], AudioSource.Played.Last());
        p._BuyThis(1);
        Assert.Equal(new[] { "金币不足！" }, AndroidActivity.Toasts);
        p.ExitShop();
        // Together the comment and video buttons raise the coins from 50 to 550.
        p.OnCommentBtnClick();
        p.OnVideoBtnClick();
        Assert.Equal((false, 550), (p.Shop.activeSelf, Coins));
        Assert.Contains("show_Cm_Dialog 1", AndroidActivity.Calls);

        var music = Camera.main.GetComponent<AudioSource>();
        music.clip = Audio.bgm4;
        // The sound toggles stop and restart the camera's music, whose clip is bgm4, and switch
        // the two indicator objects.
        var sound = Add<SoundManager_HotDog>();
        (sound.soundgameobjecton, sound.soundgameobjectoff) = (NewObject(""), NewObject(""));
        Engine.Tick(0.02f);
        Assert.True(music.isPlaying && !sound.soundgameobjectoff.activeSelf);
        sound.OnSoundOnBtnClick();
        Assert.False(music.isPlaying || sound.soundgameobjecton.activeSelf);
        sound.OnSoundOffBtnClick();
        Assert.True(music.isPlaying);
        // Holding Escape for two ticks loads "Main", and the back button in "Snake" does the same.
        Input.SetKey(KeyCode.Escape, true);
        Engine.Run(0.04f);
        Assert.Equal("Main", Scene);
        Load("Snake");
        Add<PBackManager>().OnBackBtnClick();
        Engine.Tick(0.02f);
        Assert.Equal("Main", Scene);
    }
}
