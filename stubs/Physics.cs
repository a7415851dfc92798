// Stand-in for Unity's physics (UnityEngine.Physics, Collider, BoxCollider, Rigidbody, RaycastHit,
// Collision): box colliders as world-aligned bounds, rays and spheres against them, rigidbodies moved
// by their velocity, and trigger/collision messages. Not a physics engine: no gravity, no response.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        public Rigidbody attachedRigidbody => GetComponentInParent<Rigidbody>();
        public virtual Bounds bounds => new Bounds(transform.position, Vector3.zero);
        internal bool Live => enabled && !destroyed && gameObject.activeInHierarchy && gameObject.inScene;
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
        // World bounds of the rotated box; it follows its transform at once.
        public override Bounds bounds
        {
            get
            {
                // Only rotation and position are used; the transform's scale plays no part here,
                // while Unity's box collider bounds grow and shrink with its transform's scale.
                Quaternion r = transform.rotation;
                Vector3 e = size * 0.5f;
                Vector3 ax = r * new Vector3(e.x, 0, 0), ay = r * new Vector3(0, e.y, 0), az = r * new Vector3(0, 0, e.z);
                Vector3 ext = new Vector3(Math.Abs(ax.x) + Math.Abs(ay.x) + Math.Abs(az.x), Math.Abs(ax.y) + Math.Abs(ay.y) + Math.Abs(az.y), Math.Abs(ax.z) + Math.Abs(ay.z) + Math.Abs(az.z));
                return new Bounds(transform.position + r * center, ext * 2f);
            }
        }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public float mass = 1f;
        public bool useGravity = true;

        public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius)
        {
            Vector3 d = transform.position - explosionPosition;
            // A radius of 0 makes every body away from the exact point return here, whereas Unity
            // applies the full force at any distance when the radius is 0.
            if (d.magnitude > explosionRadius) return;
            velocity += d.normalized * (explosionForce * (1 - d.magnitude / explosionRadius) / mass * Time.fixedDeltaTime);
        }
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
        public Transform transform => collider == null ? null : collider.transform;
        public Vector3 point { get; set; }
        public float distance { get; internal set; }
    }

    public class Collision
    {
        public GameObject gameObject { get; internal set; }
        public Collider collider { get; internal set; }
    }

    public static class Physics
    {
        public const int DefaultRaycastLayers = ~(1 << 2);
        public const int AllLayers = ~0;
        static readonly Dictionary<(Collider, Collider), bool> contacts = new Dictionary<(Collider, Collider), bool>();

        internal static void Clear() => contacts.Clear();

        static List<Collider> All(int mask)
        {
            var list = new List<Collider>();
            foreach (var go in Engine.objects)
                if (go.inScene && go.activeInHierarchy && (mask & (1 << go.layer)) != 0)
                    foreach (var c in go.components) if (c is Collider col && col.Live) list.Add(col);
            return list;
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo) => Raycast(ray.origin, ray.direction, out hitInfo);
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance) => Raycast(ray.origin, ray.direction, out hitInfo, maxDistance);
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask) => Raycast(ray.origin, ray.direction, out hitInfo, maxDistance, layerMask);

        /// <summary>Nearest hit along the ray; a collider the ray starts inside is not hit, as in Unity.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
        {
            hitInfo = default;
            Vector3 d = direction.normalized;
            if (d.sqrMagnitude == 0) return false;
            float best = maxDistance;
            foreach (var c in All(layerMask))
            {
                // The ray is tested against the world-aligned bounds, so a rotated box is hit
                // wherever its bounds are, corners included; Unity tests the box's own rotated
                // shape.
                Bounds b = c.bounds;
                float tmin = 0, tmax = float.PositiveInfinity;
                bool inside = true, miss = false;
                for (int i = 0; i < 3; i++)
                {
                    float o = i == 0 ? origin.x : i == 1 ? origin.y : origin.z;
                    float dir = i == 0 ? d.x : i == 1 ? d.y : d.z;
                    float lo = i == 0 ? b.min.x : i == 1 ? b.min.y : b.min.z;
                    float hi = i == 0 ? b.max.x : i == 1 ? b.max.y : b.max.z;
                    if (o < lo || o > hi) inside = false;
                    if (Math.Abs(dir) < 1e-8f) { miss |= o < lo || o > hi; continue; }
                    float t1 = (lo - o) / dir, t2 = (hi - o) / dir;
                    tmin = Math.Max(tmin, Math.Min(t1, t2));
                    tmax = Math.Min(tmax, Math.Max(t1, t2));
                }
                if (inside || miss || tmin > tmax || tmin > best) continue;
                best = tmin;
                hitInfo = new RaycastHit { collider = c, point = origin + d * tmin, distance = tmin };
            }
            return hitInfo.collider != null;
        }

        /// <summary>
        /// Distance is measured to the world-aligned bounds, so a sphere that reaches only an empty
        /// corner of a rotated box's bounds still returns it; Unity tests the collider's own shape.
        /// </summary>
        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask = AllLayers) =>
            All(layerMask).FindAll(c => c.bounds.SqrDistance(position) <= radius * radius).ToArray();

        // One fixed step: rigidbodies move by their velocity, then overlaps send trigger and collision messages.
        internal static void Simulate(float dt)
        {
            var cols = All(AllLayers);
            foreach (var go in Engine.objects.ToArray())
                if (go.inScene && go.activeInHierarchy && go.GetComponent<Rigidbody>() is Rigidbody rb)
                    rb.transform.position += rb.velocity * dt;
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < cols.Count; i++)
                for (int j = i + 1; j < cols.Count; j++)
                {
                    Collider a = cols[i], b = cols[j];
                    Rigidbody ra = a.attachedRigidbody, rbb = b.attachedRigidbody;
                    if ((ra == null && rbb == null) || ra == rbb || !a.bounds.Intersects(b.bounds)) continue;
                    now.Add((a, b));
                    Message(a, b, contacts.ContainsKey((a, b)) ? "Stay" : "Enter");
                }
            foreach (var pair in new List<(Collider, Collider)>(contacts.Keys))
            {
                contacts.Remove(pair);
                if (!now.Contains(pair) && pair.Item1.Live && pair.Item2.Live) Message(pair.Item1, pair.Item2, "Exit");
            }
            foreach (var pair in now) contacts[pair] = true;
        }

        static void Message(Collider a, Collider b, string phase)
        {
            bool trigger = a.isTrigger || b.isTrigger;
            To(a, trigger ? "OnTrigger" + phase : "OnCollision" + phase, trigger ? b : Hit(b));
            To(b, trigger ? "OnTrigger" + phase : "OnCollision" + phase, trigger ? a : Hit(a));
        }

        // To the collider's object and, when its rigidbody sits on a parent, to that object too.
        static void To(Collider c, string message, object other)
        {
            Engine.Send(c.gameObject, message, other);
            Rigidbody body = c.attachedRigidbody;
            if (body != null && body.gameObject != c.gameObject) Engine.Send(body.gameObject, message, other);
        }

        static Collision Hit(Collider other) =>
            new Collision { collider = other, gameObject = other.attachedRigidbody != null ? other.attachedRigidbody.gameObject : other.gameObject };
    }
}
