/*
 * Turns terrain tables into lists of Flyweight cell spans (a column x with a minY..maxY range and
 * flags) and FlyweightSlope segments, by two separate routes. Load and LoadSlope convert an
 * already parsed sheet into a list and store it in a dictionary keyed by the sheet's first cell.
 * Search and SearchSlope instead decode a list on every call from a binary FileTable entry,
 * through TerrainContainer and SlopeContainer. The routes share nothing: the dictionaries fill
 * only from Load calls, and searches reread the file table each time without caching.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Swift.Infra.NFlyweight;
using Swift.Infra.NSheet;
using Swift.Infra.IO;

namespace NPhysics.NTable {
    public class Map {

        #region classes

        /// <summary>
        /// One terrain entry covering column x from minY to maxY, tagged with terrainIndex and two
        /// flags, built either from a sheet row or from a binary record.
        /// </summary>
        public class Flyweight {
            public UInt16 index = 0;
            public bool vertical = false;
            public UInt16 terrainIndex = 0;
            public int x = 0;
            public int minY = 0;
            public int maxY = 0;
            public bool downJump = false;
        }

        /// <summary>
        /// A segment from point (aX, aY) to point (bX, bY), tagged with terrainIndex.
        /// </summary>
        public class FlyweightSlope {
            public UInt16 terrainIndex;
            public int aX = 0;
            public int aY = 0;
            public int bX = 0;
            public int bY = 0;

        }

        /// <summary>
        /// FileTable must be assigned before TryGetValue is called, because the Map constructor
        /// creates this container without one.
        /// </summary>
        public class TerrainContainer{
            public FileTable FileTable { get; set; }
            public bool TryGetValue( UInt16 index, out List<Flyweight> list ) {
					AReader reader = FileTable.GetReader(index); 

                // A null reader means the index has no entry, so the method reports false with a
                // null list.
                if (reader == null) {
						list = null;
						return false;
						
                }
                int count;
                // Record layout is an int count, then count records of bool vertical, UInt16
                // terrainIndex, int x, int minY, int maxY and bool downJump, read in exactly this
                // order; reading any field out of turn misaligns every field after it.
                reader.Read( out count);

                // A count of zero still yields an empty list and a true result.
                list = new List<Flyweight>();

                for (int i = 0; i < count; ++i) {

                    Flyweight flyWeight = new Flyweight();                   

                    bool vertical;
                    reader.Read(out vertical);                      

                    UInt16 terrainIndex;
                    reader.Read(out terrainIndex);                        

                    int x;
                    reader.Read(out x);

                    int minY;
                    reader.Read(out minY);

                    int maxY;
                    reader.Read(out maxY);                   

                    bool downJump;
                    reader.Read(out downJump);                 

                    flyWeight.vertical      = vertical;
                    flyWeight.terrainIndex  = terrainIndex;
                    flyWeight.x             = x;
                    flyWeight.minY          = minY;
                    flyWeight.maxY          = maxY;
                    flyWeight.downJump      = downJump;

                    list.Add(flyWeight);
                }
                return true;
            }
        }

        /// <summary>
        /// Same scheme as TerrainContainer, except each record is a UInt16 terrainIndex followed by
        /// int aX, aY, bX and bY.
        /// </summary>
        public class SlopeContainer{
            public FileTable FileTable { get; set; }

            public bool TryGetValue( UInt16 index, out List<FlyweightSlope> list ) {
					AReader reader = FileTable.GetReader(index); 

					if (reader == null) {
						list = null;
						return false;
						
					}
                int count;
                reader.Read( out count);

                list = new List<FlyweightSlope>();

                for (int i = 0; i < count; ++i) {

                    FlyweightSlope flyWeightSlope = new FlyweightSlope();

                    UInt16 terrainIndex;
                    reader.Read(out terrainIndex);                        

                    int aX;
                    reader.Read(out aX);

                    int aY;
                    reader.Read(out aY);

                    int bX;
                    reader.Read(out bX);       

                    int bY;
                    reader.Read(out bY);              

                    flyWeightSlope.terrainIndex = terrainIndex;
                    flyWeightSlope.aX = aX;
                    flyWeightSlope.aY = aY;
                    flyWeightSlope.bX = bX;
                    flyWeightSlope.bY = bY;


                    list.Add(flyWeightSlope);
                }
                return true;
            }
        }

        #endregion

        #region member variables

		/// <summary>
		/// Keyed by the sheet name that Load reads from the first cell, with one entry added per
		/// Load call.
		/// </summary>
		private Dictionary<string, List<Flyweight>> dicFlyweight = new Dictionary<string, List<Flyweight>>();
        private Dictionary<string, List<FlyweightSlope>> dicFlyweightSlope = new Dictionary<string, List<FlyweightSlope>>();

        #endregion

        #region constructor

        /// <summary>
        /// The containers are created with no FileTable, so Search and SearchSlope depend on a
        /// caller assigning one first.
        /// </summary>
        public Map() {
            this.IndexTree         = new TerrainContainer();
            this.IndexSlopeTree    = new SlopeContainer();

        }

        #endregion

        #region properties

        public Dictionary<string, List<Flyweight>> DicFlyweight {
            get {
                return this.dicFlyweight;
            }
        }

        public TerrainContainer     IndexTree        { get; private set; }
        public SlopeContainer       IndexSlopeTree   { get; private set; }

        public Dictionary<string, List<FlyweightSlope>> DicFlyweightSlope {
            get {
                return this.dicFlyweightSlope;
            }
        }

        #endregion

        #region actions

        /// <summary>
        /// Returns null when the index has no file entry, because TryGetValue then sets the list to
        /// null; its bool result is ignored.
        /// </summary>
        public List<Flyweight> Search(ushort index) {
            List<Flyweight> result;
            this.IndexTree.TryGetValue(index, out result);
            return result;
        }


        public List<FlyweightSlope> SearchSlope(ushort index) {
            List<FlyweightSlope> result;
            this.IndexSlopeTree.TryGetValue(index, out result);

            return result;
        }

        public void Load(Table table) {
            // The key is the value of the first cell of the first row, and that row is still
            // converted into a Flyweight like the others; an empty DataSet makes First throw
            // InvalidOperationException.
            string sheetName = table.DataSet.First().Value.First().Value;

            List<Flyweight> list = new List<Flyweight>();

            foreach (KeyValuePair <int, Dictionary<string, string>> iter in table.DataSet) {

                Flyweight flyWeight = new Flyweight();

                // Columns are matched by exact header text, so unknown columns are skipped and a
                // missing one leaves its default, e.g. a row without DownJump keeps downJump
                // false; Convert throws FormatException on unparsable text and OverflowException
                // for a Terrain.Index outside 0..65535.
                foreach (KeyValuePair<string, string> rows in iter.Value) {

                    if (rows.Key == "Vertical") {
                        flyWeight.vertical = System.Convert.ToBoolean(rows.Value);
                    }
                    if (rows.Key == "Terrain.Index") {
                        flyWeight.terrainIndex = System.Convert.ToUInt16(rows.Value);
                    }
                    if (rows.Key == "Cell.X") {
                        flyWeight.x = System.Convert.ToInt32(rows.Value);
                    }
                    if (rows.Key == "Cell.MinY") {
                        flyWeight.minY = System.Convert.ToInt32(rows.Value);
                    }
                    if (rows.Key == "Cell.MaxY") {
                        flyWeight.maxY = System.Convert.ToInt32(rows.Value);
                    }
                    if (rows.Key == "DownJump") {
                        flyWeight.downJump = System.Convert.ToBoolean(rows.Value);
                    }
                }
                list.Add(flyWeight);
            }
            // Dictionary.Add throws ArgumentException if a sheet with the same name was loaded
            // before.
            this.dicFlyweight.Add(sheetName, list);

        }

        public void LoadSlope(Table table) {
            string sheetName = table.DataSet.First().Value.First().Value;

            List<FlyweightSlope> list = new List<FlyweightSlope>();                     

            foreach (KeyValuePair <int, Dictionary<string, string>> iter in table.DataSet) {

                FlyweightSlope flyWeightSlope = new FlyweightSlope();

                foreach (KeyValuePair<string, string> rows in iter.Value) {

                    // Slope headers follow their own spelling, TerrainIndex without a dot and A_X
                    // style point columns, and must match exactly.
                    if (rows.Key == "TerrainIndex") {
                        flyWeightSlope.terrainIndex = System.Convert.ToUInt16(rows.Value);
                    }
                    if (rows.Key == "A_X") {
                        flyWeightSlope.aX = System.Convert.ToInt32(rows.Value);
                    }
                    if (rows.Key == "A_Y") {
                        flyWeightSlope.aY = System.Convert.ToInt32(rows.Value);
                    }
                    if (rows.Key == "B_X") {
                        flyWeightSlope.bX = System.Convert.ToInt32(rows.Value);
                    }
                    if (rows.Key == "B_Y") {
                        flyWeightSlope.bY = System.Convert.ToInt32(rows.Value);
                    }
                }
                list.Add(flyWeightSlope);
            }
            // As in Load, loading a second sheet with the same first cell throws
            // ArgumentException.
            this.dicFlyweightSlope.Add(sheetName, list);


        }

        #endregion
    }
}
