/*
 * Stand-in for Unity's player loop, driven by the host: Engine.Tick runs one frame in Unity's order
 * (scene load, Start, FixedUpdate, Update, coroutines and invokes, LateUpdate, OnGUI, destroys).
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        internal class Invocation
        {
            internal MonoBehaviour owner;
            internal string method;
            internal double due;
            internal float rate;
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        static readonly List<(Object target, double due)> doomed = new List<(Object, double)>();
        static readonly Dictionary<(Type, string), (MethodInfo method, bool takesValue)> methods = new Dictionary<(Type, string), (MethodInfo, bool)>();
        static float fixedTime;

        /// <summary>Raised by Reset, so that stand-ins with static state clear it.</summary>
        public static event Action OnReset;

        /// <summary>An empty world, time at zero, PlayerPrefs cleared.</summary>
        public static void Reset()
        {
            // Objects go as in Unity (OnDisable, OnDestroy), so that nothing stays subscribed.
            foreach (var go in objects.Where(g => g.transform.parent == null).ToList()) DestroyNow(go);
            objects.Clear();
            coroutines.Clear();
            invokes.Clear();
            doomed.Clear();
            fixedTime = 0;
            Time.Reset();
            PlayerPrefs.DeleteAll();
            Input.Reset();
            Application.quitRequested = false;
            SceneManager.Reset();
            OnReset?.Invoke();
        }

        /// <summary>Marks a GameObject tree as an asset (a prefab): out of the scene, kept across loads.</summary>
        public static GameObject Prefab(GameObject go)
        {
            go.asset = true;
            foreach (Transform child in go.transform) Prefab(child.gameObject);
            return go;
        }

        /// <summary>Runs frames of 0.02 s for that many seconds of real time.</summary>
        public static void Run(float seconds)
        {
            for (int i = 0, n = Mathf.RoundToInt(seconds / 0.02f); i < n; i++) Tick(0.02f);
        }

        /// <summary>One frame of deltaTime seconds of real time.</summary>
        public static void Tick(float deltaTime)
        {
            Time.Advance(deltaTime);
            SceneManager.LoadPending();
            var live = Live();
            foreach (var c in live)
            {
                if (!c.started && (!(c is Behaviour b) || b.enabled))
                {
                    c.started = true;
                    Call(c, "Start", null);
                }
            }
            fixedTime += Time.deltaTime;
            // With no cap on a frame's delta, a long frame runs every fixed step it covers:
            // Tick(0.1f) at timeScale 1 runs FixedUpdate five times, the 1e-5 tolerance letting a
            // fifth remainder that is a hair under 0.02 still count.
            while (fixedTime >= Time.fixedDeltaTime - 1e-5f && Time.fixedDeltaTime > 0)
            {
                fixedTime -= Time.fixedDeltaTime;
                Time.inFixedStep = true;
                Send(live, "FixedUpdate");
                Time.inFixedStep = false;
            }
            Send(live, "Update");
            RunInvokes();
            RunCoroutines();
            Send(live, "LateUpdate");
            // Unity can call OnGUI several times a frame, once per GUI event; here it is called
            // once per frame and no event is set up.
            Send(live, "OnGUI");
            foreach (var d in doomed.Where(d => d.due <= Time.now + 1e-6).ToList())
            {
                doomed.Remove(d);
                DestroyNow(d.target);
            }
            Input.EndFrame();
        }

        static List<Component> Live()
        {
            var live = new List<Component>();
            foreach (var g in objects)
                if (g.activeInHierarchy) live.AddRange(g.components.Where(c => c.awoken));
            return live;
        }

        static void Send(List<Component> live, string message)
        {
            foreach (var c in live)
                if (c.started && !c.destroyed && Find(c.GetType(), message).method != null && (!(c is Behaviour b) || b.enabled) && c.gameObject.activeInHierarchy) Call(c, message, null);
        }

        static (MethodInfo method, bool takesValue) Find(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out var cached)) return cached;
            MethodInfo found = null;
            for (var t = type; t != null && found == null; t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1);
            return methods[(type, name)] = (found, found?.GetParameters().Length == 1);
        }

        // Calls a component's method by name, as Unity's messages do; an exception is logged, not thrown.
        internal static object Call(Component c, string name, object value)
        {
            var (m, takesValue) = Find(c.GetType(), name);
            if (m == null) return null;
            try
            {
                return m.Invoke(c, takesValue ? new[] { value } : null);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
                return null;
            }
        }

        internal static void Awaken(Component c)
        {
            if (!c.awoken)
            {
                c.awoken = true;
                Call(c, "Awake", null);
            }
            if (!(c is Behaviour b) || b.enabled) Call(c, "OnEnable", null);
        }

        internal static void ActivationChanged(GameObject go, bool nowActive)
        {
            foreach (var c in go.components.ToArray())
            {
                if (nowActive) Awaken(c);
                else
                {
                    coroutines.RemoveAll(r => r.owner == c);
                    if (c.awoken && (!(c is Behaviour b) || b.enabled)) Call(c, "OnDisable", null);
                }
            }
            foreach (Transform child in go.transform)
                if (child.gameObject.activeSelf) ActivationChanged(child.gameObject, nowActive);
        }

        internal static void ScheduleDestroy(Object target, float delay)
        {
            if (target) doomed.Add((target, Time.now + delay));
        }

        internal static void DestroyNow(Object target)
        {
            if (!target) return;
            if (target is GameObject go)
            {
                foreach (Transform child in go.transform) DestroyNow(child.gameObject);
                if (go.activeInHierarchy) ActivationChanged(go, false);
                foreach (var c in go.components.ToArray())
                {
                    if (c.awoken) Call(c, "OnDestroy", null);
                    c.destroyed = true;
                }
                go.transform.parentTransform?.children.Remove(go.transform);
                objects.Remove(go);
                coroutines.RemoveAll(r => r.owner == null || r.owner.owner == go);
                invokes.RemoveAll(i => i.owner.owner == go);
            }
            else if (target is Component c && !(c is Transform))
            {
                if (c.gameObject.activeInHierarchy && c.awoken && (!(c is Behaviour b) || b.enabled)) Call(c, "OnDisable", null);
                if (c.awoken) Call(c, "OnDestroy", null);
                c.gameObject.components.Remove(c);
                coroutines.RemoveAll(r => r.owner == c);
                invokes.RemoveAll(i => i.owner == c);
            }
            target.destroyed = true;
        }

        // Scene load: every object not kept with DontDestroyOnLoad goes at once.
        internal static void ClearScene()
        {
            foreach (var go in objects.Where(g => g.transform.parent == null && !g.kept && !g.asset).ToList()) DestroyNow(go);
        }

        static void RunInvokes()
        {
            foreach (var i in invokes.ToList())
            {
                if (i.due > Time.now + 1e-6 || !invokes.Contains(i)) continue;
                if (i.owner.destroyed) { invokes.Remove(i); continue; }
                if (i.rate < 0) invokes.Remove(i);
                else i.due += i.rate;
                Call(i.owner, i.method, null);
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var c = new Coroutine { owner = owner };
            c.stack.Push(routine);
            coroutines.Add(c);
            Step(c);
            return c;
        }

        static void RunCoroutines()
        {
            foreach (var c in coroutines.ToList())
                if (coroutines.Contains(c) && Ready(c.waitFor)) Step(c);
        }

        static bool Ready(object wait)
        {
            switch (wait)
            {
                case Func<bool> passed: return passed();
                case Coroutine other: return other.done;
                case AsyncOperation op: return op.isDone;
                default: return true;
            }
        }

        static Func<bool> After(double due, Func<double> clock) => () => clock() >= due - 1e-6;

        static void Step(Coroutine c)
        {
            while (c.stack.Count > 0)
            {
                bool more;
                try
                {
                    more = c.stack.Peek().MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    more = false;
                    c.stack.Clear();
                }
                if (!more)
                {
                    if (c.stack.Count > 0) c.stack.Pop();
                    continue;
                }
                var y = c.stack.Peek().Current;
                if (y is IEnumerator nested)
                {
                    c.stack.Push(nested);
                    continue;
                }
                c.waitFor = y switch
                {
                    WaitForSeconds w => After(Time.now + w.seconds, () => Time.now),
                    WaitForSecondsRealtime r => After(Time.realNow + r.seconds, () => Time.realNow),
                    _ => y,
                };
                return;
            }
            c.done = true;
            coroutines.Remove(c);
        }

        internal static T Clone<T>(T original, Transform parent, bool worldSpace, Action<GameObject> place) where T : Object
        {
            var source = original is Component oc ? oc.gameObject : original as GameObject;
            var map = new Dictionary<object, object>();
            var copy = CopyTree(source, map);
            bool active = copy.active;
            copy.active = false;
            copy.name = source.name + "(Clone)";
            if (worldSpace)
            {
                copy.transform.position = source.transform.position;
                copy.transform.rotation = source.transform.rotation;
            }
            if (parent != null) copy.transform.SetParent(parent, worldSpace);
            place?.Invoke(copy);
            foreach (var pair in map)
                if (pair.Value is Component c && !(c is Transform)) CopyFields(pair.Key, c, map);
                else if (pair.Value is RectTransform r) r.sizeDelta = ((RectTransform)pair.Key).sizeDelta;
            copy.active = active;
            Activate(copy);
            return (T)map[original];
        }

        static GameObject CopyTree(GameObject source, Dictionary<object, object> map)
        {
            var copy = new GameObject(source.name) { tag = source.tag, layer = source.layer, active = false };
            map[source] = copy;
            var t = source.transform;
            if (t is RectTransform) copy.AddComponent<RectTransform>();
            map[t] = copy.transform;
            copy.transform.localPosition = t.localPosition;
            copy.transform.localRotation = t.localRotation;
            copy.transform.localScale = t.localScale;
            foreach (var c in source.components.Skip(1))
            {
                var cc = (Component)Activator.CreateInstance(c.GetType());
                cc.gameObject = copy;
                copy.components.Add(cc);
                map[c] = cc;
            }
            foreach (Transform child in t) CopyTree(child.gameObject, map).transform.SetParent(copy.transform, false);
            copy.active = source.active;
            return copy;
        }

        static void Activate(GameObject go)
        {
            if (go.activeInHierarchy) ActivationChanged(go, true);
        }

        // Copies what Unity would serialize: public and [SerializeField] fields; all fields of stand-ins.
        static void CopyFields(object from, object to, Dictionary<object, object> map)
        {
            bool stub = from.GetType().Assembly == typeof(Object).Assembly;
            for (var t = from.GetType(); t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour) && t != null; t = t.BaseType)
            {
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly && !stub || typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
                    if (stub || f.IsPublic || f.IsDefined(typeof(SerializeField))) f.SetValue(to, CopyValue(f.GetValue(from), map));
                }
            }
            if (from is Behaviour b) ((Behaviour)to).enabled = b.enabled;
        }

        static object CopyValue(object value, Dictionary<object, object> map)
        {
            switch (value)
            {
                case null: return null;
                case Object o: return map.TryGetValue(o, out var mapped) ? mapped : o;
                case Array a:
                    var arr = (Array)a.Clone();
                    for (int i = 0; i < arr.Length; i++) arr.SetValue(CopyValue(a.GetValue(i), map), i);
                    return arr;
                case IList list when value.GetType().IsGenericType && value.GetType().GetGenericTypeDefinition() == typeof(List<>):
                    var l = (IList)Activator.CreateInstance(value.GetType());
                    foreach (var item in list) l.Add(CopyValue(item, map));
                    return l;
                default:
                    var type = value.GetType();
                    if (type.IsClass && type.Assembly != typeof(object).Assembly && type.IsDefined(typeof(SerializableAttribute), false) && type.GetConstructor(Type.EmptyTypes) != null)
                    {
                        var copy = Activator.CreateInstance(type);
                        foreach (var f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                            f.SetValue(copy, CopyValue(f.GetValue(value), map));
                        return copy;
                    }
                    // A class that is not [Serializable], or one with no parameterless
                    // constructor, and collections other than arrays and List<T>, such as a
                    // Dictionary, come back as the same reference, so original and clone share
                    // them. Unity does not serialize such fields, so its clone keeps the field's
                    // initial value.
                    return value;
            }
        }
    }

    public static class Time
    {
        static float scaledDelta, realDelta;
        internal static bool inFixedStep;
        internal static double now, realNow, levelStart;

        /// <summary>
        /// Inside FixedUpdate Unity's Time.time returns Time.fixedTime; here it stays the frame's
        /// time, although deltaTime switches to fixedDeltaTime.
        /// </summary>
        public static float time => (float)now;
        public static float deltaTime => inFixedStep ? fixedDeltaTime : scaledDelta;
        public static float unscaledDeltaTime => realDelta;
        /// <summary>
        /// Unity smooths this over recent frames; here it is only the last frame's scaled delta.
        /// </summary>
        public static float smoothDeltaTime => scaledDelta;
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float timeScale { get; set; } = 1f;
        public static float timeSinceLevelLoad => (float)(now - levelStart);

        internal static void Advance(float dt)
        {
            realDelta = dt;
            // Unity clamps Time.deltaTime to Time.maximumDeltaTime; here dt is taken whole, so a
            // long Tick passes all of it to deltaTime, time and the fixed-step loop.
            scaledDelta = dt * timeScale;
            now += (double)dt * timeScale;
            realNow += dt;
        }

        internal static void Reset()
        {
            now = realNow = levelStart = scaledDelta = realDelta = 0;
            timeScale = 1;
            fixedDeltaTime = 0.02f;
        }
    }
}
