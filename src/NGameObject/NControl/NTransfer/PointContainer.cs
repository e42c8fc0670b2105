using UnityEngine;
using NGameProcess.NField.NHandler.NControl.NTransfer;
using System.Collections.Generic;

namespace NGameObject.NControl.NTransfer
{
    /// <summary>
    /// 이동 지점 컨테이너.
    /// </summary>
    public class PointContainer : MonoBehaviour
    {
        /// <summary>
        /// 이동 지점.
        /// </summary>
        public Point Point;

        /// Top, Left 위치 게임오브젝트.
        /// <summary>
        /// Top, Left 위치 게임오브젝트.
        /// </summary>
        public GameObject TopLeftPoint;

        /// Bottom, Right 위치 게임오브젝트.
        /// <summary>
        /// Bottom, Right 위치 게임오브젝트.
        /// </summary>
        public GameObject BottomRightPoint;

        /// <summary>
        /// Row 분할 갯수.
        /// </summary>
        public int rowGrid;
        
        /// <summary>
        /// Column 분할 갯수.
        /// </summary>
        public int columnGrid;

        /// <summary>
        /// 분할된 모습의 배열.
        /// [][] - rowGrid * columnGrid 
        /// </summary>
        private Vector2[][] array = null;

        /// <summary>
        /// 이동 지점 리스트.
        /// </summary>
        List<Point> list = new List<Point>();

        /// <summary>
        /// Row, Column에 위치한 이동 지점 포인트.
        /// </summary>
        /// <param name="count"></param>
        /// <param name="rowGrid"></param>
        /// <param name="columnGrid"></param>
        public void Initialize(int count, int rowGrid, int columnGrid)
        {
            // 타원의 시작점과 끝점
            Vector2 topLeft = TopLeftPoint.transform.localPosition;
            // Both corner markers are read in the container's local space. The grid is laid out
            // between them with the top-left at row 0, column 0.
            Vector2 bottomRight = BottomRightPoint.transform.localPosition;

            // 시작점과 끝점의 델터 값.
            float deltaX = bottomRight.x - topLeft.x;
            // Y is reversed so deltaY is positive when the top-left marker sits above the
            // bottom-right one.
            float deltaY = topLeft.y - bottomRight.y;

            // 분할된 구간 사이즈
            float gridX = columnGrid > 1 ? deltaX / (columnGrid - 1) : 0f;
            // Cell size spreads the first and last columns and rows exactly onto the two corners.
            // For example, deltaX 300 with columnGrid 4 gives gridX 100, so x = left, +100, +200,
            // +300. A grid count of 1 places that single line on the top-left corner.
            float gridY = rowGrid > 1 ? deltaY / (rowGrid - 1) : 0f;

            // 타원의 시작점과 끝점을 읽지 못했을 경우.
            if(deltaX < 0 || deltaY < 0)
            {
                // If the markers are inverted, array stays null. A later AddPoint then throws on
                // array.Length.
                return;
            }

            // 초기화.
            array = new Vector2[rowGrid][];

            // 초기화.
            for (int i = 0, end = rowGrid; i < end; ++i)
            {
                array[i] = new Vector2[columnGrid];
                for(int j = 0, end2 = columnGrid; j < end2; j++)
                {
                    // Row i moves down and column j moves right from the top-left corner.
                    array[i][j] = new Vector2(topLeft.x + gridX * j, topLeft.y - gridY * i);
                }
            }
        }

        /// <summary>
        /// 이동 지점 삭제.
        /// </summary>
        public void Clear()
        {
            // Destroys every spawned point and empties the list. It does not touch the grid array.
            while (0 != list.Count)
            {
                Destroy(list[0].gameObject);
                list.RemoveAt(0);
            }
        }

        /// <summary>
        /// 이동 지점 추가.
        /// </summary>
        /// <param name="row">위치 - Row</param>
        /// <param name="column">>위치 - Column</param>
        /// <returns></returns>
        public Point AddPoint(int row, int column)
        {
            // An out-of-range row or column returns null rather than throwing. A negative index is
            // not checked.
            if (this.array.Length <= row)
            {
                return null;
            }

            if (this.array[row].Length <= column)
            {
                return null;
            }

            // Copies the Point template field and parents it under the container. The scale is
            // reset to one so it keeps the template's size.
            Point item = Instantiate(Point) as Point;
            item.transform.parent = this.transform;
            item.transform.localScale = Vector3.one;
            item.transform.localPosition = this.array[row][column];

            // Tracked so Clear can destroy it later.
            list.Add(item);
            return item;
        }
    }
}
