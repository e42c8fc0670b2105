/*
 * Draws a rectangle from four LineRenderers held by child objects named Top, Bottom, Left and
 * Right. Its anchor point is the centre of the bottom edge. Initialize must run before Draw or
 * SetColor, because it looks up the children, gives them the `shared` material and sets their
 * colour. Draw passes each edge type to SetRectLinePos, which places that edge using a half-width
 * (`radius`) and an upward height. DrawActor and DrawCell both create their rectangles from this
 * drawer's prefab.
 */
using UnityEngine;

namespace ClientLogic.NDebug
{
    /// <summary>
    ///  타격범위나 몬스터 영역 등 디버그 영 역 시각화 처리를 위한 드로잉 클래스.
    /// </summary>
    public class DebugRectDrawer : MonoBehaviour
    {
        public LineRenderer _topLine;
        public LineRenderer _bottomLine;
        public LineRenderer _leftLine;
        public LineRenderer _rightLine;
        public Transform _LineParent;

        private const int DRAW_LIMIT = 15;
        private const float DRAW_INTERVAL_TIME = 0.1f;

        public Material shared;
        public float _drawStartTime;

        /// <summary>
        /// Tells SetRectLinePos which of the four edges to place.
        /// </summary>
        protected enum eLineType
        {
            Top,
            Bottom,
            Right,
            Left
        }

        public DebugRectDrawer() { }

        // Initialize
        public void Initialize(Color color)
        {
            // Each child must exist and carry a LineRenderer, or the assignments below throw a
            // NullReferenceException.
            _topLine = transform.FindChild("Top").GetComponent<LineRenderer>();
            _bottomLine = transform.FindChild("Bottom").GetComponent<LineRenderer>();
            _leftLine = transform.FindChild("Left").GetComponent<LineRenderer>();
            _rightLine = transform.FindChild("Right").GetComponent<LineRenderer>();

            // `shared` must be set from outside, for example on the prefab, before Initialize
            // runs.
            _topLine.sharedMaterial = shared;
            _bottomLine.sharedMaterial = shared;
            _leftLine.sharedMaterial = shared;
            _rightLine.sharedMaterial = shared;

            _topLine.SetColors(color, color);
            _bottomLine.SetColors(color, color);
            _leftLine.SetColors(color, color);
            _rightLine.SetColors(color, color);
        }

        // Initialize
        public void Initialize(Transform parent, Color color)
        {
            // Reparents the drawer before the setup that follows, which is the same as in the
            // other overload.
            gameObject.transform.parent = parent;

            _topLine = transform.FindChild("Top").GetComponent<LineRenderer>();
            _bottomLine = transform.FindChild("Bottom").GetComponent<LineRenderer>();
            _leftLine = transform.FindChild("Left").GetComponent<LineRenderer>();
            _rightLine = transform.FindChild("Right").GetComponent<LineRenderer>();

            _topLine.sharedMaterial = shared;
            _bottomLine.sharedMaterial = shared;
            _leftLine.sharedMaterial = shared;
            _rightLine.sharedMaterial = shared;

            _topLine.SetColors(color, color);
            _bottomLine.SetColors(color, color);
            _leftLine.SetColors(color, color);
            _rightLine.SetColors(color, color);
        }

        // Dispose
        public void Terminate()
        {
        }

        /// <summary>
        /// Recolours all four lines and leaves their positions as they are.
        /// </summary>
        public void SetColor(Color color)
        {
            _topLine.SetColors(color, color);
            _bottomLine.SetColors(color, color);
            _leftLine.SetColors(color, color);
            _rightLine.SetColors(color, color);
        }

        /// <summary>
        /// The rectangle spans `radius` to each side of position.x and rises `height` above
        /// position.y. Only the x and y of `position` are used, because every endpoint gets z = -5.
        /// </summary>
        public void Draw(float radius, float height, Vector3 position, bool isIgnoreTimeReturn = false)
        {
            _drawStartTime = Time.time;
            Vector3 position2 = position;
            position2.z = -10f;

            //topLine X1~X2
            SetRectLinePos(_topLine, eLineType.Top, position, radius, height);

            //bottomLine X1~X2
            SetRectLinePos(_bottomLine, eLineType.Bottom, position, radius, height);

            //leftLine 
            SetRectLinePos(_leftLine, eLineType.Left, position, radius, height);

            //rightLine
            SetRectLinePos(_rightLine, eLineType.Right, position, radius, height);
        }

        /// <summary>
        /// Works out the edges from the bottom-centre anchor. Example: centre (10,20), radius 8,
        /// height 30 gives left 2, right 18, up 50, down 20, so the bottom edge runs from (2,20) to
        /// (18,20).
        /// </summary>
        private void SetRectLinePos(LineRenderer line, eLineType type, Vector3 center, float radius, float height)
        {
            var left    = center.x - radius;
            var right   = center.x + radius;
            var up      = center.y + height;
            // The bottom edge lies on center.y itself, so a negative height draws the rectangle
            // below the anchor instead.
            var down    = center.y;

            if (type == eLineType.Top)
            {
                line.SetPosition(0, new Vector3(left, up, -5f));
                line.SetPosition(1, new Vector3(right, up, -5f));
            }
            else if (type == eLineType.Bottom)
            {
                line.SetPosition(0, new Vector3(left, down, -5f));
                line.SetPosition(1, new Vector3(right, down, -5f));
            }
            else if (type == eLineType.Right)
            {
                line.SetPosition(0, new Vector3(right, up, -5f));
                line.SetPosition(1, new Vector3(right, down, -5f));
            }
            else if (type == eLineType.Left)
            {
                line.SetPosition(0, new Vector3(left, up, -5f));
                line.SetPosition(1, new Vector3(left, down, -5f));
            }
        }
    }
}
