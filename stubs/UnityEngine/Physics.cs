// A plain stand-in for the Unity engine, written from these scripts' calls, not the engine.
// Colliders are boxes; there is no rigid-body simulation.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;

        // The collider's box: its world centre, its turn and its half size.
        internal virtual void Box(out Vector3 center, out Quaternion rotation, out Vector3 half)
        {
            center = transform.position;
            rotation = Quaternion.identity;
            half = Vector3.zero;
        }

        // The world bounding box of the turned box: its centre and half size.
        internal (Vector3 center, Vector3 extents) Bounds()
        {
            Box(out Vector3 c, out Quaternion q, out Vector3 h);
            Vector3 r = q * Vector3.right, u = q * Vector3.up, f = q * Vector3.forward;
            return (c, new Vector3(MathF.Abs(r.x) * h.x + MathF.Abs(u.x) * h.y + MathF.Abs(f.x) * h.z,
                                   MathF.Abs(r.y) * h.x + MathF.Abs(u.y) * h.y + MathF.Abs(f.y) * h.z,
                                   MathF.Abs(r.z) * h.x + MathF.Abs(u.z) * h.y + MathF.Abs(f.z) * h.z));
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;

        internal override void Box(out Vector3 center, out Quaternion rotation, out Vector3 half)
        {
            center = transform.TransformPoint(this.center);
            rotation = transform.rotation;
            half = size * 0.5f;
        }
    }

    // An upright box, twice the radius wide and deep and height tall, that does not turn.
    public class CharacterController : Collider
    {
        private const float Skin = 0.1f;
        public Vector3 center;
        public float height = 2f;
        public float radius = 0.5f;
        /// <summary>
        /// Never read by this stub, so the controller stands on slopes of any steepness; Unity's
        /// controller does not climb slopes steeper than this limit.
        /// </summary>
        public float slopeLimit = 45f;

        public bool isGrounded { get; private set; }
        public Vector3 velocity { get; private set; }

        internal override void Box(out Vector3 center, out Quaternion rotation, out Vector3 half)
        {
            center = transform.position + this.center;
            rotation = Quaternion.identity;
            half = new Vector3(radius, height / 2f, radius);
        }

        // Walls don't stop it; unless it moved up, it stands on what lies just below its feet.
        public void Move(Vector3 motion)
        {
            Vector3 start = transform.position;
            transform.position += motion;
            RaycastHit hit = default;
            isGrounded = motion.y <= 0f && Physics.Cast(transform.position + center, Vector3.down, 0f, height / 2f + Skin,
                c => !c.isTrigger && c.gameObject != gameObject, out hit);
            if (isGrounded)
                transform.position += Vector3.up * (hit.point.y - (transform.position.y + center.y - height / 2f));
            velocity = (transform.position - start) / Time.deltaTime;
        }
    }

    public class Rigidbody : Component
    {
        public bool useGravity = true;
        public bool isKinematic;
    }

    /// <summary>
    /// Holds no data here; Unity's Collision carries the contacts, the other collider and the
    /// relative velocity.
    /// </summary>
    public class Collision { }

    public struct Ray { }

    public struct RaycastHit
    {
        public float distance;
        public Vector3 normal;
        public Vector3 point;
        public Collider collider;
    }

    public struct LayerMask
    {
        public int value;
        public static implicit operator int(LayerMask mask) => mask.value;
        public static implicit operator LayerMask(int value) => new LayerMask { value = value };
        public override string ToString() => value.ToString();
    }

    public static class Physics
    {
        public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo, int layerMask) =>
            Cast(start, end - start, 0f, (end - start).magnitude, c => InMask(c, layerMask), out hitInfo);

        public static bool SphereCast(Vector3 origin, float radius, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask) =>
            Cast(origin, direction, radius, maxDistance, c => InMask(c, layerMask), out hitInfo);

        // Every collider whose box comes within the radius.
        public static Collider[] OverlapSphere(Vector3 position, float radius) => Colliders().Where(c =>
        {
            c.Box(out Vector3 center, out Quaternion q, out Vector3 half);
            Vector3 p = Quaternion.Inverse(q) * (position - center), nearest = p;
            for (int i = 0; i < 3; i++)
                nearest[i] = Mathf.Clamp(p[i], -half[i], half[i]);
            return (p - nearest).magnitude <= radius;
        }).ToArray();

        internal static List<Collider> Colliders() =>
            Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<Collider>()).Where(c => c.enabled).ToList();

        private static bool InMask(Collider c, int mask) => (mask & (1 << c.gameObject.layer)) != 0;

        // A ray against the boxes grown by radius: the nearest face ahead of the start, skipping a box the start is inside.
        internal static bool Cast(Vector3 origin, Vector3 direction, float radius, float maxDistance, Func<Collider, bool> accept, out RaycastHit hit)
        {
            hit = default;
            bool found = false;
            Vector3 d = direction.normalized;
            foreach (Collider c in Colliders().Where(accept))
            {
                c.Box(out Vector3 center, out Quaternion q, out Vector3 half);
                Quaternion inverse = Quaternion.Inverse(q);
                Vector3 o = inverse * (origin - center), v = inverse * d;
                float near = float.NegativeInfinity, far = float.PositiveInfinity;
                int axis = -1;
                for (int i = 0; i < 3 && near <= far; i++)
                {
                    float h = half[i] + radius;
                    if (MathF.Abs(v[i]) < 1e-6f)
                    {
                        if (MathF.Abs(o[i]) > h)
                            far = float.NegativeInfinity;
                        continue;
                    }
                    float t1 = (-h - o[i]) / v[i], t2 = (h - o[i]) / v[i];
                    if (MathF.Min(t1, t2) > near)
                    {
                        near = MathF.Min(t1, t2);
                        axis = i;
                    }
                    far = MathF.Min(far, MathF.Max(t1, t2));
                }
                if (axis < 0 || near < 0f || near > far || near > maxDistance || (found && near >= hit.distance))
                    continue;
                Vector3 n = Vector3.zero;
                n[axis] = -MathF.Sign(v[axis]);
                hit = new RaycastHit { distance = near, point = origin + d * near, normal = q * n, collider = c };
                found = true;
            }
            return found;
        }
    }
}
