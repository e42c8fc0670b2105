/*
 * Draws one debug line segment through a LineRenderer taken from a child object named "DebugLine".
 * Initialize must run first, because it moves the object under a parent and caches `_Line`, which
 * both Draw overloads then use. One Draw overload takes the endpoints as arguments; the other
 * reads them from the public X1..Y2 fields, which DrawCell fills when it creates each slope line.
 * Clear destroys whatever renderers are held in `_ListDebugRenderer`.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ClientLogic.NDebug
{
    /// <summary>
    ///  타격범위나 몬스터 영역 등 디버그 영 역 시각화 처리를 위한 드로잉 클래스.
    /// </summary>
    public class DebugLineDrawer : MonoBehaviour
    {
        public LineRenderer _Line;

        private const int DRAW_LIMIT = 15;
        private const float DRAW_INTERVAL_TIME = 0.1f;

        public List<LineRenderer> _ListDebugRenderer = new List<LineRenderer>();
        public Material shared;
        public float _drawStartTime;

        public float X1;
        public float Y1;
        public float X2;
        public float Y2;

        public DebugLineDrawer() { }

        // Initialize
        public void Initialize(Transform parent, Color color)
        {
            gameObject.transform.parent = parent;

            // Throws a NullReferenceException if the prefab has no child named "DebugLine".
            _Line = transform.FindChild("DebugLine").GetComponent<LineRenderer>();
            // Both Draw overloads reset the colour to yellow, so the colour given here only lasts
            // until the first Draw.
            _Line.SetColors(color, color);
        }

        // Dispose
        public void Terminate()
        {
            Clear();
        }

        // Clear
        public void Clear()
        {
            foreach (LineRenderer renderer in _ListDebugRenderer)
            {
                Destroy(renderer.gameObject);
            }

            _ListDebugRenderer.Clear();
        }

        // Draw
        public void Draw(float x1, float y1, float x2, float y2)
        {
            _Line.SetColors(Color.yellow, Color.yellow);
            // The two-argument Vector3 constructor sets z to 0, unlike the rectangle drawers,
            // which place their lines at z = -5.
            _Line.SetPosition(0, new Vector3(x1, y1));
            _Line.SetPosition(1, new Vector3(x2, y2));
        }

        /// <summary>
        /// Uses the endpoints stored in X1..Y2, so those fields must be set before this is called.
        /// DrawCell sets them once, when it creates each slope line.
        /// </summary>
        public void Draw()
        {
            _Line.SetColors(Color.yellow, Color.yellow);
            _Line.SetPosition(0, new Vector3(X1, Y1));
            _Line.SetPosition(1, new Vector3(X2, Y2));
        }
    }
}
