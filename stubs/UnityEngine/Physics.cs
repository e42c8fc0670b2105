// Stands in for the Unity engine: colliders, Rigidbody, Ray, RaycastHit, LayerMask and Physics (a ray
// from a touch hits what the touch landed on, as nothing is laid out; a trigger and a body whose
// bounds overlap are told so).
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider : Component
    {
        // The trigger colliders made so far (a trigger's contacts are looked for among them).
        internal static readonly List<Collider> s_Triggers = new List<Collider>();
        // The pairs of colliders in contact, the body's first.
        private static readonly HashSet<KeyValuePair<Collider, Collider>> s_Contacts = new HashSet<KeyValuePair<Collider, Collider>>();

        private bool m_IsTrigger;

        public bool enabled { get; set; } = true;

        public bool isTrigger
        {
            get { return m_IsTrigger; }
            set
            {
                m_IsTrigger = value;
                if (value && !s_Triggers.Contains(this))
                {
                    s_Triggers.Add(this);
                }
            }
        }

        private bool Live
        {
            get { return !m_Destroyed && enabled && (object)m_GameObject != null && !m_GameObject.m_Destroyed && m_GameObject.m_InScene && m_GameObject.activeInHierarchy; }
        }

        // Once a frame: a collider of a body and a trigger collider whose bounds overlap are each
        // told OnTriggerEnter(other) as they meet, OnTriggerStay(other) while they overlap and
        // OnTriggerExit(other) as they part (as Unity does for a trigger and a Rigidbody).
        internal static void SendTriggers()
        {
            HashSet<KeyValuePair<Collider, Collider>> now = new HashSet<KeyValuePair<Collider, Collider>>();
            s_Triggers.RemoveAll(t => t.m_Destroyed);
            Rigidbody.s_Bodies.RemoveAll(b => b.m_Destroyed);
            foreach (Rigidbody body in Rigidbody.s_Bodies.ToArray())
            {
                if (body.m_Destroyed || !body.gameObject.activeInHierarchy)
                {
                    continue;
                }
                foreach (Collider a in body.gameObject.GetComponents<Collider>())
                {
                    foreach (Collider b in s_Triggers.ToArray())
                    {
                        if (a != b && a.Live && b.Live && Overlap(a.bounds, b.bounds))
                        {
                            now.Add(new KeyValuePair<Collider, Collider>(a, b));
                        }
                    }
                }
            }
            foreach (KeyValuePair<Collider, Collider> pair in now)
            {
                string message = s_Contacts.Contains(pair) ? "OnTriggerStay" : "OnTriggerEnter";
                Tell(pair.Key, message, pair.Value);
                Tell(pair.Value, message, pair.Key);
            }
            foreach (KeyValuePair<Collider, Collider> pair in s_Contacts)
            {
                if (!now.Contains(pair))
                {
                    Tell(pair.Key, "OnTriggerExit", pair.Value);
                    Tell(pair.Value, "OnTriggerExit", pair.Key);
                }
            }
            s_Contacts.Clear();
            s_Contacts.UnionWith(now);
        }

        private static bool Overlap(Bounds a, Bounds b)
        {
            return a.min.x <= b.max.x && b.min.x <= a.max.x && a.min.y <= b.max.y && b.min.y <= a.max.y && a.min.z <= b.max.z && b.min.z <= a.max.z;
        }

        private static void Tell(Collider to, string message, Collider other)
        {
            if (to.m_Destroyed || (object)to.m_GameObject == null)
            {
                return;
            }
            foreach (MonoBehaviour mb in to.m_GameObject.GetComponents<MonoBehaviour>())
            {
                if (!mb.m_Destroyed && mb.isActiveAndEnabled)
                {
                    // Only behaviours that are active and enabled are told here, unlike Unity,
                    // which sends trigger messages to disabled MonoBehaviours as well.
                    FrameLoop.Call(mb, message, other, true);
                }
            }
        }

        public virtual Bounds bounds
        {
            get { return new Bounds(transform.position, Vector3.zero); }
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }

        public Vector3 size { get; set; } = Vector3.one;

        public override Bounds bounds
        {
            get
            {
                Transform t = transform;
                Vector3 s = Vector3.Scale(size, t.lossyScale);
                Bounds b = new Bounds(t.TransformPoint(center), Vector3.zero);
                Vector3 e = s * 0.5f;
                for (int i = 0; i < 8; i++)
                {
                    b.Encapsulate(t.TransformPoint(center) + t.rotation * new Vector3((i & 1) == 0 ? -e.x : e.x, (i & 2) == 0 ? -e.y : e.y, (i & 4) == 0 ? -e.z : e.z));
                }
                return b;
            }
        }
    }

    public class Rigidbody : Component
    {
        // The bodies made so far (their colliders meet the triggers).
        internal static readonly List<Rigidbody> s_Bodies = new List<Rigidbody>();

        public Rigidbody()
        {
            s_Bodies.Add(this);
        }

        /// <summary>
        /// isKinematic and useGravity are only stored: no body moves or falls in this stub, unlike
        /// Unity, which simulates a non-kinematic body and pulls it under gravity.
        /// </summary>
        public bool isKinematic { get; set; }

        public bool useGravity { get; set; } = true;
    }

    public struct Ray
    {
        private Vector3 m_Origin;
        private Vector3 m_Direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            m_Origin = origin;
            m_Direction = direction.normalized;
        }

        public Vector3 origin
        {
            get { return m_Origin; }
            set { m_Origin = value; }
        }

        public Vector3 direction
        {
            get { return m_Direction; }
            set { m_Direction = value.normalized; }
        }

        public Vector3 GetPoint(float distance)
        {
            return m_Origin + m_Direction * distance;
        }

        public override string ToString()
        {
            return string.Format("Origin: {0}, Dir: {1}", m_Origin, m_Direction);
        }
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }

        public Vector3 point { get; set; }

        public Vector3 normal { get; set; }

        public float distance { get; set; }

        public Transform transform { get { return collider != null ? collider.transform : null; } }
    }

    public struct LayerMask
    {
        private static readonly Dictionary<string, int> s_Layers = new Dictionary<string, int>
        {
            { "Default", 0 },
            { "TransparentFX", 1 },
            { "Ignore Raycast", 2 },
            { "Water", 4 },
            { "UI", 5 }
        };

        private int m_Mask;

        public int value
        {
            get { return m_Mask; }
            set { m_Mask = value; }
        }

        public static int NameToLayer(string layerName)
        {
            int layer;
            // Only these built-in layer names are known, so a layer named in the project's
            // settings gives -1 here, while Unity gives its index.
            return s_Layers.TryGetValue(layerName, out layer) ? layer : -1;
        }

        public static implicit operator int(LayerMask mask)
        {
            return mask.m_Mask;
        }

        public static implicit operator LayerMask(int intVal)
        {
            LayerMask mask = new LayerMask();
            mask.m_Mask = intVal;
            return mask;
        }
    }

    public static class Physics
    {
        // Answers with the enabled colliders of the active object that the current touch landed on
        // (Input), at the distance of its position along the ray.
        public static RaycastHit[] RaycastAll(Ray ray)
        {
            List<RaycastHit> hits = new List<RaycastHit>();
            GameObject touched = Input.s_Touched;
            if (touched != null && touched.activeInHierarchy)
            {
                foreach (Collider collider in touched.GetComponents<Collider>())
                {
                    if (collider.enabled)
                    {
                        RaycastHit hit = new RaycastHit();
                        hit.collider = collider;
                        hit.point = collider.transform.position;
                        // The distance is the object's position projected on the ray, negative
                        // when it lies behind the origin, and normal stays zero; Unity measures to
                        // the collider's surface, hits only ahead of the origin and fills in the
                        // surface normal.
                        hit.distance = Vector3.Dot(hit.point - ray.origin, ray.direction);
                        hits.Add(hit);
                    }
                }
            }
            return hits.ToArray();
        }
    }
}
