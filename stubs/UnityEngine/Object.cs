// Stands in for the Unity engine: Object, with Unity's null semantics, Instantiate and Destroy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        private static int s_NextInstanceId;

        [NonSerialized] private int m_InstanceId = ++s_NextInstanceId;
        [NonSerialized] internal string m_Name = string.Empty;
        [NonSerialized] internal bool m_Destroyed;

        public string name
        {
            get
            {
                Component c = this as Component;
                if (c != null && c.m_GameObject != null)
                {
                    return c.m_GameObject.m_Name;
                }
                return m_Name;
            }
            set
            {
                Component c = this as Component;
                if (c != null && c.m_GameObject != null)
                {
                    c.m_GameObject.m_Name = value;
                    return;
                }
                m_Name = value;
            }
        }

        public HideFlags hideFlags { get; set; }

        public int GetInstanceID()
        {
            return m_InstanceId;
        }

        public override int GetHashCode()
        {
            return m_InstanceId;
        }

        public override bool Equals(object other)
        {
            Object o = other as Object;
            if ((object)o == null && other != null)
            {
                return false;
            }
            return this == o;
        }

        public override string ToString()
        {
            return name + " (" + GetType().FullName + ")";
        }

        internal static void RemoveExact<T>(System.Collections.Generic.List<T> list, T item) where T : Object
        {
            int index = list.FindIndex(x => ReferenceEquals(x, item));
            if (index >= 0)
            {
                list.RemoveAt(index);
            }
        }

        private static bool IsNull(Object o)
        {
            return (object)o == null || o.m_Destroyed;
        }

        public static bool operator ==(Object x, Object y)
        {
            bool xNull = IsNull(x);
            bool yNull = IsNull(y);
            if (xNull || yNull)
            {
                return xNull && yNull;
            }
            return ReferenceEquals(x, y);
        }

        public static bool operator !=(Object x, Object y)
        {
            return !(x == y);
        }

        public static implicit operator bool(Object exists)
        {
            return !IsNull(exists);
        }

        public static void Destroy(Object obj)
        {
            Destroy(obj, 0f);
        }

        public static void Destroy(Object obj, float t)
        {
            if (IsNull(obj))
            {
                return;
            }
            FrameLoop.ScheduleDestroy(obj, t);
        }

        public static void DestroyImmediate(Object obj)
        {
            DestroyImmediate(obj, false);
        }

        /// <summary>
        /// allowDestroyingAssets is ignored here and any object is marked destroyed, while Unity
        /// refuses to destroy an asset unless the argument is true.
        /// </summary>
        public static void DestroyImmediate(Object obj, bool allowDestroyingAssets)
        {
            if (IsNull(obj))
            {
                return;
            }
            obj.DestroyNow();
        }

        internal virtual void DestroyNow()
        {
            m_Destroyed = true;
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject;
            if ((object)go == null && target is Component)
            {
                go = ((Component)target).m_GameObject;
            }
            if ((object)go != null)
            {
                go.transform.root.gameObject.m_DontDestroyOnLoad = true;
            }
        }

        public static Object Instantiate(Object original)
        {
            if (IsNull(original))
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            GameObject go = OwnerOf(original);
            if ((object)go == null)
            {
                return original.CloneAsset();
            }
            return Clone(original, go, go.transform.position, go.transform.rotation, null, true);
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            return Instantiate(original, position, rotation, null);
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation, Transform parent)
        {
            if (IsNull(original))
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            GameObject go = OwnerOf(original);
            if ((object)go == null)
            {
                return original.CloneAsset();
            }
            return Clone(original, go, position, rotation, parent, true);
        }

        public static Object Instantiate(Object original, Transform parent)
        {
            return Instantiate(original, parent, false);
        }

        public static Object Instantiate(Object original, Transform parent, bool instantiateInWorldSpace)
        {
            if (IsNull(original))
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            GameObject go = OwnerOf(original);
            if ((object)go == null)
            {
                return original.CloneAsset();
            }
            Transform t = go.transform;
            if (instantiateInWorldSpace)
            {
                return Clone(original, go, t.position, t.rotation, parent, true);
            }
            return Clone(original, go, t.localPosition, t.localRotation, parent, false);
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)Instantiate((Object)original);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return (T)Instantiate((Object)original, position, rotation, null);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
        {
            return (T)Instantiate((Object)original, position, rotation, parent);
        }

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            return (T)Instantiate((Object)original, parent, false);
        }

        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object
        {
            return (T)Instantiate((Object)original, parent, worldPositionStays);
        }

        private static GameObject OwnerOf(Object original)
        {
            GameObject go = original as GameObject;
            if ((object)go != null)
            {
                return go;
            }
            Component c = original as Component;
            return (object)c != null ? c.m_GameObject : null;
        }

        /// <summary>
        /// MemberwiseClone makes a shallow copy, so reference fields, such as a Material's property
        /// dictionary, stay shared between the original and the clone; Unity's Instantiate gives a
        /// cloned asset its own data.
        /// </summary>
        internal virtual Object CloneAsset()
        {
            Object copy = (Object)MemberwiseClone();
            copy.m_InstanceId = ++s_NextInstanceId;
            copy.m_Name = m_Name + "(Clone)";
            return copy;
        }

        private static Object Clone(Object original, GameObject source, Vector3 position, Quaternion rotation, Transform parent, bool world)
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject root = CloneTree(source, map);
            root.m_Name = source.m_Name + "(Clone)";
            Transform t = root.transform;
            if ((object)parent != null)
            {
                t.SetParentSilently(parent);
            }
            if (world)
            {
                t.position = position;
                t.rotation = rotation;
            }
            else
            {
                t.localPosition = position;
                t.localRotation = rotation;
            }
            foreach (KeyValuePair<Object, Object> pair in map)
            {
                if (pair.Key is Component)
                {
                    CopyFields(pair.Key, pair.Value, map);
                }
            }
            // A copy of a blank placeholder gets the blanks that the original was made too deep for.
            foreach (Object copy in map.Values)
            {
                Component c = copy as Component;
                if ((object)c != null && c.m_GameObject.m_Placeholder)
                {
                    c.m_GameObject.FillBlank(c);
                }
            }
            if (root.activeInHierarchy)
            {
                GameObject.Activate(root);
            }
            return map[original];
        }

        private static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(source.m_Name, true);
            copy.m_ActiveSelf = source.m_ActiveSelf;
            copy.m_Layer = source.m_Layer;
            copy.m_Tag = source.m_Tag;
            copy.m_ViewValues = source.m_ViewValues;
            map[source] = copy;
            foreach (Component c in source.m_Components)
            {
                if (c.m_Destroyed)
                {
                    continue;
                }
                Component cc = c is Transform ? copy.transform : copy.CreateComponent(c.GetType());
                map[c] = cc;
            }
            copy.m_Placeholder = source.m_Placeholder;
            copy.m_Declared = source.m_Declared;
            copy.m_ListElement = source.m_ListElement;
            Transform st = source.transform;
            Transform ct = copy.transform;
            ct.localPosition = st.localPosition;
            ct.localRotation = st.localRotation;
            ct.localScale = st.localScale;
            foreach (Transform child in st.m_Children.ToArray())
            {
                GameObject cg = CloneTree(child.gameObject, map);
                cg.transform.SetParentSilently(ct);
                cg.transform.localPosition = child.localPosition;
                cg.transform.localRotation = child.localRotation;
                cg.transform.localScale = child.localScale;
            }
            return copy;
        }

        private static void CopyFields(object from, object to, Dictionary<Object, Object> map)
        {
            bool builtIn = from.GetType().Assembly == typeof(Object).Assembly;
            for (Type type = from.GetType(); type != null && type != typeof(Object); type = type.BaseType)
            {
                foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsDefined(typeof(NonSerializedAttribute), false) || f.IsInitOnly || (!builtIn && !f.IsPublic && !f.IsDefined(typeof(SerializeField), true)))
                    {
                        continue;
                    }
                    object value = f.GetValue(from);
                    if (!builtIn && Unserialized(value))
                    {
                        // Unity serializes no plain class that is not [Serializable]: the copy keeps
                        // the one that its own field initializer made.
                        continue;
                    }
                    f.SetValue(to, CopyValue(value, map, 0));
                }
            }
            Behaviour b = from as Behaviour;
            if ((object)b != null)
            {
                ((Behaviour)to).m_Enabled = b.m_Enabled;
            }
        }

        private static bool Unserialized(object value)
        {
            Type type = value == null ? null : value.GetType();
            return type != null && type.IsClass && !(value is Object) && !(value is string) && !type.IsArray
                && !(type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)) && !type.IsDefined(typeof(SerializableAttribute), false);
        }

        private static object CopyValue(object value, Dictionary<Object, Object> map, int depth)
        {
            // A null field stays null in the copy, whereas Unity's serializer gives a field of a
            // [Serializable] class type a new default instance when it is not marked
            // [SerializeReference].
            if (value == null || value is string || value.GetType().IsPrimitive || value.GetType().IsEnum || depth > 8)
            {
                return value;
            }
            Object o = value as Object;
            if ((object)o != null)
            {
                Object mapped;
                return map.TryGetValue(o, out mapped) ? mapped : o;
            }
            Array array = value as Array;
            if (array != null)
            {
                Array copy = (Array)array.Clone();
                for (int i = 0; i < copy.Length; i++)
                {
                    copy.SetValue(CopyValue(array.GetValue(i), map, depth + 1), i);
                }
                return copy;
            }
            Type type = value.GetType();
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList list = (IList)Activator.CreateInstance(type);
                foreach (object item in (IList)value)
                {
                    list.Add(CopyValue(item, map, depth + 1));
                }
                return list;
            }
            if (type.IsDefined(typeof(SerializableAttribute), false) && !type.IsValueType && type.GetConstructor(Type.EmptyTypes) != null)
            {
                object copy = Activator.CreateInstance(type);
                for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
                {
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (!f.IsDefined(typeof(NonSerializedAttribute), false) && !f.IsInitOnly)
                        {
                            f.SetValue(copy, CopyValue(f.GetValue(value), map, depth + 1));
                        }
                    }
                }
                return copy;
            }
            return value;
        }

        public static Object FindObjectOfType(Type type)
        {
            Object[] found = FindObjectsOfType(type);
            return found.Length > 0 ? found[0] : null;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return (T)FindObjectOfType(typeof(T));
        }

        public static Object[] FindObjectsOfType(Type type)
        {
            List<Object> result = new List<Object>();
            foreach (GameObject go in GameObject.s_SceneObjects.ToArray())
            {
                if (go.m_Destroyed || !go.activeInHierarchy)
                {
                    continue;
                }
                if (type.IsInstanceOfType(go))
                {
                    result.Add(go);
                    continue;
                }
                foreach (Component c in go.m_Components)
                {
                    if (!c.m_Destroyed && type.IsInstanceOfType(c))
                    {
                        result.Add(c);
                    }
                }
            }
            return result.ToArray();
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            Object[] found = FindObjectsOfType(typeof(T));
            T[] result = new T[found.Length];
            Array.Copy(found, result, found.Length);
            return result;
        }
    }
}
