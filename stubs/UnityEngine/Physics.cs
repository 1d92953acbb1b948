// Stand-in for the Unity engine (UnityEngine): the small rigidbody step, colliders, raycasts and
// contact messages. It simulates only what the scripts read back: no collision response.
using System;
using System.Collections.Generic;
using UnityEngine.StandIn;

namespace UnityEngine
{
    /// <summary>
    /// Unity's ForceMode also has Acceleration and Impulse; this stub offers only these two.
    /// </summary>
    public enum ForceMode { Force, VelocityChange }

    public sealed class Rigidbody : Component
    {
        public float mass = 1f;
        public Vector3 velocity;
        public bool useGravity = true;
        public bool isKinematic;
        public bool freezeRotation;
        Vector3 pendingForce;

        public Vector3 position { get { return transform.position; } set { transform.position = value; } }

        /// <summary>A force acts over one physics step.</summary>
        public void AddForce(Vector3 force) { pendingForce = pendingForce + force; }

        public void AddForce(Vector3 force, ForceMode mode)
        {
            if (mode == ForceMode.VelocityChange) velocity = velocity + force;
            else AddForce(force);
        }

        internal void Step(float dt)
        {
            if (isKinematic) { pendingForce = Vector3.zero; return; }
            // A hinge with any positive breakForce, the default included, holds the body still
            // here, whereas a Unity hinge lets it swing about its axis. Unity also destroys a
            // broken joint, while here a zero breakForce only frees the body and the component
            // stays.
            HingeJoint hinge = GetComponent<HingeJoint>();
            if (hinge != null && hinge.breakForce > 0)
            {
                pendingForce = Vector3.zero;
                velocity = Vector3.zero;
                return;
            }
            velocity = velocity + pendingForce / mass * dt;
            pendingForce = Vector3.zero;
            if (useGravity) velocity = velocity + new Vector3(0, -9.81f, 0) * dt;
            transform.position = transform.position + velocity * dt;
        }
    }

    public sealed class HingeJoint : Component
    {
        public Vector3 anchor;
        /// <summary>Zero breaks the joint and lets the body go.</summary>
        public float breakForce = float.PositiveInfinity;
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;

        public Rigidbody attachedRigidbody { get { return GetComponentInParent<Rigidbody>(); } }

        internal Vector3 Center(Vector3 local) { return transform.TransformPoint(local); }

        /// <summary>Distance along the ray to the surface, or -1; a ray that starts inside misses.</summary>
        internal virtual float Cast(Ray ray) { return -1f; }

        /// <summary>The point of this collider nearest to p.</summary>
        internal virtual Vector3 Closest(Vector3 p) { return transform.position; }

        internal virtual float Radius { get { return 0f; } }
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;
        public Vector3 center;

