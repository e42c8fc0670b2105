// Stands in for the Unity engine: Material and Shader (properties kept, nothing drawn).
using System.Collections.Generic;

namespace UnityEngine
{
    public class Shader : Object
    {
        private static readonly Dictionary<string, Shader> s_Shaders = new Dictionary<string, Shader>();

        /// <summary>
        /// Any name yields a shader, cached by name; Unity returns null for a name it cannot find.
        /// </summary>
        public static Shader Find(string name)
        {
            Shader shader;
            if (!s_Shaders.TryGetValue(name, out shader))
            {
                shader = new Shader();
                shader.name = name;
                s_Shaders[name] = shader;
            }
            return shader;
        }

        /// <summary>
        /// Fixed at true; in Unity it can be false on hardware that cannot run the shader.
        /// </summary>
        public bool isSupported { get { return true; } }
    }

    public class Material : Object
    {
        private readonly Dictionary<string, object> m_Properties = new Dictionary<string, object>();

        private Material()
        {
        }

        public Material(Shader shader)
        {
            this.shader = shader;
        }

        public Material(Material source)
        {
            shader = source.shader;
            renderQueue = source.renderQueue;
            m_Properties = new Dictionary<string, object>(source.m_Properties);
            name = source.name;
        }

        public Shader shader { get; set; }

        public int renderQueue { get; set; } = -1;

        public Color color
        {
            get { return GetColor("_Color"); }
            set { SetColor("_Color", value); }
        }

        public Texture mainTexture
        {
            get { return GetTexture("_MainTex"); }
            set { SetTexture("_MainTex", value); }
        }

        private T Get<T>(string name, T fallback)
        {
            object value;
            return m_Properties.TryGetValue(name, out value) && value is T ? (T)value : fallback;
        }

        public void SetFloat(string name, float value)
        {
            m_Properties[name] = value;
        }

        public void SetColor(string name, Color value)
        {
            m_Properties[name] = value;
        }

        public Color GetColor(string name)
        {
            return Get(name, Color.white);
        }

        public void SetVector(string name, Vector4 value)
        {
            m_Properties[name] = value;
        }

        public void SetTexture(string name, Texture value)
        {
            m_Properties[name] = value;
        }

        public Texture GetTexture(string name)
        {
            return Get<Texture>(name, null);
        }
    }
}
