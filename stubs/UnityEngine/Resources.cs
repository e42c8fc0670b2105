// Stands in for the Unity engine: Resources, ResourceRequest and TextAsset (text files under <BaseDirectory>/Resources, placeholders for art;
// a prefab is a blank placeholder that takes the values its <path>.prefab file gives its components).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        private byte[] m_Bytes;

        public TextAsset() : this(string.Empty)
        {
        }

        public TextAsset(string text)
        {
            m_Bytes = Encoding.UTF8.GetBytes(text ?? string.Empty);
        }

        internal TextAsset(byte[] bytes, string assetName)
        {
            m_Bytes = bytes;
            name = assetName;
        }

        public string text
        {
            get
            {
                int skip = m_Bytes.Length >= 3 && m_Bytes[0] == 0xEF && m_Bytes[1] == 0xBB && m_Bytes[2] == 0xBF ? 3 : 0;
                return Encoding.UTF8.GetString(m_Bytes, skip, m_Bytes.Length - skip);
            }
        }

        public byte[] bytes { get { return m_Bytes; } }

        public override string ToString()
        {
            return text;
        }
    }

    public class ResourceRequest : AsyncOperation
    {
        internal ResourceRequest(Object asset)
        {
            this.asset = asset;
        }

        public Object asset { get; private set; }
    }

    public static class Resources
    {
        private static readonly Dictionary<string, Object> s_Placeholders = new Dictionary<string, Object>();

        private static string Root
        {
            get { return Path.Combine(AppContext.BaseDirectory, "Resources"); }
        }

        // As in Unity, a resource path matches its folders and files whatever their letter case.
        private static string Resolve(string root, string path)
        {
            string full = root;
            foreach (string part in path.Replace('\\', '/').Split('/'))
            {
                string next = Path.Combine(full, part);
                if (part.Length > 0 && !Directory.Exists(next) && !File.Exists(next) && Directory.Exists(full))
                {
                    foreach (string entry in Directory.GetFileSystemEntries(full))
                    {
                        if (string.Equals(Path.GetFileName(entry), part, StringComparison.OrdinalIgnoreCase))
                        {
                            next = entry;
                            break;
                        }
                    }
                }
                full = next;
            }
            return full;
        }

        private static string FindFile(string path)
        {
            string full = Resolve(Root, path);
            string dir = Path.GetDirectoryName(full);
            string file = Path.GetFileName(full);
            if (!Directory.Exists(dir) || file.Length == 0)
            {
                return null;
            }
            foreach (string candidate in Directory.GetFiles(dir))
            {
                if (string.Equals(Path.GetFileNameWithoutExtension(candidate), file, StringComparison.OrdinalIgnoreCase) && !IsPrefab(candidate))
                {
                    return candidate;
                }
            }
            return null;
        }

        public static Object Load(string path)
        {
            string file = FindFile(path);
            // A path with no matching text file yields a placeholder GameObject, never null,
            // whereas Unity returns null for a path with no asset.
            return file != null ? new TextAsset(File.ReadAllBytes(file), Path.GetFileNameWithoutExtension(file)) : Placeholder(path, typeof(GameObject));
        }

        public static Object Load(string path, Type systemTypeInstance)
        {
            if (systemTypeInstance == null || systemTypeInstance == typeof(Object))
            {
                return Load(path);
            }
            if (systemTypeInstance.IsAssignableFrom(typeof(TextAsset)))
            {
                string file = FindFile(path);
                return file != null ? new TextAsset(File.ReadAllBytes(file), Path.GetFileNameWithoutExtension(file)) : null;
            }
            return Placeholder(path, systemTypeInstance);
        }

        public static T Load<T>(string path) where T : Object
        {
            return Load(path, typeof(T)) as T;
        }

        // The asset is read at once; the request finishes, and raises its completed, in the next frame.
        public static ResourceRequest LoadAsync(string path, Type type)
        {
            ResourceRequest request = new ResourceRequest(Load(path, type));
            request.Begin();
            return request;
        }

        public static Object[] LoadAll(string path)
        {
            return LoadAll(path, typeof(Object));
        }

        public static Object[] LoadAll(string path, Type systemTypeInstance)
        {
            List<Object> assets = new List<Object>();
            string dir = Resolve(Root, path);
            // Only TextAssets are found, so asking for any other type, such as a GameObject or
            // texture, gives an empty array here, unlike Unity, which returns the folder's assets
            // of that type.
            if (Directory.Exists(dir) && systemTypeInstance.IsAssignableFrom(typeof(TextAsset)))
            {
                foreach (string file in Directory.GetFiles(dir))
                {
                    if (IsPrefab(file))
                    {
                        continue;
                    }
                    assets.Add(new TextAsset(File.ReadAllBytes(file), Path.GetFileNameWithoutExtension(file)));
                }
            }
            return assets.ToArray();
        }

        private static Object Placeholder(string path, Type type)
        {
            return Placeholder("Resources/" + path, path.Substring(path.LastIndexOf('/') + 1), type);
        }

        internal static Object Placeholder(string where, string assetName, Type type)
        {
            string key = type.FullName + ":" + where;
            Object asset;
            if (s_Placeholders.TryGetValue(key, out asset) && asset)
            {
                return asset;
            }
            if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type) || type == typeof(Object))
            {
                GameObject go = new GameObject(assetName, false);
                go.m_Placeholder = true;
                go.m_ViewValues = PrefabValues(where);
                go.ApplyActiveValue();
                string declared;
                go.m_Declared = go.m_ViewValues.TryGetValue("GameObject.declared", out declared) && bool.Parse(declared);
                foreach (KeyValuePair<string, string> pair in go.m_ViewValues)
                {
                    if (pair.Value == null && pair.Key.IndexOf('/') < 0)
                    {
                        go.AddComponent(ComponentType(pair.Key));
                    }
                }
                asset = type.IsAbstract || type == typeof(GameObject) || type == typeof(Transform) || type == typeof(Object) ? (Object)go : go.CreateComponent(type);
            }
            else if (typeof(Object).IsAssignableFrom(type) && !type.IsAbstract && type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
            {
                asset = (Object)Activator.CreateInstance(type, true);
                asset.name = assetName;
                // A blank asset (a texture) takes the values its <path>.prefab gives it ("Texture2D.width = 256").
                foreach (KeyValuePair<string, string> pair in PrefabValues(where))
                {
                    PropertyInfo p = pair.Key.StartsWith(type.Name + ".", StringComparison.Ordinal) ? type.GetProperty(pair.Key.Substring(type.Name.Length + 1)) : null;
                    p?.SetValue(asset, PrefabValue(pair.Value, p.PropertyType));
                }
            }
            else
            {
                return null;
            }
            s_Placeholders[key] = asset;
            return asset;
        }

        private static bool IsPrefab(string file)
        {
            return Path.GetExtension(file) == ".prefab";
        }

        // The values a prefab gives its components, from Resources/<path>.prefab: one
        // "child/path/Component.field = value" a line (no child path for the prefab's own
        // components, '#' starts a comment), applied as each component is added (GameObject);
        // a line "Component" alone is a component that the prefab's root holds though no code asks for it
        // ("child/path/Component" the kind of component that a blank child holds for its field);
        // "child/path/GameObject.active = false" an object that the prefab holds inactive;
        // "GameObject.declared = true" a prefab that holds only the components it names, and no other.
        private static Dictionary<string, string> PrefabValues(string where)
        {
            string file = Resolve(AppContext.BaseDirectory, where + ".prefab");
            Dictionary<string, string> values = new Dictionary<string, string>();
            if (!File.Exists(file))
            {
                return values;
            }
            foreach (string line in File.ReadAllLines(file))
            {
                int eq = line.IndexOf('=');
                if (line.Trim().Length == 0 || line.TrimStart().StartsWith("#"))
                {
                    continue;
                }
                values[(eq > 0 ? line.Substring(0, eq) : line).Trim()] = eq > 0 ? line.Substring(eq + 1).Trim() : null;
            }
            return values;
        }

        internal static Type ComponentType(string name)
        {
            // The game's types of this program's load context (a name, or a full name where two share it).
            foreach (Assembly assembly in System.Runtime.Loader.AssemblyLoadContext.GetLoadContext(typeof(Resources).Assembly).Assemblies)
            {
                foreach (Type type in assembly.GetTypes())
                {
                    if ((type.Name == name || type.FullName == name) && typeof(Component).IsAssignableFrom(type))
                    {
                        return type;
                    }
                }
            }
            return null;
        }

        internal static object PrefabValue(string value, Type type)
        {
            if (type == typeof(AnimationClip))
            {
                // "name: time function, ...": the clip's art is blank, but it sends its events (none after "name:").
                int colon = value.IndexOf(':');
                AnimationClip clip = new AnimationClip();
                clip.name = value.Substring(0, colon).Trim();
                foreach (string evt in value.Substring(colon + 1).Split(',', StringSplitOptions.RemoveEmptyEntries))
                {
                    string[] parts = evt.Trim().Split(' ');
                    clip.AddEvent(new AnimationEvent { time = float.Parse(parts[0], CultureInfo.InvariantCulture), functionName = parts[1] });
                }
                return clip;
            }
            if (type == typeof(Vector3))
            {
                // "x, y, z"
                string[] xyz = value.Split(',');
                return new Vector3(float.Parse(xyz[0], CultureInfo.InvariantCulture), float.Parse(xyz[1], CultureInfo.InvariantCulture), float.Parse(xyz[2], CultureInfo.InvariantCulture));
            }
            if (type.IsEnum)
            {
                return Enum.Parse(type, value);
            }
            if (type.IsArray)
            {
                string[] items = value.Length == 0 ? new string[0] : value.Split(',');
                Array array = Array.CreateInstance(type.GetElementType(), items.Length);
                for (int i = 0; i < items.Length; i++)
                {
                    array.SetValue(PrefabValue(items[i].Trim(), type.GetElementType()), i);
                }
                return array;
            }
            return Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
        }

        public static T[] FindObjectsOfTypeAll<T>() where T : Object
        {
            List<T> found = new List<T>(Object.FindObjectsOfType<T>());
            foreach (Object asset in s_Placeholders.Values)
            {
                T t = asset as T;
                if (t != null)
                {
                    found.Add(t);
                }
            }
            return found.ToArray();
        }

        public static AsyncOperation UnloadUnusedAssets()
        {
            List<string> unused = new List<string>();
            foreach (KeyValuePair<string, Object> pair in s_Placeholders)
            {
                // Only entries whose placeholder was destroyed are dropped, and a live placeholder
                // stays cached whether or not anything refers to it, while Unity unloads every
                // asset that nothing references.
                if (!pair.Value)
                {
                    unused.Add(pair.Key);
                }
            }
            foreach (string key in unused)
            {
                s_Placeholders.Remove(key);
            }
            return new AsyncOperation();
        }
    }
}
