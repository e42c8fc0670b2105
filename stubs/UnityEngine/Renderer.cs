// Stands in for the Unity engine: renderers, MeshFilter, Mesh, TextMesh and Font (they keep what they are given and draw nothing).
using System;

namespace UnityEngine
{
    public enum TextAnchor
    {
        UpperLeft = 0,
        UpperCenter = 1,
        UpperRight = 2,
        MiddleLeft = 3,
        MiddleCenter = 4,
        MiddleRight = 5,
        LowerLeft = 6,
        LowerCenter = 7,
        LowerRight = 8
    }

    public enum TextAlignment
    {
        Left = 0,
        Center = 1,
        Right = 2
    }

    public class Renderer : Component
    {
        private Material m_Material;
        private bool m_Instanced;

        public bool enabled { get; set; } = true;

        /// <summary>
        /// Always false here, since nothing is drawn; Unity reports true while any camera renders
        /// the object.
        /// </summary>
        public bool isVisible { get { return false; } }

        public Rendering.ShadowCastingMode shadowCastingMode { get; set; }

        public bool receiveShadows { get; set; }

        public Material sharedMaterial
        {
            get { return m_Material; }
            set { m_Material = value; m_Instanced = false; }
        }

        public Material material
        {
            get
            {
                if (m_Material != null && !m_Instanced)
                {
                    Material copy = new Material(m_Material);
                    copy.name = m_Material.name + " (Instance)";
                    m_Material = copy;
                    m_Instanced = true;
                }
                return m_Material;
            }
            set
            {
                sharedMaterial = value;
            }
        }

        public virtual Bounds bounds
        {
            get
            {
                MeshFilter filter = GetComponent<MeshFilter>();
                // Only a MeshFilter's mesh gives size here, so a SpriteRenderer or LineRenderer
                // reports zero-size bounds at its position, unlike Unity, which measures the
                // sprite or the line.
                Bounds local = filter != null && filter.sharedMesh != null ? filter.sharedMesh.bounds : new Bounds();
                Transform t = transform;
                Bounds world = new Bounds(t.TransformPoint(local.center), Vector3.zero);
                Vector3 e = local.extents;
                for (int i = 0; i < 8; i++)
                {
                    world.Encapsulate(t.TransformPoint(local.center + new Vector3((i & 1) == 0 ? -e.x : e.x, (i & 2) == 0 ? -e.y : e.y, (i & 4) == 0 ? -e.z : e.z)));
                }
                return world;
            }
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class SpriteRenderer : Renderer
    {
        public Color color { get; set; } = Color.white;
    }

    public class LineRenderer : Renderer
    {
        private readonly Vector3[] m_Positions = new Vector3[2];

        public Color startColor { get; set; } = Color.white;

        public Color endColor { get; set; } = Color.white;

        public void SetPosition(int index, Vector3 position)
        {
            if (index < 0 || index >= m_Positions.Length)
            {
                Debug.LogError("LineRenderer.SetPosition index out of bounds!");
                return;
            }
            m_Positions[index] = position;
        }

        public void SetColors(Color start, Color end)
        {
            startColor = start;
            endColor = end;
        }
    }

    public sealed class MeshFilter : Component
    {
        public Mesh sharedMesh { get; set; }

        public Mesh mesh
        {
            get
            {
                if (sharedMesh == null)
                {
                    sharedMesh = new Mesh();
                }
                // The shared mesh itself is returned, so edits reach every filter that shares it;
                // Unity copies a shared mesh on the first read of mesh.
                return sharedMesh;
            }
            set
            {
                sharedMesh = value;
            }
        }
    }

    public sealed class Mesh : Object
    {
        private Vector3[] m_Vertices = new Vector3[0];

        public Vector3[] vertices
        {
            get { return (Vector3[])m_Vertices.Clone(); }
            set { m_Vertices = (Vector3[])value.Clone(); RecalculateBounds(); }
        }

        public int vertexCount { get { return m_Vertices.Length; } }

        public Vector2[] uv { get; set; } = new Vector2[0];

        public Vector3[] normals { get; set; } = new Vector3[0];

        public Color[] colors { get; set; } = new Color[0];

        /// <summary>
        /// Triangles are stored as given, with no index check and no new bounds, whereas Unity
        /// rejects an index past the vertex count and recalculates the bounds when triangles are
        /// set.
        /// </summary>
        public int[] triangles { get; set; } = new int[0];

        public Bounds bounds { get; set; }

        public void Clear()
        {
            m_Vertices = new Vector3[0];
            uv = new Vector2[0];
            normals = new Vector3[0];
            colors = new Color[0];
            triangles = new int[0];
            bounds = new Bounds();
        }

        public void RecalculateBounds()
        {
            if (m_Vertices.Length == 0)
            {
                bounds = new Bounds();
                return;
            }
            Bounds b = new Bounds(m_Vertices[0], Vector3.zero);
            foreach (Vector3 v in m_Vertices)
            {
                b.Encapsulate(v);
            }
            bounds = b;
        }

        public void RecalculateNormals()
        {
            Vector3[] result = new Vector3[m_Vertices.Length];
            int[] tris = triangles;
            for (int i = 0; i + 2 < tris.Length; i += 3)
            {
                Vector3 n = Vector3.Cross(m_Vertices[tris[i + 1]] - m_Vertices[tris[i]], m_Vertices[tris[i + 2]] - m_Vertices[tris[i]]);
                result[tris[i]] += n;
                result[tris[i + 1]] += n;
                result[tris[i + 2]] += n;
            }
            for (int i = 0; i < result.Length; i++)
            {
                result[i] = result[i].normalized;
            }
            normals = result;
        }

        public void Optimize()
        {
            // The mesh is never drawn, so there is no vertex cache order to improve.
        }
    }

    [RequireComponent(typeof(MeshRenderer))]
    public sealed class TextMesh : Component
    {
        public string text { get; set; } = string.Empty;

        public Color color { get; set; } = Color.white;

        public Font font { get; set; }

        public int fontSize { get; set; }

        public float characterSize { get; set; } = 1f;

        public TextAnchor anchor { get; set; }

        public TextAlignment alignment { get; set; }
    }

    public class Font : Object
    {
        public Font()
        {
        }

        public Font(string name)
        {
            this.name = name;
        }

        public Material material { get; set; }
    }
}

namespace UnityEngine.Rendering
{
    public enum ShadowCastingMode
    {
        Off = 0,
        On = 1,
        TwoSided = 2,
        ShadowsOnly = 3
    }
}
