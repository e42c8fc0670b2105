// Stands in for the Unity engine: Transform (hierarchy, local and world placement).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        [NonSerialized] internal Transform m_Parent;
        [NonSerialized] internal readonly List<Transform> m_Children = new List<Transform>();
        [NonSerialized] private Vector3 m_LocalPosition;
        [NonSerialized] private Quaternion m_LocalRotation = Quaternion.identity;
        [NonSerialized] private Vector3 m_LocalScale = Vector3.one;

        protected Transform()
        {
        }

        public Transform parent
        {
            get { return m_Parent; }
            set { SetParent(value, true); }
        }

        public Transform root
        {
            get
            {
                Transform t = this;
                while ((object)t.m_Parent != null)
                {
                    t = t.m_Parent;
                }
                return t;
            }
        }

        public int childCount { get { return m_Children.Count; } }

        public Vector3 localPosition
        {
            get { return m_LocalPosition; }
            set { m_LocalPosition = value; }
        }

        public Quaternion localRotation
        {
            get { return m_LocalRotation; }
            set { m_LocalRotation = value; }
        }

        public Vector3 localScale
        {
            get { return m_LocalScale; }
            set { m_LocalScale = value; }
        }

        public Vector3 localEulerAngles
        {
            get { return m_LocalRotation.eulerAngles; }
            set { localRotation = Quaternion.Euler(value); }
        }

        public Vector3 position
        {
            get
            {
                return (object)m_Parent == null ? m_LocalPosition : m_Parent.TransformPoint(m_LocalPosition);
            }
            set
            {
                localPosition = (object)m_Parent == null ? value : m_Parent.InverseTransformPoint(value);
            }
        }

        public Quaternion rotation
        {
            get
            {
                return (object)m_Parent == null ? m_LocalRotation : m_Parent.rotation * m_LocalRotation;
            }
            set
            {
                localRotation = (object)m_Parent == null ? value : Quaternion.Inverse(m_Parent.rotation) * value;
            }
        }

        public Vector3 eulerAngles
        {
            get { return rotation.eulerAngles; }
            set { rotation = Quaternion.Euler(value); }
        }

        public Vector3 lossyScale
        {
            get
            {
                // This stub multiplies the scales axis by axis and ignores rotation. With a
                // rotated parent that is scaled unevenly, the result differs from Unity's
                // lossyScale, which it takes from the full world matrix.
                return (object)m_Parent == null ? m_LocalScale : Vector3.Scale(m_Parent.lossyScale, m_LocalScale);
            }
        }

        public Vector3 right { get { return rotation * Vector3.right; } }

        public Vector3 up { get { return rotation * Vector3.up; } }

        public Vector3 forward { get { return rotation * Vector3.forward; } }

        internal Matrix4x4 localToWorldMatrix
        {
            get
            {
                Matrix4x4 local = Matrix4x4.TRS(m_LocalPosition, m_LocalRotation, m_LocalScale);
                return (object)m_Parent == null ? local : m_Parent.localToWorldMatrix * local;
            }
        }

        public Matrix4x4 worldToLocalMatrix { get { return Matrix4x4.Inverse(localToWorldMatrix); } }

        public void SetParent(Transform parent)
        {
            SetParent(parent, true);
        }

        public void SetParent(Transform p, bool worldPositionStays)
        {
            if ((object)p == (object)m_Parent)
            {
                return;
            }
            for (Transform t = p; (object)t != null; t = t.m_Parent)
            {
                if ((object)t == this)
                {
                    Debug.LogError("Can't set '" + name + "' as a child of itself or of its own children.");
                    return;
                }
            }
            Vector3 worldPosition = position;
            Quaternion worldRotation = rotation;
            Vector3 worldScale = lossyScale;
            bool wasActive = m_GameObject.activeInHierarchy;
            if (wasActive && (object)p != null && !p.m_GameObject.activeInHierarchy)
            {
                GameObject.Deactivate(m_GameObject);
            }
            SetParentSilently(p);
            if (worldPositionStays)
            {
                position = worldPosition;
                rotation = worldRotation;
                Vector3 ps = (object)p == null ? Vector3.one : p.lossyScale;
                localScale = new Vector3(Div(worldScale.x, ps.x), Div(worldScale.y, ps.y), Div(worldScale.z, ps.z));
            }
            if (!wasActive && m_GameObject.activeInHierarchy)
            {
                GameObject.Activate(m_GameObject);
            }
        }

        private static float Div(float a, float b)
        {
            return b == 0f ? a : a / b;
        }

        internal void SetParentSilently(Transform p)
        {
            if ((object)m_Parent != null)
            {
                RemoveExact(m_Parent.m_Children, this);
            }
            m_Parent = p;
            if ((object)p != null)
            {
                p.m_Children.Add(this);
            }
        }

        public Transform GetChild(int index)
        {
            if (index >= m_Children.Count)
            {
                m_GameObject.NamedBlankChildren();
            }
            if (index < 0 || index >= m_Children.Count)
            {
                throw new UnityException("Transform child out of bounds");
            }
            return m_Children[index];
        }

        public Transform Find(string n)
        {
            Transform t = this;
            foreach (string part in n.Split('/'))
            {
                Transform next = null;
                foreach (Transform child in t.m_Children)
                {
                    if (child.name == part)
                    {
                        next = child;
                        break;
                    }
                }
                if ((object)next == null)
                {
                    next = t.m_GameObject.NamedBlankChild(part);
                }
                if ((object)next == null)
                {
                    return null;
                }
                t = next;
            }
            return t;
        }

        public Transform FindChild(string n)
        {
            return Find(n);
        }

        public void DetachChildren()
        {
            foreach (Transform child in m_Children.ToArray())
            {
                child.SetParent(null, true);
            }
        }

        public Vector3 TransformPoint(Vector3 position)
        {
            return localToWorldMatrix.MultiplyPoint3x4(position);
        }

        public Vector3 InverseTransformPoint(Vector3 position)
        {
            return worldToLocalMatrix.MultiplyPoint3x4(position);
        }

        public void Rotate(Vector3 eulers)
        {
            localRotation = m_LocalRotation * Quaternion.Euler(eulers);
        }

        public IEnumerator GetEnumerator()
        {
            // The enumerator walks a copy of the child list made when enumeration starts. Unity
            // instead reads children by index as it goes, so adding, removing or reparenting
            // children during a foreach behaves differently here.
            return m_Children.ToArray().GetEnumerator();
        }
    }
}
