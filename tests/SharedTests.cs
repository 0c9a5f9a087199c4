/* The shared scripts dropped onto objects in many scenes (effects, motion, camera and input, saved
 * arrays), each on objects built here as a scene would hold them. */
using System;
using System.Globalization;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Each test builds its objects in code the way a scene would hold them, advances the engine, and
/// checks what the scripts did to transforms, renderers, preferences or the active scene.
/// </summary>
public class SharedTests : World
{
    /// <summary>
    /// The new object sits at the root unless a parent is given. SetParent with false keeps the
    /// identity local transform, so a child starts exactly on its parent.
    /// </summary>
    static GameObject NewObject(string name = "Go", GameObject parent = null, string tag = "Untagged")
    {
        var g = new GameObject(name) { tag = tag };
        if (parent) g.transform.SetParent(parent.transform, false);
        return g;
    }

    /// <summary>
    /// The object is deactivated while the component is added. This lets `set` fill fields before
    /// the component wakes on reactivation, as serialized scene values would be. The object always
    /// ends active, even if it was inactive before.
    /// </summary>
    static T Add<T>(GameObject g, Action<T> set = null) where T : Component
    {
        g.SetActive(false);
        var c = g.AddComponent<T>();
        set?.Invoke(c);
        g.SetActive(true);
        return c;
    }

    /// <summary>
    /// The duration is what the auto-destruct and restart tests wait on.
    /// </summary>
    static ParticleSystem Particles(GameObject g, float duration)
    {
        var p = g.AddComponent<ParticleSystem>();
        p.duration = duration;
        return p;
    }

    /// <summary>
    /// Passes when actual is within ±within of expected, bounds included. The default tolerance is
    /// 0.02.
    /// </summary>
    static void Near(float expected, float actual, float within = 0.02f) => Assert.InRange(actual, expected - within, expected + within);

    /// <summary>
    /// Maps eulerAngles.z from [0, 360) to [-180, 180). For example, 350 becomes (530 % 360) - 180
    /// = -10, so a swing around zero reads as negative and positive values.
    /// </summary>
    static float SignedZ(Transform t) => (t.eulerAngles.z + 180) % 360 - 180;

    // Lowest and highest value of f over the next seconds, frame by frame.
    static (float lo, float hi) Swing(float seconds, Func<float> f)
    {
        // Starts at the opposite extremes so the first sample replaces both.
        float lo = float.MaxValue, hi = float.MinValue;
        // Steps in 0.02 s frames, about seconds / 0.02 of them; for example, 1.2 s gives roughly
        // 60 frames.
        for (int i = 0; i < seconds / 0.02f; i++)
        {
            Engine.Tick(0.02f);
            (lo, hi) = (Math.Min(lo, f()), Math.Max(hi, f()));
        }
        return (lo, hi);
    }

    [Fact]
    public void AutoDestructShurikenEndsTheObjectOnceItsSystemsAreDone()
    {
        var fx = NewObject();
        Particles(fx, 0.3f);
        Particles(NewObject("Sparks", fx), 1.7f);
        Add<CFX_AutoDestructShuriken>(fx);
        var kept = NewObject();
        Particles(kept, 0.7f);
        Add<CFX_AutoDestructShuriken>(kept, a => a.OnlyDeactivate = true);
        // At 0.9 s the 0.7 s system has not yet deactivated `kept`. By 1.1 s it is inactive but
        // still exists, because OnlyDeactivate stops it from being destroyed.
        Engine.Run(0.9f);
        Assert.True(kept.activeSelf);
        Engine.Run(0.2f);
        Assert.True(kept && !kept.activeSelf);
        Engine.Run(0.5f);
        // At 1.6 s fx still exists because its child "Sparks" runs for 1.7 s. By 2.1 s it is gone,
        // so the longest system on the object or its children decides when it ends.
        Assert.True(fx);
        Engine.Run(0.5f);
        Assert.False(fx);
    }

