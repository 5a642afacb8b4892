// Stand-in for Unity's physics (UnityEngine.Physics, colliders, rigidbodies, contact and mouse messages): plain, no solver.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// VelocityChange (2) is not declared here, unlike Unity's ForceMode. A value of 2 cast to
    /// ForceMode still falls to the last branch of Rigidbody.Add and is added straight to velocity,
    /// as Unity's VelocityChange is.
    /// </summary>
    public enum ForceMode { Force = 0, Impulse = 1, Acceleration = 5 }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }

        public Rigidbody attachedRigidbody => InParents<Rigidbody>();

        // The local box of a box or mesh collider (a unit cube by default).
        internal virtual void LocalBox(out Vector3 center, out Vector3 size) { center = Vector3.zero; size = Vector3.one; }

        // World axis-aligned bounds.
        internal virtual void Aabb(out Vector3 lo, out Vector3 hi)
        {
            LocalBox(out Vector3 c, out Vector3 s);
            lo = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);
            hi = -lo;
            for (int i = 0; i < 8; i++) {
                Vector3 p = transform.TransformPoint(c + new Vector3(((i & 1) == 0 ? -0.5f : 0.5f) * s.x,
                    ((i & 2) == 0 ? -0.5f : 0.5f) * s.y, ((i & 4) == 0 ? -0.5f : 0.5f) * s.z));
                lo = Vector3.Min(lo, p);
                hi = Vector3.Max(hi, p);
            }
        }

        // Distance along the ray to where it enters the collider (a ray starting inside does not hit, as Unity).
        internal virtual bool Cast(Ray ray, out float t)
        {
            LocalBox(out Vector3 c, out Vector3 s);
            Vector3 o = transform.InverseTransformPoint(ray.origin);
            Vector3 d = transform.InverseTransformPoint(ray.origin + ray.direction) - o;
            o -= c;
            float a = float.NegativeInfinity, b = float.PositiveInfinity;
            bool ok = Physics.Slab(o.x, d.x, s.x / 2, ref a, ref b) && Physics.Slab(o.y, d.y, s.y / 2, ref a, ref b)
                && Physics.Slab(o.z, d.z, s.z / 2, ref a, ref b);
            t = a;
            return ok && a >= 0;
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;
        internal override void LocalBox(out Vector3 c, out Vector3 s) { c = center; s = size; }
    }

    public class MeshCollider : Collider
    {
        public Mesh sharedMesh { get; set; }

        /// <summary>
        /// This stub treats a mesh collider as the box of its mesh bounds, for both contacts and
        /// raycasts. Unity instead tests the mesh triangles or their convex hull.
        /// </summary>
        internal override void LocalBox(out Vector3 c, out Vector3 s)
        {
            if (sharedMesh != null) { c = sharedMesh.bounds.center; s = sharedMesh.bounds.size; }
            else base.LocalBox(out c, out s);
        }
    }

    public class SphereCollider : Collider
    {
        public Vector3 center { get; set; }
        public float radius { get; set; } = 0.5f;

        void World(out Vector3 c, out float r)
        {
            c = transform.TransformPoint(center);
            Vector3 s = transform.lossyScale;
            r = radius * MathF.Max(MathF.Abs(s.x), MathF.Max(MathF.Abs(s.y), MathF.Abs(s.z)));
        }

        internal override void Aabb(out Vector3 lo, out Vector3 hi)
        {
            World(out Vector3 c, out float r);
            lo = c - new Vector3(r, r, r);
            hi = c + new Vector3(r, r, r);
        }

        internal override bool Cast(Ray ray, out float t)
        {
            World(out Vector3 c, out float r);
            Vector3 oc = ray.origin - c;
            float b = Vector3.Dot(oc, ray.direction), q = oc.sqrMagnitude - r * r, disc = b * b - q;
            t = -b - MathF.Sqrt(disc);
            return disc >= 0 && q > 0 && t >= 0;
        }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity { get; set; }
        public Vector3 angularVelocity { get; set; }   // rad/s, world axes
        public bool useGravity { get; set; } = true;
        public bool isKinematic { get; set; }
        public float mass { get; set; } = 1f;
        public Vector3 position { get { return transform.position; } set { transform.position = value; } }

        Vector3 accel, dv, angAccel, dw;
        Vector3? moveTo;

        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force) { Add(force, mode, ref accel, ref dv); }
        // No inertia tensor here: torque acts as force does, through mass.
        public void AddTorque(Vector3 torque, ForceMode mode = ForceMode.Force) { Add(torque, mode, ref angAccel, ref dw); }
        public void AddTorque(float x, float y, float z, ForceMode mode = ForceMode.Force) { AddTorque(new Vector3(x, y, z), mode); }
        public void MovePosition(Vector3 position) { moveTo = position; }

        void Add(Vector3 v, ForceMode mode, ref Vector3 a, ref Vector3 d)
        {
            if (mode == ForceMode.Force) a += v / mass;
            else if (mode == ForceMode.Acceleration) a += v;
            else if (mode == ForceMode.Impulse) d += v / mass;
            else d += v;
        }

        internal void Step(float dt)
        {
            if (!isKinematic) {
                velocity += accel * dt + dv + (useGravity ? Physics.gravity * dt : Vector3.zero);
                // No drag or angular drag slows the body here, unlike Unity, whose Rigidbody damps
                // angular velocity by angularDrag (0.05 by default) every step.
                angularVelocity += angAccel * dt + dw;
                if (angularVelocity.magnitude > 7f) angularVelocity = angularVelocity.normalized * 7f;   // Unity's default maxAngularVelocity
                transform.position += velocity * dt;
                float w = angularVelocity.magnitude;
                if (w > 0) transform.rotation = Quaternion.AngleAxis(w * dt * (180f / MathF.PI), angularVelocity / w) * transform.rotation;
            }
            if (moveTo.HasValue) transform.position = moveTo.Value;
            accel = dv = angAccel = dw = Vector3.zero;
            moveTo = null;
        }
    }

    public struct RaycastHit
    {
        public Vector3 point { get; set; }
        public float distance { get; set; }
        public Collider collider { get; set; }
        public Transform transform { get { return collider != null ? collider.transform : null; } }
    }

    public class Collision
    {
        /// <summary>
        /// Only relativeVelocity is carried, unlike Unity's Collision, which also gives the other
        /// collider, its game object, the contact points and the impulse.
        /// </summary>
        internal Collision(Vector3 relativeVelocity) { this.relativeVelocity = relativeVelocity; }
        public Vector3 relativeVelocity { get; }
    }

    public static class Physics
    {
        public static Vector3 gravity { get; set; } = new Vector3(0, -9.81f, 0);

        // Default mask -5 is Unity's DefaultRaycastLayers: every layer but Ignore Raycast (2).
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = -5)
        {
            hitInfo = default;
            foreach (Collider c in Colliders<Collider>(layerMask))
                if (c.Cast(ray, out float t) && t <= maxDistance && (hitInfo.collider == null || t < hitInfo.distance))
                    hitInfo = new RaycastHit { point = ray.origin + ray.direction * t, distance = t, collider = c };
            return hitInfo.collider != null;
        }

        // Enabled colliders (3D or 2D) of active objects whose layer is in the mask.
        internal static List<T> Colliders<T>(int mask) where T : Component
        {
            var list = new List<T>();
            foreach (GameObject go in World.GameObjects())
                if (go.activeInHierarchy && (mask & (1 << go.layer)) != 0)
                    foreach (T c in go.GetComponents<T>())
                        if (c is Collider c3 ? c3.enabled : (c as Behaviour).enabled) list.Add(c);
            return list;
        }

        internal static bool Slab(float o, float d, float h, ref float a, ref float b)
        {
            h = MathF.Abs(h);
            if (MathF.Abs(d) < 1e-9f) return MathF.Abs(o) <= h;
            float t1 = (-h - o) / d, t2 = (h - o) / d;
            a = MathF.Max(a, MathF.Min(t1, t2));
            b = MathF.Min(b, MathF.Max(t1, t2));
            return a <= b;
        }

    }

    internal static partial class EngineHooks
    {
        // A collider as the contact check sees it this step.
        class Shape
        {
            public Component c, body;
            public Vector3 lo, hi, v;
            public bool trigger, dynamic;
        }

        static readonly HashSet<(int, int)> pairs = new HashSet<(int, int)>();
        static GameObject mouseDownOn;

        static partial void PhysicsStep(float dt)
        {
            foreach (GameObject go in World.GameObjects()) {
                if (!go.activeInHierarchy) continue;
                Rigidbody rb = go.GetComponent<Rigidbody>();
                if (rb != null) rb.Step(dt);
                Rigidbody2D rb2 = go.GetComponent<Rigidbody2D>();
                if (rb2 != null) rb2.Step(dt);
            }
            var shapes3 = new List<Shape>();
            foreach (Collider c in UnityEngine.Physics.Colliders<Collider>(-1)) {
                var s = new Shape { c = c, trigger = c.isTrigger };
                c.Aabb(out s.lo, out s.hi);
                Rigidbody rb = c.attachedRigidbody;
                if (rb != null) { s.body = rb; s.dynamic = !rb.isKinematic; s.v = rb.velocity; }
                shapes3.Add(s);
            }
            var shapes2 = new List<Shape>();
            foreach (Collider2D c in UnityEngine.Physics.Colliders<Collider2D>(-1)) {
                var s = new Shape { c = c, trigger = c.isTrigger };
                c.Aabb(out s.lo, out s.hi);
                Rigidbody2D rb = c.attachedRigidbody;
                if (rb != null) { s.body = rb; s.dynamic = !rb.isKinematic; s.v = new Vector3(rb.velocity.x, rb.velocity.y, 0); }
                shapes2.Add(s);
            }
            var seen = new HashSet<(int, int)>();
            Contacts(shapes3, "", seen);
            Contacts(shapes2, "2D", seen);
            pairs.RemoveWhere(k => !seen.Contains(k));   // destroyed, disabled or inactive: forgotten without a message
        }

        // Pairs whose bounds begin or stop overlapping. Collision messages need a body that is not kinematic, as Unity.
        static void Contacts(List<Shape> list, string sfx, HashSet<(int, int)> seen)
        {
            for (int i = 0; i < list.Count; i++)
                for (int j = i + 1; j < list.Count; j++) {
                    Shape a = list[i], b = list[j];
                    if (a.body == b.body) continue;   // both static, or parts of one body
                    bool trigger = a.trigger || b.trigger;
                    if (!trigger && !a.dynamic && !b.dynamic) continue;
                    int ia = a.c.GetInstanceID(), ib = b.c.GetInstanceID();
                    var key = ia < ib ? (ia, ib) : (ib, ia);
                    seen.Add(key);
                    // Contact is judged by world bounding boxes only, so a sphere or a rotated box
                    // touches whatever reaches its box corners. Unity tests the true shapes.
                    bool over = a.lo.x <= b.hi.x && b.lo.x <= a.hi.x && a.lo.y <= b.hi.y && b.lo.y <= a.hi.y
                        && a.lo.z <= b.hi.z && b.lo.z <= a.hi.z;
                    if (over && pairs.Add(key)) {
                        if (trigger) {
                            a.c.gameObject.SendMessageInternal("OnTriggerEnter" + sfx, b.c);
                            b.c.gameObject.SendMessageInternal("OnTriggerEnter" + sfx, a.c);
                        } else if (sfx == "") {
                            a.c.gameObject.SendMessageInternal("OnCollisionEnter", new Collision(b.v - a.v));
                            b.c.gameObject.SendMessageInternal("OnCollisionEnter", new Collision(a.v - b.v));
                        } else {
                            a.c.gameObject.SendMessageInternal("OnCollisionEnter2D", new Collision2D(new Vector2(b.v.x - a.v.x, b.v.y - a.v.y)));
                            b.c.gameObject.SendMessageInternal("OnCollisionEnter2D", new Collision2D(new Vector2(a.v.x - b.v.x, a.v.y - b.v.y)));
                        }
                    } else if (!over && pairs.Remove(key) && trigger) {
                        a.c.gameObject.SendMessageInternal("OnTriggerExit" + sfx, b.c);
                        b.c.gameObject.SendMessageInternal("OnTriggerExit" + sfx, a.c);
                    }
                }
        }

        // OnMouseDown / OnMouseOver / OnMouseUp to the collider under the mouse (Ignore Raycast layer excluded, as Unity).
        static partial void MouseMessages()
        {
            // OnMouseEnter, OnMouseExit, OnMouseDrag and OnMouseUpAsButton are never sent by this
            // stub, unlike Unity.
            Camera cam = Camera.main;
            GameObject over = null;
            if (cam != null) {
                Vector3 mp = Input.mousePosition;
                if (UnityEngine.Physics.Raycast(cam.ScreenPointToRay(mp), out RaycastHit hit)) over = hit.collider.gameObject;
                else {
                    Vector3 w = cam.ScreenToWorldPoint(mp);
                    Collider2D c = Physics2D.OverlapPoint(new Vector2(w.x, w.y));
                    if (c != null) over = c.gameObject;
                }
            }
            if (over != null && Input.GetMouseButtonDown(0)) {
                mouseDownOn = over;
                over.SendMessageInternal("OnMouseDown", null);
            }
            if (over != null) over.SendMessageInternal("OnMouseOver", null);
            if (Input.GetMouseButtonUp(0)) {
                if (mouseDownOn != null) mouseDownOn.SendMessageInternal("OnMouseUp", null);
                mouseDownOn = null;
            }
        }

        static partial void ResetPhysics()
        {
            UnityEngine.Physics.gravity = new Vector3(0, -9.81f, 0);
            Physics2D.gravity = new Vector2(0, -9.81f);
            pairs.Clear();
            mouseDownOn = null;
        }
    }
}
