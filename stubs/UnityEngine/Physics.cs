// Stand-in for Unity's UnityEngine (the engine is not available here): colliders, raycasts, triggers,
// rigidbody velocity, cameras and NavMesh sampling.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public abstract class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;

        internal abstract Vector3 LocalCenter { get; }
        internal abstract Vector3 LocalExtents { get; }

        /// <summary>Distance along the ray, in the collider's local space, to where it enters the collider</summary>
        internal abstract float LocalHit(Vector3 origin, Vector3 direction);

        internal (Vector3 min, Vector3 max) Bounds()
        {
            Vector3 min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue), max = -min;
            for (int i = 0; i < 8; i++)
            {
                Vector3 e = LocalExtents;
                Vector3 corner = LocalCenter + new Vector3((i & 1) == 0 ? -e.x : e.x, (i & 2) == 0 ? -e.y : e.y, (i & 4) == 0 ? -e.z : e.z);
                Vector3 p = transform.TransformPoint(corner);
                min = Vector3.Min(min, p);
                max = Vector3.Max(max, p);
            }
            return (min, max);
        }

        public Vector3 ClosestPointOnBounds(Vector3 position)
        {
            var (min, max) = Bounds();
            return Vector3.Min(Vector3.Max(position, min), max);
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;

        internal override Vector3 LocalCenter => center;
        internal override Vector3 LocalExtents => size / 2;

        internal override float LocalHit(Vector3 o, Vector3 d)
        {
            float near = float.MinValue, far = float.MaxValue;
            for (int i = 0; i < 3; i++)
            {
                float min = center[i] - size[i] / 2, max = center[i] + size[i] / 2;
                if (MathF.Abs(d[i]) < 1e-8f)
                {
                    if (o[i] < min || o[i] > max) return -1;
                    continue;
                }
                float t1 = (min - o[i]) / d[i], t2 = (max - o[i]) / d[i];
                near = MathF.Max(near, MathF.Min(t1, t2));
                far = MathF.Min(far, MathF.Max(t1, t2));
            }
            // a ray that starts inside does not hit, as Unity
            return near <= far && near >= 0 ? near : -1;
        }
    }

    /// <summary>A capsule along the local Y axis</summary>
    public class CapsuleCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;
        public float height = 2;

        internal override Vector3 LocalCenter => center;
        internal override Vector3 LocalExtents => new Vector3(radius, MathF.Max(height / 2, radius), radius);

        internal override float LocalHit(Vector3 o, Vector3 d)
        {
            float half = MathF.Max(height / 2 - radius, 0);
            Vector3 a = center + Vector3.down * half, b = center + Vector3.up * half;
            float best = -1;
            // the side, around the axis between the two caps
            Vector3 p = o - center;
            float qa = d.x * d.x + d.z * d.z, qb = 2 * (p.x * d.x + p.z * d.z), qc = p.x * p.x + p.z * p.z - radius * radius;
            if (qc <= 0 && MathF.Abs(p.y) <= half) return -1;
            if (qa > 1e-8f && qb * qb - 4 * qa * qc >= 0)
            {
                float t = (-qb - MathF.Sqrt(qb * qb - 4 * qa * qc)) / (2 * qa);
                if (t >= 0 && MathF.Abs(p.y + d.y * t) <= half) best = t;
            }
            foreach (Vector3 c in new[] { a, b })
            {
                Vector3 m = o - c;
                float sb = Vector3.Dot(m, d), sa = Vector3.Dot(d, d), sc = Vector3.Dot(m, m) - radius * radius;
                if (sc <= 0) return -1;
                float disc = sb * sb - sa * sc;
                if (disc < 0) continue;
                float t = (-sb - MathF.Sqrt(disc)) / sa;
                if (t >= 0 && (best < 0 || t < best)) best = t;
            }
            return best;
        }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity { get; set; }
        public bool isKinematic { get; set; }
    }

    /// <summary>
    /// This stub fills in only point and collider. Unity's RaycastHit also carries distance, normal
    /// and other data, which are absent here.
    /// </summary>
    public struct RaycastHit
    {
        public Vector3 point { get; internal set; }
        public Collider collider { get; internal set; }
        public Transform transform => collider != null ? collider.transform : null;
    }

    public static class Physics
    {
        const int DefaultRaycastLayers = ~(1 << 2);
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity) =>
            Raycast(ray.origin, ray.direction, out hitInfo, maxDistance);

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask = DefaultRaycastLayers)
        {
            hitInfo = default;
            direction = direction.normalized;
            float nearest = maxDistance;
            foreach (Collider c in Colliders())
            {
                if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
                Vector3 o = c.transform.InverseTransformPoint(origin);
                Vector3 d = c.transform.InverseTransformPoint(origin + direction) - o;
                float t = c.LocalHit(o, d);
                if (t < 0) continue;
                Vector3 point = c.transform.TransformPoint(o + d * t);
                float distance = Vector3.Distance(origin, point);
                if (distance <= nearest)
                {
                    nearest = distance;
                    hitInfo = new RaycastHit { point = point, collider = c };
                }
            }
            return hitInfo.collider != null;
        }

        static List<Collider> Colliders() =>
            Object.FindObjectsOfType<Collider>().Where(c => c.enabled).ToList();

        internal static void Clear() => touching.Clear();

        /// <summary>Moves the rigidbodies by their velocity and sends the trigger messages</summary>
        internal static void Step(float deltaTime)
        {
            foreach (Rigidbody body in Object.FindObjectsOfType<Rigidbody>())
            {
                // In this stub only velocity moves a body, with no gravity and no collision
                // response. A Unity Rigidbody by default falls under gravity and is pushed out of
                // other colliders.
                if (!body.isKinematic) body.transform.position += body.velocity * deltaTime;
            }

            List<Collider> colliders = Colliders();
            var now = new HashSet<(Collider, Collider)>();
            foreach (Collider trigger in colliders.Where(c => c.isTrigger))
            {
                var (min, max) = trigger.Bounds();
                foreach (Collider other in colliders)
                {
                    if (other == trigger || other.gameObject == trigger.gameObject) continue;
                    var (oMin, oMax) = other.Bounds();
                    // Overlap is tested on the world axis-aligned boxes around the two colliders,
                    // not on their true shapes, and no Rigidbody is needed. Unity tests the actual
                    // shapes and sends trigger messages only when at least one collider of the
                    // pair has a Rigidbody.
                    if (min.x <= oMax.x && max.x >= oMin.x && min.y <= oMax.y && max.y >= oMin.y && min.z <= oMax.z && max.z >= oMin.z)
                    {
                        now.Add((trigger, other));
                    }
                }
            }
            foreach (var (trigger, other) in now.Where(p => !touching.Contains(p))) SendTrigger("OnTriggerEnter", trigger, other);
            foreach (var (trigger, other) in touching.Where(p => !now.Contains(p) && p.Item1 && p.Item2)) SendTrigger("OnTriggerExit", trigger, other);
            touching = now;
        }

        static void SendTrigger(string message, Collider trigger, Collider other)
        {
            foreach (MonoBehaviour b in trigger.gameObject.components.OfType<MonoBehaviour>().ToList()) Engine.Send(b, message, other);
            foreach (MonoBehaviour b in other.gameObject.components.OfType<MonoBehaviour>().ToList()) Engine.Send(b, message, trigger);
        }
    }

    public class Camera : Behaviour
    {
        public float fieldOfView { get; set; } = 60;

        /// <summary>The first enabled camera on an active object tagged MainCamera</summary>
        public static Camera main =>
            Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled && c.gameObject.tag == "MainCamera");

        /// <summary>A ray through a pinhole camera with the vertical field of view</summary>
        public Ray ScreenPointToRay(Vector3 position)
        {
            float tan = MathF.Tan(fieldOfView * Mathf.Deg2Rad / 2);
            float x = (position.x / Screen.width * 2 - 1) * tan * Screen.width / Screen.height;
            float y = (position.y / Screen.height * 2 - 1) * tan;
            // The ray starts at the camera's position, while Unity's ray starts on the near clip
            // plane. The screen point's z is ignored here.
            return new Ray(transform.position, transform.rotation * new Vector3(x, y, 1));
        }
    }
}