    [Fact]
    public void EffectsRestartEmissionTurnAndGoWhenChildless()
    {
        var fx = NewObject();
        var ps = new[] { Particles(fx, 0.2f), Particles(NewObject("Child", fx), 0.2f) };
        var holder = NewObject();
        var child = NewObject("Child", holder);
        Add<CFX_AutodestructWhenNoChildren>(holder);
        var rot = Add<CFX_AutoRotate>(NewObject(), r => r.rotation = new Vector3(0, 0, 90));
        var gear = Add<DashyCube.GearController>(NewObject());
        // After 0.5 s, AutoRotate at 90 degrees per second has turned 45 degrees. GearController,
        // with no fields set, has reached 75 degrees.
        Engine.Run(0.5f);
        Near(45, rot.transform.eulerAngles.z, 0.01f);
        Near(75, gear.transform.eulerAngles.z, 0.01f);
        // Both 0.2 s systems have stopped by 0.5 s.
        Assert.All(ps, p => Assert.False(p.isPlaying));
        // Adding ThreadFix switches emission off at once on the object's system and its child's.
        // After one frame, both are emitting and playing again.
        fx.AddComponent<CFX_ShurikenThreadFix>();
        Assert.All(ps, p => Assert.False(p.enableEmission));
        Engine.Tick(0.02f);
        Assert.All(ps, p => Assert.True(p.enableEmission && p.isPlaying));
        Assert.True(holder);
        // Removing the only child makes the holder destroy itself within two frames.
        UnityEngine.Object.Destroy(child);
        Engine.Run(0.04f);
        Assert.False(holder);
    }

    [Fact]
    public void TrignometricScriptsFollowTheTimeSinceLevelLoad()
    {
        // Loading, running 1 s and loading again shows the scripts use time since the latest load:
        // t is about 0.5, not 1.5.
        Load("Level");
        Engine.Run(1f);
        Load("Level");
        var go = NewObject();
        go.transform.localPosition = new Vector3(1, 2, 3);
        go.transform.localEulerAngles = new Vector3(0, 0, 10);
        // With circular on, each axis offsets from the start (1, 2, 3) by Distance times a wave at
        // its frequency: x uses sin(t/2), y uses cos(2t), z uses sin(t).
        var mv = Add<TrignometricMovement>(go, m => (m.Distance, m.MovementFrequency, m.circular) = (Vector3.one, new Vector3(0.5f, 2, 1), true));
        Add<TrignometricRotation>(go, r => (r.AngleLimit, r.RotationFrequency) = (new Vector3(0, 0, 30), new Vector3(0, 0, 2)));
        Add<TrignometricScale>(go, s => (s.ScaleLimit, s.ScaleFrequency) = (new Vector3(0.2f, 0, 0), Vector3.one));
        var tan = Add<TrignometricTanMovement>(NewObject(), m => (m.Distance, m.MovementFrequency) = (Vector3.one, new Vector3(0, 1, 0)));
        Engine.Run(0.5f);
        float t = Time.timeSinceLevelLoad;
        Assert.InRange(t, 0.49f, 0.53f);
        Assert.Equal(new Vector3(1 + Mathf.Sin(t / 2), 2 + Mathf.Cos(2 * t), 3 + Mathf.Sin(t)), go.transform.localPosition);
        // Turning circular off switches the y axis from cosine to sine.
        mv.circular = false;
        Engine.Tick(0.02f);
        t = Time.timeSinceLevelLoad;
        Near(2 + Mathf.Sin(2 * t), go.transform.localPosition.y, 1e-4f);
        // Rotation adds 30·sin(2t) to the starting 10 degrees of z. Scale adds 0.2·sin(t) to x.
        Near(10 + 30 * Mathf.Sin(2 * t), go.transform.localEulerAngles.z, 0.01f);
        Near(1 + 0.2f * Mathf.Sin(t), go.transform.localScale.x, 1e-4f);
        // The tan movement, with frequency 1 on y only, puts y at tan(t) from the origin. Axes
        // with zero frequency stay at 0.
        Assert.Equal(new Vector3(0, Mathf.Tan(t), 0), tan.transform.localPosition);
    }

