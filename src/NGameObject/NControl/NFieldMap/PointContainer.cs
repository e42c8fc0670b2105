/*
 * Lays out map points on a grid. Initialize divides the rectangle between the top-left and
 * bottom-right markers into evenly spaced local positions. AddPoint places a copy of the Point
 * template at one of those positions and keeps it in a list, and Clear destroys every point added.
 * Initialize must run before AddPoint, which reads the grid.
 */
using System.Collections.Generic;
using UnityEngine;

namespace NGameObject.NControl.NFieldMap
{
    public class PointContainer : MonoBehaviour
    {
        public Point Point;
        public GameObject TopLeftPoint;
        public GameObject BottomRightPoint;

        private Vector2[][] array;
        private List<global::NGameObject.NControl.NFieldMap.Point> list = new global::System.Collections.Generic.List<Point>();

        /// <summary>
        /// Example: width 400 with 5 columns gives a spacing of 100, columns at 0 to 400 from the
        /// left edge; a single row or column lies on the top left marker.
        /// </summary>
        public void Initialize(int count, int rowGrid, int columnGrid)
        {
            Vector2 topLeft = TopLeftPoint.transform.localPosition;
            Vector2 bottomRight = BottomRightPoint.transform.localPosition;
            float width = bottomRight.x - topLeft.x;
            // Local y grows upward, so height is top minus bottom, and rows step down from the top
            // marker.
            float height = topLeft.y - bottomRight.y;
            float columnGridWidth = columnGrid > 1 ? width / (columnGrid - 1) : 0f;
            float rowGridHeight = rowGrid > 1 ? height / (rowGrid - 1) : 0f;
            // When the bottom-right marker lies left of or above the top-left one, the method
            // returns and the grid stays as it was.
            if (width < 0.0F || height < 0.0F)
            {
                return;
            }
            array = new Vector2[rowGrid][];
            for (int j = 0, jMax = rowGrid; j < rowGrid; ++j)
            {
                array[j] = new Vector2[columnGrid];
                for (int k = 0, kMax = columnGrid; k < columnGrid; ++k)
                {
                    // Example: rowGrid 3 with height 200 puts rows at topLeft.y, 100 below it and
                    // 200 below it.
                    array[j][k] = new Vector2(topLeft.x + columnGridWidth * k, topLeft.y - rowGridHeight * j);
                }
            }
        }

        public void Clear()
        {
            // Destroys points from the front until the list is empty; entries leave the list at
            // once, while Unity destroys the objects at the end of the frame.
            while (list.Count != 0)
            {
                {
                    UnityEngine.Object.Destroy(list[0].gameObject);
                }
                {
                    list.RemoveAt(0);
                }
            }
        }

        public global::NGameObject.NControl.NFieldMap.Point AddPoint(int row, int column)
        {
            // A row or column past the grid returns null and spawns nothing.
            if (array.Length <= row)
            {
                return null;
            }
            if (array[row].Length <= column)
            {
                return null;
            }

            global::NGameObject.NControl.NFieldMap.Point point = UnityEngine.Object.Instantiate(Point);
            {
                // Setting parent keeps the world scale, so the local scale is reset to one right
                // after.
                point.transform.parent = transform;
            }
            {
                point.transform.localScale = Vector3.one;
            }
            {
                point.transform.localPosition = array[row][column];
            }
            {
                list.Add(point);
            }

            return point;
        }
    }
}
