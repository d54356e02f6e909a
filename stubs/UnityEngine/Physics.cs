// Part of a stand-in for the Unity engine: plain physics. Bodies move by their velocity with no
// built-in gravity and no collision response; overlaps are reported as trigger and collision messages.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public Vector3 angularVelocity;
        public bool isKinematic;
        public float mass = 1;

        public Vector3 position { get { return transform.position; } }

        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            if (isKinematic)
            {
                return;
            }
            switch (mode)
            {
                case ForceMode.Force: velocity += force * Time.fixedDeltaTime / mass; break;
                case ForceMode.Acceleration: velocity += force * Time.fixedDeltaTime; break;
                case ForceMode.Impulse: velocity += force / mass; break;
                case ForceMode.VelocityChange: velocity += force; break;
            }
        }

        public void AddRelativeForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            AddForce(transform.TransformDirection(force), mode);
        }

        public void AddTorque(Vector3 torque, ForceMode mode = ForceMode.Force)
        {
            if (!isKinematic)
            {
                // Only Force mode is scaled here, by step time and mass; Acceleration, Impulse and
                // VelocityChange all add the torque unchanged. Unity scales Force and Impulse by
                // the body's inertia tensor, and Acceleration by the step time.
                angularVelocity += mode == ForceMode.Force ? torque * Time.fixedDeltaTime / mass : torque;
            }
        }
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;

        // The body on this object or on a parent.
        public new Rigidbody rigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                {
                    Rigidbody r = t.gameObject.rigidbody;
                    if (r != null)
                    {
                        return r;
                    }
                }
                return null;
            }
        }

        internal Vector3 Center { get { return transform.position; } }

        // The point on this collider's surface nearest to p, and the surface's outward normal there.
        internal virtual void Nearest(Vector3 p, out Vector3 point, out Vector3 normal)
        {
            point = Center;
            normal = Vector3.up;
        }

        internal virtual bool Overlaps(Collider other) { return false; }

        // Distance along a ray to where it enters this collider, or -1.
        internal virtual float Cast(Vector3 origin, Vector3 dir) { return -1; }
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;

        internal float WorldRadius
        {
            get
            {
                Vector3 s = transform.lossyScale;
                return radius * Mathf.Max(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z));
            }
        }

        internal override void Nearest(Vector3 p, out Vector3 point, out Vector3 normal)
        {
            normal = (p - Center).normalized;
            if (normal == Vector3.zero)
            {
                normal = Vector3.up;
            }
            point = Center + normal * WorldRadius;
        }

        internal override bool Overlaps(Collider other)
        {
            SphereCollider s = other as SphereCollider;
            if (s != null)
            {
                float r = WorldRadius + s.WorldRadius;
                return (Center - s.Center).sqrMagnitude <= r * r;
            }
            return other.Overlaps(this);
        }

        internal override float Cast(Vector3 origin, Vector3 dir)
        {
            Vector3 m = origin - Center;
            float b = Vector3.Dot(m, dir);
            float c = m.sqrMagnitude - WorldRadius * WorldRadius;
            float disc = b * b - c;
            if (disc < 0 || (c > 0 && b > 0))
            {
                return -1;
            }
            return Math.Max(0, -b - (float)Math.Sqrt(disc));
        }
    }

    // The axis-aligned box of the object's scale.
    public class BoxCollider : Collider
    {
        internal Vector3 Half
        {
            get
            {
                // Only lossyScale sets the box here, so it never turns with the object; Unity's
                // box rotates with its transform.
                Vector3 s = transform.lossyScale;
                return new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)) * 0.5f;
            }
        }

        internal Vector3 Clamp(Vector3 p)
        {
            Vector3 c = Center, h = Half;
            return new Vector3(Mathf.Clamp(p.x, c.x - h.x, c.x + h.x), Mathf.Clamp(p.y, c.y - h.y, c.y + h.y), Mathf.Clamp(p.z, c.z - h.z, c.z + h.z));
        }

        internal override void Nearest(Vector3 p, out Vector3 point, out Vector3 normal)
        {
            Vector3 c = Center, h = Half, d = p - c;
            // The face whose side p lies furthest out on, relative to the box's size.
            float[] out3 = { Math.Abs(d.x) - h.x, Math.Abs(d.y) - h.y, Math.Abs(d.z) - h.z };
            int axis = Array.IndexOf(out3, out3.Max());
            float[] dd = { d.x, d.y, d.z };
            float sign = dd[axis] < 0 ? -1 : 1;
            normal = axis == 0 ? new Vector3(sign, 0, 0) : axis == 1 ? new Vector3(0, sign, 0) : new Vector3(0, 0, sign);
            point = Clamp(p);
            if (point == p)
            {
                // Inside: pushed out onto that face.
                float[] pp = { p.x, p.y, p.z };
                float[] cc = { c.x, c.y, c.z };
                float[] hh = { h.x, h.y, h.z };
                pp[axis] = cc[axis] + sign * hh[axis];
                point = new Vector3(pp[0], pp[1], pp[2]);
            }
        }

        internal override bool Overlaps(Collider other)
        {
            SphereCollider s = other as SphereCollider;
            if (s != null)
            {
                float r = s.WorldRadius;
                return (Clamp(s.Center) - s.Center).sqrMagnitude <= r * r;
            }
            BoxCollider b = other as BoxCollider;
            if (b == null)
            {
                return false;
            }
            Vector3 d = Center - b.Center, h = Half + b.Half;
            return Math.Abs(d.x) <= h.x && Math.Abs(d.y) <= h.y && Math.Abs(d.z) <= h.z;
        }

        internal override float Cast(Vector3 origin, Vector3 dir)
        {
            Vector3 min = Center - Half, max = Center + Half;
            float near = 0, far = float.MaxValue;
            float[] o = { origin.x, origin.y, origin.z }, d = { dir.x, dir.y, dir.z };
            float[] lo = { min.x, min.y, min.z }, hi = { max.x, max.y, max.z };
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(d[i]) < 1e-8f)
                {
                    if (o[i] < lo[i] || o[i] > hi[i])
                    {
                        return -1;
                    }
                    continue;
                }
                float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
                near = Math.Max(near, Math.Min(t1, t2));
                far = Math.Min(far, Math.Max(t1, t2));
                if (near > far)
                {
                    return -1;
                }
            }
            return near;
        }
    }

    public struct ContactPoint
    {
        public Vector3 point;
        public Vector3 normal;
    }

    public class Collision
    {
        public Collider collider;
        public ContactPoint[] contacts;

        public GameObject gameObject { get { return collider.gameObject; } }
        public Transform transform { get { return collider.transform; } }
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public Vector3 normal;
        public float distance;
        public Collider collider;
    }

    public static class Physics
    {
        // Pairs that overlapped at the last step.
        internal static HashSet<Tuple<Collider, Collider>> touching = new HashSet<Tuple<Collider, Collider>>();

        static List<Collider> Colliders()
        {
            List<Collider> list = new List<Collider>();
            foreach (GameObject go in Engine.SceneObjects())
            {
                if (go.activeInHierarchy)
                {
                    list.AddRange(go.components.OfType<Collider>().Where(c => c.enabled));
                }
            }
            return list;
        }

        internal static void Step(float dt)
        {
            foreach (GameObject go in Engine.SceneObjects())
            {
                Rigidbody body = go.rigidbody;
                if (body != null && !body.isKinematic && go.activeInHierarchy)
                {
                    go.transform.position += body.velocity * dt;
                    if (body.angularVelocity != Vector3.zero)
                    {
                        go.transform.rotation = Quaternion.AngleAxis(body.angularVelocity.magnitude * dt * Mathf.Rad2Deg, body.angularVelocity) * go.transform.rotation;
                    }
                }
            }

            List<Collider> colliders = Colliders();
            HashSet<Tuple<Collider, Collider>> now = new HashSet<Tuple<Collider, Collider>>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    Rigidbody ra = a.rigidbody, rb = b.rigidbody;
                    if (a.gameObject == b.gameObject || (ra != null && ra == rb) || !a.Overlaps(b))
                    {
                        continue;
                    }
                    // Trigger messages go out here even when neither collider has a Rigidbody;
                    // Unity sends trigger messages only when at least one of the pair has one.
                    bool trigger = a.isTrigger || b.isTrigger;
                    if (!trigger && !((ra != null && !ra.isKinematic) || (rb != null && !rb.isKinematic)))
                    {
                        continue;
                    }
                    Tuple<Collider, Collider> pair = Tuple.Create(a, b);
                    now.Add(pair);
                    bool before = touching.Contains(pair);
                    if (trigger)
                    {
                        string message = before ? "OnTriggerStay" : "OnTriggerEnter";
                        Engine.SendToObject(a.gameObject, message, b);
                        Engine.SendToObject(b.gameObject, message, a);
                    }
                    else if (!before)
                    {
                        // Only Enter is sent for solid contacts here; Unity also sends
                        // OnCollisionStay while they touch and OnCollisionExit when they part.
                        Engine.SendToObject(a.gameObject, "OnCollisionEnter", Hit(b, a));
                        Engine.SendToObject(b.gameObject, "OnCollisionEnter", Hit(a, b));
                    }
                }
            }
            foreach (Tuple<Collider, Collider> pair in touching)
            {
                Collider a = pair.Item1, b = pair.Item2;
                if (!now.Contains(pair) && a.isTrigger | b.isTrigger && colliders.Contains(a) && colliders.Contains(b))
                {
                    Engine.SendToObject(a.gameObject, "OnTriggerExit", b);
                    Engine.SendToObject(b.gameObject, "OnTriggerExit", a);
                }
            }
            touching = now;
        }

        // What the owner of `self` is told about touching `other`: one contact on other's surface.
        static Collision Hit(Collider other, Collider self)
        {
            ContactPoint cp;
            other.Nearest(self.Center, out cp.point, out cp.normal);
            return new Collision { collider = other, contacts = new[] { cp } };
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = new RaycastHit();
            Vector3 dir = direction.normalized;
            float best = float.MaxValue;
            foreach (Collider c in Colliders())
            {
                // Triggers are always skipped here; Unity's raycast hits triggers by default.
                if (c.isTrigger || ((1 << c.gameObject.layer) & layerMask) == 0)
                {
                    continue;
                }
                float d = c.Cast(origin, dir);
                // A collider that contains the origin gives distance 0 from Cast and counts as a
                // hit here; Unity's raycast does not detect colliders that contain its origin.
                if (d >= 0 && d <= maxDistance && d < best)
                {
                    best = d;
                    hitInfo.distance = d;
                    hitInfo.point = origin + dir * d;
                    hitInfo.collider = c;
                    c.Nearest(hitInfo.point + (hitInfo.point - c.Center).normalized * 1e-3f, out Vector3 unused, out hitInfo.normal);
                }
            }
            return hitInfo.collider != null;
        }
    }

    public static class LayerMask
    {
        static Dictionary<string, int> layers;

        // Unity's built-in layers, and the game's own from its settings file beside the game.
        static Dictionary<string, int> Layers()
        {
            if (layers == null)
            {
                layers = new Dictionary<string, int> { { "Default", 0 }, { "TransparentFX", 1 }, { "Ignore Raycast", 2 }, { "Water", 4 }, { "UI", 5 } };
                string path = Path.Combine(AppContext.BaseDirectory, "Layers.txt");
                foreach (string line in File.Exists(path) ? File.ReadAllLines(path) : new string[0])
                {
                    string[] parts = line.Trim().Split(new[] { ' ' }, 2);
                    int number;
                    if (parts.Length == 2 && int.TryParse(parts[0], out number))
                    {
                        layers[parts[1].Trim()] = number;
                    }
                }
            }
            return layers;
        }

        public static int NameToLayer(string name)
        {
            int layer;
            return Layers().TryGetValue(name, out layer) ? layer : -1;
        }

        public static int GetMask(params string[] names)
        {
            int mask = 0;
            foreach (string n in names)
            {
                int layer = NameToLayer(n);
                if (layer >= 0)
                {
                    mask |= 1 << layer;
                }
            }
            return mask;
        }
    }
}
