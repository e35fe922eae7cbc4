// Stand-in for Unity's physics (not PhysX): colliders as world-aligned bounds, rigidbodies moved by their velocity with
// gravity down to the ground at y = 0, raycasts and overlaps, trigger enter/exit and collision enter messages each fixed step
// (a collision only where one of the two is a non-kinematic body, as in Unity).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public struct Bounds
    {
        public Vector3 center, extents;
        public Bounds(Vector3 center, Vector3 size) { this.center = center; extents = size / 2; }
        public Vector3 min => center - extents;
        public Vector3 max => center + extents;
        public bool Contains(Vector3 p) => p.x >= min.x && p.x <= max.x && p.y >= min.y && p.y <= max.y && p.z >= min.z && p.z <= max.z;
        public bool Intersects(Bounds b) => min.x <= b.max.x && max.x >= b.min.x && min.y <= b.max.y && max.y >= b.min.y && min.z <= b.max.z && max.z >= b.min.z;
        public Vector3 ClosestPoint(Vector3 p) => Vector3.Max(min, Vector3.Min(max, p));
    }

    public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }
    public enum CollisionFlags { None, Sides, Above, Below = 4 }

    public abstract class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        public Vector3 center;
        public Rigidbody attachedRigidbody => gameObject.GetComponentInParent<Rigidbody>();
        protected abstract Vector3 LocalSize { get; }
        public Bounds bounds
        {
            get
            {
                Vector3 e = Vector3.Scale(LocalSize / 2, transform.lossyScale);
                Quaternion r = transform.rotation;
                Vector3 ax = r * new Vector3(e.x, 0, 0), ay = r * new Vector3(0, e.y, 0), az = r * new Vector3(0, 0, e.z);
                Vector3 ext = new Vector3(Math.Abs(ax.x) + Math.Abs(ay.x) + Math.Abs(az.x), Math.Abs(ax.y) + Math.Abs(ay.y) + Math.Abs(az.y), Math.Abs(ax.z) + Math.Abs(ay.z) + Math.Abs(az.z));
                return new Bounds(transform.TransformPoint(center), ext * 2);
            }
        }
        internal bool Live
        {
            get { if (destroyed || !enabled || !gameObject.activeInHierarchy) return false; var rb = attachedRigidbody; return rb == null || rb.detectCollisions; }
        }
    }
    public class BoxCollider : Collider { public Vector3 size = Vector3.one; protected override Vector3 LocalSize => size; }
    public class SphereCollider : Collider { public float radius = 0.5f; protected override Vector3 LocalSize => Vector3.one * radius * 2; }
    public class CapsuleCollider : Collider
    {
        public float height = 2f;
        protected override Vector3 LocalSize => new Vector3(1, Math.Max(height, 1), 1);
    }
    public class CharacterController : Collider
    {
        public bool isGrounded { get; private set; }
        protected override Vector3 LocalSize => new Vector3(1, 2, 1);
        public CollisionFlags Move(Vector3 motion)
        {
            Vector3 p = transform.position + motion;
            isGrounded = p.y <= 0f;
            if (isGrounded) p.y = 0f;
            transform.position = p;
            return isGrounded ? CollisionFlags.Below : CollisionFlags.None;
        }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity, angularVelocity;
        public float mass = 1f;
        public bool isKinematic, useGravity = true, detectCollisions = true;
        public Vector3 position { get => transform.position; set => transform.position = value; }
        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            if (isKinematic) return;
            switch (mode)
            {
                case ForceMode.Force: velocity += force / mass * Time.fixedDeltaTime; break;
                case ForceMode.Acceleration: velocity += force * Time.fixedDeltaTime; break;
                case ForceMode.Impulse: velocity += force / mass; break;
                default: velocity += force; break;
            }
        }
        public void AddTorque(Vector3 torque, ForceMode mode = ForceMode.Force)
        {
            if (isKinematic) return;
            angularVelocity += mode == ForceMode.Impulse ? torque / mass : mode == ForceMode.VelocityChange ? torque : torque / mass * Time.fixedDeltaTime;
        }
        public void AddRelativeTorque(Vector3 torque, ForceMode mode = ForceMode.Force) => AddTorque(transform.TransformDirection(torque), mode);
        internal override void OnEngineFixedStep(float dt)
        {
            if (isKinematic) return;
            // a Fixed or Spring joint keeps the body at its connected body until the joint is destroyed; its velocity waits for the release
            Joint joint = GetComponents<Joint>().FirstOrDefault(j => j.connectedBody && !(j is CharacterJoint));
            if (joint != null) { transform.position = joint.connectedBody.position + joint.connectedAnchor; return; }
            if (useGravity) velocity += Physics.gravity * dt;
            Vector3 p = transform.position + velocity * dt;
            if (p.y <= 0f)
            {
                p.y = 0f;
                if (velocity.y < 0) velocity.y = 0;
                float keep = Math.Max(0, 1 - 3 * dt);
                velocity = new Vector3(velocity.x * keep, velocity.y, velocity.z * keep);
                angularVelocity *= keep;
            }
            transform.position = p;
            if (angularVelocity.magnitude > 1e-4f) transform.rotation = Quaternion.AngleAxis(angularVelocity.magnitude * dt * 57.29578f, angularVelocity) * transform.rotation;
        }
    }

    public class Joint : Component { public Rigidbody connectedBody; public bool autoConfigureConnectedAnchor = true; public Vector3 connectedAnchor; }
    public class FixedJoint : Joint { }
    public class SpringJoint : Joint { public float spring = 10f, damper = 0.2f, maxDistance; }
    public class CharacterJoint : Joint { }

    public struct RaycastHit
    {
        public Vector3 point, normal; public Collider collider;
        public Transform transform => collider?.transform;
    }
    public struct ContactPoint { public Vector3 point; public Collider otherCollider; }
    public class Collision
    {
        public Collider collider; public ContactPoint[] contacts;
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);
        public const int DefaultRaycastLayers = ~(1 << 2);
        static IEnumerable<Collider> Query(int mask) => Engine.components.OfType<Collider>().Where(c => c.Live && (mask & (1 << c.gameObject.layer)) != 0).ToArray();

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            hitInfo = default; bool any = false; float best = maxDistance;
            Vector3 d = direction.normalized;
            foreach (var c in Query(layerMask))
            {
                Bounds b = c.bounds;
                if (b.Contains(origin)) continue;
                float tmin = 0, tmax = best; int axis = -1;
                bool miss = false;
                for (int i = 0; i < 3 && !miss; i++)
                {
                    if (Math.Abs(d[i]) < 1e-8f) { if (origin[i] < b.min[i] || origin[i] > b.max[i]) miss = true; continue; }
                    float t1 = (b.min[i] - origin[i]) / d[i], t2 = (b.max[i] - origin[i]) / d[i];
                    if (t1 > t2) (t1, t2) = (t2, t1);
                    if (t1 > tmin) { tmin = t1; axis = i; }
                    if (t2 < tmax) tmax = t2;
                    if (tmin > tmax) miss = true;
                }
                if (miss || axis < 0 || tmin > best) continue;
                best = tmin; any = true;
                Vector3 n = Vector3.zero; n[axis] = -Math.Sign(d[axis]);
                hitInfo = new RaycastHit { point = origin + d * tmin, normal = n, collider = c };
            }
            return any;
        }
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, LayerMask layerMask) => Raycast(origin, direction, out hitInfo, maxDistance, layerMask.value);
        public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo, int layerMask = DefaultRaycastLayers) => Raycast(start, end - start, out hitInfo, (end - start).magnitude, layerMask);
        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask = ~0) =>
            Query(layerMask).Where(c => (c.bounds.ClosestPoint(position) - position).magnitude <= radius).ToArray();

        internal static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
        internal static void Contacts()
        {
            var all = Engine.components.OfType<Collider>().Where(c => c.Live).Select(c => (c, b: c.bounds, rb: c.attachedRigidbody)).ToArray();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < all.Length; i++)
                for (int j = i + 1; j < all.Length; j++)
                {
                    var (a, ab, arb) = all[i]; var (b, bb, brb) = all[j];
                    bool moves = arb != null || brb != null || a is CharacterController || b is CharacterController;
                    bool dynamic = arb != null && !arb.isKinematic || brb != null && !brb.isKinematic;
                    if (!moves || !a.isTrigger && !b.isTrigger && !dynamic || !ab.Intersects(bb) || (arb != null && arb == brb)) continue;
                    if (!IsAncestor(a.transform, b.transform) && !IsAncestor(b.transform, a.transform)) now.Add((a, b));
                }
            foreach (var p in now.Where(p => !touching.Contains(p)).ToArray()) Message(p, "Enter");
            foreach (var p in touching.Where(p => !now.Contains(p) && p.Item1.Live && p.Item2.Live).ToArray()) Message(p, "Exit");
            touching = now;
        }
        static bool IsAncestor(Transform a, Transform b) { for (Transform t = b.parent; t != null; t = t.parent) if (t == a) return true; return false; }
        static void Send(GameObject go, string method, object arg) => go.SendMessage(method, arg, SendMessageOptions.DontRequireReceiver);
        static void Message((Collider a, Collider b) p, string phase)
        {
            if (p.a.isTrigger || p.b.isTrigger)
            {
                Send(p.a.gameObject, "OnTrigger" + phase, p.b);
                Send(p.b.gameObject, "OnTrigger" + phase, p.a);
            }
            else if (phase == "Enter")
            {
                Vector3 at = p.b.bounds.ClosestPoint(p.a.bounds.center);
                Send(p.a.gameObject, "OnCollisionEnter", new Collision { collider = p.b, contacts = new[] { new ContactPoint { point = at, otherCollider = p.b } } });
                Send(p.b.gameObject, "OnCollisionEnter", new Collision { collider = p.a, contacts = new[] { new ContactPoint { point = at, otherCollider = p.a } } });
            }
        }
    }
}
