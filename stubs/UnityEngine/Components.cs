// Stand-in for Unity's plain components and assets (Animator, AudioSource/AudioClip, ParticleSystem, Camera, Renderer,
// Material, Texture, Sprite, AudioMixer, NavMeshAgent): they keep their state and do what Unity documents, without
// drawing, sound or animation clips.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        readonly Dictionary<int, float> weights = new Dictionary<int, float>();
        public void SetBool(string name, bool value) => parameters[name] = value;
        public bool GetBool(string name) => parameters.TryGetValue(name, out var v) && v is bool b && b;
        public void SetTrigger(string name) => parameters[name] = true;
        public void SetInteger(string name, int value) => parameters[name] = value;
        public int GetInteger(string name) => parameters.TryGetValue(name, out var v) && v is int i ? i : 0;
        public void SetFloat(string name, float value) => parameters[name] = value;
        public void SetFloat(string name, float value, float dampTime, float deltaTime) => parameters[name] = value;
        public float GetFloat(string name) => parameters.TryGetValue(name, out var v) && v is float f ? f : 0f;
        public void Play(string stateName, int layer = -1, float normalizedTime = 0f) { }
        public void SetLayerWeight(int layerIndex, float weight) => weights[layerIndex] = weight;
    }

    public class AudioClip : Object
    {
        public float length { get; private set; }
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            var c = new AudioClip { length = (float)lengthSamples / frequency };
            c.name = name;
            return c;
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f, pitch = 1f;
        [System.NonSerialized] float playingUntil = -1;
        public bool isPlaying => playingUntil > Time.realtime;
        public void Play() { if (clip != null) playingUntil = Time.realtime + clip.length / System.Math.Max(0.01f, System.Math.Abs(pitch)); }
        public void Stop() => playingUntil = -1;
        public void PlayOneShot(AudioClip clip, float volumeScale = 1f)
        {
            if (clip == null) Debug.LogError("PlayOneShot was called with a null AudioClip.");
        }
    }

    public class ParticleSystem : Component
    {
        [System.NonSerialized] float playingUntil = -1;
        public float playbackSpeed = 1f;
        public bool isPlaying => playingUntil > Time.time;
        public void Play() => playingUntil = Time.time + 5f / System.Math.Max(0.01f, playbackSpeed);
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60f, farClipPlane = 1000f;
        public static Camera main => Engine.components.OfType<Camera>().FirstOrDefault(c => c.isActiveAndEnabled && c.gameObject.tag == "MainCamera");
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            float half = p.z * (float)System.Math.Tan(fieldOfView * System.Math.PI / 360), aspect = (float)Screen.width / Screen.height;
            float x = (p.x / Screen.width * 2 - 1) * half * aspect, y = (p.y / Screen.height * 2 - 1) * half;
            return transform.position + transform.forward * p.z + transform.right * x + transform.up * y;
        }
    }

    public class Texture : Object { }
    public class Sprite : Object { }
    public class Material : Object
    {
        readonly Dictionary<string, object> props = new Dictionary<string, object>();
        public Material(string name) { this.name = name; }
        public void SetColor(string name, Color value) => props[name] = value;
        public void SetTexture(string name, Texture value) => props[name] = value;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material[] materials = new Material[0];
        [System.NonSerialized] bool visible;
        internal static void UpdateVisibility()
        {
            Camera cam = Camera.main;
            foreach (var r in Engine.components.OfType<Renderer>().ToArray())
            {
                if (r.destroyed || !r.gameObject.activeInHierarchy) continue;
                bool now = false;
                if (cam != null && r.enabled)
                {
                    Vector3 d = r.transform.position - cam.transform.position;
                    now = Vector3.Dot(d, cam.transform.forward) > 0 && d.magnitude <= cam.farClipPlane;
                }
                if (now == r.visible) continue;
                r.visible = now;
                r.gameObject.SendMessage(now ? "OnBecameVisible" : "OnBecameInvisible", null, SendMessageOptions.DontRequireReceiver);
            }
        }
    }
    public class MeshRenderer : Renderer { }
    public class SkinnedMeshRenderer : Renderer { }
}

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
        readonly Dictionary<string, float> values = new Dictionary<string, float>();
        public bool SetFloat(string name, float value) { values[name] = value; return true; }
        public bool GetFloat(string name, out float value) => values.TryGetValue(name, out value);
    }
}

namespace UnityEngine.AI
{
    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        public int areaMask = -1;
        public bool isStopped;
        [System.NonSerialized] bool hasPath;
        public Vector3 destination { get; private set; }
        public Vector3 velocity { get; private set; }
        public bool SetDestination(Vector3 target) { destination = target; hasPath = true; return true; }
        public float remainingDistance
        {
            get { if (!hasPath) return 0; Vector3 d = destination - transform.position; d.y = 0; return d.magnitude; }
        }
        internal override void OnEngineUpdate(float dt)
        {
            velocity = Vector3.zero;
            if (!isActiveAndEnabled || isStopped || !hasPath || remainingDistance < 0.01f) return;
            Vector3 d = destination - transform.position; d.y = 0;
            Vector3 step = d.normalized * System.Math.Min(speed * dt, d.magnitude);
            velocity = dt > 0 ? step / dt : Vector3.zero;
            transform.position += step;
            if (step.magnitude > 0) transform.rotation = Quaternion.LookRotation(d);
        }
    }
}
