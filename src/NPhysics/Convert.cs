using System;

namespace NPhysics
{
    namespace NMatrix
    {
        /// <summary>
        /// Pixel-to-cell conversion using 16-pixel cells. Map.cellSizeWidth/Height are the grid
        /// sizes in cells, and these constants are the pixel sizes of one cell.
        /// </summary>
        public class Convert
        {
            public const int cellSizeWidth = 16;
            public const int cellSizeHeight = 16;

            /// <summary>
            /// 座表系のX座標から Terrain の CellX へ変換する
            /// </summary>
            /// <returns>The cell x.</returns>
            /// <param name="position">Position.</param>

            public static short ToCellX(float position)
            {
                // Truncation rounds toward zero: 35 gives cell 2, and -5 gives 0 through the
                // clamp.
                int intPosition = (int)position;
                short cell = (short)(intPosition / cellSizeWidth);
                cell = (short)Math.Min((Map.cellSizeWidth - 1), cell);
                cell = Math.Max((short)0, cell);
                return cell;
            }

            /// <summary>
            /// 座表系のY座標から Terrain の CellY へ変換する
            /// </summary>
            /// <returns>The cell y.</returns>
            /// <param name="position">Position.</param>

            public static short ToCellY(float position)
            {
                int intPosition = (int)position;
                short cell = (short)(intPosition / cellSizeHeight);
                cell = (short)Math.Min((Map.cellSizeHeight - 1), cell);
                cell = Math.Max((short)0, cell);
                return cell;
            }

            /// <summary>
            /// Terrain の CellX値 から 座表系のX座標 に変換する
            /// </summary>
            /// <returns>The position X.</returns>
            /// <param name="cell">Cell.</param>

            public static float ToPositionX(short cell)
            {
                // This returns the left edge of the cell, so cell 2 gives 32.
                return cell * cellSizeWidth;
            }

            /// <summary>
            /// Terrain の CellY値 から 座表系のY座標 に変換する
            /// </summary>
            /// <returns>The position Y.</returns>
            /// <param name="cell">Cell.</param>

            public static float ToPositionY(short cell)
            {
                return cell * cellSizeWidth;
            }
        }
    }
}
