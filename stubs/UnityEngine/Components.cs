// Stand-in for the Unity engine's built-in components, kept as the data the scripts read and write:
// Camera (one plain top-down view), Rigidbody and Rigidbody2D (velocity moves a body each fixed
// step; mass 1, no gravity, no collision response), colliders (enabled, radius, bounds), contacts
// that the host makes and delivers, Physics.OverlapSphere/Raycast over collider bounds, Animator,
// ParticleSystem, audio, renderers, HingeJoint2D and the NavMesh agent (walks straight at its speed).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;
        public float fieldOfView = 60f;
        public bool orthographic;
        public Color backgroundColor;

        /// <summary>The enabled camera tagged MainCamera.</summary>
        public static Camera main => FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled && c.CompareTag("MainCamera"));

        float PixelsPerUnit => Screen.height / (2f * orthographicSize);

        // One plain top-down view: world x and z map to screen x and y around the camera, depth is height.
        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3((p.x - c.x) * PixelsPerUnit + Screen.width / 2f, (p.z - c.z) * PixelsPerUnit + Screen.height / 2f, c.y - p.y);
        }
        public Vector3 WorldToViewportPoint(Vector3 p)
        {
            Vector3 s = WorldToScreenPoint(p);
            return new Vector3(s.x / Screen.width, s.y / Screen.height, s.z);
        }
        public Vector3 ScreenToWorldPoint(Vector3 s)
        {
            Vector3 c = transform.position;
            return new Vector3((s.x - Screen.width / 2f) / PixelsPerUnit + c.x, c.y - s.z, (s.y - Screen.height / 2f) / PixelsPerUnit + c.z);
        }
        public Ray ScreenPointToRay(Vector3 s)
        {
            Vector3 w = ScreenToWorldPoint(new Vector3(s.x, s.y, 0));
            return new Ray(w, Vector3.down);
        }
    }

    public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }
    public enum ForceMode2D { Force, Impulse }
    [Flags] public enum RigidbodyConstraints { None = 0, FreezePositionY = 4, FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64, FreezeRotation = 112, FreezeAll = 126 }

    public class Rigidbody : Component
    {
        public Vector3 velocity, angularVelocity;
        public bool isKinematic, useGravity = true;
        public float mass = 1f, drag, angularDrag;
        public RigidbodyConstraints constraints;
        public Vector3 position { get => transform.position; set => transform.position = value; }
        public void AddForce(Vector3 force) => AddForce(force, ForceMode.Force);
        public void AddForce(Vector3 force, ForceMode mode)
        {
            switch (mode)
            {
                case ForceMode.Force: velocity += force * Time.fixedDeltaTime / mass; break;
                case ForceMode.Acceleration: velocity += force * Time.fixedDeltaTime; break;
                case ForceMode.Impulse: velocity += force / mass; break;
                default: velocity += force; break;
            }
        }
        public void AddForce(float x, float y, float z) => AddForce(new Vector3(x, y, z));
        public void MovePosition(Vector3 p) => transform.position = p;
        public void MoveRotation(Quaternion q) => transform.rotation = q;
        internal void Integrate()
        {
            if (!isKinematic && gameObject.activeInHierarchy) transform.position += velocity * Time.fixedDeltaTime;
        }
        internal static void StepAll()
        {
            foreach (var rb in FindObjectsOfType<Rigidbody>()) rb.Integrate();
            foreach (var rb in FindObjectsOfType<Rigidbody2D>()) rb.Integrate();
        }
    }

    public enum RigidbodyType2D { Dynamic, Kinematic, Static }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float angularVelocity, gravityScale = 1f, mass = 1f;
        public bool isKinematic;
        public RigidbodyType2D bodyType;
        public Vector2 position { get => transform.position; set => transform.position = new Vector3(value.x, value.y, transform.position.z); }
        public void AddForce(Vector2 force) => AddForce(force, ForceMode2D.Force);
        public void AddForce(Vector2 force, ForceMode2D mode) => velocity += mode == ForceMode2D.Force ? force * Time.fixedDeltaTime / mass : force / mass;
        public void MovePosition(Vector2 p) => position = p;
        internal void Integrate()
        {
            if (!isKinematic && bodyType == RigidbodyType2D.Dynamic && gameObject.activeInHierarchy)
                transform.position += (Vector3)(velocity * Time.fixedDeltaTime);
        }
    }

    public class Collider : Component
    {
        bool on = true;
        public bool enabled { get => on; set => on = value; }
        public bool isTrigger;
        public Rigidbody attachedRigidbody => GetComponentInParent<Rigidbody>();
        public virtual Bounds bounds => new Bounds(transform.position, transform.lossyScale);
    }
    public class BoxCollider : Collider
    {
        public Vector3 center, size = Vector3.one;
        public override Bounds bounds => new Bounds(transform.TransformPoint(center), Vector3.Scale(size, transform.lossyScale));
    }
    public class SphereCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;
        public override Bounds bounds
        {
            get
            {
                Vector3 s = transform.lossyScale;
                float r = radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z)));
                return new Bounds(transform.TransformPoint(center), Vector3.one * 2 * r);
            }
        }
    }
    public class CapsuleCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f, height = 2f;
        public override Bounds bounds => new Bounds(transform.TransformPoint(center), Vector3.Scale(new Vector3(2 * radius, height, 2 * radius), transform.lossyScale));
    }
    public class MeshCollider : Collider { public bool convex; }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Rigidbody2D attachedRigidbody => GetComponentInParent<Rigidbody2D>();
    }
    public class BoxCollider2D : Collider2D { public Vector2 size = Vector2.one, offset; }
    public class CircleCollider2D : Collider2D { public float radius = 0.5f; public Vector2 offset; }
    public class PolygonCollider2D : Collider2D { }

    public struct ContactPoint { public Vector3 point, normal; }
    public struct ContactPoint2D { public Vector2 point, normal; }

    /// <summary>A contact the host delivers with SendMessage("OnCollisionEnter", ...).</summary>
    public class Collision
    {
        public Collider collider { get; }
        public Collision(Collider other, params ContactPoint[] contacts) { collider = other; this.contacts = contacts; }
        public GameObject gameObject => collider.gameObject;
        public Transform transform => collider.transform;
        public Rigidbody rigidbody => collider.attachedRigidbody;
        public ContactPoint[] contacts { get; }
        public Vector3 relativeVelocity;
    }
    public class Collision2D
    {
        public Collider2D collider { get; }
        public Collision2D(Collider2D other, params ContactPoint2D[] contacts) { collider = other; this.contacts = contacts; }
        public GameObject gameObject => collider.gameObject;
        public Transform transform => collider.transform;
        public Rigidbody2D rigidbody => collider.attachedRigidbody;
        public ContactPoint2D[] contacts { get; }
        public Vector2 relativeVelocity;
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
        public Vector3 point { get; internal set; }
        public float distance { get; internal set; }
        public Transform transform => collider?.transform;
    }

    public struct LayerMask
    {
        public int value;
        public static implicit operator int(LayerMask m) => m.value;
        public static implicit operator LayerMask(int v) => new LayerMask { value = v };
    }

    public enum QueryTriggerInteraction { UseGlobal, Ignore, Collide }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);
        static IEnumerable<Collider> Enabled(int mask) =>
            Object.FindObjectsOfType<Collider>().Where(c => c.enabled && (mask & (1 << c.gameObject.layer)) != 0);

        public static Collider[] OverlapSphere(Vector3 position, float radius) => OverlapSphere(position, radius, -1);
        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask) =>
            Enabled(layerMask).Where(c => (c.bounds.ClosestPoint(position) - position).sqrMagnitude <= radius * radius).ToArray();

        public static bool Raycast(Ray ray, out RaycastHit hitInfo) => Raycast(ray, out hitInfo, float.PositiveInfinity, -1);
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance) => Raycast(ray, out hitInfo, maxDistance, -1);
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = default;
            float best = maxDistance;
            bool any = false;
            foreach (var c in Enabled(layerMask))
                if (c.bounds.IntersectRay(ray, out float d) && d <= best)
                {
                    best = d; any = true;
                    hitInfo = new RaycastHit { collider = c, distance = d, point = ray.GetPoint(d) };
                }
            return any;
        }
    }

    public class Avatar : Object { }

    public class Animator : Behaviour
    {
        public Avatar avatar;
        public float speed = 1f;
        public RuntimeAnimatorController runtimeAnimatorController;
        readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        public void SetInteger(string name, int value) => parameters[name] = value;
        public int GetInteger(string name) => parameters.TryGetValue(name, out var v) && v is int i ? i : 0;
        public void SetBool(string name, bool value) => parameters[name] = value;
        public bool GetBool(string name) => parameters.TryGetValue(name, out var v) && v is bool b && b;
        public void SetFloat(string name, float value) => parameters[name] = value;
        public float GetFloat(string name) => parameters.TryGetValue(name, out var v) && v is float f ? f : 0;
        public void SetTrigger(string name) => parameters[name] = true;
        public void Play(string stateName) => parameters["state:"] = stateName;
    }
    public class RuntimeAnimatorController : Object { }

    public class Animation : Behaviour
    {
        public bool isPlaying { get; private set; }
        public bool Play() => isPlaying = true;
        public bool Play(string name) => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public struct ParticleSystemMinMaxGradient
    {
        public Color color;
        public ParticleSystemMinMaxGradient(Color color) { this.color = color; }
        public static implicit operator ParticleSystemMinMaxGradient(Color c) => new ParticleSystemMinMaxGradient(c);
    }

    public class ParticleSystem : Component
    {
        public class MainModule
        {
            public ParticleSystemMinMaxGradient startColor = Color.white;
            public float duration = 5f;
            public bool loop = true;
        }
        public struct MinMaxGradient
        {
            public Color color;
            public MinMaxGradient(Color color) { this.color = color; }
            public static implicit operator MinMaxGradient(Color c) => new MinMaxGradient(c);
        }
        readonly MainModule mainModule = new MainModule();
        public MainModule main => mainModule;
        public bool isPlaying { get; private set; } = true;
        public bool isStopped => !isPlaying;
        public void Play() => Play(true);
        public void Play(bool withChildren) => isPlaying = true;
        public void Stop() => Stop(true);
        public void Stop(bool withChildren) => isPlaying = false;
        public void Pause() => isPlaying = false;
        public void Clear() { }
        /// <summary>Particles are alive while the system plays.</summary>
        public bool IsAlive() => IsAlive(true);
        public bool IsAlive(bool withChildren) => isPlaying;
    }

    public class AudioClip : Object { }
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f, pitch = 1f;
        public bool mute, loop, playOnAwake = true;
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
        public void Pause() => isPlaying = false;
        public void PlayOneShot(AudioClip c) { }
        public void PlayOneShot(AudioClip c, float volumeScale) { }
    }
    public class AudioListener : Behaviour { public static float volume = 1f; }

    public class Texture : Object { }
    public class Texture2D : Texture { }
    public class Sprite : Object { public Texture2D texture; }

    public class Material : Object
    {
        public Color color = Color.white;
        public Texture mainTexture;
        public Material() { }
        public Material(Material source) { color = source.color; mainTexture = source.mainTexture; }
        public void SetColor(string name, Color value) { if (name == "_Color") color = value; }
        public Color GetColor(string name) => color;
    }

    public class Renderer : Component
    {
        bool on = true;
        public bool enabled { get => on; set => on = value; }
        Material mat = new Material();
        public Material material { get => mat; set => mat = value; }
        public Material sharedMaterial { get => mat; set => mat = value; }
        public Material[] materials { get => new[] { mat }; set => mat = value.FirstOrDefault(); }
        public int sortingOrder;
        public Bounds bounds => new Bounds(transform.position, transform.lossyScale);
        public bool isVisible => true;
    }
    public class MeshRenderer : Renderer { }
    public class SkinnedMeshRenderer : Renderer { }
    public class LineRenderer : Renderer { }
    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
        public bool flipX, flipY;
    }

    public struct JointMotor2D { public float motorSpeed, maxMotorTorque; }
    public struct JointAngleLimits2D { public float min, max; }
    public class HingeJoint2D : Behaviour
    {
        public JointMotor2D motor;
        public JointAngleLimits2D limits;
        public bool useMotor, useLimits;
        public Rigidbody2D connectedBody;
    }

    public static class Gizmos
    {
        public static Color color;
        public static void DrawLine(Vector3 from, Vector3 to) { }
        public static void DrawWireSphere(Vector3 center, float radius) { }
    }
}

