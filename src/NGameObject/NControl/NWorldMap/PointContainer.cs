/*
 * Lays out a grid of local positions, in rows and columns, between two marker objects and places
 * Point instances on it. Initialize stores the grid in array and must run before AddPoint.
 * AddPoint clones the Point template onto one grid node and records the clone in list, and Clear
 * destroys the clones in list. PrepareRowColumnData creates clones at the origin.
 * ShowRowColumnData rebuilds the same grid without storing it, matches every Point child to its
 * nearest node through GetRowColumn, and snaps the child there when correct is true.
 */
using UnityEngine;
using System.Collections.Generic;

namespace NGameObject.NControl.NWorldMap
{
    public class PointContainer : MonoBehaviour
    {
        /// <summary>
        /// Template that AddPoint and PrepareRowColumnData clone.
        /// </summary>
        public Point Point;
        /// <summary>
        /// Markers whose local positions bound the grid: TopLeftPoint gives row 0, column 0, and
        /// BottomRightPoint gives the last row and column.
        /// </summary>
        public GameObject TopLeftPoint;
        public GameObject BottomRightPoint;
        /// <summary>
        /// Initialize and ShowRowColumnData take parameters with these names, which hide these
        /// fields inside those methods.
        /// </summary>
        public int rowGrid;
        public int columnGrid;

        /// <summary>
        /// Grid from the last Initialize that got past the marker check, indexed [row][column];
        /// null before that.
        /// </summary>
        private Vector2[][] array;
        /// <summary>
        /// Clones made by AddPoint, which Clear destroys.
        /// </summary>
        private List<Point> list = new List<Point>(); 

        public void Initialize(int rowGrid, int columnGrid)
        {
            Vector2 topLeft = TopLeftPoint.transform.localPosition;
            Vector2 bottomRight = BottomRightPoint.transform.localPosition;
            float width = bottomRight.x - topLeft.x;
            float height = topLeft.y - bottomRight.y;
            // A count of 1 puts that single row or column on the top marker.
            float gridWidth = columnGrid > 1 ? width / (columnGrid - 1) : 0f;
            float gridHeight = rowGrid > 1 ? height / (rowGrid - 1) : 0f;

            // A negative width or height means the markers are swapped, so the method returns
            // before touching array, and any earlier grid stays in place.
            if (width < 0 || height < 0)
                return;

            // Allocates a fresh jagged array, so calling again replaces the old grid; a count of 0
            // leaves it empty, and every AddPoint then returns null.
            array = new Vector2[rowGrid][];
            for (int i = 0, count = rowGrid; i < count; ++i)
            {
                array[i] = new Vector2[columnGrid];

                for (int j = 0, gridCount = columnGrid; j < gridCount; ++j)
                {
                    // Example: markers at (-100, 50) and (100, -50) with 3 rows and 5 columns give
                    // steps of 200/4 = 50 and 100/2 = 50, so array[1][2] is (0, 0).
                    array[i][j] = new Vector2(topLeft.x + gridWidth * j, topLeft.y - gridHeight * i);
                }
            }
        }

        public void Clear()
        {
            // Takes entries from the front until list is empty; list holds only the clones added
            // by AddPoint.
            while (list.Count != 0)
            {
                Destroy(list[0].gameObject);
                list.RemoveAt(0);
            }
        }

        public Point AddPoint(int row, int column)
        {
            // A row or column past the grid returns null without creating anything; array must
            // already exist, so Initialize has to come first.
            if (array.Length <= row)
                return null;

            if (array[row].Length <= column)
                return null;

            Point obj = Instantiate(Point);
            // Scale is reset after parenting, and the grid node is applied as a position local to
            // this container.
            obj.transform.parent = transform;
            obj.transform.localScale = Vector3.one;
            obj.transform.localPosition = array[row][column];

            list.Add(obj);

            return obj;
        }

        public void PrepareRowColumnData(int pointCount) 
        {
            // Creates pointCount clones at this container's origin and does not record them in
            // list, so Clear leaves them; ShowRowColumnData later finds them as children.
            for (int i = 0, count = pointCount; i < count; ++i)
            {
                Point obj = Instantiate(Point);
                obj.transform.parent = transform;
                obj.transform.localScale = Vector3.one;
                obj.transform.localPosition = Vector3.zero;
            }
        }

        /// <summary>
        /// The grid built here comes from the arguments and goes into a local variable, so the
        /// array field and AddPoint are unaffected.
        /// </summary>
        public void ShowRowColumnData(int rowGrid, int columnGrid, bool correct = false)
        {
            Vector2 topLeft = TopLeftPoint.transform.localPosition;
            Vector2 bottomRight = BottomRightPoint.transform.localPosition;
            float width = bottomRight.x - topLeft.x;
            float height = topLeft.y - bottomRight.y;
            float gridWidth = columnGrid > 1 ? width / (columnGrid - 1) : 0f;
            float gridHeight = rowGrid > 1 ? height / (rowGrid - 1) : 0f;

            if (width < 0 || height < 0)
                return;

            var array = new Vector2[rowGrid][];
            for (int i = 0, count = rowGrid; i < count; ++i)
            {
                array[i] = new Vector2[columnGrid];

                for (int j = 0, gridCount = columnGrid; j < gridCount; ++j)
                {
                    array[i][j] = new Vector2(topLeft.x + gridWidth * j, topLeft.y - gridHeight * i);
                }
            }

            // Unity's GetComponentsInChildren also returns a Point on this GameObject itself, and
            // by default it skips inactive children.
            var comp = gameObject.GetComponentsInChildren<Point>();
            foreach (var p in comp)
            {
                // The nearest node is measured in x and y only; the conversion to Vector2 drops z.
                var rowColumnData = GetRowColumn(array, p.transform.localPosition);

                if (correct)
                {
                    // With correct set, the grid needs at least one row and one column, because an
                    // empty grid yields the fallback (0, 0) that is indexed here.
                    p.transform.localPosition = array[rowColumnData.Row][rowColumnData.Column];
                }
            }
        }

        /// <summary>
        /// Scans every node by brute force. The strict comparison keeps the first node found in
        /// row-major order on a tie, so a point exactly midway between columns 0 and 1 maps to
        /// column 0. An empty grid returns row 0, column 0 and float.MaxValue.
        /// </summary>
        private PointRowColumn GetRowColumn(Vector2[][] array, Vector3 position)
        {
            int minI = 0;
            int minJ = 0;
            float minDistance = float.MaxValue;

            for (int i = 0, i_count = array.Length; i < i_count; ++i)
            {
                for (int j = 0, j_count = array[i].Length; j < j_count; ++j)
                {
                    Vector2 p = array[i][j];
                    float distance = Vector2.Distance(position, p);

                    if (minDistance > distance)
                    {
                        minDistance = distance;
                        minI = i;
                        minJ = j;
                    }
                }
            }

            return new PointRowColumn(minI, minJ, minDistance);
        }

        /// <summary>
        /// Result of GetRowColumn: the row and column indices of the chosen node and the distance
        /// to it.
        /// </summary>
        public class PointRowColumn
        {
            public int Row;
            public int Column;
            public float Distance;

            public PointRowColumn(int row, int column, float distance)
            {
                Row = row; Column = column; Distance = distance;
            }
        }
    }
}
