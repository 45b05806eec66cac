// Stand-in for Unity's physics API (UnityEngine); not Unity. Axis-aligned boxes only, no forces:
// bodies move by the velocity set on them, overlaps send trigger/collision messages.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public static class Physics
    {
        static readonly Dictionary<(Collider, Collider), bool> touching = new Dictionary<(Collider, Collider), bool>(new SamePair());

        static Physics() { Engine.OnReset += () => touching.Clear(); }

        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance)
        {
            return Raycast(origin, direction, out RaycastHit hit, maxDistance);
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = new RaycastHit();
            Collider c = Cast(origin, direction.normalized, maxDistance, null, out float d);
            if (c == null) return false;
            hitInfo.collider = c;
            hitInfo.distance = d;
            return true;
        }

        // Moves every non-kinematic body by velocity * dt, then reports boxes that start or stop overlapping.
        internal static void Simulate(float dt)
        {
            foreach (Rigidbody rb in Engine.All<Rigidbody>())
            {
                if (rb.isKinematic || !rb.gameObject.activeInHierarchy) continue;
                Vector3 v = rb.velocity * dt;
                RigidbodyConstraints k = rb.constraints;
                // Only FreezePositionX is applied, and bodies are never turned, so rotation flags
                // such as those set by freezeRotation change nothing here, whereas Unity would
                // lock those axes.
                if ((k & RigidbodyConstraints.FreezePositionX) != 0) v.x = 0f;
                rb.transform.position = rb.transform.position + v;
            }
            List<Collider> all = Live();
            HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>(new SamePair());
            for (int i = 0; i < all.Count; i++)
                for (int j = i + 1; j < all.Count; j++)
                {
                    Collider a = all[i], b = all[j];
                    if (!Pair(a, b, out bool trigger) || !Overlap(a, b)) continue;
                    (Collider, Collider) key = touching.ContainsKey((b, a)) ? (b, a) : (a, b);
                    now.Add(key);
                    if (touching.ContainsKey(key)) continue;
                    touching[key] = trigger;
                    if (trigger)
                    {
                        Send(a, "OnTriggerEnter", b);
                        Send(b, "OnTriggerEnter", a);
                    }
                    else
                    {
                        Send(a, "OnCollisionEnter", new Collision(b));
                        Send(b, "OnCollisionEnter", new Collision(a));
                    }
                }
            // Only trigger pairs get an exit message; a collision pair that separates is dropped
            // without OnCollisionExit, and no Stay message is sent for either kind, though Unity
            // sends both.
            foreach ((Collider, Collider) p in touching.Keys.Where(p => !now.Contains(p)).ToList())
            {
                if (touching[p])
                {
                    Send(p.Item1, "OnTriggerExit", p.Item2);
                    Send(p.Item2, "OnTriggerExit", p.Item1);
                }
                touching.Remove(p);
            }
        }

        internal static List<Collider> Live()
        {
            return Engine.All<Collider>().Where(c => c.enabled && c.gameObject.activeInHierarchy).ToList();
        }

        // As in Unity, a pair needs a body on one side (a Rigidbody; for triggers also a CharacterController);
        // colliders of one object or one rigidbody never meet; wheels meet triggers only.
        static bool Pair(Collider a, Collider b, out bool trigger)
        {
            trigger = a.isTrigger || b.isTrigger;
            Rigidbody ra = a.attachedRigidbody, rb = b.attachedRigidbody;
            if (a.gameObject == b.gameObject || (ra != null && ra == rb)) return false;
            if (!trigger) return (ra != null || rb != null) && !(a is WheelCollider) && !(b is WheelCollider);
            return ra != null || rb != null || a is CharacterController || b is CharacterController;
        }

        static bool Overlap(Collider a, Collider b)
        {
            a.Box(out Vector3 ca, out Vector3 ha);
            b.Box(out Vector3 cb, out Vector3 hb);
            Vector3 d = ca - cb;
            return Math.Abs(d.x) < ha.x + hb.x && Math.Abs(d.y) < ha.y + hb.y && Math.Abs(d.z) < ha.z + hb.z;
        }

        // Sends to the collider's object and, if different, to its rigidbody's object.
        static void Send(Collider self, string message, object arg)
        {
            if (self.gameObject == null) return;
            self.gameObject.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
            Rigidbody rb = self.attachedRigidbody;
            if (rb != null && rb.gameObject != self.gameObject) rb.gameObject.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
        }

        // Nearest box along a normalized ray within max; skips wheels, boxes holding the origin and those skip rejects.
        internal static Collider Cast(Vector3 origin, Vector3 dir, float max, Func<Collider, bool> skip, out float dist)
        {
            Collider best = null;
            dist = max;
            foreach (Collider c in Live())
            {
                if (c is WheelCollider || (skip != null && skip(c))) continue;
                c.Box(out Vector3 center, out Vector3 half);
                if (Slab(origin - center, dir, half, out float t) && t <= dist)
                {
                    best = c;
                    dist = t;
                }
            }
            return best;
        }

        static bool Slab(Vector3 o, Vector3 d, Vector3 h, out float t)
        {
            float[] p = { o.x, o.y, o.z }, v = { d.x, d.y, d.z }, e = { h.x, h.y, h.z };
            float near = 0f, far = float.MaxValue;
            bool inside = true;
            t = 0f;
            for (int i = 0; i < 3; i++)
            {
                inside &= Math.Abs(p[i]) < e[i];
                if (Math.Abs(v[i]) < 1e-9f)
                {
                    if (Math.Abs(p[i]) > e[i]) return false;
                    continue;
                }
                float a = (-e[i] - p[i]) / v[i], b = (e[i] - p[i]) / v[i];
                near = Math.Max(near, Math.Min(a, b));
                far = Math.Min(far, Math.Max(a, b));
            }
            t = near;
            return !inside && near <= far;
        }

        // Pair keys compare by reference (Object.Equals treats all destroyed objects as equal).
        sealed class SamePair : IEqualityComparer<(Collider, Collider)>
        {
            public bool Equals((Collider, Collider) x, (Collider, Collider) y)
            {
                return ReferenceEquals(x.Item1, y.Item1) && ReferenceEquals(x.Item2, y.Item2);
            }
            public int GetHashCode((Collider, Collider) k)
            {
                return RuntimeHelpers.GetHashCode(k.Item1) * 31 + RuntimeHelpers.GetHashCode(k.Item2);
            }
        }
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
        public float distance { get; internal set; }
    }

    [Flags]
    public enum RigidbodyConstraints
    {
        None = 0, FreezePositionX = 2, FreezeRotationY = 32, FreezeRotation = 112
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity { get; set; }
        public bool isKinematic { get; set; }
        public Vector3 centerOfMass { get; set; }
        public RigidbodyConstraints constraints { get; set; }
        public bool freezeRotation
        {
            set { constraints = value ? constraints | RigidbodyConstraints.FreezeRotation : constraints & ~RigidbodyConstraints.FreezeRotation; }
        }
    }

    public abstract class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }
        public Rigidbody attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                {
                    Rigidbody rb = t.GetComponent<Rigidbody>();
                    if (rb != null) return rb;
                }
                return null;
            }
        }

        // World-space axis-aligned box: center and half extents.
        internal abstract void Box(out Vector3 center, out Vector3 half);
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;

        internal override void Box(out Vector3 c, out Vector3 h)
        {
            // The box ignores the transform's rotation and stays axis-aligned in world space,
            // whereas Unity's box collider turns with its object.
            Vector3 s = transform.lossyScale, z = Vector3.Scale(size, s);
            c = transform.position + Vector3.Scale(center, s);
            h = new Vector3(Math.Abs(z.x), Math.Abs(z.y), Math.Abs(z.z)) / 2f;
        }
    }

    public class Collision
    {
        readonly Collider other;
        internal Collision(Collider other) { this.other = other; }
        public GameObject gameObject { get { return other.gameObject; } }
    }

    public class CharacterController : Collider
    {
        float fall;
        public Vector3 center { get; set; }
        public float height { get; set; } = 2f;
        public float radius { get; set; } = 0.5f;
        public bool isGrounded { get; private set; }

        internal override void Box(out Vector3 c, out Vector3 h)
        {
            // A radius by height by radius box stands in for Unity's capsule and ignores the
            // transform's scale.
            c = transform.position + center;
            h = new Vector3(radius, height / 2f, radius);
        }

        // Moves by motion; going down, the bottom stops on the top of a solid box it reaches.
        public void Move(Vector3 motion)
        {
            // Only downward motion is checked, against box tops; sideways and upward moves pass
            // through other colliders and no collision flags are returned, unlike Unity's Move.
            Vector3 p = transform.position + motion;
            float bottom = center.y - height / 2f, was = transform.position.y + bottom;
            isGrounded = false;
            if (motion.y <= 0f)
                foreach (Collider c in Physics.Live())
                {
                    if (c.isTrigger || c.gameObject == gameObject || c is WheelCollider) continue;
                    c.Box(out Vector3 bc, out Vector3 bh);
                    float top = bc.y + bh.y;
                    if (Math.Abs(p.x + center.x - bc.x) < bh.x + radius && Math.Abs(p.z + center.z - bc.z) < bh.z + radius
                        && was >= top - 0.01f && p.y + bottom <= top)
                    {
                        p.y = top - bottom;
                        isGrounded = true;
                    }
                }
            transform.position = p;
        }

        // Horizontal speed * dt plus a fall that gains 9.81 m/s each call and resets on the ground.
        public bool SimpleMove(Vector3 speed)
        {
            float dt = Time.deltaTime;
            fall += 9.81f * dt;
            Move(new Vector3(speed.x * dt, -fall * dt, speed.z * dt));
            if (isGrounded) fall = 0f;
            return isGrounded;
        }
    }

    public struct JointSpring
    {
        public float spring;
    }

    public struct WheelFrictionCurve
    {
        public float stiffness;
    }

    public struct WheelHit
    {
        public Collider collider { get; internal set; }
        public Vector3 point { get; internal set; }
        public float forwardSlip { get; internal set; }
        public float sidewaysSlip { get; internal set; }
    }

    public class WheelCollider : Collider
    {
        public float radius { get; set; } = 0.5f;
        public float suspensionDistance { get; set; } = 0.3f;
        public JointSpring suspensionSpring { get; set; } = new JointSpring { spring = 35000f };
        public WheelFrictionCurve forwardFriction { get; set; } = new WheelFrictionCurve { stiffness = 1f };
        public WheelFrictionCurve sidewaysFriction { get; set; } = new WheelFrictionCurve { stiffness = 1f };
        public float motorTorque { get; set; }
        public float brakeTorque { get; set; }
        public float steerAngle { get; set; }

        Vector3 Velocity { get { Rigidbody rb = attachedRigidbody; return rb != null ? rb.velocity : Vector3.zero; } }
        float ForwardSpeed { get { return Vector3.Dot(Velocity, transform.forward); } }
        /// <summary>
        /// Derived from the body's velocity along the wheel's forward axis, so motorTorque,
        /// brakeTorque, spring and friction settings never change rpm or push the car as they would
        /// in Unity; a body moving 3.14 m/s forward on a wheel of radius 0.5 gives 3.14 / 3.14 * 60
        /// = 60 rpm.
        /// </summary>
        public float rpm { get { return ForwardSpeed / (2f * Mathf.PI * radius) * 60f; } }

        internal override void Box(out Vector3 c, out Vector3 h)
        {
            c = transform.position;
            h = new Vector3(radius, radius, radius);
        }

        // Ray down within radius + suspensionDistance, ignoring triggers and its own car; on a miss d is that length.
        Collider Ground(out float d)
        {
            Rigidbody rb = attachedRigidbody;
            return Physics.Cast(transform.position, Vector3.down, radius + suspensionDistance,
                c => c.isTrigger || c.gameObject == gameObject || (rb != null && c.attachedRigidbody == rb), out d);
        }

        // Slips with n = max(|v|, 1): a braked wheel turns slower (brakeTorque 500 or more locks it),
        // forwardSlip = (surface speed - forward speed) / n; sidewaysSlip = Dot(v, right) / n.
        public bool GetGroundHit(out WheelHit hit)
        {
            hit = new WheelHit();
            Collider c = Ground(out float d);
            if (c == null) return false;
            Vector3 v = Velocity;
            float n = Math.Max(v.magnitude, 1f);
            hit.collider = c;
            hit.point = transform.position + Vector3.down * d;
            hit.forwardSlip = -ForwardSpeed * Mathf.Clamp01(brakeTorque / 500f) / n;
            hit.sidewaysSlip = Vector3.Dot(v, transform.right) / n;
            return true;
        }

        // Wheel center resting on the ground hit (or hanging at full suspension), turned by steerAngle.
        public void GetWorldPose(out Vector3 pos, out Quaternion quat)
        {
            Ground(out float d);
            pos = transform.position + Vector3.down * Math.Max(d - radius, 0f);
            quat = transform.rotation * Quaternion.Euler(0f, steerAngle, 0f);
        }
    }

    public struct NavMeshHit
    {
        public Vector3 position { get; internal set; }
    }

    public static class NavMesh
    {
        // Every point is walkable: the sample is the point itself.
        public static bool SamplePosition(Vector3 sourcePosition, out NavMeshHit hit, float maxDistance, int areaMask)
        {
            // maxDistance and areaMask are ignored and the call never fails, while Unity returns
            // false when no navmesh point lies within maxDistance.
            hit = new NavMeshHit { position = sourcePosition };
            return true;
        }
    }
}
