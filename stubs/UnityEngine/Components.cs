/*
 * Stand-in for Unity's state-holding components: audio, Animator, renderers, Material, textures,
 * sprites, ParticleSystem, LineRenderer and TextMesh. They keep what the scripts set; no sound
 * or image is produced. Every clip played is recorded in AudioSource.Played for the host.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public static readonly List<AudioClip> Played = new List<AudioClip>();
        public AudioClip clip;
        public float volume = 1f, pitch = 1f;
        public bool loop, mute, playOnAwake = true;
        public bool isPlaying { get; private set; }

        static AudioSource() => Engine.OnReset += Played.Clear;

        // As in Unity, a source that plays on awake starts each time it is enabled.
        void OnEnable()
        {
            if (playOnAwake) Play();
        }

        void OnDisable() => isPlaying = false;

        public void Play()
        {
            if (!enabled || clip == null) return;
            isPlaying = true;
            Played.Add(clip);
        }

        public void Stop() => isPlaying = false;

        public void PlayOneShot(AudioClip oneShot)
        {
            if (enabled && oneShot != null) Played.Add(oneShot);
        }

        public static void PlayClipAtPoint(AudioClip oneShot, Vector3 position) => Played.Add(oneShot);
    }

    public class Avatar : Object { }

    // Parameters by name: bools and triggers as 0/1, integers as their value. A trigger stays set
    // until ResetTrigger (no state machine consumes it here). Kept outside the fields, so that a
    // clone starts with none, as in Unity.
    public class Animator : Behaviour
    {
        static readonly ConditionalWeakTable<Animator, Dictionary<string, float>> values = new ConditionalWeakTable<Animator, Dictionary<string, float>>();
        public Avatar avatar;

        Dictionary<string, float> parameters => values.GetOrCreateValue(this);

        public void SetTrigger(string name) => parameters[name] = 1;
        public void ResetTrigger(string name) => parameters[name] = 0;
        public void SetBool(string name, bool value) => parameters[name] = value ? 1 : 0;
        public void SetInteger(string name, int value) => parameters[name] = value;
        public bool GetBool(string name) => GetInteger(name) != 0;
        public int GetInteger(string name) => parameters.TryGetValue(name, out float v) ? (int)v : 0;
    }

    public class Texture : Object { }

    public class Texture2D : Texture { }

    public class Sprite : Object { }

    public class Material : Object
    {
        readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
        public Texture mainTexture;
        internal Renderer owner;

        public Material() { }

        public Material(Material source)
        {
            colors = new Dictionary<string, Color>(source.colors);
            mainTexture = source.mainTexture;
            name = source.name;
        }

        public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }
        public void SetColor(string name, Color value) => colors[name] = value;
        public Color GetColor(string name) => colors.TryGetValue(name, out Color c) ? c : Color.white;
    }

    public class Renderer : Behaviour
    {
        Bounds? setBounds;
        public Material sharedMaterial { get; set; }

        // As in Unity, reading material gives this renderer its own copy of the shared one.
        public Material material
        {
            get
            {
                if (sharedMaterial == null || sharedMaterial.owner != this) material = new Material(sharedMaterial ?? new Material());
                return sharedMaterial;
            }
            set
            {
                sharedMaterial = value;
                value.owner = this;
            }
        }

        public Bounds bounds
        {
            get => setBounds ?? new Bounds(transform.position, transform.lossyScale);
            set => setBounds = value;
        }
    }

    public class MeshRenderer : Renderer { }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class LineRenderer : Renderer
    {
        readonly Vector3[] positions = new Vector3[2];
        public void SetPosition(int index, Vector3 position) => positions[index] = position;
        public Vector3 GetPosition(int index) => positions[index];
    }

    public class TextMesh : Component
    {
        public string text = "";
    }

    // Plays (on enable too, if playOnAwake) until its duration has passed in game time.
    public class ParticleSystem : Component
    {
        public float duration = 5f;
        public bool playOnAwake = true, enableEmission = true;
        float startTime = float.NegativeInfinity;

        void OnEnable()
        {
            if (playOnAwake) Play(false);
        }

        public bool isPlaying => Time.time - startTime < duration;

        public void Play(bool withChildren = true)
        {
            foreach (ParticleSystem p in withChildren ? GetComponentsInChildren<ParticleSystem>() : new[] { this }) p.startTime = Time.time;
        }

        public bool IsAlive(bool withChildren = true)
        {
            foreach (ParticleSystem p in withChildren ? GetComponentsInChildren<ParticleSystem>() : new[] { this })
            {
                if (p.isPlaying) return true;
            }
            return false;
        }
    }
}