namespace UnityEngine.AI
{
    /// <summary>Walks straight to its destination at its speed; no mesh, no avoidance.</summary>
    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f, angularSpeed = 120f, acceleration = 8f, stoppingDistance, radius = 0.5f;
        public bool updatePosition = true, updateRotation = true, isStopped, autoBraking = true;
        Vector3 dest, next;
        bool hasPath, placed;
        public Vector3 velocity { get; set; }
        public Vector3 destination { get => dest; set => SetDestination(value); }
        public Vector3 nextPosition { get { Place(); return next; } set { next = value; placed = true; } }
        public bool hasPathValue => hasPath;
        public bool pathPending => false;
        public bool isOnNavMesh => true;
        public float remainingDistance => hasPath ? Vector3.Distance(Place(), dest) : 0;
        public bool SetDestination(Vector3 target) { Place(); dest = target; hasPath = true; return true; }
        public void ResetPath() { hasPath = false; velocity = Vector3.zero; }
        public bool Warp(Vector3 p) { transform.position = p; next = p; placed = true; return true; }
        public void Move(Vector3 offset) { Place(); next += offset; if (updatePosition) transform.position = next; }

        Vector3 Place()
        {
            if (!placed || updatePosition) { next = transform.position; placed = true; }
            return next;
        }

