// A stand-in for the Unity engine: colliders, rigid bodies, ray casts and contacts.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum RigidbodyConstraints
    {
        None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8,
        FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64,
        FreezePosition = 14, FreezeRotation = 112, FreezeAll = 126
    }

    public struct LayerMask
    {
        public int value;
        public static implicit operator int(LayerMask m) => m.value;
        public static implicit operator LayerMask(int v) => new LayerMask { value = v };
        public static int NameToLayer(string name) => Engine.layers.TryGetValue(name, out int i) ? i : -1;
    }

    public struct RaycastHit
    {
        public Collider collider;
        public Transform transform => collider.attachedRigidbody ? collider.attachedRigidbody.transform : collider.transform;
    }

    /// <summary>
    /// Carries only the other game object, while Unity's Collision also gives contact points and
    /// relative velocity.
    /// </summary>
    public class Collision
    {
        public GameObject gameObject;
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public float mass = 1;
        public bool useGravity = true, isKinematic;
        public RigidbodyConstraints constraints;
        public void AddForce(Vector3 force) => velocity += force / mass * Time.deltaTime;
    }

    public abstract class Collider : Component
    {
        public bool isTrigger;
        public bool enabled = true;
        public Rigidbody attachedRigidbody
        {
            get
            {
                for (var t = transform; t != null; t = t.parent)
                    if (t.GetComponent<Rigidbody>() is Rigidbody rb) return rb;
                return null;
            }
        }
        internal abstract (Vector3 min, Vector3 max) Bounds();
        internal virtual bool Sphere(out Vector3 center, out float radius) { center = default; radius = 0; return false; }
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;
        internal override bool Sphere(out Vector3 c, out float r)
        {
            c = transform.position;
            Vector3 s = transform.lossyScale;
            r = radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z)));
            return true;
        }
        internal override (Vector3, Vector3) Bounds()
        {
            Sphere(out var c, out float r);
            return (c - Vector3.one * r, c + Vector3.one * r);
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
        internal override (Vector3, Vector3) Bounds()
        {
            // The bounds are the axis-aligned box around the rotated box, so a rotated box
            // collides and is ray cast as that larger box, while Unity uses the oriented box.
            Vector3 c = transform.TransformPoint(center), h = Vector3.Scale(transform.lossyScale, size) / 2, e = Vector3.zero;
            Vector3[] axes = { transform.right, transform.up, transform.forward };
            for (int i = 0; i < 3; i++)
                for (int k = 0; k < 3; k++) e[k] += Math.Abs(axes[i][k] * h[i]);
            return (c - e, c + e);
        }
    }

    // a box standing for its mesh: the host sets its size
    public class MeshCollider : BoxCollider { }

    public static class Physics
    {
        public const int DefaultRaycastLayers = ~(1 << 2);
        /// <summary>
        /// Fixed and private here, while Unity exposes Physics.gravity as a settable property.
        /// </summary>
        static readonly Vector3 gravity = new Vector3(0, -9.81f, 0);
        const float touch = 1e-4f;
        static HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();

        static List<Collider> Colliders() =>
            Engine.Active().SelectMany(g => g.components.OfType<Collider>()).Where(c => c.enabled).ToList();

        public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance, int layerMask = DefaultRaycastLayers)
        {
            hit = default;
            float best = maxDistance;
            foreach (var c in Colliders())
                if ((layerMask & (1 << c.gameObject.layer)) != 0 && Cast(c, ray, out float t) && t <= best)
                {
                    best = t;
                    hit = new RaycastHit { collider = c };
                }
            return hit.collider != null;
        }

        static bool Cast(Collider c, Ray ray, out float t)
        {
            t = 0;
            if (c.Sphere(out var center, out float r))
            {
                Vector3 m = ray.origin - center;
                float b = Vector3.Dot(m, ray.direction), q = m.sqrMagnitude - r * r, disc = b * b - q;
                if (q <= 0 || disc < 0) return false;
                t = -b - (float)Math.Sqrt(disc);
                return t >= 0;
            }
            var (min, max) = c.Bounds();
            float near = 0, far = float.MaxValue;
            bool inside = true;
            for (int i = 0; i < 3; i++)
            {
                float o = ray.origin[i], d = ray.direction[i];
                inside &= o >= min[i] && o <= max[i];
                if (Math.Abs(d) < 1e-8f) { if (o < min[i] || o > max[i]) return false; continue; }
                float t1 = (min[i] - o) / d, t2 = (max[i] - o) / d;
                near = Math.Max(near, Math.Min(t1, t2));
                far = Math.Min(far, Math.Max(t1, t2));
            }
            t = near;
            return !inside && near <= far;
        }

        static bool Overlap(Collider a, Collider b, float margin)
        {
            bool sa = a.Sphere(out var ca, out float ra), sb = b.Sphere(out var cb, out float rb);
            if (sa && sb) return (ca - cb).magnitude <= ra + rb + margin;
            if (sa || sb)
            {
                var (min, max) = (sa ? b : a).Bounds();
                Vector3 c = sa ? ca : cb, p = new Vector3(Mathf.Clamp(c.x, min.x, max.x), Mathf.Clamp(c.y, min.y, max.y), Mathf.Clamp(c.z, min.z, max.z));
                return (p - c).magnitude <= (sa ? ra : rb) + margin;
            }
            var (amin, amax) = a.Bounds();
            var (bmin, bmax) = b.Bounds();
            for (int i = 0; i < 3; i++)
                if (amin[i] > bmax[i] + margin || bmin[i] > amax[i] + margin) return false;
            return true;
        }

        internal static void Step()
        {
            var all = Colliders();
            foreach (var rb in Engine.Active().SelectMany(g => g.components.OfType<Rigidbody>()).ToList())
                if (!rb.isKinematic) Move(rb, all);
            Contacts(Colliders());
        }

        static void Move(Rigidbody rb, List<Collider> all)
        {
            float dt = Time.deltaTime;
            if (rb.useGravity) rb.velocity += gravity * dt;
            // Rotation is never simulated here, so only the position flags of the constraints have
            // any effect.
            for (int i = 0; i < 3; i++)
                if (((int)rb.constraints & (2 << i)) != 0) rb.velocity[i] = 0;
            rb.transform.position += rb.velocity * dt;
            var own = all.Where(c => !c.isTrigger && c.attachedRigidbody == rb).ToList();
            // A body is pushed only out of non-trigger colliders that have no rigidbody, so two
            // rigidbodies pass through each other here, unlike in Unity.
            var walls = all.Where(w => !w.isTrigger && !w.attachedRigidbody).ToList();
            foreach (var c in own)
                foreach (var wall in walls)
                    if (Overlap(c, wall, -touch)) PushOut(rb, c, wall);
        }

        // the shallowest move along one axis that takes the collider out of the wall
        static void PushOut(Rigidbody rb, Collider c, Collider wall)
        {
            var (min, max) = wall.Bounds();
            bool sphere = c.Sphere(out var center, out float r);
            var (amin, amax) = c.Bounds();
            if (!sphere) center = (amin + amax) / 2;
            float depth = float.MaxValue;
            Vector3 push = Vector3.zero;
            for (int i = 0; i < 3; i++)
            {
                float q = 0;
                for (int j = 0; j < 3; j++)
                    if (j != i) q += Sq(Math.Max(0, Math.Max(min[j] - center[j], center[j] - max[j])));
                float h = sphere ? (float)Math.Sqrt(Math.Max(0, r * r - q)) : (amax[i] - amin[i]) / 2;
                float up = max[i] + h - center[i], down = center[i] - (min[i] - h);
                if (up < depth) { depth = up; push = Vector3.zero; push[i] = up; }
                if (down < depth) { depth = down; push = Vector3.zero; push[i] = -down; }
            }
            rb.transform.position += push;
            Vector3 n = push.normalized;
            float into = Vector3.Dot(rb.velocity, n);
            // Only the velocity into the wall is removed, with no friction or bounce, where Unity
            // applies the colliders' physic materials.
            if (into < 0) rb.velocity -= n * into;
        }

        static float Sq(float v) => v * v;

        static void Contacts(List<Collider> all)
        {
            var now = new HashSet<(Collider, Collider)>();
            var bodies = all.ToDictionary(c => c, c => c.attachedRigidbody);
            for (int i = 0; i < all.Count; i++)
                for (int j = i + 1; j < all.Count; j++)
                {
                    Collider a = all[i], b = all[j];
                    Rigidbody ra = bodies[a], rb = bodies[b];
                    if ((ra || rb) && ra != rb && Overlap(a, b, touch)) now.Add((a, b));
                }
            foreach (var pair in now) Notify(pair, contacts.Contains(pair) ? "Stay" : "Enter");
            foreach (var pair in contacts.Where(p => !now.Contains(p)).ToList())
                if (pair.Item1 && pair.Item2) Notify(pair, "Exit");
            contacts = now;
        }

        static void Notify((Collider a, Collider b) pair, string phase)
        {
            bool trigger = pair.a.isTrigger || pair.b.isTrigger;
            Deliver(pair.a, pair.b, trigger, phase);
            Deliver(pair.b, pair.a, trigger, phase);
        }

        static void Deliver(Collider self, Collider other, bool trigger, string phase)
        {
            object arg = trigger ? (object)other
                : new Collision { gameObject = other.attachedRigidbody ? other.attachedRigidbody.gameObject : other.gameObject };
            var body = self.attachedRigidbody;
            var targets = new List<GameObject> { self.gameObject };
            if (body && body.gameObject != self.gameObject) targets.Add(body.gameObject);
            foreach (var go in targets)
                foreach (var b in go.components.OfType<MonoBehaviour>().ToList())
                    if (b.started) Engine.Send(b, (trigger ? "OnTrigger" : "OnCollision") + phase, arg);
        }
    }
}
