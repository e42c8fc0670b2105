/*
 * Checks three unrelated pieces: terrain cells, terrain slopes, and the vehicle table's binary
 * form. Ground builds a terrain of Land cells, and Link must run before the Prev/Next chain or a
 * column lookup is read. The vehicle test loads the effect sheet before the vehicle sheet, and
 * links and serializes while the static Export flag is on. It resets that flag in finally, because
 * the flag is shared by every test in the process.
 */
using System.IO;
using ClientLogic.Table.NFlyweight.NEffect;
using ClientLogic.Table.NFlyweight.NVehicle;
using NPhysics.NMatrix;
using Swift.Infra.IO;
using Xunit;
using Terrain = NPhysics.NMatrix.Terrain;

namespace AssemblyCSharp.Tests
{
    public class MiscTests
    {
        // A horizontal terrain with a Land cell in each given column, in that order.
        private static Terrain Ground(params short[] columns)
        {
            // Each cell gets its column as both Offset and CellX, plus a reference back to this
            // terrain.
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
            // Columns 2 and 3 are adjacent, while 5 comes after the empty column 4.
            Terrain terrain = Ground(2, 3, 5);

            terrain.Link();

            Cell a = terrain.ListCell[0], b = terrain.ListCell[1], c = terrain.ListCell[2];
            Assert.Same(b, a.Next);
            Assert.Same(a, b.Prev);
            // Column 4 is a gap: no link across it, and it maps to the cell before the gap.
            Assert.Null(b.Next);
            Assert.Null(c.Prev);
            Assert.Same(b, terrain.Get(4));
            // A column past the last cell maps to the last cell (column 5), while a column before
            // the first cell (1) gives null.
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
            // On the first slope, 10 + (3 − 0) × 0.5 = 11.5, and the test expects 12.
            Assert.True(terrain.InterpolateSlope(3, out y));
            Assert.Equal(12, y);
            // On the second slope, 20 + (30 − 20) × −0.5 = 15.
            Assert.True(terrain.InterpolateSlope(30, out y));
            Assert.Equal(15, y);
            // x = 40 is the right end of the last slope, and that end gives no height.
            Assert.False(terrain.InterpolateSlope(40, out y));
        }

        private static string Sheet(string names, params string[] rows)
        {
            // The names line is written twice, filling both the column-type line and the
            // column-name line.
            return "Sheet\n" + names + "\n" + names + "\n" + string.Join("\n", rows) + "\n";
        }

        [Fact]
        public void ARiddenVehicleKeepsItsJumpEffectThroughTheBinaryForm()
        {
            // Touching the effect table first registers its loader, so the vehicle's effect
            // columns can resolve against it.
            Assert.NotNull(Effect.Static.Instance);
            var vehicles = Vehicle.Static.Instance;
            var fileList = Swift.Infra.NSheet.Static.FileList;
            var loader = fileList.LoaderTree["Client.Vehicle"];
            string path = System.IO.Path.GetTempFileName();
            // The table tool exports with links into the client tables switched on.
            Swift.Infra.NFlyweight.Static.Export = true;
            try
            {
                // Effects 9811 and 9812 must exist before the vehicle row that names them is
                // loaded.
                Assert.True(fileList.FileLoad("Client.Effect", "effect.csv", Sheet("Index,Code", "9811,NT_JumpFx", "9812,NT_EnterFx")));
                // The sheet puts EnterFx before JumpFx, so the row's 9812 is EnterFx and 9811 is
                // JumpFx.
                Assert.True(fileList.FileLoad("Client.Vehicle", "vehicle.csv", Sheet("Index,Code,EnterFx,JumpFx", "71,NT_Horse,9812,9811")));
                loader.Link();
                using (var writer = new DeviceWriter(path))
                {
                    loader.Serializer.Serialize(writer);
                }
            }
            finally
            {
                // The flag is static, so a failed load must not leave it on for later tests.
                Swift.Infra.NFlyweight.Static.Export = false;
            }
            using (var reader = new DeviceReader(path))
            {
                // Reading back into the same loader fills the BinaryContainer that the assertions
                // search.
                loader.Serializer.Deserialize(reader);
            }
            File.Delete(path);

            Vehicle.BinaryFlyweight horse = vehicles.BinaryContainer.SearchCode("NT_Horse");
            // The two indices differ, so these asserts also show the columns were not swapped on
            // the way through the file.
            Assert.Equal(9811, horse.JumpFxIndex);
            Assert.Equal(9812, horse.EnterFxIndex);
        }
    }
}
