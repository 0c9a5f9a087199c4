/* The toss game (buddyMenu, buddytoss) and the snake run of PlayerMovment, built as the scenes hold
 * them: clicks are OnMouseDown and Input, taps the handlers the UI calls, hits the calls the game's
 * objects make. */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class TossSnakeTests : World
{
    static GameObject Go(string name, params Type[] types) => new GameObject(name, types);
    static T Add<T>(string name) where T : Component => Go(name, typeof(T)).GetComponent<T>();
    static Text Label<T>() => Go("Label", typeof(Text), typeof(T)).GetComponent<Text>();
    static Text Txt() => Add<Text>("Text");
    static Sprite[] Sprites(int n) => Enumerable.Range(0, n).Select(_ => new Sprite()).ToArray();
    static string Caption(GameObject button) => button.transform.GetChild(0).GetComponent<Text>().text;
    static int Coins => PlayerPrefs.GetInt("Coin");
    static AudioController Audio => AudioController.instance;

    static GameObject Under(string name, GameObject parent, params Type[] types)
    {
        var g = Go(name, types);
        g.transform.SetParent(parent.transform);
        return g;
    }

    static void Click(GameObject target)
    {
        target.SendMessage("OnMouseDown");
        Input.SetMouseButton(0, true);
        Engine.Tick(0.02f);
        Input.SetMouseButton(0, false);
    }

    // buddytoss: returns the tap-to-start sprite; the score labels are Score, Last, High, Best.
    Text score, last, high, best;
    GameObject Toss()
    {
        Add<SGlobal>("SGlobal");
        Go("Hand").tag = "Tuto";
        Add<MoveShootedCharacter>("Buddy");
        Go("Ground", typeof(Rigidbody2D), typeof(GroundBehav));
        Go("Shooter", typeof(Rigidbody2D), typeof(Animator), typeof(ShooterBehav));
        (score, last, high, best) = (Label<ScoreTextScript>(), Label<LastScore>(), Label<HighScoreOnBuddytossscene>(), Label<BestScoreScript>());
        return Go("TapToStart", typeof(SpriteRenderer), typeof(TapTostart));
    }

    [Fact]
    public void TossGame()
    {
        PlayerPrefs.SetFloat("BestScore", 80f);
        SGlobal.GameOver = true;
        var tap = Toss();
        var (ground, shooter, tuto) = (GameObject.Find("Ground"), GameObject.Find("Shooter"), GameObject.Find("Hand"));
        Engine.Run(1f);
        Assert.False(SGlobal.GameOver);
        Assert.True(tap.GetComponent<SpriteRenderer>().color.a < 0.1f);
        Engine.Run(1f);
        Assert.True(tap.GetComponent<SpriteRenderer>().color.a > 0.9f);
        Assert.Equal((" ", " ", "最高分:80.00米"), (last.text, high.text, best.text));
        Assert.Equal(Vector3.zero, shooter.transform.position);

        Click(tap);
        Assert.True(shooter.GetComponent<Animator>().GetBool("Shooting"));
        Engine.Run(0.6f);
        Assert.False(shooter.GetComponent<Animator>().GetBool("Shooting"));
        Assert.Equal(-20f, tuto.transform.localPosition.x, 2);
        Assert.Equal(0f, tap.GetComponent<SpriteRenderer>().color.a);
        Assert.Equal(ground.GetComponent<Rigidbody2D>().velocity, shooter.GetComponent<Rigidbody2D>().velocity);
        Assert.True(shooter.transform.position.y < -5f);
        Assert.EndsWith("米", score.text);
        Engine.Run(0.5f);
        Assert.False(tap || tuto);

        Engine.Run(5f);
        Assert.True(SGlobal.GameOver);
        Assert.Equal(Vector2.zero, ground.GetComponent<Rigidbody2D>().velocity);
        Assert.Equal(("", "50.20m", "最高分: 80.00m"), (score.text, last.text, high.text));
        Assert.Equal(80f, PlayerPrefs.GetFloat("BestScore"));
    }

    [Fact]
    public void TossSavesOnlyABetterDistanceAndWaitsForTheTap()
    {
        var tap = Toss();
        Engine.Run(3f);
        Assert.Equal(0f, SGlobal.Score);
        Assert.Equal((" ", " ", ""), (best.text, high.text, score.text));
        Click(tap);
        Engine.Run(6f);
        Assert.Equal(50.2f, PlayerPrefs.GetFloat("BestScore"), 2);
        Assert.Equal(("50.20m", "最高分: 50.20m", "最高分:50.20米"), (last.text, high.text, best.text));
    }

    [Fact]
    public void TossButtonsSwayAndSpring()
    {
        var retry = Add<RetryBbutton>("Retry").gameObject;
        var body = Add<RotateBody>("Body").transform;
        var spring = Add<Spring>("Spring");
        (spring.lr1, spring.lr2) = (Add<LineRenderer>("L1"), Add<LineRenderer>("L2"));
        (spring.static1, spring.static2, spring.ball) = (Go("S1"), Go("S2"), Go("Ball"));
        spring.static1.transform.position = Vector3.left;
        spring.ball.transform.position = Vector3.down;
        Engine.Run(0.2f);
        Assert.Equal(0.4f, retry.transform.localScale.x, 1);
        Assert.Equal(Vector3.left, spring.lr1.GetPosition(0));
        Assert.Equal(Vector3.down, spring.lr2.GetPosition(1));
        Engine.Run(0.24f);
        Assert.Equal(0.5f, retry.transform.localScale.x, 1);
        Assert.Equal(10f, body.eulerAngles.z, 1);
        Engine.Run(0.5f);
        Assert.Equal(350f, body.eulerAngles.z, 1);
        Click(retry);
        Engine.Tick(0.02f);
        Assert.Equal("buddytoss", SceneManager.GetActiveScene().name);
        Click(Add<MainMenuButton>("Menu").gameObject);
        Engine.Tick(0.02f);
        Assert.Equal("buddyMenu", SceneManager.GetActiveScene().name);
    }

    // The snake scene: Canvas (MainMenu, Gameplay), Main Camera, AudioController, PlayerManager.
    static PlayerMovment Snake(int coins = 0)
    {
        PlayerPrefs.SetInt("Coin", coins);
        var camera = MainCamera(typeof(AudioSource), typeof(Service_HotDog), typeof(CameraMove));
        var canvas = Go("Canvas");
        var audio = Go("AudioController", typeof(AudioSource), typeof(AudioController)).GetComponent<AudioController>();
        (audio._Sound, audio.bgm4, audio.timerSound) = (new[] { new AudioClip(), new AudioClip(), new AudioClip() }, new AudioClip(), new AudioClip());
        var body = Go("Body", typeof(SphereCollider), typeof(MeshRenderer));
        Under("Sprite", body, typeof(SpriteRenderer));
        Engine.Prefab(body);
        var p = Go("PlayerManager").AddComponent<PlayerMovment>();
        (p.beginsize, p.bodayprefab, p._Camera) = (4, body, camera);
        p.BodyPart.Add(UnityEngine.Object.Instantiate(body, p.transform).transform);
        p._Text = Go("Count", typeof(TextMesh), typeof(MeshRenderer));
        p._StartMainMenu = Under("MainMenu", canvas);
        Under("Gameplay", canvas);
        (p._Relife, p._GameOver) = (Under("Relife", canvas), Under("GameOver", canvas));
        p._Relife.SetActive(false);
        p._GameOver.SetActive(false);
        (p._ScoreText, p._ScoreTextOnOver, p._HighScoreTextOver, p.timeOutText, p._GetCoin, p.RankText) = (Txt(), Txt(), Txt(), Txt(), Txt(), Txt());
        (p.showRelifeCoin, p.showRelifeScore, p.showRelifeHighScore, p._CoinText) = (Txt(), Txt(), Txt(), new[] { Txt() });
        p._Effect = Engine.Prefab(Go("Effect"));
        (p._HeadTexture, p._BodyTexture, p._TailTexture, p.relifeBtnSprite) = (Sprites(6), Sprites(6), Sprites(6), Sprites(2));
        (p._StartMenuHeadImage, p._StartMenuTailImage, p.adTimerImage) = (Add<Image>("Head"), Add<Image>("Tail"), Add<Image>("Fill"));
        p._StartMenuBodyImage = new[] { Add<Image>("B"), Add<Image>("B"), Add<Image>("B") };
        p.RelifeBtn = Go("Relife", typeof(Image), typeof(Button)).GetComponent<Button>();
        (p.VideoBtn, p.CommentBtn) = (Add<Button>("Video"), Add<Button>("Comment"));
        p._PriceOnShop = new[] { 0, 100, 200, 300, 400, 500 };
        p._BuyBtm = Enumerable.Range(0, 6).Select(_ => Go("Buy")).ToArray();
        p._SelectedBtm = Enumerable.Range(0, 6).Select(_ => Under("Label", Go("Select"), typeof(Text)).transform.parent.gameObject).ToArray();
        (p.Shop, p.ShopVideoBtn, p._BuyPanel) = (Go("Shop"), Go("ShopVideo"), Go("BuyPanel"));
        Engine.Tick(0.02f);
        return p;
    }

    // Hits until the last part is gone.
    static void Crash(PlayerMovment p, int hits)
    {
        for (int i = 0; i < hits; i++) p._RemoveFirstIndex();
        Engine.Run(0.2f);
    }

    [Fact]
    public void SnakeRun()
    {
        PlayerPrefsExtend.SetIntArray("_UnlockSave", 0, 0, 1, 0, 0, 0);
        PlayerPrefs.SetInt("SelectedID", 2);
        var p = Snake(300);
        Assert.Equal(new[] { 1, 0, 1, 0, 0, 0 }, p._UnlockItem);
        Assert.Equal((false, true, false, true), (p._BuyBtm[0].activeSelf, p._BuyBtm[1].activeSelf, p._SelectedBtm[1].activeSelf, p._SelectedBtm[2].activeSelf));
        Assert.Equal((2, "已选择", "金币 : 300"), (p._SelectedID, Caption(p._SelectedBtm[2]), p._CoinText[0].text));
        Assert.Equal(Audio.bgm4, AudioSource.Played.Last());

        p._StartGame();
        var camera = p._Camera.GetComponent<CameraMove>();
        Assert.Equal((4, "4", "0"), (p.BodyPart.Count, p._Text.GetComponent<TextMesh>().text, p._ScoreText.text));
        Assert.Equal(p.BodyPart[0].gameObject, camera._Ball);
        Assert.False(p._StartMainMenu.activeSelf);
        Assert.Equal(p._TailTexture[2], p.BodyPart[3].GetChild(0).GetComponent<SpriteRenderer>().sprite);
        Engine.Run(2f);
        var (z, tail) = (p.BodyPart[0].position.z, p.BodyPart[3].position.z);
        Engine.Run(1f);
        Assert.True(p.BodyPart[0].position.z - z > 1.1f && p.BodyPart[3].position.z - tail > 1.1f);
        Assert.Equal(p.BodyPart[0].position.z, camera.transform.position.z, 1);

        Input.mousePosition = new Vector3(540, 960, 0);
        p._OnMouseDown();
        Input.mousePosition = new Vector3(810, 960, 0);
        Engine.Run(0.1f);
        Assert.Equal(1.41f, p.BodyPart[0].position.x, 2);
        p._MouseUp();
        p.AddBodyPartByInt(3);
        Engine.Run(0.1f);
        Assert.Equal((7, "7"), (p.BodyPart.Count, p._Text.GetComponent<TextMesh>().text));

        var (head, next) = (p.BodyPart[0].gameObject, p.BodyPart[1]);
        camera._isStop = true;
        p._RemoveFirstIndex();
        Engine.Tick(0.02f);
        Assert.False(head);
        Assert.Equal((next, next.gameObject, "1"), (p.BodyPart[0], camera._Ball, p._ScoreText.text));
        Assert.True(next.GetComponent<SphereCollider>().enabled);
        Assert.Equal(Audio._Sound[0], AudioSource.Played.Last());
        Engine.Run(0.1f);
        Assert.False(camera._isStop);
        Crash(p, 5);
        p._RemoveFirstIndex();
        Assert.Equal((false, false, true, "7"), (p._isPlay, p.BodyPart[0].gameObject.activeSelf, camera._isStop, p._ScoreText.text));
    }

    [Fact]
    public void SnakeSpeedStopsAtItsCap()
    {
        var p = Snake();
        p._StartGame();
        p._TimeCountSpeed = 39.9f;
        Engine.Run(1f);
        var z = p.BodyPart[0].position.z;
        Engine.Run(1f);
        Assert.Equal(40f, p._TimeCountSpeed);
        Assert.Equal(9f, p.BodyPart[0].position.z - z, 1);
    }

    [Fact]
    public void SnakeRelifeAndGameOver()
    {
        var p = Snake(300);
        p._StartGame();
        Crash(p, 7);
        Assert.True(p._Relife.activeSelf);
        Assert.Equal(("5", "7", "300"), (p.timeOutText.text, p.showRelifeScore.text, p.showRelifeCoin.text));
        Assert.Equal(p.relifeBtnSprite[1], p.RelifeBtn.GetComponent<Image>().sprite);
        Assert.Equal(Audio.timerSound, AudioSource.Played.Last());
        Engine.Run(2f);
        Assert.True(p.adTimerImage.fillAmount < 0.6f);
        p.SpendCoinOrWatchAdToContinue();
        Assert.Contains("show_Inter_Video_Ad 3 1", AndroidActivity.Calls);
        Assert.Equal((true, false, 4, 300), (p._isPlay, p._Relife.activeSelf, p.BodyPart.Count, Coins));
        Engine.Run(5f);
        Assert.False(p._GameOver.activeSelf);

        Crash(p, 4);
        Assert.Equal((false, true), (p._Relife.activeSelf, p._GameOver.activeSelf));
        Assert.Equal(("获得金币 : 11", "历史最高分 : 0", "超越了全国7.9% 的玩家"), (p._GetCoin.text, p._HighScoreTextOver.text, p.RankText.text));
        Assert.Equal((311, 11), (Coins, PlayerPrefs.GetInt("_HighScore")));
        Assert.True(p.VideoBtn.gameObject.activeSelf && p.CommentBtn.gameObject.activeSelf);
        Assert.Contains("show_Inter_Ad", AndroidActivity.Calls);
    }

    [Fact]
    public void RelifeForCoinsOrAToast()
    {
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
        Assert.DoesNotContain(AndroidActivity.Calls, c => c.StartsWith("show_Inter_Video_Ad"));
    }

    [Fact]
    public void RelifeTimeOutEndsTheGameAndFivePointsEarnNothing()
    {
        (AndroidActivity.Video, AndroidActivity.Comment) = ("0", "0");
        PlayerPrefs.SetInt("_HighScore", 9);
        var p = Snake(10);
        p._StartGame();
        Crash(p, 4);
        Engine.Run(4.8f);
        Assert.False(p._GameOver.activeSelf);
        Engine.Run(0.2f);
        Assert.Equal((false, true), (p._Relife.activeSelf, p._GameOver.activeSelf));
        Assert.Equal((10, 9), (Coins, PlayerPrefs.GetInt("_HighScore")));
        Assert.Equal(("获得金币 : 0", "超越了全国2.9% 的玩家"), (p._GetCoin.text, p.RankText.text));
        Assert.False(p.VideoBtn.gameObject.activeSelf || p.CommentBtn.gameObject.activeSelf);
        Crash(p, 1197);
        p.ShowGameOver();
        Assert.Equal(("超越了全国99.2% 的玩家", 1201), (p.RankText.text, PlayerPrefs.GetInt("_HighScore")));
    }

    [Fact]
    public void SnakeShop()
    {
        var p = Snake(350);
        p.OpenShop();
        Assert.True(p.Shop.activeSelf && p.ShopVideoBtn.activeSelf);
        p._BuyThis(3);
        Assert.Equal((50, 3, 3), (Coins, p._SelectedID, PlayerPrefs.GetInt("SelectedID")));
        Assert.Equal("1|0|0|1|0|0", PlayerPrefs.GetString("_UnlockSave"));
        Assert.Equal((false, true), (p._BuyBtm[3].activeSelf, p._SelectedBtm[3].activeSelf));
        Assert.Equal(("已选择", "选择"), (Caption(p._SelectedBtm[3]), Caption(p._SelectedBtm[0])));
        Assert.Equal(p._HeadTexture[3], p._StartMenuHeadImage.sprite);
        Assert.Equal(Audio._Sound[2], AudioSource.Played.Last());
        p._BuyThis(1);
        Assert.Equal(new[] { "金币不足！" }, AndroidActivity.Toasts);
        p._SelectedPicture(0);
        Assert.Equal((p._BodyTexture[0], p._TailTexture[0], 0), (p._StartMenuBodyImage[2].sprite, p._StartMenuTailImage.sprite, PlayerPrefs.GetInt("SelectedID")));
        p.ExitShop();
        Assert.False(p.Shop.activeSelf);
        p.OnCommentBtnClick();
        p.OnVideoBtnClick();
        Assert.Equal(550, Coins);
        Assert.Contains("show_Cm_Dialog 1", AndroidActivity.Calls);
        Input.SetKey(KeyCode.Escape, true);
        Engine.Tick(0.02f);
        Engine.Tick(0.02f);
        Assert.Equal("Main", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void ShopVideoButtonByFlagAndSoundAndBackButtons()
    {
        AndroidActivity.Video = "0";
        var p = Snake();
        p.OpenShop();
        Assert.False(p.ShopVideoBtn.activeSelf);
        Camera.main.GetComponent<AudioSource>().clip = new AudioClip();
        var sound = Add<SoundManager_HotDog>("Sound");
        (sound.soundgameobjecton, sound.soundgameobjectoff) = (Go("On"), Go("Off"));
        Engine.Tick(0.02f);
        Assert.True(Camera.main.GetComponent<AudioSource>().isPlaying && !sound.soundgameobjectoff.activeSelf);
        sound.OnSoundOnBtnClick();
        Assert.False(Camera.main.GetComponent<AudioSource>().isPlaying || sound.soundgameobjecton.activeSelf);
        sound.OnSoundOffBtnClick();
        Assert.True(Camera.main.GetComponent<AudioSource>().isPlaying && SoundManager_HotDog.soundon);
        Add<PBackManager>("Back").OnBackBtnClick();
        Engine.Tick(0.02f);
        Assert.Equal("Main", SceneManager.GetActiveScene().name);
    }
}
