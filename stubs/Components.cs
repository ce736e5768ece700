// Stand-in for the Unity engine's built-in components and assets (Animation, audio, camera,
// renderer, colliders, CharacterController, Rigidbody, ParticleEmitter, Physics queries): plain
// bookkeeping with no rendering, sound or simulation. Clips and art are blank placeholders.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum WrapMode { Default = 0, Once = 1, Loop = 2, PingPong = 4, ClampForever = 8 }

    public class Texture : Object { }

    public class Material : Object
    {
        readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
        public void SetColor(string propertyName, Color color) => colors[propertyName] = color;
        public Color GetColor(string propertyName) => colors.TryGetValue(propertyName, out var c) ? c : Color.white;
    }

    public class AudioClip : Object
    {
        /// <summary>
        /// Every clip here lasts one second, whereas Unity's length is that of the loaded sound.
        /// </summary>
        public float length = 1;
    }

    public class AnimationClip : Object
    {
        public float length = 1;
    }

    public class AnimationState
    {
        internal Animation owner;
        internal bool playing;
        public string name;
        public AnimationClip clip;
        public int layer;
        public float speed = 1;
        public float time;
        public float weight = 1;
        public WrapMode wrapMode;

        public float length => clip.length;
        public float normalizedSpeed { get => speed / length; set => speed = value * length; }
        public float normalizedTime { get => time / length; set => time = value * length; }
        public bool enabled => playing;
    }

    public class Animation : Behaviour
    {
        readonly List<AnimationState> states = new List<AnimationState>();
        readonly List<AnimationState> queued = new List<AnimationState>();
        WrapMode mode;
        public AnimationClip clip;

        /// <summary>Sets every state's wrap mode and the default for states made later.</summary>
        public WrapMode wrapMode
        {
            get => mode;
            set { mode = value; foreach (var s in states) s.wrapMode = value; }
        }

        /// <summary>A state is made on first use, over a blank one-second clip (missing art).</summary>
        public AnimationState this[string name]
        {
            // An unknown name makes a new state here, while Unity returns null for a clip the
            // Animation does not hold.
            get
            {
                var s = states.FirstOrDefault(x => x.name == name);
                if (s == null)
                {
                    s = new AnimationState { owner = this, name = name, wrapMode = mode, clip = clip != null && clip.name == name ? clip : new AnimationClip { name = name } };
                    states.Add(s);
                }
                return s;
            }
        }

        public bool IsPlaying(string name) => states.Any(s => s.name == name && s.playing);

        public bool Play() => Play(clip != null ? clip.name : "default");

        public bool Play(string animation)
        {
            var s = this[animation];
            foreach (var other in states.Where(x => x != s && x.layer == s.layer && x.playing).ToList()) StopState(other);
            queued.Remove(s);
            if (!s.playing)
            {
                s.playing = true;
                Engine.Log("anim " + name + " play " + s.name);
            }
            // Always true here, while Unity returns false when there is no clip of that name to
            // play.
            return true;
        }

        public void CrossFade(string animation) => Play(animation);
        /// <summary>
        /// The fade length is ignored: the clip switches at once instead of blending over
        /// fadeLength.
        /// </summary>
        public void CrossFade(string animation, float fadeLength) => Play(animation);

        public void Blend(string animation, float targetWeight) => this[animation].weight = targetWeight;

        /// <summary>Plays once the clips on its layer have reached their end.</summary>
        public AnimationState PlayQueued(string animation)
        {
            var s = this[animation];
            if (!states.Any(x => x.playing && x.layer == s.layer)) Play(animation);
            else if (!queued.Contains(s)) queued.Add(s);
            return s;
        }

        public void Stop() { foreach (var s in states.ToList()) StopState(s); queued.Clear(); }
        public void Stop(string name) { var s = states.FirstOrDefault(x => x.name == name); if (s != null) StopState(s); }

        void StopState(AnimationState s)
        {
            s.time = 0;
            if (!s.playing) return;
            s.playing = false;
            Engine.Log("anim " + name + " stop " + s.name);
        }

        static bool PastEnd(AnimationState s) => s.speed >= 0 ? s.time >= s.length : s.time <= 0;

        internal void Advance(float dt)
        {
            foreach (var s in states.Where(x => x.playing).ToList())
            {
                s.time += dt * s.speed;
                // PingPong only clamps at the ends here, instead of running the clip back and
                // forth as Unity does.
                if (!PastEnd(s)) continue;
                if (s.wrapMode == WrapMode.Loop) s.time = Mathf.Repeat(s.time, s.length);
                else if (s.wrapMode == WrapMode.ClampForever || s.wrapMode == WrapMode.PingPong) s.time = Mathf.Clamp(s.time, 0, s.length);
                else StopState(s);
            }
            foreach (var q in queued.ToList())
                if (!states.Any(x => x.playing && x.layer == q.layer && !PastEnd(x))) Play(q.name);
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        float volumeValue = 1;
        public float pitch = 1, maxVolume = 1;

        /// <summary>Kept within 0 to 1, as the engine keeps it.</summary>
        public float volume { get => volumeValue; set => volumeValue = Mathf.Clamp01(value); }
        public bool loop;

        public void Play()
        {
            Engine.Log("audio " + name + " play " + (clip != null ? clip.name : "none"));
        }

        public void PlayOneShot(AudioClip oneShot) => Engine.Log("audio " + name + " play " + (oneShot != null ? oneShot.name : "none"));
    }

    public class AudioListener : Behaviour
    {
        public static bool pause;
    }

    public class Camera : Behaviour { }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material;
    }

    public struct Particle
    {
        public Vector3 position;
        public Color color;
        public float size;
    }

    public class ParticleEmitter : Component
    {
        public bool emit;
        Particle[] store = new Particle[0];

        /// <summary>A copy: edits count only once written back.</summary>
        public Particle[] particles { get => (Particle[])store.Clone(); set => store = (Particle[])value.Clone(); }
    }

    [Flags]
    public enum CollisionFlags { None = 0, Sides = 1, Above = 2, Below = 4, CollidedSides = 1, CollidedAbove = 2, CollidedBelow = 4 }

    public class Collider : Component
    {
        public bool isTrigger;
        public Vector3 center;
        public virtual Bounds bounds => new Bounds(transform.TransformPoint(center), Vector3.zero);
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;
        public override Bounds bounds => new Bounds(transform.TransformPoint(center), Abs(Vector3.Scale(size, transform.lossyScale)));
        static Vector3 Abs(Vector3 v) => new Vector3(Math.Abs(v.x), Math.Abs(v.y), Math.Abs(v.z));
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;
        public override Bounds bounds => new Bounds(transform.TransformPoint(center), Vector3.one * radius * 2 * Scale(transform.lossyScale));
        internal static float Scale(Vector3 s) => Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z)));
    }

    public class CharacterController : Collider
    {
        public float radius = 0.5f, height = 2;
        public bool isGrounded { get; private set; }
        public override Bounds bounds => new Bounds(transform.TransformPoint(center), new Vector3(radius * 2, height, radius * 2) * SphereCollider.Scale(transform.lossyScale));

        /// <summary>
        /// Moves by motion and lands on the top of a solid collider crossed on the way down, which
        /// grounds the controller and sends OnControllerColliderHit.
        /// </summary>
        bool IsSelf(Transform t) { for (; t != null; t = t.parent) if (t == transform) return true; return false; }

        /// <summary>
        /// Only downward landing is handled. Sideways and upward motion passes through colliders,
        /// with none of Unity's blocking, slope or step handling, and Sides or Above are never
        /// returned.
        /// </summary>
        public CollisionFlags Move(Vector3 motion)
        {
            float oldBottom = bounds.min.y;
            transform.position = transform.position + motion;
            var b = bounds;
            Collider ground = null;
            float top = float.NegativeInfinity;
            if (motion.y <= 0)
                foreach (var c in Engine.Colliders())
                {
                    if (c.isTrigger || c is CharacterController || IsSelf(c.transform)) continue;
                    var cb = c.bounds;
                    if (b.center.x < cb.min.x || b.center.x > cb.max.x || b.center.z < cb.min.z || b.center.z > cb.max.z) continue;
                    if (cb.max.y >= b.min.y - 1e-4f && cb.max.y <= oldBottom + 1e-4f && cb.max.y > top) { top = cb.max.y; ground = c; }
                }
            isGrounded = ground != null;
            if (ground == null) return CollisionFlags.None;
            transform.position = transform.position + new Vector3(0, top - b.min.y, 0);
            SendMessage("OnControllerColliderHit", new ControllerColliderHit
            {
                controller = this, collider = ground, normal = Vector3.up, moveDirection = motion.normalized,
                point = new Vector3(b.center.x, top, b.center.z)
            }, SendMessageOptions.DontRequireReceiver);
            return CollisionFlags.Below;
        }
    }

    public class ControllerColliderHit
    {
        public CharacterController controller;
        public Collider collider;
        public Vector3 point, normal, moveDirection;
        public GameObject gameObject => collider.gameObject;
        public Transform transform => collider.transform;
    }

    public class Collision
    {
        public Collision(GameObject other) { gameObject = other; }
        public GameObject gameObject { get; }
        public Collider collider => gameObject.collider;
        public Transform transform => gameObject.transform;
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool isKinematic;
        public float mass = 1;

        /// <summary>Adds velocity away from the blast, falling off to nothing at radius.</summary>
        public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier)
        {
            if (isKinematic) return;
            var away = transform.position - (explosionPosition - Vector3.up * upwardsModifier);
            float falloff = explosionRadius > 0 ? Mathf.Clamp01(1 - Vector3.Distance(transform.position, explosionPosition) / explosionRadius) : 1;
            velocity = velocity + away.normalized * (explosionForce * falloff / mass * Time.fixedDeltaTime);
        }
    }

    public struct RaycastHit
    {
        public Vector3 point, normal;
        public float distance;
        public Collider collider;
        public Transform transform => collider.transform;
    }

    public static class Physics
    {
        /// <summary>Colliders whose bounds come within radius of position.</summary>
        public static Collider[] OverlapSphere(Vector3 position, float radius) =>
            Engine.Colliders().Where(c => c.bounds.SqrDistance(position) <= radius * radius).ToArray();

        /// <summary>The nearest collider bounds along the ray, triggers included; bounds holding the origin are skipped.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance)
        {
            hitInfo = default;
            var dir = direction.normalized;
            float best = float.PositiveInfinity;
            foreach (var c in Engine.Colliders())
            {
                var b = c.bounds;
                // Tests against axis-aligned bounds, not the collider's real shape as Unity does,
                // so a sphere can be hit at the corners of its box.
                if (b.Contains(origin) || !b.IntersectRay(origin, dir, out var d) || d > distance || d >= best) continue;
                best = d;
                hitInfo = new RaycastHit { collider = c, distance = d, point = origin + dir * d, normal = -dir };
            }
            return hitInfo.collider != null;
        }
    }
}
