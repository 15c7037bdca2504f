// Stand-in for the Unity engine (a host program, not rebuilt): physics, camera, renderers, assets, audio and animation.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody : Component
    {
        public Vector3 velocity;
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        public Vector3 center;
        internal virtual Vector3 Size { get { return Vector3.one; } }
        /// <summary>
        /// Min and Max span an axis-aligned box around the position plus center and ignore the
        /// transform's rotation and scale, unlike Unity, where colliders turn and scale with their
        /// transform.
        /// </summary>
        internal Vector3 Min { get { return transform.position + center - Size / 2; } }
        internal Vector3 Max { get { return transform.position + center + Size / 2; } }
        internal bool Takes { get { return enabled && !destroyed && gameObject.activeInHierarchy && !gameObject.IsPrefab; } }
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;
        internal override Vector3 Size { get { return size; } }
    }

    public class CapsuleCollider : Collider
    {
        public float radius = 0.5f;
        public float height = 2f;
        internal override Vector3 Size { get { return new Vector3(2 * radius, Math.Max(height, 2 * radius), 2 * radius); } }
    }

    public class Collision
    {
        public Collider collider { get; internal set; }
        public GameObject gameObject { get { return collider.gameObject; } }
    }

    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public float distance;
        public Collider collider;
    }

    /// <summary>Rigidbodies move by their velocity each fixed step; colliders are axis-aligned boxes.</summary>
    public static class Physics
    {
        internal static List<Collider> colliders = new List<Collider>();
        internal static List<Rigidbody> bodies = new List<Rigidbody>();
        static HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();

        internal static void Clear() { colliders.Clear(); bodies.Clear(); contacts.Clear(); }

        internal static void Step(float dt)
        {
            // Bodies only move by their velocity: there is no gravity, drag or push-back between
            // colliders, unlike Unity, where a rigidbody falls under gravity and is stopped by
            // what it hits.
            foreach (var body in bodies.ToArray())
                if (!body.destroyed && body.gameObject.activeInHierarchy && !body.gameObject.IsPrefab)
                    body.transform.position += body.velocity * dt;
            var now = new HashSet<(Collider, Collider)>();
            foreach (var body in bodies.ToArray())
                foreach (var own in body.gameObject.GetComponents<Collider>().Where(c => c.Takes))
                    foreach (var other in colliders.ToArray())
                        if (other.Takes && other.gameObject != body.gameObject && Overlap(own, other)) now.Add((own, other));
            // Only Enter messages are sent, for pairs that were not touching in the last step;
            // Unity also sends Stay and Exit messages, which never come here.
            foreach (var pair in now.Where(p => !contacts.Contains(p)).ToArray())
            {
                var (a, b) = pair;
                if (!a.Takes || !b.Takes) continue;
                if (a.isTrigger || b.isTrigger)
                {
                    Messages.SendToObject(a.gameObject, "OnTriggerEnter", b);
                    Messages.SendToObject(b.gameObject, "OnTriggerEnter", a);
                }
                else
                {
                    Messages.SendToObject(a.gameObject, "OnCollisionEnter", new Collision { collider = b });
                    Messages.SendToObject(b.gameObject, "OnCollisionEnter", new Collision { collider = a });
                }
            }
            contacts = now;
        }

        static bool Overlap(Collider a, Collider b)
        {
            Vector3 amin = a.Min, amax = a.Max, bmin = b.Min, bmax = b.Max;
            return amin.x < bmax.x && amax.x > bmin.x && amin.y < bmax.y && amax.y > bmin.y && amin.z < bmax.z && amax.z > bmin.z;
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = new RaycastHit { distance = float.MaxValue };
            foreach (var c in colliders.Where(c => c.Takes))
            {
                // Starting near at 0 means a ray whose origin lies inside a box hits it at
                // distance 0, unlike Unity, whose raycasts do not detect colliders that contain
                // the origin.
                float near = 0, far = maxDistance;
                Vector3 min = c.Min, max = c.Max;
                bool hit = true;
                for (int axis = 0; axis < 3 && hit; axis++)
                {
                    float o = axis == 0 ? ray.origin.x : axis == 1 ? ray.origin.y : ray.origin.z;
                    float d = axis == 0 ? ray.direction.x : axis == 1 ? ray.direction.y : ray.direction.z;
                    float lo = axis == 0 ? min.x : axis == 1 ? min.y : min.z, hi = axis == 0 ? max.x : axis == 1 ? max.y : max.z;
                    if (Math.Abs(d) < 1e-6f) { hit = o >= lo && o <= hi; continue; }
                    float t1 = (lo - o) / d, t2 = (hi - o) / d;
                    near = Math.Max(near, Math.Min(t1, t2));
                    far = Math.Min(far, Math.Max(t1, t2));
                    hit = near <= far;
                }
                if (hit && near < hitInfo.distance)
                    hitInfo = new RaycastHit { distance = near, point = ray.origin + ray.direction * near, collider = c };
            }
            return hitInfo.collider != null;
        }
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;
        /// <summary>Casts along the camera's forward from its position, whatever the screen point.</summary>
        public Ray ScreenPointToRay(Vector3 position) { return new Ray(transform.position, transform.forward); }
    }

    public class Texture : Object
    {
        public int width = 1, height = 1;
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; name = "blank"; }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        /// <summary>
        /// The rect and pivot are ignored and the sprite takes the whole texture, unlike Unity,
        /// which cuts the sprite from the rect and places it by the pivot.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return new Sprite { texture = texture, name = texture.name }; }
    }

    public class Material : Object
    {
        readonly Dictionary<string, object> properties = new Dictionary<string, object>();
        public Material() { name = "material"; }
        public Material(Material source) { name = source.name; properties = new Dictionary<string, object>(source.properties); }
        public void SetTexture(string property, Texture value) { properties[property] = value; }
        public void SetFloat(string property, float value) { properties[property] = value; }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material sharedMaterial;
        Material instance;

        /// <summary>Reading gives this renderer its own copy of the shared material, as Unity does.</summary>
        public Material material
        {
            get
            {
                if (instance == null) instance = sharedMaterial == null ? new Material() : new Material(sharedMaterial);
                return instance;
            }
            set { sharedMaterial = value; instance = null; }
        }
    }

    public class MeshRenderer : Renderer { }

    public class TextMesh : Component
    {
        public string text;
    }

    /// <summary>A blank placeholder clip: only its length counts.</summary>
    public class AudioClip : Object
    {
        public float length;
        public AudioClip(string name, float length) { this.name = name; this.length = length; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public float pitch = 1f;
        public float volume = 1f;
        public bool playOnAwake = true;
        float played, oneShotLeft;
        bool playing, paused;

        public bool isPlaying { get { return !paused && (playing || oneShotLeft > 0); } }

        public void Play()
        {
            if (clip == null) return;
            playing = true; paused = false; played = 0;
        }
        public void PlayOneShot(AudioClip shot) { if (shot != null) { oneShotLeft = Math.Max(oneShotLeft, shot.length); paused = false; } }
        public void Stop() { playing = false; paused = false; oneShotLeft = 0; }
        public void Pause() { paused = true; }
        public void UnPause() { paused = false; }

        void OnEnable() { if (playOnAwake) Play(); }
        void OnDisable() { Stop(); }

        void Update()
        {
            if (paused) return;
            oneShotLeft = Math.Max(0, oneShotLeft - Time.deltaTime);
            if (!playing) return;
            // Time moves by the frame's delta whatever the pitch, so a clip lasts its length at
            // any pitch, unlike Unity, where pitch 2 plays it in half the time.
            played += Time.deltaTime;
            if (played >= clip.length) { if (loop) played -= clip.length; else playing = false; }
        }
    }

    public class AnimationEvent
    {
        public float time;
        public string functionName;
    }

    /// <summary>A clip as the scene gives it: a state name, a length and its events.</summary>
    public class AnimationClip : Object
    {
        public float length;
        public bool loop;
        public List<AnimationEvent> events = new List<AnimationEvent>();
        public void AddEvent(AnimationEvent e) { events.Add(e); }
    }

    /// <summary>Plays its first clip while enabled; SetTrigger and Play switch to the clip of that name. Events call the
    /// named method on the scripts of the animator's object.</summary>
    public class Animator : Behaviour
    {
        public List<AnimationClip> clips = new List<AnimationClip>();
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        AnimationClip current;
        float clipTime;
        int nextEvent;

        /// <summary>
        /// The values are stored but never read, so a bool changes no state, unlike Unity, where
        /// the controller's transitions can depend on it.
        /// </summary>
        public void SetBool(string name, bool value) { bools[name] = value; }
        public void SetTrigger(string name) { Play(name); }
        public void Play(string stateName)
        {
            var clip = clips.FirstOrDefault(c => c.name == stateName);
            if (clip != null) Begin(clip);
        }

        void Begin(AnimationClip clip) { current = clip; clipTime = 0; nextEvent = 0; }
        void OnEnable() { if (clips.Count > 0) Begin(clips[0]); }

        void Update()
        {
            if (current == null) return;
            clipTime += Time.deltaTime;
            var events = current.events.OrderBy(e => e.time).ToList();
            var clip = current;
            while (nextEvent < events.Count && events[nextEvent].time <= clipTime && current == clip)
                Messages.SendToObject(gameObject, events[nextEvent++].functionName);
            if (current == clip && clipTime >= clip.length)
            {
                if (clip.loop) { clipTime = 0; nextEvent = 0; } else current = null;
            }
        }
    }
}
