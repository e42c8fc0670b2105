// Stands in for the Unity engine: Component and Behaviour.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Component : Object
    {
        [ThreadStatic] internal static GameObject s_Constructing;

        [NonSerialized] internal GameObject m_GameObject;

        public Component()
        {
            m_GameObject = s_Constructing;
        }

        public GameObject gameObject { get { return m_GameObject; } }

        public Transform transform { get { return m_GameObject.transform; } }

        public string tag
        {
            get { return m_GameObject.tag; }
            set { m_GameObject.tag = value; }
        }

        public T GetComponent<T>()
        {
            return m_GameObject.GetComponent<T>();
        }

        public Component GetComponent(Type type)
        {
            return m_GameObject.GetComponent(type);
        }

        public T[] GetComponents<T>()
        {
            return m_GameObject.GetComponents<T>();
        }

        public T GetComponentInChildren<T>()
        {
            return m_GameObject.GetComponentInChildren<T>(false);
        }

        public T GetComponentInChildren<T>(bool includeInactive)
        {
            return m_GameObject.GetComponentInChildren<T>(includeInactive);
        }

        public T[] GetComponentsInChildren<T>()
        {
            return m_GameObject.GetComponentsInChildren<T>(false);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            return m_GameObject.GetComponentsInChildren<T>(includeInactive);
        }

        public void GetComponentsInChildren<T>(List<T> results)
        {
            m_GameObject.GetComponentsInChildren(results);
        }

        public T GetComponentInParent<T>()
        {
            return m_GameObject.GetComponentInParent<T>();
        }

        internal override void DestroyNow()
        {
            if (m_Destroyed)
            {
                return;
            }
            if (this is Transform && (object)m_GameObject != null && !m_GameObject.m_Destroyed)
            {
                Debug.LogError("Can't destroy Transform component of '" + m_GameObject.name + "'. If you want to destroy the game object, please call 'Destroy' on the game object instead.");
                return;
            }
            MonoBehaviour mb = this as MonoBehaviour;
            if ((object)mb != null)
            {
                mb.Deactivated();
                mb.StopAllCoroutines();
                mb.CancelInvoke();
                if (mb.m_Awoken)
                {
                    FrameLoop.Send(mb, "OnDestroy");
                }
            }
            m_Destroyed = true;
            if ((object)m_GameObject != null)
            {
                RemoveExact(m_GameObject.m_Components, this);
            }
        }
    }

    public class Behaviour : Component
    {
        [NonSerialized] internal bool m_Enabled = true;

        public bool enabled
        {
            get
            {
                return m_Enabled;
            }
            set
            {
                if (m_Enabled == value)
                {
                    return;
                }
                m_Enabled = value;
                MonoBehaviour mb = this as MonoBehaviour;
                if ((object)mb == null)
                {
                    return;
                }
                if (value)
                {
                    mb.Activated();
                }
                else
                {
                    mb.Deactivated();
                }
            }
        }

        public bool isActiveAndEnabled
        {
            get { return m_Enabled && (object)m_GameObject != null && m_GameObject.activeInHierarchy; }
        }
    }
}
