// Stands in for the Unity engine: Camera (keeps its settings and does the projection math; renders nothing).
namespace UnityEngine
{
    public sealed class Camera : Behaviour
    {
        private float m_Aspect = -1f;

        public float fieldOfView { get; set; } = 60f;

        public bool orthographic { get; set; }

        public float orthographicSize { get; set; } = 5f;

        public float nearClipPlane { get; set; } = 0.3f;

        public float farClipPlane { get; set; } = 1000f;

        public float depth { get; set; }

        public int cullingMask { get; set; } = -1;

        public Color backgroundColor { get; set; } = new Color(0.19f, 0.3f, 0.47f, 0f);

        public Rect rect { get; set; } = new Rect(0f, 0f, 1f, 1f);

        public RenderTexture targetTexture { get; set; }

        public Rect pixelRect
        {
            get
            {
                Rect r = rect;
                float w = targetTexture != null ? targetTexture.width : Screen.width;
                float h = targetTexture != null ? targetTexture.height : Screen.height;
                return new Rect(r.x * w, r.y * h, r.width * w, r.height * h);
            }
        }

        public int pixelWidth { get { return (int)pixelRect.width; } }

        public int pixelHeight { get { return (int)pixelRect.height; } }

        public float aspect
        {
            get
            {
                if (m_Aspect > 0f)
                {
                    return m_Aspect;
                }
                Rect p = pixelRect;
                return p.height > 0f ? p.width / p.height : 1f;
            }
            set
            {
                m_Aspect = value;
            }
        }

        public void ResetAspect()
        {
            m_Aspect = -1f;
        }

        public static Camera main
        {
            get
            {
                foreach (GameObject go in GameObject.FindGameObjectsWithTag("MainCamera"))
                {
                    Camera c = go.GetComponent<Camera>();
                    if (c != null && c.enabled)
                    {
                        return c;
                    }
                }
                return null;
            }
        }

        public static Camera[] allCameras
        {
            get
            {
                System.Collections.Generic.List<Camera> cameras = new System.Collections.Generic.List<Camera>();
                foreach (Camera c in FindObjectsOfType<Camera>())
                {
                    if (c.enabled)
                    {
                        cameras.Add(c);
                    }
                }
                return cameras.ToArray();
            }
        }

        private float HalfHeightAt(float distance)
        {
            return orthographic ? orthographicSize : Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad) * distance;
        }

        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Transform t = transform;
            Vector3 local = Quaternion.Inverse(t.rotation) * (position - t.position);
            float halfHeight = HalfHeightAt(local.z);
            if (halfHeight == 0f)
            {
                return new Vector3(0.5f, 0.5f, local.z);
            }
            return new Vector3(local.x / (halfHeight * aspect * 2f) + 0.5f, local.y / (halfHeight * 2f) + 0.5f, local.z);
        }

        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            float halfHeight = HalfHeightAt(position.z);
            Vector3 local = new Vector3((position.x - 0.5f) * 2f * halfHeight * aspect, (position.y - 0.5f) * 2f * halfHeight, position.z);
            return transform.position + transform.rotation * local;
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            return ViewportToScreenPoint(WorldToViewportPoint(position));
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            return ViewportToWorldPoint(ScreenToViewportPoint(position));
        }

        public Vector3 ViewportToScreenPoint(Vector3 position)
        {
            Rect p = pixelRect;
            return new Vector3(p.x + position.x * p.width, p.y + position.y * p.height, position.z);
        }

        public Vector3 ScreenToViewportPoint(Vector3 position)
        {
            Rect p = pixelRect;
            return new Vector3((position.x - p.x) / p.width, (position.y - p.y) / p.height, position.z);
        }

        public Ray ViewportPointToRay(Vector3 position)
        {
            if (orthographic)
            {
                return new Ray(ViewportToWorldPoint(new Vector3(position.x, position.y, nearClipPlane)), transform.forward);
            }
            Vector3 origin = transform.position;
            return new Ray(origin, ViewportToWorldPoint(new Vector3(position.x, position.y, 1f)) - origin);
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            return ViewportPointToRay(ScreenToViewportPoint(position));
        }
    }
}
