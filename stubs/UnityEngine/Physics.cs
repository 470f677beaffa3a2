// Stand-in for the game engine: plain physics. Bodies move by gravity and velocity; colliders are tested
// for overlap by simple bounds and only the messages follow, with no response.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool isKinematic;
        public bool useGravity = true;
        public float drag;
        public float angularDrag = 0.05f;
        public float maxAngularVelocity = 7;
        public float mass = 1;

        public void AddForce(Vector3 force) { AddForce(force, ForceMode.Force); }
        public void AddForce(Vector3 force, ForceMode mode)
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

        // Pushes away from the position, fading to nothing at the radius.
        public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius)
        {
            Vector3 away = transform.position - explosionPosition;
            float falloff = explosionRadius > 0 ? 1 - away.magnitude / explosionRadius : 1;
            if (falloff > 0) AddForce(away.normalized * explosionForce * falloff);
        }

        public void MovePosition(Vector3 position) { transform.position = position; }
        public void MoveRotation(Quaternion rotation) { transform.rotation = rotation; }
    }

    public class Collider : Component
    {
        public bool isTrigger;
        public Vector3 center;

        public Rigidbody attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                {
                    Rigidbody r = t.GetComponent<Rigidbody>();
                    if (r != null) return r;
                }
                return null;
            }
        }

        internal Vector3 WorldCenter { get { return transform.TransformPoint(center); } }
        internal virtual Vector3 ClosestPoint(Vector3 p) { return WorldCenter; }
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;

        internal float WorldRadius
        {
            get
            {
                Vector3 s = transform.lossyScale;
                return radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Max(Mathf.Abs(s.y), Mathf.Abs(s.z)));
            }
        }

        internal override Vector3 ClosestPoint(Vector3 p)
        {
            Vector3 d = p - WorldCenter;
            return d.magnitude <= WorldRadius ? p : WorldCenter + d.normalized * WorldRadius;
        }
    }

    // Axis-aligned: the box's rotation is not taken into account.
    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;

        internal Vector3 HalfExtents
        {
            get
            {
                Vector3 s = Vector3.Scale(size, transform.lossyScale) / 2;
                return new Vector3(Mathf.Abs(s.x), Mathf.Abs(s.y), Mathf.Abs(s.z));
            }
        }

        internal override Vector3 ClosestPoint(Vector3 p)
        {
            Vector3 c = WorldCenter, h = HalfExtents;
            return new Vector3(Mathf.Clamp(p.x, c.x - h.x, c.x + h.x), Mathf.Clamp(p.y, c.y - h.y, c.y + h.y), Mathf.Clamp(p.z, c.z - h.z, c.z + h.z));
        }
    }

    public struct ContactPoint
    {
        public Vector3 point;
    }

    public class Collision
    {
        public Collider collider;
        public GameObject gameObject { get { return collider.gameObject; } }
        public Transform transform { get { return collider.transform; } }
        public ContactPoint[] contacts;
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);
        internal static readonly HashSet<KeyValuePair<Collider, Collider>> ignored = new HashSet<KeyValuePair<Collider, Collider>>();
        internal static readonly HashSet<KeyValuePair<Collider, Collider>> contacts = new HashSet<KeyValuePair<Collider, Collider>>();
        static readonly HashSet<KeyValuePair<int, int>> ignoredLayers = new HashSet<KeyValuePair<int, int>>();

        public static void IgnoreCollision(Collider a, Collider b) { IgnoreCollision(a, b, true); }
        public static void IgnoreCollision(Collider a, Collider b, bool ignore)
        {
            if (ignore) { ignored.Add(Pair(a, b)); ignored.Add(Pair(b, a)); }
            else { ignored.Remove(Pair(a, b)); ignored.Remove(Pair(b, a)); }
        }

        public static void IgnoreLayerCollision(int layer1, int layer2) { IgnoreLayerCollision(layer1, layer2, true); }
        public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore)
        {
            var a = new KeyValuePair<int, int>(layer1, layer2);
            var b = new KeyValuePair<int, int>(layer2, layer1);
            if (ignore) { ignoredLayers.Add(a); ignoredLayers.Add(b); }
            else { ignoredLayers.Remove(a); ignoredLayers.Remove(b); }
        }

        static KeyValuePair<Collider, Collider> Pair(Collider a, Collider b) { return new KeyValuePair<Collider, Collider>(a, b); }

        internal static void Step()
        {
            float dt = Time.fixedDeltaTime;
            var colliders = new List<Collider>();
            foreach (GameObject go in Engine.Active())
            {
                foreach (Component c in go.components)
                {
                    Rigidbody body = c as Rigidbody;
                    if ((object)body != null && !body.isKinematic)
                    {
                        if (body.useGravity) body.velocity += gravity * dt;
                        body.velocity *= Mathf.Max(0, 1 - body.drag * dt);
                        body.transform.position += body.velocity * dt;
                    }
                    if (c is Collider) colliders.Add((Collider)c);
                }
            }

            var touching = new List<KeyValuePair<Collider, Collider>>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                    if (Interacts(colliders[i], colliders[j]) && Overlap(colliders[i], colliders[j]))
                        touching.Add(Pair(colliders[i], colliders[j]));

            var now = new HashSet<KeyValuePair<Collider, Collider>>(touching);
            foreach (var pair in touching)
            {
                Collider a = pair.Key, b = pair.Value;
                if (a.destroyed || b.destroyed) continue;
                bool entered = !contacts.Contains(pair);
                if (a.isTrigger || b.isTrigger)
                {
                    if (!entered) continue;
                    Send(a, "OnTriggerEnter", b);
                    Send(b, "OnTriggerEnter", a);
                    continue;
                }
                string message = entered ? "OnCollisionEnter" : "OnCollisionStay";
                Send(a, message, new Collision { collider = b, contacts = new[] { new ContactPoint { point = b.ClosestPoint(a.WorldCenter) } } });
                Send(b, message, new Collision { collider = a, contacts = new[] { new ContactPoint { point = a.ClosestPoint(b.WorldCenter) } } });
            }
            contacts.Clear();
            contacts.UnionWith(now);
        }

        // At least one body; a collision also needs one that is not kinematic.
        static bool Interacts(Collider a, Collider b)
        {
            Rigidbody ra = a.attachedRigidbody, rb = b.attachedRigidbody;
            if (ra == null && rb == null || ra == rb) return false;
            if (ignored.Contains(Pair(a, b)) || ignoredLayers.Contains(new KeyValuePair<int, int>(a.gameObject.layer, b.gameObject.layer))) return false;
            return a.isTrigger || b.isTrigger || ra != null && !ra.isKinematic || rb != null && !rb.isKinematic;
        }

        static bool Overlap(Collider a, Collider b)
        {
            SphereCollider sa = a as SphereCollider, sb = b as SphereCollider;
            if ((object)sa != null && (object)sb != null)
                return (sa.WorldCenter - sb.WorldCenter).magnitude <= sa.WorldRadius + sb.WorldRadius;
            if ((object)sa != null) return (b.ClosestPoint(sa.WorldCenter) - sa.WorldCenter).magnitude <= sa.WorldRadius;
            if ((object)sb != null) return (a.ClosestPoint(sb.WorldCenter) - sb.WorldCenter).magnitude <= sb.WorldRadius;
            BoxCollider ba = (BoxCollider)a, bb = (BoxCollider)b;
            Vector3 d = ba.WorldCenter - bb.WorldCenter, h = ba.HalfExtents + bb.HalfExtents;
            return Math.Abs(d.x) <= h.x && Math.Abs(d.y) <= h.y && Math.Abs(d.z) <= h.z;
        }

        // To the collider's object, and to its body's object where that is another.
        static void Send(Collider to, string message, object arg)
        {
            Rigidbody body = to.attachedRigidbody;
            SendTo(to.gameObject, message, arg);
            if (body != null && body.gameObject != to.gameObject) SendTo(body.gameObject, message, arg);
        }

        // Like the engine, disabled scripts get these messages too.
        static void SendTo(GameObject go, string message, object arg)
        {
            foreach (Component c in go.components.ToArray())
            {
                MonoBehaviour b = c as MonoBehaviour;
                if ((object)b != null && !b.destroyed) b.Call(message, arg);
            }
        }
    }
}
