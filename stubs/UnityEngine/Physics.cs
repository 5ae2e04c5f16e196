// Stand-in for Unity's physics: colliders, rigidbodies, raycasts, layer masks and the per-frame step that raises trigger/collision messages.
using System.Collections.Generic;

namespace UnityEngine
{
    public abstract class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }

        // The Rigidbody on this object or the nearest parent, as Unity attaches a collider to it.
        internal Rigidbody attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                {
                    Rigidbody body = t.GetComponent<Rigidbody>();
                    if (body != null)
                    {
                        return body;
                    }
                }
                return null;
            }
        }

        // World-space axis-aligned box around the shape.
        internal abstract void GetWorldBox(out Vector3 min, out Vector3 max);

        // Distance along the (unit) ray to the shape's surface; false when missed or when the origin is inside.
        internal abstract bool CastRay(Vector3 origin, Vector3 direction, out float distance);

        internal virtual Vector3 WorldCenter
        {
            get
            {
                GetWorldBox(out Vector3 min, out Vector3 max);
                return (min + max) * 0.5f;
            }
        }

        // The point of this shape closest to p (p itself when inside).
        internal virtual Vector3 ClosestPoint(Vector3 p)
        {
            GetWorldBox(out Vector3 min, out Vector3 max);
            return new Vector3(Mathf.Clamp(p.x, min.x, max.x), Mathf.Clamp(p.y, min.y, max.y), Mathf.Clamp(p.z, min.z, max.z));
        }

        // The transform Unity reports for a hit: the rigidbody's when the collider is attached to one.
        internal Transform BodyTransform
        {
            get
            {
                Rigidbody body = attachedRigidbody;
                return body != null ? body.transform : transform;
            }
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; } = Vector3.zero;
        public Vector3 size { get; set; } = Vector3.one;

        internal override void GetWorldBox(out Vector3 min, out Vector3 max)
        {
            min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);
            max = new Vector3(float.MinValue, float.MinValue, float.MinValue);
            Vector3 h = size * 0.5f;
            for (int i = 0; i < 8; i++)
            {
                Vector3 corner = center + new Vector3((i & 1) == 0 ? -h.x : h.x, (i & 2) == 0 ? -h.y : h.y, (i & 4) == 0 ? -h.z : h.z);
                Vector3 w = transform.TransformPoint(corner);
                min = new Vector3(Mathf.Min(min.x, w.x), Mathf.Min(min.y, w.y), Mathf.Min(min.z, w.z));
                max = new Vector3(Mathf.Max(max.x, w.x), Mathf.Max(max.y, w.y), Mathf.Max(max.z, w.z));
            }
        }

        // Slab test in the box's local space (rotation and scale of the transform); the ray parameter
        // stays in world units because the local direction is the image of the unit world direction.
        internal override bool CastRay(Vector3 origin, Vector3 direction, out float distance)
        {
            distance = 0f;
            Vector3 o = transform.InverseTransformPoint(origin) - center;
            Vector3 d = transform.InverseTransformPoint(origin + direction) - center - o;
            Vector3 h = size * 0.5f;
            float[] oa = { o.x, o.y, o.z }, da = { d.x, d.y, d.z }, ha = { Mathf.Abs(h.x), Mathf.Abs(h.y), Mathf.Abs(h.z) };
            float enter = float.NegativeInfinity;
            float exit = float.PositiveInfinity;
            for (int i = 0; i < 3; i++)
            {
                if (Mathf.Abs(da[i]) < 1e-9f)
                {
                    if (oa[i] < -ha[i] || oa[i] > ha[i])
                    {
                        return false;
                    }
                    continue;
                }
                float t1 = (-ha[i] - oa[i]) / da[i], t2 = (ha[i] - oa[i]) / da[i];
                enter = Mathf.Max(enter, Mathf.Min(t1, t2));
                exit = Mathf.Min(exit, Mathf.Max(t1, t2));
            }
            if (enter > exit || enter < 0f)
            {
                return false;
            }
            distance = enter;
            return true;
        }
    }

    public class SphereCollider : Collider
    {
        public Vector3 center { get; set; } = Vector3.zero;
        public float radius { get; set; } = 0.5f;

        internal override Vector3 WorldCenter
        {
            get { return transform.TransformPoint(center); }
        }

        internal float WorldRadius
        {
            get
            {
                Vector3 s = transform.lossyScale;
                return radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Max(Mathf.Abs(s.y), Mathf.Abs(s.z)));
            }
        }

        internal override void GetWorldBox(out Vector3 min, out Vector3 max)
        {
            Vector3 c = WorldCenter;
            float r = WorldRadius;
            min = c - new Vector3(r, r, r);
            max = c + new Vector3(r, r, r);
        }

        internal override Vector3 ClosestPoint(Vector3 p)
        {
            Vector3 c = WorldCenter;
            Vector3 off = p - c;
            float r = WorldRadius;
            return off.magnitude <= r ? p : c + off.normalized * r;
        }

        internal override bool CastRay(Vector3 origin, Vector3 direction, out float distance)
        {
            distance = 0f;
            Vector3 c = WorldCenter;
            float r = WorldRadius;
            Vector3 m = origin - c;
            float b = Vector3.Dot(m, direction);
            float q = Vector3.Dot(m, m) - r * r;
            if (q <= 0f)
            {
                return false;
            }
            float disc = b * b - q;
            if (b > 0f || disc < 0f)
            {
                return false;
            }
            distance = -b - Mathf.Sqrt(disc);
            return true;
        }
    }

    public class Rigidbody : Component
    {
        private Vector3 force;

        public Vector3 velocity { get; set; }
        public float mass { get; set; } = 1f;
        public bool isKinematic { get; set; }
        public bool useGravity { get; set; } = true;
        // No rotation is simulated, so every body already keeps its rotation; the flag is held.
        public bool freezeRotation { get; set; }

        // ForceMode.Force: the force acts over the next physics step.
        public void AddForce(Vector3 f)
        {
            force += f;
        }

        internal void Step(float dt)
        {
            if (isKinematic)
            {
                force = Vector3.zero;
                return;
            }
            Vector3 v = velocity + force * (dt / mass);
            if (useGravity)
            {
                v += Physics.gravity * dt;
            }
            force = Vector3.zero;
            velocity = v;
            transform.position += v * dt;
        }
    }

    public struct RaycastHit
    {
        public Vector3 point { get; internal set; }
        public float distance { get; internal set; }
        public Collider collider { get; internal set; }

        public Transform transform
        {
            get { return collider != null ? collider.BodyTransform : null; }
        }
    }

    public struct ContactPoint
    {
        public Vector3 point { get; internal set; }
        public Vector3 normal { get; internal set; }
    }

    public class Collision
    {
        // The other object's collider.
        public Collider collider { get; internal set; }
        public ContactPoint[] contacts { get; internal set; }

        public Transform transform
        {
            get { return collider != null ? collider.BodyTransform : null; }
        }
    }

    public struct LayerMask
    {
        // Unity's built-in layers, and the game's user layer (the first user slot, 8).
        private static readonly string[] names =
        {
            "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "HUDLayer"
        };

        public static int NameToLayer(string layerName)
        {
            for (int i = 0; i < names.Length; i++)
            {
                if (names[i].Length > 0 && names[i] == layerName)
                {
                    return i;
                }
            }
            return -1;
        }
    }

    public static class Physics
    {
        // Every layer but "Ignore Raycast", Unity's default raycast mask.
        private const int DefaultRaycastLayers = ~(1 << 2);

        private static HashSet<(int, int)> touching = new HashSet<(int, int)>();

        public static Vector3 gravity { get; set; } = new Vector3(0f, -9.81f, 0f);

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity)
        {
            hitInfo = new RaycastHit();
            Vector3 dir = direction.normalized;
            if (dir == Vector3.zero)
            {
                return false;
            }
            bool found = false;
            foreach (Collider c in Object.FindObjectsOfType<Collider>())
            {
                if (!c.enabled || (DefaultRaycastLayers & (1 << c.gameObject.layer)) == 0)
                {
                    continue;
                }
                if (c.CastRay(origin, dir, out float d) && d <= maxDistance && (!found || d < hitInfo.distance))
                {
                    found = true;
                    hitInfo = new RaycastHit { point = origin + dir * d, distance = d, collider = c };
                }
            }
            return found;
        }

        // One physics step: moves the bodies, then tells both objects of every pair that began to
        // overlap this step. Unity only raises these events when one of the pair has a Rigidbody; the
        // start builds its scenes in code and may leave rigidbodies out, so no Rigidbody is required
        // here. Colliders of one object, of one object and its children, or of one body never pair.
        internal static void Simulate(float dt)
        {
            foreach (Rigidbody body in Object.FindObjectsOfType<Rigidbody>())
            {
                body.Step(dt);
            }

            List<Collider> all = new List<Collider>();
            foreach (Collider c in Object.FindObjectsOfType<Collider>())
            {
                if (c.enabled)
                {
                    all.Add(c);
                }
            }

            // Each collider's world box once a frame: pairs whose boxes are apart can't touch.
            Vector3[] mins = new Vector3[all.Count], maxs = new Vector3[all.Count];
            for (int i = 0; i < all.Count; i++)
            {
                all[i].GetWorldBox(out mins[i], out maxs[i]);
            }

            HashSet<(int, int)> now = new HashSet<(int, int)>();
            List<(Collider, Collider)> fresh = new List<(Collider, Collider)>();
            for (int i = 0; i < all.Count; i++)
            {
                for (int j = i + 1; j < all.Count; j++)
                {
                    Collider a = all[i], b = all[j];
                    if (mins[i].x > maxs[j].x || mins[j].x > maxs[i].x || mins[i].y > maxs[j].y || mins[j].y > maxs[i].y
                        || mins[i].z > maxs[j].z || mins[j].z > maxs[i].z || SameBody(a, b) || !Overlap(a, b))
                    {
                        continue;
                    }
                    int ia = a.GetInstanceID(), ib = b.GetInstanceID();
                    (int, int) key = ia < ib ? (ia, ib) : (ib, ia);
                    now.Add(key);
                    if (!touching.Contains(key))
                    {
                        fresh.Add((a, b));
                    }
                }
            }
            touching = now;

            foreach ((Collider a, Collider b) in fresh)
            {
                if (a.isTrigger || b.isTrigger)
                {
                    Send(a, "OnTriggerEnter", b);
                    Send(b, "OnTriggerEnter", a);
                }
                else
                {
                    Send(a, "OnCollisionEnter", MakeCollision(a, b));
                    Send(b, "OnCollisionEnter", MakeCollision(b, a));
                }
            }
        }

        private static void Send(Collider to, string message, object arg)
        {
            // A handler of an earlier pair may have destroyed or deactivated the object.
            if (to != null && to.gameObject.activeInHierarchy)
            {
                to.gameObject.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
            }
        }

        // The collision as the owner of self sees it: the contact point, its normal pointing from the
        // other shape towards self. A sphere gives the point nearest its center; two boxes (or a center
        // inside the other shape) give the middle of the boxes' overlap and the axis of least overlap.
        private static Collision MakeCollision(Collider self, Collider other)
        {
            Vector3 p = Vector3.zero, n = Vector3.zero;
            if (other is SphereCollider so)
            {
                p = self.ClosestPoint(so.WorldCenter);
                n = p - so.WorldCenter;
            }
            else if (self is SphereCollider ss)
            {
                p = other.ClosestPoint(ss.WorldCenter);
                n = ss.WorldCenter - p;
            }
            if (n.magnitude < 1e-5f)
            {
                self.GetWorldBox(out Vector3 amin, out Vector3 amax);
                other.GetWorldBox(out Vector3 bmin, out Vector3 bmax);
                Vector3 lo = new Vector3(Mathf.Max(amin.x, bmin.x), Mathf.Max(amin.y, bmin.y), Mathf.Max(amin.z, bmin.z));
                Vector3 hi = new Vector3(Mathf.Min(amax.x, bmax.x), Mathf.Min(amax.y, bmax.y), Mathf.Min(amax.z, bmax.z));
                Vector3 d = hi - lo, away = (amin + amax) - (bmin + bmax);
                p = (lo + hi) * 0.5f;
                if (d.x <= d.y && d.x <= d.z)
                {
                    n = new Vector3(away.x < 0f ? -1f : 1f, 0f, 0f);
                }
                else if (d.y <= d.z)
                {
                    n = new Vector3(0f, away.y < 0f ? -1f : 1f, 0f);
                }
                else
                {
                    n = new Vector3(0f, 0f, away.z < 0f ? -1f : 1f);
                }
            }
            return new Collision { collider = other, contacts = new[] { new ContactPoint { point = p, normal = n.normalized } } };
        }

        private static bool SameBody(Collider a, Collider b)
        {
            if (a.transform.IsChildOf(b.transform) || b.transform.IsChildOf(a.transform))
            {
                return true;
            }
            Rigidbody ra = a.attachedRigidbody;
            return ra != null && ra == b.attachedRigidbody;
        }

        // Spheres are exact; a box is taken as its world axis-aligned box.
        private static bool Overlap(Collider a, Collider b)
        {
            if (a is SphereCollider sa)
            {
                return (b.ClosestPoint(sa.WorldCenter) - sa.WorldCenter).magnitude <= sa.WorldRadius;
            }
            if (b is SphereCollider sb)
            {
                return (a.ClosestPoint(sb.WorldCenter) - sb.WorldCenter).magnitude <= sb.WorldRadius;
            }
            a.GetWorldBox(out Vector3 amin, out Vector3 amax);
            b.GetWorldBox(out Vector3 bmin, out Vector3 bmax);
            return amin.x <= bmax.x && bmin.x <= amax.x
                && amin.y <= bmax.y && bmin.y <= amax.y
                && amin.z <= bmax.z && bmin.z <= amax.z;
        }
    }
}