    [Fact]
    public void RotateBodyRetryButtonAndLogoPulseForEver()
    {
        var body = Add<RotateBody>(NewObject()).transform;
        var retry = Add<RetryBbutton>(NewObject());
        var logo = Add<LogoBehaviour>(NewObject()).transform;
        // A 5 s warm-up, then each script is sampled over 1.2 s. The body swings between about -10
        // and 10 degrees. The retry button's scale dips below 0.41 and peaks near 0.5. The logo's
        // scale stays between about 0.9 and 1.
        Engine.Run(5f);
        var (lo, hi) = Swing(1.2f, () => SignedZ(body));
        Near(-10, lo, 0.5f);
        Near(10, hi, 0.5f);
        (lo, hi) = Swing(1.2f, () => retry.transform.localScale.x);
        Assert.True(lo < 0.41f && hi > 0.49f && hi < 0.51f);
        (lo, hi) = Swing(1.2f, () => logo.localScale.x);
        Assert.True(lo < 0.91f && lo > 0.89f && hi > 0.99f);
        // Clicking retry loads "buddytoss" on the next frame.
        retry.SendMessage("OnMouseDown");
        Engine.Tick(0.02f);
        Assert.Equal("buddytoss", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void MoveDashSlidesInFadeoutFadesAndDestroyAfterTimeWaitsForTheClick()
    {
        var dash = NewObject();
        dash.transform.localPosition = new Vector3(5, 1, 0);
        Add<MoveDash>(dash);
        var fade = NewObject().AddComponent<SpriteRenderer>();
        Add<Fadeout>(fade.gameObject);
        var parent = NewObject();
        var sign = NewObject("Sign", parent);
        sign.AddComponent<SpriteRenderer>();
        Add<destroyAfterTime>(sign);
        var lone = NewObject();
        var loneSprite = lone.AddComponent<SpriteRenderer>();
        Add<destroyAfterTime>(lone);
        // After 1.2 s the dash has slid from x = 5 to 0 with y kept, the fade has reached alpha 0,
        // and neither destroyAfterTime object has gone yet, since no click has happened.
        Engine.Run(1.2f);
        Assert.Equal(new Vector3(0, 1, 0), dash.transform.localPosition);
        Assert.Equal(0, fade.color.a);
        Assert.True(parent && lone);
        // Once the button is held, the lone sprite is partly faded at 0.5 s. By 1.1 s both are
        // destroyed; the sign, as a child, takes its parent with it.
        Input.SetMouseButton(0, true);
        Engine.Run(0.5f);
        Assert.InRange(loneSprite.color.a, 0.1f, 0.9f);
        Engine.Run(0.6f);
        Assert.False(parent || lone);
    }

    [Fact]
    public void FollowOurPlayerFollowsThePlayersXAndZAfterEightTenths()
    {
        var player = NewObject("Player", null, "Player");
        player.transform.position = new Vector3(3, 0, 4);
        var cam = Add<FollowOurPlayer>(NewObject()).transform;
        cam.position = new Vector3(0, 1, 0);
        Engine.Run(0.7f);
        // The camera stays put until somewhere between 0.7 and 0.9 s. After that it copies the
        // player's x and z each frame and keeps its own y of 1; the player's y of 2 is ignored.
        Assert.Equal(new Vector3(0, 1, 0), cam.position);
        Engine.Run(0.2f);
        Assert.Equal(new Vector3(3, 1, 4), cam.position);
        player.transform.position = new Vector3(5, 2, 6);
        Engine.Tick(0.02f);
        Assert.Equal(new Vector3(5, 1, 6), cam.position);
    }

    [Fact]
    public void ChangeModelColorColoursItsMaterialFromItsList()
    {
        var colors = new[] { Color.red, Color.green };
        var mat = new Material();
        Add<ChangeModelColor>(NewObject(), c => (c.GlowColors, c.GlowMat) = (colors, mat));
        Engine.Tick(0.02f);
        // After one frame, the material's colour is one of the list's entries.
        Assert.Contains(mat.GetColor("_Color"), colors);
    }

    [Fact]
    public void BasicsAndSequencesRunTheirLoopingTweens()
    {
        var (a, b, s) = (NewObject().transform, NewObject().transform, NewObject().transform);
        b.position = new Vector3(5, 0, 0);
        Add<Basics>(NewObject(), x => (x.cubeA, x.cubeB) = (a, b));
        Add<Sequences>(NewObject(), x => x.target = s);
        Engine.Run(2f);
        // At 2 s the sequence has moved the target to about (4, 2), turned it 135 degrees on y and
        // squashed it to 0.2 on y. By 7 s it is back at zero position and unit scale.
        Near(4, s.position.x, 0.05f);
        Near(2, s.position.y);
        Near(135, s.eulerAngles.y, 0.5f);
        Near(0.2f, s.localScale.y);
        // Over 2 s, Basics moves cubeA between y = 0 and 2 and cubeB between x = 3 and 5. Later
        // cubeA moves between x = -2 and 0.
        var (lo, hi) = Swing(2f, () => a.position.y);
        Assert.True(lo < 0.01f && hi > 1.99f);
        (lo, hi) = Swing(2f, () => b.position.x);
        Assert.True(lo < 3.01f && hi > 4.99f);
        Engine.Run(3f);
        Assert.Equal(Vector3.zero, s.position);
        Assert.Equal(Vector3.one, s.localScale);
        (lo, hi) = Swing(2f, () => a.position.x);
        Assert.True(lo < -1.99f && hi > -0.01f);
    }

    [Fact]
    public void TouchCameraPansWithOneFingerAndPansTurnsAndZoomsWithTwo()
    {
        var cam = MainCamera();
        var view = cam.GetComponent<Camera>();
        Add<TouchCamera>(cam, t => t.mainCamera = view);
        // p holds x, y pairs, one Touch per pair. Each call sets Input.touches and runs one frame.
        void Touch(params float[] p)
        {
            var touches = new Touch[p.Length / 2];
            for (int i = 0; i < touches.Length; i++) touches[i].position = new Vector2(p[2 * i], p[2 * i + 1]);
            Input.touches = touches;
            Engine.Tick(0.02f);
        }
        Touch(500, 500);
        Assert.Equal(Vector3.zero, cam.transform.position);
        // A 96 px one-finger drag moves the camera 0.5 units on x.
        Touch(404, 500);
        Near(0.5f, cam.transform.position.x, 1e-4f);
        // The pinch spreads the fingers from 280 to 400 px apart around the midpoint (540, 960),
        // and the orthographic size ends at 3.5.
        Touch(400, 960, 680, 960);
        Touch(340, 960, 740, 960);
        Near(3.5f, view.orthographicSize, 1e-4f);
        // Turning the pair from horizontal to vertical around the same midpoint rolls the camera
        // to -90 degrees without moving it.
        Touch(540, 760, 540, 1160);
        Near(-90, SignedZ(cam.transform), 0.01f);
        Assert.Equal(new Vector3(0.5f, 0, 0), cam.transform.position);
        // The midpoint shifts 200 px on screen x. With the camera rolled, this moves it on world y
        // by 400 · 3.5 / 1920.
        Touch(740, 760, 740, 1160);
        Near(400 * 3.5f / 1920, cam.transform.position.y, 1e-4f);
        // Lifting every finger before the next touch means the new finger gives no pan, so x stays
        // 0.5.
        Touch();
        Touch(100, 100);
        Near(0.5f, cam.transform.position.x, 1e-4f);
    }

    [Fact]
    public void ZoomPointAndScreenChangeFollowTheCameraAndScreen()
    {
        var cam = MainCamera().GetComponent<Camera>();
        cam.orthographicSize = 4;
        var zoom = Add<ZoomInOutCamera>(NewObject());
        var enemy = Add<PointToenemy>(NewObject());
        enemy.transform.position = new Vector3(20, 0, 0);
        var fit = NewObject().AddComponent<CanvasScaler>();
        Add<ScreenChange>(fit.gameObject);
        Engine.Tick(0.02f);
        // Screen.height is saved and restored so the tall-screen case does not leak into the later
        // ticks.
        int h = Screen.height;
        Screen.height = 2340;
        var tall = NewObject().AddComponent<CanvasScaler>();
        Add<ScreenChange>(tall.gameObject, s => tall.matchWidthOrHeight = 1);
        Engine.Tick(0.02f);
        Screen.height = h;
        // The default screen gets match 1, while the 2340 px-high one gets 0, even though it was
        // preset to 1.
        Assert.Equal(1, fit.matchWidthOrHeight);
        Assert.Equal(0, tall.matchWidthOrHeight);
        // targetOrtho is 1.5 times the orthographic size: 4 gives 6, and later 2 gives 3.
        Assert.Equal(6, zoom.targetOrtho);
        // onScreenPos is private, so it is read by reflection. An enemy far to the right clamps to
        // (1, 0.5); one far below clamps y to 0.
        var point = typeof(PointToenemy).GetField("onScreenPos", BindingFlags.NonPublic | BindingFlags.Instance);
        Assert.Equal(new Vector2(1, 0.5f), point.GetValue(enemy));
        enemy.transform.position = new Vector3(-1, -20, 0);
        cam.orthographicSize = 2;
        Engine.Tick(0.02f);
        Assert.Equal(3, zoom.targetOrtho);
        var p = (Vector2)point.GetValue(enemy);
        Near(0.4556f, p.x, 1e-3f);
        Assert.Equal(0, p.y);
    }

    [Fact]
    public void FpsScreenShotHingeAndRestartAnswerTheirInput()
    {
        Load("Level");
        Add<FPS_Controller>(NewObject());
        Add<takeScreenShot>(NewObject());
        var hinge = NewObject();
        var joint = hinge.AddComponent<HingeJoint2D>();
        joint.useMotor = true;
        Add<temp>(hinge);
        var restart = Add<ButtonManager>(NewObject());
        Engine.Run(2f);
        // After 2 s the target frame rate is 600 and the label reads 20 ms at 0.02 s frames.
        Assert.Equal(600, Application.targetFrameRate);
        Assert.Equal("20.0 ms (50 fps)", GUI.lastLabel);
        // The hinge's motor is switched off at start.
        Assert.False(joint.useMotor);
        void Keys(bool a, bool d, bool g)
        {
            Input.SetKey(KeyCode.A, a);
            Input.SetKey(KeyCode.D, d);
            Input.SetKey(KeyCode.G, g);
            Engine.Tick(0.1f);
        }
        Keys(true, false, true);
        // One 0.1 s frame moves the reading only partway, from 20 to 28 ms, so the display is
        // smoothed.
        Assert.Equal("28.0 ms (36 fps)", GUI.lastLabel);
        // A and G together set the motor speed to 100. A repeat enables the motor, D alone keeps
        // it on, and G alone turns it off.
        Assert.Equal(100, joint.motor.motorSpeed);
        Keys(true, false, true);
        Assert.True(joint.useMotor);
        Keys(false, true, false);
        Assert.True(joint.useMotor);
        Keys(false, false, true);
        Assert.False(joint.useMotor);
        Assert.Equal(2, PlayerPrefs.GetInt("number"));
        // Restart reloads Level, which removes the hinge built before.
        restart.Restart();
        Engine.Tick(0.02f);
        Assert.False(hinge);
        Assert.Equal("Level", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void PlayerPrefsExtendKeepsArraysAndAVector3()
    {
        Assert.True(PlayerPrefsExtend.SetBoolArray("b", true, false, true));
        Assert.True(PlayerPrefsExtend.SetIntArray("i", 3, -7));
        var culture = CultureInfo.CurrentCulture;
        CultureInfo.CurrentCulture = new CultureInfo("de-DE"); // floats saved under a comma locale, read under a dot one
        Assert.True(PlayerPrefsExtend.SetFloatArray("f", 1.5f, -0.25f));
        Assert.True(PlayerPrefsExtend.SetStringArray("s", "a b", "c"));
        Assert.True(PlayerPrefsExtend.SetStringArray("c", ',', "x", "y"));
        Assert.True(PlayerPrefsExtend.SetVector3("v", new Vector3(1, 2.5f, -3)));
        CultureInfo.CurrentCulture = new CultureInfo("en-US");
        // The read arguments after the key are a default and a size. For keys that exist, both are
        // ignored and the saved arrays come back whole.
        Assert.Equal(new[] { true, false, true }, PlayerPrefsExtend.GetBoolArray("b", false, 1));
        Assert.Equal(new[] { 3, -7 }, PlayerPrefsExtend.GetIntArray("i", 0, 1));
        Assert.Equal(new[] { 1.5f, -0.25f }, PlayerPrefsExtend.GetFloatArray("f", 0, 1));
        Assert.Equal(new[] { "a b", "c" }, PlayerPrefsExtend.GetStringArray("s", "z", 1));
        // A string array saved with a custom separator must be read back with the same one.
        Assert.Equal(new[] { "x", "y" }, PlayerPrefsExtend.GetStringArray("c", ','));
        Assert.Equal(new Vector3(1, 2.5f, -3), PlayerPrefsExtend.GetVector3("v"));
        CultureInfo.CurrentCulture = culture;
    }

    [Fact]
    public void PlayerPrefsExtendGivesDefaultsForMissingKeysAndRefusesEmptyArrays()
    {
        // Each setter returns false for an empty array and writes no key.
        Assert.False(PlayerPrefsExtend.SetIntArray("i"));
        Assert.False(PlayerPrefsExtend.SetBoolArray("b"));
        Assert.False(PlayerPrefsExtend.SetFloatArray("f"));
        Assert.False(PlayerPrefsExtend.SetStringArray("s"));
        Assert.False(PlayerPrefs.HasKey("i") || PlayerPrefs.HasKey("b") || PlayerPrefs.HasKey("f") || PlayerPrefs.HasKey("s"));
        // A missing key gives `size` copies of the default. Without a size it gives an empty
        // array, and a missing Vector3 reads as zero.
        Assert.Equal(new[] { true, true }, PlayerPrefsExtend.GetBoolArray("b", true, 2));
        Assert.Equal(new[] { 4, 4, 4 }, PlayerPrefsExtend.GetIntArray("i", 4, 3));
        Assert.Equal(new[] { 0.5f }, PlayerPrefsExtend.GetFloatArray("f", 0.5f, 1));
        Assert.Equal(new[] { "z", "z" }, PlayerPrefsExtend.GetStringArray("s", "z", 2));
        Assert.Empty(PlayerPrefsExtend.GetIntArray("i"));
        Assert.Empty(PlayerPrefsExtend.GetStringArray("s"));
        Assert.Equal(Vector3.zero, PlayerPrefsExtend.GetVector3("v"));
    }
}
