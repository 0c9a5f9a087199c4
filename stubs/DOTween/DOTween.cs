/* Stand-in for DG.Tweening (DOTween): a small tween library. Tweens advance each frame in scaled
 * time, driven by the Update of a hidden object kept alive across scenes; a tween whose target was
 * destroyed is dropped, and Engine.Reset clears them all. */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum Ease { Linear, InQuad, OutQuad, InBack, OutBack, OutExpo }

    public enum LoopType { Restart, Yoyo }

    public enum RotateMode { Fast }

    public enum LogBehaviour { ErrorsOnly }

    public abstract class Tween
    {
        internal Object target;
        internal float duration, delay, elapsed;
        internal int loops = 1;
        internal LoopType loopType;
        internal Ease ease = Ease.OutQuad;
        internal bool relative, paused, started, killed;
        internal TweenCallback onComplete;

        internal bool Dead => target is not null && !target;

        internal float Full => loops < 0 ? float.PositiveInfinity : delay + duration * loops;

        public float Duration() => Full - delay;

        internal abstract void Apply(float p);

        // Puts the tween at time t since it was played; true once all its loops are done.
        internal bool Goto(float t)
        {
            t -= delay;
            if (t < 0 && !started)
            {
                return false;
            }
            started = true;
            t = Math.Max(t, 0);
            bool done = loops >= 0 && t >= duration * loops;
            int n = done ? loops - 1 : duration > 0 ? (int)(t / duration) : 0;
            float p = done || duration <= 0 ? 1 : t / duration - n;
            Apply(Eval(loopType == LoopType.Yoyo && n % 2 == 1 ? 1 - p : p));
            return done;
        }

        float Eval(float x)
        {
            const float c1 = 1.70158f, c3 = c1 + 1;
            switch (ease)
            {
                case Ease.InQuad: return x * x;
                case Ease.OutQuad: return x * (2 - x);
                case Ease.InBack: return c3 * x * x * x - c1 * x * x;
                case Ease.OutBack: return 1 + c3 * (x - 1) * (x - 1) * (x - 1) + c1 * (x - 1) * (x - 1);
                case Ease.OutExpo: return x >= 1 ? 1 : 1 - (float)Math.Pow(2, -10 * x);
                default: return x;
            }
        }

        internal void Kill()
        {
            killed = true;
            DOTween.tweens.Remove(this);
        }
    }

    public class Tweener : Tween
    {
        internal Func<Action<float>> setup;
        Action<float> apply;

        internal override void Apply(float p) => (apply ??= setup())(p);
    }

    public sealed class Sequence : Tween
    {
        readonly List<(float at, Tween t)> items = new List<(float, Tween)>();
        float lastAt;

        internal Sequence()
        {
            ease = Ease.Linear;
        }

        public Sequence Append(Tween t) => Insert(lastAt = duration, t);

        public Sequence Join(Tween t) => Insert(lastAt, t);

        public Sequence Insert(float atPosition, Tween t)
        {
            DOTween.tweens.Remove(t);
            items.Add((atPosition, t));
            duration = Math.Max(duration, atPosition + t.Full);
            return this;
        }

        internal override void Apply(float p)
        {
            foreach (var (at, t) in items)
            {
                if ((p * duration >= at || t.started) && !t.Dead)
                {
                    // A nested tween's OnComplete is never called here, unlike DOTween, which also
                    // fires the callbacks of tweens inside a Sequence.
                    t.Goto(p * duration - at);
                }
            }
        }
    }

    public static class DOTween
    {
        internal static readonly List<Tween> tweens = new List<Tween>();
        static GameObject driver;

        static DOTween()
        {
            Engine.OnReset += () =>
            {
                tweens.Clear();
                driver = null;
            };
        }

        /// <summary>
        /// All three arguments are ignored in this stub. In DOTween they set its global recycling,
        /// safe-mode and logging options.
        /// </summary>
        public static void Init(bool recycleAllByDefault = false, bool useSafeMode = true, LogBehaviour logBehaviour = LogBehaviour.ErrorsOnly)
        {
            if (!driver)
            {
                driver = new GameObject("[DOTween]");
                driver.AddComponent<DOTweenComponent>();
                Object.DontDestroyOnLoad(driver);
            }
        }

        internal static T Add<T>(T t) where T : Tween
        {
            Init();
            tweens.Add(t);
            return t;
        }

        internal static void Step(float dt)
        {
            foreach (Tween t in tweens.ToArray())
            {
                if (t.killed || t.paused && !t.Dead)
                {
                    continue;
                }
                if (t.Dead)
                {
                    t.Kill();
                }
                else if (t.Goto(t.elapsed += dt))
                {
                    t.Kill();
                    t.onComplete?.Invoke();
                }
            }
        }

        internal static int Each(Object target, Action<Tween> action)
        {
            Tween[] found = tweens.FindAll(t => (object)t.target == target).ToArray();
            Array.ForEach(found, action);
            return found.Length;
        }

        public static Sequence Sequence() => Add(new Sequence());

        public static Tweener To(Func<float> getter, Action<float> setter, float endValue, float duration) => F(null, getter, setter, endValue, duration);

        public static Tweener To(Func<Vector3> getter, Action<Vector3> setter, Vector3 endValue, float duration) => V(null, getter, setter, endValue, duration);

        internal static Tweener F(Object target, Func<float> get, Action<float> set, float end, float duration) =>
            Make(target, get, set, (a, relative) => relative ? a + end : end, (a, b, p) => a + (b - a) * p, duration);

        internal static Tweener V(Object target, Func<Vector3> get, Action<Vector3> set, Vector3 end, float duration) =>
            Make(target, get, set, (a, relative) => relative ? a + end : end, (a, b, p) => a + (b - a) * p, duration);

        /// <summary>
        /// relative is ignored, so SetRelative on a rotation still turns to the given angles. In
        /// DOTween, SetRelative adds them to the start rotation.
        /// </summary>
        internal static Tweener R(Transform target, Func<Quaternion> get, Action<Quaternion> set, Vector3 end, float duration) =>
            Make(target, get, set, (a, relative) => Quaternion.Euler(end), Quaternion.Lerp, duration);

        // The start value is read when the tween starts; the end is worked out from it.
        static Tweener Make<T>(Object target, Func<T> get, Action<T> set, Func<T, bool, T> end, Func<T, T, float, T> lerp, float duration)
        {
            var t = new Tweener { target = target, duration = duration };
            t.setup = () =>
            {
                T a = get(), b = end(a, t.relative);
                return p => set(lerp(a, b, p));
            };
            return Add(t);
        }
    }

    sealed class DOTweenComponent : MonoBehaviour
    {
        void Update() => DOTween.Step(Time.deltaTime);
    }

    public static class ShortcutExtensions
    {
        public static T SetRelative<T>(this T t) where T : Tween
        {
            t.relative = true;
            return t;
        }

        public static T SetDelay<T>(this T t, float delay) where T : Tween
        {
            t.delay = delay;
            return t;
        }

        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.ease = ease;
            return t;
        }

        public static T SetLoops<T>(this T t, int loops, LoopType loopType = LoopType.Restart) where T : Tween
        {
            t.loops = loops;
            t.loopType = loopType;
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }

        public static int DOKill(this Component target) => DOTween.Each(target, t => t.Kill());

        public static int DOPause(this Component target) => DOTween.Each(target, t => t.paused = true);

        public static int DOPlay(this Component target) => DOTween.Each(target, t => t.paused = false);

        public static Tweener DOMove(this Transform t, Vector3 end, float duration) => DOTween.V(t, () => t.position, v => t.position = v, end, duration);

        public static Tweener DOMoveX(this Transform t, float end, float duration) => DOTween.F(t, () => t.position.x, x => t.position = new Vector3(x, t.position.y, t.position.z), end, duration);

        public static Tweener DOMoveY(this Transform t, float end, float duration) => DOTween.F(t, () => t.position.y, y => t.position = new Vector3(t.position.x, y, t.position.z), end, duration);

        /// <summary>
        /// snapping is ignored in this stub, unlike DOTween, which rounds the animated values to
        /// whole numbers when it is true.
        /// </summary>
        public static Tweener DOLocalMove(this Transform t, Vector3 end, float duration, bool snapping = false) => DOTween.V(t, () => t.localPosition, v => t.localPosition = v, end, duration);

        public static Tweener DOLocalMoveX(this Transform t, float end, float duration) => DOTween.F(t, () => t.localPosition.x, x => t.localPosition = new Vector3(x, t.localPosition.y, t.localPosition.z), end, duration);

        public static Tweener DOLocalMoveY(this Transform t, float end, float duration) => DOTween.F(t, () => t.localPosition.y, y => t.localPosition = new Vector3(t.localPosition.x, y, t.localPosition.z), end, duration);

        public static Tweener DORotate(this Transform t, Vector3 end, float duration) => DOTween.R(t, () => t.rotation, q => t.rotation = q, end, duration);

        /// <summary>
        /// mode is ignored; the rotation is always the Quaternion.Lerp of DOTween.R.
        /// </summary>
        public static Tweener DOLocalRotate(this Transform t, Vector3 end, float duration, RotateMode mode = RotateMode.Fast) => DOTween.R(t, () => t.localRotation, q => t.localRotation = q, end, duration);

        public static Tweener DOScale(this Transform t, Vector3 end, float duration) => DOTween.V(t, () => t.localScale, v => t.localScale = v, end, duration);

        public static Tweener DOScale(this Transform t, float end, float duration) => t.DOScale(new Vector3(end, end, end), duration);

        public static Tweener DOScaleY(this Transform t, float end, float duration) => DOTween.F(t, () => t.localScale.y, y => t.localScale = new Vector3(t.localScale.x, y, t.localScale.z), end, duration);

        public static Tweener DOFade(this SpriteRenderer r, float end, float duration) => DOTween.F(r, () => r.color.a, a => r.color = new Color(r.color.r, r.color.g, r.color.b, a), end, duration);

        public static Tweener DOFade(this Image r, float end, float duration) => DOTween.F(r, () => r.color.a, a => r.color = new Color(r.color.r, r.color.g, r.color.b, a), end, duration);
    }
}