        internal void Walk(float dt)
        {
            if (!enabled || !gameObject.activeInHierarchy) return;
            Vector3 from = Place();
            if (!hasPath || isStopped) { velocity = Vector3.zero; return; }
            Vector3 to = dest - from;
            float left = to.magnitude;
            if (left <= Math.Max(stoppingDistance, 1e-4f)) { velocity = Vector3.zero; return; }
            float stepLen = Math.Min(left, speed * dt);
            Vector3 dir = to / left;
            velocity = dir * speed;
            next = from + dir * stepLen;
            if (updatePosition) transform.position = next;
            if (updateRotation && new Vector3(dir.x, 0, dir.z).sqrMagnitude > 1e-8f) transform.rotation = Quaternion.LookRotation(new Vector3(dir.x, 0, dir.z));
        }

        internal static void StepAll() { foreach (var a in FindObjectsOfType<NavMeshAgent>()) a.Walk(Time.deltaTime); }
    }

    public struct NavMeshHit
    {
        public Vector3 position;
        public bool hit;
    }

    public static class NavMesh
    {
        public const int AllAreas = -1;
        /// <summary>The whole world is walkable: the point asked is the point found.</summary>
        public static bool SamplePosition(Vector3 sourcePosition, out NavMeshHit hit, float maxDistance, int areaMask)
        {
            hit = new NavMeshHit { position = sourcePosition, hit = true };
            return true;
        }
    }
}
