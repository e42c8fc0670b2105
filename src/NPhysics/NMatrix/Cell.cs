namespace NPhysics.NMatrix
{
    /// <summary>
    /// One 16 by 16 unit slot of the collision grid. Map.LoadCell fills it from the terrain table,
    /// Terrain.Link chains the cells of one terrain with Prev and Next, and Map.Link chains the
    /// Land cells of one column with Up and Down.
    /// </summary>
    public class Cell
    {
        /// <summary>
        /// None is what a cell keeps when nothing sets its type, as the bottom fill cells do.
        /// </summary>
        public enum EType
        {
            None,
            Land,
            Block,
            Vertical,
        }

        public EType Type;

        /// <summary>
        /// Position along the terrain in cells: the column of a horizontal cell, the row of a
        /// vertical one.
        /// </summary>
        public short Offset;

        public short CellX;
        public short CellY;

        /// <summary>
        /// X in position units, set on vertical cells; Y in position units, set on horizontal ones.
        /// </summary>
        public int X;
        public int Y;

        /// <summary>
        /// Set on a Land cell whose row lets the walker jump down through it.
        /// </summary>
        public bool DownJump;

        public Terrain Terrain;

        public Cell Prev;
        public Cell Next;

        public Cell Up;
        public Cell Down;
    }
}