        internal override float Radius
        {
            get
            {
                Vector3 s = transform.lossyScale;
                return radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z)));
            }
        }

        internal override Vector3 Closest(Vector3 p) { return Center(center); }

        internal override float Cast(Ray ray)
        {
            Vector3 oc = ray.origin - Center(center);
            float r = Radius;
            float c = oc.sqrMagnitude - r * r;
            if (c <= 0) return -1f;
            float b = Vector3.Dot(oc, ray.direction);
            float disc = b * b - c;
            if (b > 0 || disc < 0) return -1f;
            return -b - (float)Math.Sqrt(disc);
        }
    }

    public sealed class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;
        public Vector3 center;

        Vector3 Half { get { Vector3 s = Vector3.Scale(transform.lossyScale, size) / 2f; return new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)); } }

        internal override Vector3 Closest(Vector3 p)
        {
            Quaternion rot = transform.rotation;
            Vector3 c = Center(center);
            Vector3 local = Quaternion.Inverse(rot) * (p - c);
            Vector3 h = Half;
            local = new Vector3(Mathf.Clamp(local.x, -h.x, h.x), Mathf.Clamp(local.y, -h.y, h.y), Mathf.Clamp(local.z, -h.z, h.z));
            return c + rot * local;
        }

        internal override float Cast(Ray ray)
        {
            Quaternion inv = Quaternion.Inverse(transform.rotation);
            Vector3 o = inv * (ray.origin - Center(center));
            Vector3 d = inv * ray.direction;
            Vector3 h = Half;
            float near = float.NegativeInfinity, far = float.PositiveInfinity;
            float[] os = { o.x, o.y, o.z }, ds = { d.x, d.y, d.z }, hs = { h.x, h.y, h.z };
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(ds[i]) < 1e-8f)
                {
                    if (os[i] < -hs[i] || os[i] > hs[i]) return -1f;
                    continue;
                }
                float t1 = (-hs[i] - os[i]) / ds[i], t2 = (hs[i] - os[i]) / ds[i];
                near = Math.Max(near, Math.Min(t1, t2));
                far = Math.Min(far, Math.Max(t1, t2));
            }
            if (near > far || near <= 0) return -1f;
            return near;
        }
    }

    public class ControllerColliderHit
    {
        public Collider collider;
        public GameObject gameObject { get { return collider.gameObject; } }
        public Transform transform { get { return collider.transform; } }
    }

    /// <summary>The first-person walker: a sphere of radius that moves and reports what it runs into.</summary>
    public sealed class CharacterController : SphereCollider
    {
        /// <summary>
        /// Unity's Move collides the capsule and slides it along what it hits. Here the full motion
        /// is applied unchecked, and each overlapping non-trigger collider gets
        /// OnControllerColliderHit on every call.
        /// </summary>
        public void Move(Vector3 motion)
        {
            transform.position = transform.position + motion;
            foreach (Collider other in Physics.Colliders())
            {
                if (other == this || other.isTrigger || !Physics.Overlap(this, other)) continue;
                Host.Send(gameObject, "OnControllerColliderHit", new ControllerColliderHit { collider = other });
            }
        }
    }

    public class Collision
    {
        public Collider collider;
        public GameObject gameObject { get { return collider.gameObject; } }
    }

    public struct Ray
    {
        public Vector3 origin;
        public Vector3 direction;

        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
    }

    /// <summary>
    /// Only the collider is kept; Unity's RaycastHit also carries point, normal and distance.
    /// </summary>
    public struct RaycastHit
    {
        public Collider collider;
        public Rigidbody rigidbody { get { return collider.attachedRigidbody; } }
    }

    public static class Physics
    {
        /// <summary>The layer that raycasts pass through.</summary>
        public const int IgnoreRaycastLayer = 2;

        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        internal static List<Collider> Colliders()
        {
            List<Collider> list = new List<Collider>();
            foreach (GameObject g in Host.SceneObjects())
            {
                if (!g.activeInHierarchy) continue;
                foreach (Component c in g.components)
                    if (c is Collider col && col.enabled && !col.destroyed) list.Add(col);
            }
            return list;
        }

        public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance)
        {
            hit = new RaycastHit();
            float best = maxDistance;
            foreach (Collider c in Colliders())
            {
                if (c.gameObject.layer == IgnoreRaycastLayer) continue;
                float d = c.Cast(ray);
                if (d >= 0 && d <= best)
                {
                    best = d;
                    hit = new RaycastHit { collider = c };
                }
            }
            return hit.collider != null;
        }

        internal static bool Overlap(Collider a, Collider b)
        {
            if (a is SphereCollider && b is SphereCollider)
                return (a.Closest(Vector3.zero) - b.Closest(Vector3.zero)).magnitude <= a.Radius + b.Radius;
            if (a is BoxCollider && b is SphereCollider) return Overlap(b, a);
            if (a is SphereCollider)
            {
                Vector3 c = a.Closest(Vector3.zero);
                return (b.Closest(c) - c).magnitude <= a.Radius;
            }
            // Two boxes: each box's nearest point to the other's centre lies inside the other.
            Vector3 ca = a.Closest(b.transform.position), cb = b.Closest(a.transform.position);
            return (b.Closest(ca) - ca).sqrMagnitude < 1e-6f || (a.Closest(cb) - cb).sqrMagnitude < 1e-6f;
        }

        /// <summary>Moves the bodies one step, then sends the enter messages of new overlaps.</summary>
        internal static void Step(float dt)
        {
            foreach (GameObject g in Host.SceneObjects())
            {
                if (!g.activeInHierarchy) continue;
                Rigidbody body = g.GetComponent<Rigidbody>();
                if (body != null) body.Step(dt);
            }
            List<Collider> all = Colliders();
            HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < all.Count; i++)
            {
                Collider a = all[i];
                Rigidbody ra = a.attachedRigidbody;
                if (ra == null || (ra.isKinematic && !a.isTrigger) || a is CharacterController) continue;
                for (int j = 0; j < all.Count; j++)
                {
                    Collider b = all[j];
                    if (i == j || b is CharacterController || b.attachedRigidbody == ra) continue;
                    var key = a.GetHashCode() < b.GetHashCode() ? (a, b) : (b, a);
                    if (now.Contains(key) || !Overlap(a, b)) continue;
                    now.Add(key);
                    // A pair that stays in contact gets no further message. Unity would send
                    // OnTriggerStay or OnCollisionStay, and Exit messages when the pair parts,
                    // none of which this stub sends.
                    if (touching.Contains(key)) continue;
                    if (a.isTrigger || b.isTrigger)
                    {
                        Host.Send(a.gameObject, "OnTriggerEnter", b);
                        Host.Send(b.gameObject, "OnTriggerEnter", a);
                    }
                    else
                    {
                        Host.Send(a.gameObject, "OnCollisionEnter", new Collision { collider = b });
                        Host.Send(b.gameObject, "OnCollisionEnter", new Collision { collider = a });
                    }
                }
            }
            touching = now;
        }

        internal static void Reset() { touching.Clear(); }
    }
}
