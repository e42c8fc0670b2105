// Stands in for the Unity engine: Camera (keeps its settings and does the projection math; renders nothing).
namespace UnityEngine
{
    public sealed class Camera : Behaviour
    {
        private float m_Aspect = -1f;

        public bool orthographic { get; set; }

        public float orthographicSize { get; set; } = 5f;

        public float fieldOfView { get; set; } = 60f;

        public float nearClipPlane { get; set; } = 0.3f;

        public float depth { get; set; }

        public float aspect
        {
            get { return m_Aspect > 0f ? m_Aspect : (float)Screen.width / Screen.height; }
            set { m_Aspect = value; }
        }

        public static Camera main
        {
            get
            {
                foreach (GameObject go in GameObject.s_SceneObjects)
                {
                    Camera c = go.m_Tag == "MainCamera" && go.activeInHierarchy ? go.GetComponent<Camera>() : null;
                    if (c != null && c.enabled)
                    {
                        return c;
                    }
                }
                return null;
            }
        }

        private float HalfHeightAt(float distance)
        {
            return orthographic ? orthographicSize : Mathf.Sin(fieldOfView * 0.5f * Mathf.Deg2Rad) / Mathf.Cos(fieldOfView * 0.5f * Mathf.Deg2Rad) * distance;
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

        /// <summary>
        /// Divides by the full screen size, where Unity uses the camera's pixel rect, which differs
        /// when the camera's viewport rect does not cover the screen.
        /// </summary>
        private static Vector3 ScreenToViewportPoint(Vector3 position)
        {
            return new Vector3(position.x / Screen.width, position.y / Screen.height, position.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            return ViewportToWorldPoint(ScreenToViewportPoint(position));
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            Vector3 viewport = ScreenToViewportPoint(position);
            if (orthographic)
            {
                return new Ray(ViewportToWorldPoint(new Vector3(viewport.x, viewport.y, nearClipPlane)), transform.forward);
            }
            // Unity starts a perspective ray on the near clip plane, but this stub starts it at
            // the camera's position.
            Vector3 origin = transform.position;
            return new Ray(origin, ViewportToWorldPoint(new Vector3(viewport.x, viewport.y, 1f)) - origin);
        }
    }
}
