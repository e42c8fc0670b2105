using NPhysics.NMatrix;
using Xunit;
using Terrain = NPhysics.NMatrix.Terrain;

namespace AssemblyCSharp.Tests
{
    public class MiscTests
    {
        // A horizontal terrain with a Land cell in each given column, in that order.
        private static Terrain Ground(params short[] columns)
        {
            Terrain terrain = new Terrain(new Map());
            foreach (short column in columns)
            {
                terrain.AddCell(new Cell { Type = Cell.EType.Land, Offset = column, CellX = column, Terrain = terrain });
            }
            return terrain;
        }

        [Fact]
        public void TerrainChainsNeighbourCellsAndFindsTheCellOfAColumn()
        {
            Terrain terrain = Ground(2, 3, 5);

            terrain.Link();

            Cell a = terrain.ListCell[0], b = terrain.ListCell[1], c = terrain.ListCell[2];
            Assert.Same(b, a.Next);
            Assert.Same(a, b.Prev);
            // Column 4 is a gap: no link across it, and it maps to the cell before the gap.
            Assert.Null(b.Next);
            Assert.Null(c.Prev);
            Assert.Same(b, terrain.Get(4));
            Assert.Same(c, terrain.Get(9));
            Assert.Null(terrain.Get(1));
        }

        [Fact]
        public void SlopeGivesTheGroundHeightBetweenItsEnds()
        {
            Terrain terrain = Ground(0);
            terrain.AddSlope(new Slope { aX = 0, aY = 10, bX = 20, bY = 20, slopeValue = 0.5f });
            terrain.AddSlope(new Slope { aX = 20, aY = 20, bX = 40, bY = 10, slopeValue = -0.5f });

            int y;
            Assert.True(terrain.InterpolateSlope(3, out y));
            Assert.Equal(12, y);
            Assert.True(terrain.InterpolateSlope(30, out y));
            Assert.Equal(15, y);
            Assert.False(terrain.InterpolateSlope(40, out y));
        }
    }
}
