/*
 * Draws a rectangle or a triangle from four LineRenderers held by child objects named Top, Bottom,
 * Left and Right. Initialize must run before any Draw or SetColor call, because it looks up those
 * children, gives them the `shared` material and sets their colour. The extent-based Draw gives
 * the four edge types to SetRectLinePos, which works out each edge from a centre point and four
 * separate extents. Every Draw overload stores Time.time in `_drawStartTime` and places the lines
 * at a fixed depth of z = -5.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ClientLogic.NDebug
{
    /// <summary>
    ///  타격범위나 몬스터 영역 등 디버그 영 역 시각화 처리를 위한 드로잉 클래스.
    /// </summary>
    public class DebugRectCenterDrawer : MonoBehaviour
    {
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

        public LineRenderer _topLine;
        public LineRenderer _bottomLine;
        public LineRenderer _leftLine;
        public LineRenderer _rightLine;
        public Transform _LineParent;

        private const int DRAW_LIMIT = 15;
        private const float DRAW_INTERVAL_TIME = 0.1f;

        public List<GameObject> _ListDebugObj = new List<GameObject>();
        public Material shared;
        public float _drawStartTime;

        public DebugRectCenterDrawer() { }

        // Initialize
        public void Initialize(Color color)
        {
            // Each child must exist and carry a LineRenderer. Otherwise FindChild or GetComponent
            // leaves a null, and the next line throws.
            _topLine = transform.FindChild("Top").GetComponent<LineRenderer>();
            _bottomLine = transform.FindChild("Bottom").GetComponent<LineRenderer>();
            _leftLine = transform.FindChild("Left").GetComponent<LineRenderer>();
            _rightLine = transform.FindChild("Right").GetComponent<LineRenderer>();

            // `shared` is only assigned from outside, for example on the prefab, so it must be set
            // before Initialize or the lines get a null material.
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
        /// Recolours all four lines at once and leaves their positions as they are.
        /// </summary>
        public void SetColor(Color color)
        {
            _topLine.SetColors(color, color);
            _bottomLine.SetColors(color, color);
            _leftLine.SetColors(color, color);
            _rightLine.SetColors(color, color);
        }

        // Draw
        public void Draw(Vector2 top0, Vector2 top1, Vector2 bottom0, Vector2 bottom1, Vector2 left0, Vector2 left1, Vector2 right0, Vector2 right1)
        {
            // Records when the rectangle was last drawn. These methods only write this value and
            // never read it.
            _drawStartTime = Time.time;

            // Every endpoint gets z = -5, so all edges sit on one fixed depth plane whatever the
            // caller's z.
            _topLine.SetPosition(0, new Vector3(top0.x, top0.y, -5f));
            _topLine.SetPosition(1, new Vector3(top1.x, top1.y, -5f));

            _bottomLine.SetPosition(0, new Vector3(bottom0.x, bottom0.y, -5f));
            _bottomLine.SetPosition(1, new Vector3(bottom1.x, bottom1.y, -5f));

            _leftLine.SetPosition(0, new Vector3(left0.x, left0.y, -5f));
            _leftLine.SetPosition(1, new Vector3(left1.x, left1.y, -5f));

            _rightLine.SetPosition(0, new Vector3(right0.x, right0.y, -5f));
            _rightLine.SetPosition(1, new Vector3(right1.x, right1.y, -5f));
        }

        /// <summary>
        /// Draws an axis-aligned rectangle around `position`, with a separate extent for each side.
        /// The z of `position` is ignored, because SetRectLinePos always writes z = -5.
        /// </summary>
        public void Draw(float leftwidth, float rightwidth, float upHeight, float downHeight, Vector3 position, bool isIgnoreTimeReturn = false)
        {
            _drawStartTime = Time.time;
            
            Vector3 _position2 = position;
            _position2.z = -10f;
            
            // topLine X1~X2
            SetRectLinePos(_topLine, eLineType.Top, position, leftwidth, rightwidth, upHeight, downHeight);

            // bottomLine X1~X2
            SetRectLinePos(_bottomLine, eLineType.Bottom, position, leftwidth, rightwidth, upHeight, downHeight);
            
            // leftLine 
            SetRectLinePos(_leftLine, eLineType.Left, position, leftwidth, rightwidth, upHeight, downHeight);

            // rightLine
            SetRectLinePos(_rightLine, eLineType.Right, position, leftwidth, rightwidth, upHeight, downHeight);
        }

        /// <summary>
        /// Draws a triangle with its apex at `position`, opening to the right. Only the top, bottom
        /// and right lines move. The left line keeps its last position. Example: position (0,0),
        /// rightwidth 4, upHeight 2, downHeight 3 gives edges (0,0)-(4,2), (0,0)-(4,-3) and
        /// (4,2)-(4,-3).
        /// </summary>
        public void DrawTriangle(float rightwidth, float upHeight, float downHeight, Vector3 position, bool isIgnoreTimeReturn = false)
        {
            _drawStartTime = Time.time;
            
            _topLine.SetPosition(0, new Vector3(position.x, position.y, -5f));
            _topLine.SetPosition(1, new Vector3(position.x + rightwidth, position.y + upHeight, -5f));
            
            _bottomLine.SetPosition(0, new Vector3(position.x, position.y, -5f));
            _bottomLine.SetPosition(1, new Vector3(position.x + rightwidth, position.y - downHeight, -5f));
            
            _rightLine.SetPosition(0, new Vector3(position.x + rightwidth, position.y + upHeight, -5f));
            _rightLine.SetPosition(1, new Vector3(position.x + rightwidth, position.y - downHeight, -5f));
        }

        /// <summary>
        /// Works out the four edge coordinates from the centre and extents, then sets the two
        /// endpoints of the requested edge. Example: centre (10,20), leftwidth 3, rightwidth 5,
        /// upHeight 4, downHeight 2 gives left 7, right 15, up 24, down 18, so the top edge runs
        /// from (7,24) to (15,24).
        /// </summary>
        private void SetRectLinePos(LineRenderer line, eLineType type, Vector3 center, float leftwidth, float rightwidth, float upHeight, float downHeight)
        {
            var left    = center.x - leftwidth;
            var right   = center.x + rightwidth;
            var up      = center.y + upHeight;
            var down    = center.y - downHeight;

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
                // Vertical edges run from top to bottom: point 0 is at `up` and point 1 is at
                // `down`.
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
