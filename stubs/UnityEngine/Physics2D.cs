// Stand-in for Unity's 2D physics (UnityEngine.Physics2D, 2D colliders, Rigidbody2D, joints, effectors): plain, no solver.
using System;

namespace UnityEngine
{
    public enum ForceMode2D { Force = 0, Impulse = 1 }

    public class Collider2D : Behaviour
    {
        public bool isTrigger { get; set; }
        public Vector2 offset { get; set; }

        public Rigidbody2D attachedRigidbody => InParents<Rigidbody2D>();

        internal virtual bool Contains(Vector2 p) { return false; }
        // Distance along a unit direction to the collider; a start inside hits at 0.
        internal virtual bool Cast(Vector2 o, Vector2 d, out float t) { t = 0; return Contains(o); }
        // World bounds in x, y (z kept 0).
        internal virtual void Aabb(out Vector3 lo, out Vector3 hi) { lo = hi = transform.position; lo.z = hi.z = 0; }

        internal Vector3 World(Vector2 local) { return transform.TransformPoint(new Vector3(local.x, local.y, 0)); }
        internal Vector3 Local(Vector2 world) { return transform.InverseTransformPoint(new Vector3(world.x, world.y, transform.position.z)); }

        internal void Bound(Vector2[] local, out Vector3 lo, out Vector3 hi)
        {
            lo = new Vector3(float.MaxValue, float.MaxValue, 0);
            hi = new Vector3(float.MinValue, float.MinValue, 0);
            foreach (Vector2 p in local) {
                Vector3 w = World(p);
                w.z = 0;
                lo = Vector3.Min(lo, w);
                hi = Vector3.Max(hi, w);
            }
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size { get; set; } = new Vector2(1, 1);

        internal override bool Contains(Vector2 p)
        {
            Vector3 l = Local(p);
            return MathF.Abs(l.x - offset.x) <= MathF.Abs(size.x) / 2 && MathF.Abs(l.y - offset.y) <= MathF.Abs(size.y) / 2;
        }

        internal override bool Cast(Vector2 o, Vector2 d, out float t)
        {
            if (base.Cast(o, d, out t)) return true;
            Vector3 lo = Local(o), ld = Local(o + d) - lo;
            float a = float.NegativeInfinity, b = float.PositiveInfinity;
            bool ok = Physics.Slab(lo.x - offset.x, ld.x, size.x / 2, ref a, ref b) && Physics.Slab(lo.y - offset.y, ld.y, size.y / 2, ref a, ref b);
            t = a;
            return ok && a >= 0;
        }

        internal override void Aabb(out Vector3 lo, out Vector3 hi)
        {
            float x = size.x / 2, y = size.y / 2;
            Bound(new[] { offset + new Vector2(-x, -y), offset + new Vector2(x, -y), offset + new Vector2(-x, y), offset + new Vector2(x, y) }, out lo, out hi);
        }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius { get; set; } = 0.5f;

        void Circle(out Vector2 c, out float r)
        {
            Vector3 w = World(offset), s = transform.lossyScale;
            c = new Vector2(w.x, w.y);
            r = radius * MathF.Max(MathF.Abs(s.x), MathF.Abs(s.y));
        }

        internal override bool Contains(Vector2 p)
        {
            Circle(out Vector2 c, out float r);
            return (p - c).sqrMagnitude <= r * r;
        }

        internal override bool Cast(Vector2 o, Vector2 d, out float t)
        {
            if (base.Cast(o, d, out t)) return true;
            Circle(out Vector2 c, out float r);
            Vector2 oc = o - c;
            float b = oc.x * d.x + oc.y * d.y, disc = b * b - (oc.sqrMagnitude - r * r);
            t = -b - MathF.Sqrt(disc);
            return disc >= 0 && t >= 0;
        }

        internal override void Aabb(out Vector3 lo, out Vector3 hi)
        {
            Circle(out Vector2 c, out float r);
            lo = new Vector3(c.x - r, c.y - r, 0);
            hi = new Vector3(c.x + r, c.y + r, 0);
        }
    }

