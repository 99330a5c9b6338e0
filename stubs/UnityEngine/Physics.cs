// Stand-in for the Unity engine: box colliders, rigid bodies that fall until they rest, collision
// messages, raycasts and a pinhole camera that turns screen points into rays.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Behaviour
    {
        public Rigidbody attachedRigidbody
        {
            get { for (Transform t = transform; t != null; t = t.parent) { var r = t.GetComponent<Rigidbody>(); if (r) return r; } return null; }
        }
        internal virtual Box GetBox() => new Box { center = transform.position, axes = new[] { Vector3.right, Vector3.up, Vector3.forward }, half = Vector3.zero };
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
        internal override Box GetBox()
        {
            Quaternion r = transform.rotation; Vector3 s = transform.lossyScale;
            return new Box
            {
                center = transform.TransformPoint(center),
                axes = new[] { r * Vector3.right, r * Vector3.up, r * Vector3.forward },
                half = new Vector3(Math.Abs(size.x * s.x), Math.Abs(size.y * s.y), Math.Abs(size.z * s.z)) * 0.5f
            };
        }
    }

    /// <summary>An oriented box in world space.</summary>
    internal struct Box
    {
        public Vector3 center, half; public Vector3[] axes;
        public float Half(int i) => i == 0 ? half.x : i == 1 ? half.y : half.z;
        public float Extent(Vector3 axis) => Math.Abs(Vector3.Dot(axes[0], axis)) * half.x + Math.Abs(Vector3.Dot(axes[1], axis)) * half.y + Math.Abs(Vector3.Dot(axes[2], axis)) * half.z;
        public float MinY => center.y - Extent(Vector3.up);
        public float MaxY => center.y + Extent(Vector3.up);
        public Vector3 Closest(Vector3 p)
        {
            Vector3 d = p - center, q = center;
            for (int i = 0; i < 3; i++) q += axes[i] * Mathf.Clamp(Vector3.Dot(d, axes[i]), -Half(i), Half(i));
            return q;
        }
        /// <summary>Separating-axis test; boxes closer than the tolerance count as touching.</summary>
        public bool Overlaps(Box o, float tolerance)
        {
            var tests = new List<Vector3>(axes.Concat(o.axes));
            foreach (var a in axes) foreach (var b in o.axes) { var c = Vector3.Cross(a, b); if (c.sqrMagnitude > 1e-8f) tests.Add(c.normalized); }
            Vector3 d = o.center - center;
            foreach (var ax in tests)
                if (Math.Abs(Vector3.Dot(d, ax)) > Extent(ax) + o.Extent(ax) + tolerance) return false;
            return true;
        }
    }

    /// <summary>
    /// In this stub a body that is not kinematic only falls under gravity and stops on the top face
    /// of a collider below it; there are no mass, drag, rotation or side pushes. Unity resolves
    /// contacts in every direction and applies those too.
    /// </summary>
    public class Rigidbody : Component
    {
        public bool isKinematic;
        public Vector3 velocity;
    }

    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
        public Vector3 GetPoint(float distance) => origin + direction * distance;
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public Collider collider;
        public Transform transform => collider ? collider.transform : null;
    }

    public struct ContactPoint
    {
        public Vector3 point;
    }

    public class Collision
    {
        public Collider collider;
        public GameObject gameObject => collider.gameObject;
        public Transform transform => collider.transform;
        public ContactPoint[] contacts;
    }

    public static class Physics
    {
        public const int DefaultRaycastLayers = ~(1 << 2);
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);
        const float Touch = 0.005f;
        static HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();
        internal static void Reset() => contacts.Clear();

        static Collider[] Live() => Object.FindObjectsOfType<Collider>();

        public static bool Raycast(Ray ray, out RaycastHit hitInfo) => Raycast(ray, out hitInfo, float.PositiveInfinity);
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask = DefaultRaycastLayers)
        {
            hitInfo = default;
            float best = maxDistance; bool found = false;
            foreach (var c in Live())
            {
                if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
                if (Intersect(c.GetBox(), ray, out float t) && t <= best)
                {
                    best = t; found = true;
                    hitInfo = new RaycastHit { collider = c, point = ray.GetPoint(t) };
                }
            }
            return found;
        }

        /// <summary>Slab test against the box; a ray that starts inside a box does not hit it.</summary>
        static bool Intersect(Box b, Ray r, out float t)
        {
            float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity; t = 0;
            Vector3 d = b.center - r.origin;
            for (int i = 0; i < 3; i++)
            {
                float e = Vector3.Dot(b.axes[i], d), f = Vector3.Dot(b.axes[i], r.direction), h = b.Half(i);
                if (Math.Abs(f) > 1e-9f)
                {
                    float t1 = (e + h) / f, t2 = (e - h) / f;
                    if (t1 > t2) { float s = t1; t1 = t2; t2 = s; }
                    tmin = Math.Max(tmin, t1);
                    tmax = Math.Min(tmax, t2);
                    if (tmin > tmax) return false;
                }
                else if (Math.Abs(e) > h) return false;
            }
            if (tmin < 0) return false;
            t = tmin;
            return true;
        }

        /// <summary>Gravity for bodies that are not kinematic, then the collision messages.</summary>
        internal static void Step(float dt)
        {
            var live = Live();
            foreach (var body in Object.FindObjectsOfType<Rigidbody>().Where(b => !b.isKinematic))
            {
                var own = live.Where(c => c.attachedRigidbody == body).ToArray();
                if (own.Length == 0) continue;
                float before = own.Min(c => c.GetBox().MinY);
                body.velocity += gravity * dt;
                body.transform.position += body.velocity * dt;
                foreach (var other in live.Where(c => c.attachedRigidbody != body))
                {
                    var ob = other.GetBox();
                    foreach (var c in own)
                    {
                        var cb = c.GetBox();
                        if (before >= ob.MaxY - 0.05f && cb.Overlaps(ob, 0) && cb.MinY < ob.MaxY)
                        {
                            body.transform.position += Vector3.up * (ob.MaxY - cb.MinY);
                            body.velocity = Vector3.zero;
                        }
                    }
                }
            }
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < live.Length; i++)
                for (int j = i + 1; j < live.Length; j++)
                {
                    Collider a = live[i], b = live[j];
                    Rigidbody ra = a.attachedRigidbody, rb = b.attachedRigidbody;
                    // As in Unity, only a pair with a body that is not kinematic gets collision messages.
                    if (ra == rb || !((ra && !ra.isKinematic) || (rb && !rb.isKinematic))) continue;
                    Box ba = a.GetBox(), bb = b.GetBox();
                    if (!ba.Overlaps(bb, Touch)) continue;
                    var pair = (a, b);
                    now.Add(pair);
                    // Each Collision here carries a single contact point, the midpoint between the
                    // two boxes' closest points. Unity can report several contact points for one
                    // touch.
                    Vector3 p = (bb.Closest(ba.center) + ba.Closest(bb.center)) * 0.5f;
                    Send(pair, contacts.Contains(pair) ? "OnCollisionStay" : "OnCollisionEnter", p);
                }
            foreach (var pair in contacts.Where(p => !now.Contains(p)).ToArray())
                if (pair.Item1 && pair.Item2) Send(pair, "OnCollisionExit", pair.Item1.transform.position);
            contacts = now;
        }

        static void Send((Collider a, Collider b) pair, string message, Vector3 point)
        {
            Deliver(pair.a, pair.b, message, point);
            Deliver(pair.b, pair.a, message, point);
        }

        static void Deliver(Collider self, Collider other, string message, Vector3 point)
        {
            var c = new Collision
            {
                collider = other,
                contacts = new[] { new ContactPoint { point = point } }
            };
            var targets = new List<GameObject> { self.gameObject };
            var body = self.attachedRigidbody;
            if (body && body.gameObject != self.gameObject) targets.Add(body.gameObject);
            foreach (var g in targets)
                foreach (var m in g.components.OfType<MonoBehaviour>().ToArray())
                    if (m.enabled && m.started) EngineLoop.Call(m, message, c);
        }
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;
        public static Camera main => Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.tag == "MainCamera");

        /// <summary>A pinhole camera: the screen's height spans fieldOfView degrees.</summary>
        public Ray ScreenPointToRay(Vector3 p)
        {
            float tan = (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad), aspect = (float)Screen.width / Screen.height;
            float x = (p.x / Screen.width * 2f - 1f) * tan * aspect, y = (p.y / Screen.height * 2f - 1f) * tan;
            // The ray starts at the camera's position in this stub. In Unity the ray starts on the
            // camera's near clipping plane.
            return new Ray(transform.position, transform.rotation * new Vector3(x, y, 1f));
        }

        /// <summary>The inverse of ScreenPointToRay: where a world point shows on the screen.</summary>
        public Vector3 WorldToScreenPoint(Vector3 w)
        {
            Vector3 l = Quaternion.Inverse(transform.rotation) * (w - transform.position);
            float tan = (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad), aspect = (float)Screen.width / Screen.height;
            return new Vector3((l.x / l.z / (tan * aspect) + 1f) * 0.5f * Screen.width, (l.y / l.z / tan + 1f) * 0.5f * Screen.height, l.z);
        }
    }
}