namespace UnityEngine.AI
{
    public struct NavMeshHit
    {
        public Vector3 position { get; internal set; }
    }

    public static class NavMesh
    {
        public const int AllAreas = -1;
        static readonly List<(Vector3 min, Vector3 max)> walkable = new List<(Vector3, Vector3)>();

        /// <summary>A walkable box of the scene, declared by the host in place of baked NavMesh data</summary>
        public static void DeclareWalkable(Vector3 center, Vector3 size)
        {
            walkable.Add((center - size / 2, center + size / 2));
        }

        internal static void Clear() => walkable.Clear();

        /// <summary>The nearest point of the walkable boxes within maxDistance</summary>
        public static bool SamplePosition(Vector3 sourcePosition, out NavMeshHit hit, float maxDistance, int areaMask)
        {
            // areaMask is never read, so every declared walkable box is searched whatever mask is
            // passed. Unity limits the search to the areas in the mask.
            hit = default;
            float nearest = float.MaxValue;
            foreach (var (min, max) in walkable)
            {
                Vector3 p = Vector3.Min(Vector3.Max(sourcePosition, min), max);
                float distance = Vector3.Distance(p, sourcePosition);
                if (distance <= maxDistance && distance < nearest)
                {
                    nearest = distance;
                    hit = new NavMeshHit { position = p };
                }
            }
            return nearest < float.MaxValue;
        }
    }
}