    // An edge keeps its points; it has no inside, so point and ray queries pass it by.
    public class EdgeCollider2D : Collider2D
    {
        /// <summary>
        /// Unity's Physics2D.Raycast does hit an edge collider where the ray crosses its line. Here
        /// only the bounds used for contact messages see it.
        /// </summary>
        public Vector2[] points { get; set; } = { new Vector2(-0.5f, 0), new Vector2(0.5f, 0) };
        public int pointCount { get { return points.Length; } }

        internal override void Aabb(out Vector3 lo, out Vector3 hi)
        {
            var local = new Vector2[points.Length];
            for (int i = 0; i < local.Length; i++) local[i] = points[i] + offset;
            Bound(local, out lo, out hi);
        }
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity { get; set; }
        public float angularVelocity { get; set; }   // deg/s
        public float gravityScale { get; set; } = 1f;
        public bool isKinematic { get; set; }
        public float mass { get; set; } = 1f;

        Vector2 accel, dv;
        float rest;   // seconds spent nearly still (Box2D: under 0.01 m/s and 2 deg/s for 0.5 s puts a body to sleep)

        public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force)
        {
            if (mode == ForceMode2D.Force) accel += force / mass;
            else dv += force / mass;
            rest = 0;
        }

        public bool IsSleeping() { return rest >= 0.5f; }
        public void WakeUp() { rest = 0; }

        internal void Step(float dt)
        {
            if (!isKinematic) {
                velocity += accel * dt + dv + Physics2D.gravity * (gravityScale * dt);
                Vector3 p = transform.position;
                if (velocity != Vector2.zero) transform.position = new Vector3(p.x + velocity.x * dt, p.y + velocity.y * dt, p.z);   // a body at rest leaves its transform alone, as Unity
                if (angularVelocity != 0) transform.rotation = Quaternion.AngleAxis(angularVelocity * dt, new Vector3(0, 0, 1)) * transform.rotation;
            }
            accel = dv = Vector2.zero;
            rest = velocity.sqrMagnitude < 0.0001f && MathF.Abs(angularVelocity) < 2f ? rest + dt : 0;
        }
    }

    /// <summary>
    /// Unity's RaycastHit2D also gives point, normal and fraction, while this stub gives only the
    /// collider and distance.
    /// </summary>
    public struct RaycastHit2D
    {
        public Collider2D collider { get; set; }
        public float distance { get; set; }
        public static implicit operator bool(RaycastHit2D hit) { return hit.collider != null; }
    }

    public class Collision2D
    {
        internal Collision2D(Vector2 relativeVelocity) { this.relativeVelocity = relativeVelocity; }
        public Vector2 relativeVelocity { get; }
    }

    public struct JointMotor2D
    {
        public float motorSpeed { get; set; }
    }

    public class HingeJoint2D : Behaviour
    {
        /// <summary>
        /// The motor is only stored, and nothing in this stub turns the attached body. In Unity a
        /// hinge with useMotor set is driven at motorSpeed.
        /// </summary>
        public JointMotor2D motor { get; set; }
    }

    public class AreaEffector2D : Behaviour
    {
        /// <summary>
        /// The force is only stored, and no body in the area is pushed. Unity applies this force to
        /// bodies inside the effector's trigger colliders.
        /// </summary>
        public float forceMagnitude { get; set; }
    }

    public static class Physics2D
    {
        public static Vector2 gravity { get; set; } = new Vector2(0, -9.81f);

        // Default mask -5 is Unity's DefaultRaycastLayers: every layer but Ignore Raycast (2).
        public static Collider2D OverlapPoint(Vector2 point, int layerMask = -5)
        {
            foreach (Collider2D c in Physics.Colliders<Collider2D>(layerMask))
                if (c.Contains(point)) return c;
            return null;
        }

        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance = float.PositiveInfinity, int layerMask = -5)
        {
            Vector2 d = direction.sqrMagnitude > 0 ? direction.normalized : Vector2.zero;
            RaycastHit2D hit = default;
            foreach (Collider2D c in Physics.Colliders<Collider2D>(layerMask))
                if (c.Cast(origin, d, out float t) && t <= distance && (hit.collider == null || t < hit.distance))
                    hit = new RaycastHit2D { collider = c, distance = t };
            return hit;
        }
    }
}
