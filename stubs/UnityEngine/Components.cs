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
        public bool orthographic;

        /// <summary>The enabled camera tagged MainCamera.</summary>
        public static Camera main => FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled && c.CompareTag("MainCamera"));

        /// <summary>
        /// orthographicSize sets the scale whether or not orthographic is set. Unity maps a
        /// perspective camera through its field of view and takes the camera's rotation into
        /// account, which this mapping ignores.
        /// </summary>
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
        public Ray ScreenPointToRay(Vector3 s)
        {
            Vector3 c = transform.position;
            return new Ray(new Vector3((s.x - Screen.width / 2f) / PixelsPerUnit + c.x, c.y, (s.y - Screen.height / 2f) / PixelsPerUnit + c.z), Vector3.down);
        }
    }

    public enum ForceMode2D { Force, Impulse }
    [Flags] public enum RigidbodyConstraints { None = 0, FreezePositionY = 4, FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64, FreezeRotation = 112, FreezeAll = 126 }

    public class Rigidbody : Component
    {
        public Vector3 velocity, angularVelocity;
        public bool isKinematic;
        /// <summary>
        /// Integrate ignores constraints, so a frozen axis still moves with its velocity; Unity's
        /// physics holds frozen axes still.
        /// </summary>
        public RigidbodyConstraints constraints;
        public Vector3 position => transform.position;
        /// <summary>A force over one fixed step, on a mass of 1.</summary>
        public void AddForce(Vector3 force) => velocity += force * Time.fixedDeltaTime;
        public void AddForce(float x, float y, float z) => AddForce(new Vector3(x, y, z));
        /// <summary>
        /// Moves the body at once; Unity's MovePosition takes effect during the next physics step.
        /// </summary>
        public void MovePosition(Vector3 p) => transform.position = p;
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

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float angularVelocity;
        public bool isKinematic;
        public void AddForce(Vector2 force, ForceMode2D mode) => velocity += mode == ForceMode2D.Force ? force * Time.fixedDeltaTime : force;
        internal void Integrate()
        {
            if (!isKinematic && gameObject.activeInHierarchy)
                transform.position += (Vector3)(velocity * Time.fixedDeltaTime);
        }
    }

    public class Collider : Component
    {
        bool on = true;
        public bool enabled { get => on; set => on = value; }
        public virtual Bounds bounds => new Bounds(transform.position, transform.lossyScale);
    }
    public class BoxCollider : Collider
    {
        public Vector3 center, size = Vector3.one;
        /// <summary>
        /// The size is only scaled, not turned with the object, where Unity's bounds enclose the
        /// rotated shape. The capsule bounds below likewise ignore rotation, and the capsule always
        /// stands along Y.
        /// </summary>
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

    public class Collider2D : Behaviour { }
    public class BoxCollider2D : Collider2D { }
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
        public ContactPoint[] contacts { get; }
    }
    public class Collision2D
    {
        public Collider2D collider { get; }
        public Collision2D(Collider2D other, params ContactPoint2D[] contacts) { collider = other; this.contacts = contacts; }
        public GameObject gameObject => collider.gameObject;
        public Transform transform => collider.transform;
        public ContactPoint2D[] contacts { get; }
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

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);
        static IEnumerable<Collider> Enabled(int mask) =>
            Object.FindObjectsOfType<Collider>().Where(c => c.enabled && (mask & (1 << c.gameObject.layer)) != 0);

        public static Collider[] OverlapSphere(Vector3 position, float radius) => OverlapSphere(position, radius, -1);
        /// <summary>
        /// Tests the collider's bounds box, not its shape, so a point near a corner of a sphere's
        /// box counts as inside; Unity tests the collider's real shape.
        /// </summary>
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
        readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        /// <summary>
        /// Any name is stored; Unity's Animator keeps only the parameters its controller defines
        /// and warns about others.
        /// </summary>
        public void SetInteger(string name, int value) => parameters[name] = value;
        public int GetInteger(string name) => parameters.TryGetValue(name, out var v) && v is int i ? i : 0;
        public void SetBool(string name, bool value) => parameters[name] = value;
        public bool GetBool(string name) => parameters.TryGetValue(name, out var v) && v is bool b && b;
        public void SetFloat(string name, float value) => parameters[name] = value;
        public float GetFloat(string name) => parameters.TryGetValue(name, out var v) && v is float f ? f : 0;
    }

    public class Animation : Behaviour
    {
        public bool isPlaying { get; private set; }
        /// <summary>
        /// Always reports success; Unity's Play returns false when there is no clip to play.
        /// </summary>
        public bool Play() => isPlaying = true;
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
        /// <summary>Particles are alive while the system plays.</summary>
        public bool IsAlive() => IsAlive(true);
        /// <summary>
        /// Stop ends them at once; in Unity IsAlive stays true after Stop until the emitted
        /// particles have died.
        /// </summary>
        public bool IsAlive(bool withChildren) => isPlaying;
    }

    public class AudioSource : Behaviour
    {
        public float volume = 1f;
        public bool isPlaying { get; private set; }
        /// <summary>
        /// isPlaying stays true until Stop, since there is no clip to finish; Unity's turns false
        /// when a non-looping clip ends.
        /// </summary>
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public class Texture : Object { }
    public class Texture2D : Texture { }
    public class Sprite : Object { }

    public class Material : Object
    {
        public Color color = Color.white;
        public Texture mainTexture;
    }

    public class Renderer : Component
    {
        bool on = true;
        public bool enabled { get => on; set => on = value; }
        Material mat = new Material();
        /// <summary>
        /// The getter hands back the renderer's own material; Unity's material getter gives the
        /// renderer a copy of its shared material on first use.
        /// </summary>
        public Material material { get => mat; set => mat = value; }
    }
    public class MeshRenderer : Renderer { }
    public class SkinnedMeshRenderer : Renderer { }
    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public struct JointMotor2D { public float motorSpeed, maxMotorTorque; }
    public struct JointAngleLimits2D { public float min, max; }
    public class HingeJoint2D : Behaviour
    {
        public JointMotor2D motor;
        public JointAngleLimits2D limits;
    }

    public static class Gizmos
    {
        public static Color color;
        public static void DrawLine(Vector3 from, Vector3 to) { }
    }
}

namespace UnityEngine.AI
{
    /// <summary>Walks straight to its destination at its speed; no mesh, no avoidance.</summary>
    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        public bool updatePosition = true, updateRotation = true, isStopped;
        Vector3 dest, next;
        bool hasPath, placed;
        public Vector3 velocity { get; set; }
        public Vector3 destination { get => dest; set => SetDestination(value); }
        public Vector3 nextPosition { get { Place(); return next; } set { next = value; placed = true; } }
        public bool SetDestination(Vector3 target) { Place(); dest = target; hasPath = true; return true; }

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
            if (left <= 1e-4f) { velocity = Vector3.zero; return; }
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
    }

    public static class NavMesh
    {
        public const int AllAreas = -1;

        /// <summary>The whole world is walkable: the point asked is the point found.</summary>
        public static bool SamplePosition(Vector3 sourcePosition, out NavMeshHit hit, float maxDistance, int areaMask)
        {
            hit = new NavMeshHit { position = sourcePosition };
            return true;
        }
    }
}
