/*
 * Builds the world's collision grid from table records: Load clears the shared grid, turns each
 * map record into cells grouped by terrain, adds slope segments to those terrains, then links
 * everything. The grid and the per-column bottom array are static, so every Map instance writes
 * the same 1024 by 1024 slots, addressed as row * cellSizeWidth + column. The order in Load
 * matters: LoadSlope looks up terrains in dicTerrain, which LoadCell filled, and Link needs every
 * cell placed before it fills under the bottom terrain, settles overlapping land cells and chains
 * Land cells by column. Clear must run first because LoadCell only writes into empty or
 * replaceable slots.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

namespace NPhysics.NMatrix
{
    public class Map
    {       
        /// <summary>
        /// Grid width and height in cells, 1 &lt;&lt; 10 = 1024 each. The arrays below are sized
        /// once from these when the type initializes, and every index in this class is computed
        /// from them, so they must keep these values.
        /// </summary>
        public static uint cellSizeWidth = (1 << 10);
        public static uint cellSizeHeight = (1 << 10);

        /// <summary>
        /// One slot per grid cell, 1,048,576 in all, stored row by row: slot = CellY *
        /// cellSizeWidth + CellX. A null slot is empty.
        /// </summary>
        private static Cell[] arrayCell = new Cell[cellSizeWidth * cellSizeHeight];
        /// <summary>
        /// Per column, the Land cell with the lowest row index, filled at the end of Link.
        /// </summary>
        private static Cell[] arrayBottomCell = new Cell[cellSizeWidth];

        public Dictionary<ushort, Terrain> DicTerrain
        {
            get { return this.dicTerrain; }
        }

        /// <summary>
        /// Smallest and largest position X of any cell produced by the last LoadCell, converted
        /// back from CellX.
        /// </summary>
        public int MinX
        {
            get { return this.minX; }
        }

        public int MaxX
        {
            get { return this.maxX; }
        }

        /// <summary>
        /// Lowest minY among the non-vertical records; its terrain is bottomTerrain.
        /// </summary>
        public int BottomTerrainY
        {
            get { return this.bottomTerrinY; }
        }

        public static Cell[] CellArray
        {
            get { return Map.arrayCell; }
        }

        public static Cell[] BottomCellArray
        {
            get { return Map.arrayBottomCell; }
        }

        /// <summary>
        /// Set only after every step of Load has finished, so it names the last fully loaded map.
        /// </summary>
        public ushort Index
        {
            get;
            private set;
        }

        private int minX;
        private int maxX;

        private Terrain bottomTerrain;
        private int bottomTerrinY;

        private Dictionary<UInt16, Terrain> dicTerrain = new Dictionary<UInt16, Terrain>();

        /// <summary>
        /// Land cells pushed out of the grid by a later cell in the same slot;
        /// ReviseOverlapLandCell decides which one stays and then empties this list.
        /// </summary>
        private List<Cell> overlapLandCellList = new List<Cell>();

        public void Load(ushort index)
        {
            // Clear resets the shared grid and the terrains before the new map is built.
            this.Clear();

            LoadCell(index);
            LoadSlope(index);

            Link(index);

            this.Index = index;
        }

        /// <summary>
        /// Each table record describes one column span of a terrain, from maxY down to minY in
        /// position units, stepping 16 per cell. A terrain is created the first time its index
        /// appears and takes IsVertical from that record. Horizontal records give a Land cell at
        /// maxY and Block cells under it; vertical records give Vertical cells. Land and Vertical
        /// cells also go into their terrain's list in creation order, and Terrain.Get and
        /// Terrain.Link rely on that order.
        /// </summary>
        private void LoadCell(ushort index)
        {
            List<NTable.Map.Flyweight> find = NTable.Static.Map.Search(index);
            if (null == find)
            {
                Debug.LogError("Cannot find map. index:" + index);
            }

            Terrain terrain = null;
            // firstCell spans all records, so minX and maxX cover the whole map rather than one
            // record.
            bool firstCell = true;
            
            foreach (NTable.Map.Flyweight obj in find)
            {
                if (false == this.dicTerrain.ContainsKey(obj.terrainIndex))
                {
                    terrain = new Terrain(this);

                    terrain.Index = obj.terrainIndex;
                    terrain.IsVertical = obj.vertical;

                    this.dicTerrain.Add(obj.terrainIndex, terrain);
                }
                else
                {
                    terrain = this.dicTerrain[obj.terrainIndex];
                }

                // Only horizontal records compete for the bottom terrain. The first one seeds it,
                // and after that only a strictly lower minY replaces it, so ties keep the earlier
                // record.
                if (false == obj.vertical)
                {
                    if (null == this.bottomTerrain)
                    {
                        this.bottomTerrain = terrain;
                        this.bottomTerrinY = obj.minY;
                    }

                    if (obj.minY < this.bottomTerrinY)
                    {
                        this.bottomTerrain = terrain;
                        this.bottomTerrinY = obj.minY;
                    }
                }
                				
				// Set once the top Land cell of a horizontal record exists; vertical records never
				// set it.
				bool downJumpExist = false;	
                
                for (int y = obj.maxY; y >= obj.minY; y -= 16)
                {
                    // A horizontal record spanning 16 or less stops after its Land cell. Example:
                    // maxY 48, minY 32 makes y = 48 the Land cell; y = 32 would be a Block, but
                    // the loop breaks, so only one cell is made.
                    if (downJumpExist && ((obj.maxY - obj.minY) <= 16))
                    {
                        break;
                    }
                    
                    // cell 설정
                    Cell cell = new Cell();

                    // Vertical cells swap axes. y goes through ToCellX and becomes CellX, while
                    // obj.x goes through ToCellY and becomes CellY and Offset, so the slot is
                    // still CellY * width + CellX. A vertical cell never overwrites an occupied
                    // slot, though it still joins its terrain.
                    if (terrain.IsVertical)
                    {
                        short yIndex = Convert.ToCellX(y);
                        short xIndex = Convert.ToCellY(obj.x);

                        cell.Type = Cell.EType.Vertical;

                        cell.X = y;

                        cell.Terrain = terrain;
                        cell.Offset = xIndex;

                        cell.CellX = yIndex;
                        cell.CellY = xIndex;

                        uint cellArrayIndex = (uint)(xIndex * Map.cellSizeWidth + yIndex);

                        if (Map.arrayCell[cellArrayIndex] == null)
                        {
                            Map.arrayCell[cellArrayIndex] = cell;
                        }
                    }
                    else
                    {
                        short xIndex = Convert.ToCellX(obj.x);
                        short yIndex = Convert.ToCellY(y);

                        // The first cell of the record, at y = maxY, is its surface: a Land cell
                        // carrying the record's down-jump flag. All lower cells are Block.
                        if (downJumpExist == false)
                        {
                            cell.Type = Cell.EType.Land;
                            cell.DownJump = obj.downJump;
                            downJumpExist = true;
                        }
                        else
                        {
                            cell.Type = Cell.EType.Block;
                        }
                        
                        cell.Offset = xIndex;

                        cell.CellX = xIndex;
                        cell.CellY = yIndex;

                        cell.Y = y;

                        cell.Terrain = terrain;

                        uint cellArrayIndex = (uint)(yIndex * Map.cellSizeWidth + xIndex);

                        // Placement rules for horizontal cells: an empty slot takes the cell, a
                        // Block already there always stays, and any other occupant is replaced. A
                        // replaced Land cell is kept in overlapLandCellList so
                        // ReviseOverlapLandCell can restore it.
                        if (Map.arrayCell[cellArrayIndex] == null)
                        {
                            Map.arrayCell[cellArrayIndex] = cell;
                        }
                        else
                        {
                            if (Map.arrayCell[cellArrayIndex].Type != Cell.EType.Block)
                            {
                                if (Map.arrayCell[cellArrayIndex].Type == Cell.EType.Land)
                                {
                                    this.overlapLandCellList.Add(Map.arrayCell[cellArrayIndex]);
                                }

                                Map.arrayCell[cellArrayIndex] = cell;
                            }
                        }
                    }

                    // Block cells live only in the grid. Terrains list just their Land and
                    // Vertical cells, including cells whose slot kept another cell.
                    if (cell.Type != Cell.EType.Block)
                    {
                        terrain.AddCell(cell);
                    }

                    // Every generated cell counts toward the X range, including Block cells and
                    // cells that were not placed.
                    if (firstCell)
                    {
                        this.minX = (int)Convert.ToPositionX(cell.CellX);
                        this.maxX = (int)Convert.ToPositionX(cell.CellX);

                        firstCell = false;
                    }
                    else
                    {
                        if (this.minX > Convert.ToPositionX(cell.CellX))
                        {
                            this.minX = (int)Convert.ToPositionX(cell.CellX);
                        }

                        if (this.maxX < Convert.ToPositionX(cell.CellX))
                        {
                            this.maxX = (int)Convert.ToPositionX(cell.CellX);
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Turns each slope record of the map into Slope segments on its terrain, in record order.
        /// Record order defines chains: when a record's A equals the previous record's B, or its B
        /// equals the next record's A, that shared endpoint is left as it is so both segments still
        /// meet. The interpolation helpers snap free endpoints and may also add flat pieces to the
        /// terrain.
        /// </summary>
        private void LoadSlope(ushort index)
        {
            List<NTable.Map.FlyweightSlope> lstFlyweightSlope = NTable.Static.Map.SearchSlope(index);
            if (null == lstFlyweightSlope)
            {
                return;
            }

            Terrain terrain = null;

            for (int i = 0; i < lstFlyweightSlope.Count; ++i)
            {
                NTable.Map.FlyweightSlope fSlope = lstFlyweightSlope[i];
                
                try
                {
                    // Needs LoadCell to have created the terrain. The dictionary indexer throws
                    // for an unknown index, and the exception is logged.
                    terrain = this.dicTerrain[fSlope.terrainIndex];
                }
                catch (Exception exe)
                {
                    Crittercism.LogHandledException(exe);
                }
                
                Slope slope = new Slope();

                float lineSlope = ((float)fSlope.bY - (float)fSlope.aY) / ((float)fSlope.bX - (float)fSlope.aX);
                
                slope.aX = fSlope.aX;
                slope.aY = fSlope.aY;
                slope.bX = fSlope.bX;
                slope.bY = fSlope.bY;

                bool bInterpolate = true;
                if (i >= 1)
                {
                    NTable.Map.FlyweightSlope fOldSlope = lstFlyweightSlope[i - 1];
                    if (fSlope.aX == fOldSlope.bX && fSlope.aY == fOldSlope.bY)
                    {
                        bInterpolate = false;   
                    }
                }

                if (bInterpolate)
                {
                    this.InterpolateSlopePointA(ref slope, terrain);
                }

                bInterpolate = true;
                if (i < (lstFlyweightSlope.Count - 1))
                {
                    NTable.Map.FlyweightSlope fNewSlope = lstFlyweightSlope[i + 1];
                    if (fSlope.bX == fNewSlope.aX && fSlope.bY == fNewSlope.aY)
                    {
                        bInterpolate = false;   
                    }
                }

                if (bInterpolate)
                {
                    this.InterpolateSlopePointB(ref slope, terrain);
                }

                // slopeValue is computed after both endpoints may have moved, so it matches the
                // stored A and B that Terrain.InterpolateSlope uses. Example: A (0,0) and B
                // (20,15) give 0.75.
                slope.slopeValue = (float)(slope.bY - slope.aY) / (float)(slope.bX - slope.aX);

                // Add
                terrain.AddSlope(slope);
            }
        }

        /// <summary>
        /// When A is off a multiple of 16 in X, its Y is snapped down to a multiple of 16 for a
        /// rising line, or up to the next multiple for a falling one (a full 16 if already on one),
        /// and its X is recomputed on the line through B. Example: A (10,5), B (30,25) gives rate
        /// 1; aY becomes 0, xOffset = 25, aX = 5. A flat piece then runs from the left edge of A's
        /// 16-wide span to A, here (0,0) to (5,0). This piece is added even when A did not move,
        /// with zero length.
        /// </summary>
        private void InterpolateSlopePointA(ref Slope slope, Terrain terrain)
        {
            int xPos = slope.aX % 16;
            int yPos = slope.aY % 16;

            //고도를 기반으로 위치를 보간
            float rate = (float)(slope.bY - slope.aY) / (float)(slope.bX - slope.aX);

            if (0 != xPos)
            {
                if (rate > 0f)
                {
                    slope.aY -= yPos;
                }
                else if (rate < 0f)
                {
                    slope.aY += (16 - yPos);
                }

                // A flat segment has rate 0, so its X is kept as it is instead of being
                // recomputed by dividing by the rate.
                int xOffset = (0f != rate) ? (int)((float)(slope.bY - slope.aY) / rate) : (slope.bX - slope.aX);

                slope.aX = slope.bX - xOffset;
            }

            int xBlockPos = slope.aX % 16;

            Slope sideBlock = new Slope();

            sideBlock.aX = slope.aX - xBlockPos;
            sideBlock.aY = slope.aY;

            sideBlock.bX = slope.aX;
            sideBlock.bY = slope.aY;

            terrain.AddSlope(sideBlock);
        }

        /// <summary>
        /// Mirrors the A case for the end point. A B that is off the 16 grid in X has its Y raised
        /// to the next multiple of 16 for a rising line (a full 16 if already on one) or lowered to
        /// a multiple for a falling one, and its X is recomputed on the line through A. Example: A
        /// (0,0), B (20,15) gives rate 0.75; bY becomes 16, xOffset = (int)(-16 / 0.75) = -21, bX =
        /// 21, and the flat piece runs to (32,16). Unlike the A case, no piece is added when B
        /// already lies on the grid.
        /// </summary>
        private void InterpolateSlopePointB(ref Slope slope, Terrain terrain)
        {
            int xPos = slope.bX % 16;
            int yPos = slope.bY % 16;

            // 고도를 기반으로 위치를 보간
            float rate = (float)(slope.bY - slope.aY) / (float)(slope.bX - slope.aX);

            if (0 != xPos)
            {
                if (rate > 0f)
                {
                    slope.bY += (16 - yPos);
                }
                else if (rate < 0f)
                {
                    slope.bY -= yPos;
                }

                int xOffset = (0f != rate) ? (int)((float)(slope.aY - slope.bY) / rate) : (slope.aX - slope.bX);

                slope.bX = slope.aX - xOffset;

                // This is the offset of B inside its cell, so the flat piece runs from B to the
                // right edge of that cell.
                int xBlockPos = slope.bX % 16;

                Slope sideBlock = new Slope();

                sideBlock.aX = slope.bX;
                sideBlock.aY = slope.bY;
                
                // The final % 16 gives the piece zero length when B already sits on a cell edge
                // after snapping.
                sideBlock.bX = slope.bX + (16 - xBlockPos) % 16;
                sideBlock.bY = slope.bY;

                terrain.AddSlope(sideBlock);
            }
        }

        /// <summary>
        /// Runs after all cells and slopes exist. Each terrain first links its own neighbouring
        /// cells. Then every bottom-terrain cell gets filler cells in the empty slots of its
        /// column, from its own row down to the row of BottomTerrainY; these fillers belong to the
        /// bottom terrain but are not added to its list. Overlaps are settled next, and only then
        /// are Land cells chained per column, so each chain sees the final winner of every slot.
        /// </summary>
        private void Link(ushort index)
        {
            foreach (KeyValuePair<ushort, Terrain> kv in this.dicTerrain)
            {	
				kv.Value.Link();
			}

            foreach (Cell cell in this.bottomTerrain.ListCell)
            {
                // j walks from the cell's row down to the bottom row, and i stays fixed as the
                // lower bound. Example: a cell at row 10 with bottom row 6 fills rows 10 through 6
                // wherever a slot is empty.
                for (short i = Convert.ToCellY(this.bottomTerrinY), j = cell.CellY; i <= j; j--)
                {
                    int findIndex = j * (int)Map.cellSizeWidth + cell.CellX;
                    if (Map.CellArray[findIndex] == null)
                    {
                        Cell copyCell = new Cell();

                        copyCell.Offset = cell.CellX;

                        copyCell.CellX = cell.CellX;
                        copyCell.CellY = j;

                        copyCell.Y = (int)Convert.ToPositionY(j);

                        copyCell.Terrain = this.bottomTerrain;

                        Map.CellArray[findIndex] = copyCell;
                    }
                }
            }

            ReviseOverlapLandCell();

            // For each column, scans rows by rising index and chains consecutive Land cells: each
            // one gets Down set to the previous Land cell found and becomes that cell's Up. Other
            // cell types are skipped, so a Block between two Land cells does not break the chain.
            for (int i = 0; i < Map.cellSizeWidth; ++i)
            {
                Cell befTopCell = null;

                for (int j = 0; j < Map.cellSizeHeight; ++j)
                {
                    int cellIndex = i + (int)(Map.cellSizeWidth * j);
                    Cell cell = Map.CellArray[cellIndex];

                    if (null == cell)
                    {
                        continue;
                    }

                    if (cell.Type != Cell.EType.Land)
                    {
                        continue;
                    }

                    if (null != befTopCell)
                    {
                        befTopCell.Up = cell;
                    }

                    cell.Down = befTopCell;
                    befTopCell = cell;

                    // Only the first Land cell of a column has no Down, so the bottom array holds
                    // the lowest-index Land cell of each column.
                    if (null == Map.BottomCellArray[i])
                    {
                        if (null == cell.Down)
                        {
                            Map.BottomCellArray[i] = cell;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Chooses between each displaced Land cell and the cell now in its slot. Each is judged by
        /// the cells its own terrain's Get returns one column to either side. An empty slot gets
        /// the displaced cell back. If the current cell lacks a neighbour on either side, it stays;
        /// otherwise, if the displaced cell lacks one, it returns. Next, a current cell level with
        /// both its neighbours stays; failing that, a displaced cell level with both of its
        /// neighbours returns. In any other case the current cell stays.
        /// </summary>
        private void ReviseOverlapLandCell()
        {
            foreach (Cell overlapCell in this.overlapLandCellList)
            {
                int findIndex = overlapCell.CellY * (int)Map.cellSizeWidth + overlapCell.CellX;
                Cell cell = Map.CellArray[findIndex];

                if (null == cell)
                {
                    Map.CellArray[findIndex] = overlapCell;
                    continue;
                }

                // 지형상 연속한 셀인지 검사: 연속한 셀의 경우 로직 조건을 만족 시키지 못하기에 예외 처리
                Cell cellPrev = null;
                // Column 0 and the last column have no neighbour on one side, which counts as
                // missing.
                if (0 < cell.CellX)
                {
                    cellPrev = cell.Terrain.Get((short)(cell.CellX - 1));
                }

                Cell cellNext = null;
                if (Map.cellSizeWidth-1 > cell.CellX)
                {
                    cellNext = cell.Terrain.Get((short)(cell.CellX + 1));
                }

                if (null == cellPrev || null == cellNext)
                {
                    continue;
                }

                Cell overlapCellPrev = null;
                if (0 < overlapCell.CellX)
                {
                    overlapCellPrev = overlapCell.Terrain.Get((short)(overlapCell.CellX - 1));
                }

                Cell overlapCellNext = null;
                if (Map.cellSizeWidth-1 > overlapCell.CellX)
                {
                    overlapCellNext = overlapCell.Terrain.Get((short)(overlapCell.CellX + 1));
                }

                if (null == overlapCellPrev || null == overlapCellNext)
                {
                    Map.CellArray[findIndex] = overlapCell;
                    continue;
                }

                if (cell.CellY == cellPrev.CellY && cell.CellY == cellNext.CellY)
                {
                    continue;
                }

                if (overlapCell.CellY == overlapCellPrev.CellY && overlapCell.CellY == overlapCellNext.CellY)
                {
                    Map.CellArray[findIndex] = overlapCell;
                    continue;   
                }
            }

            this.overlapLandCellList.Clear();
        }

        /// <summary>
        /// Logs and returns null when the map has no terrain with that index.
        /// </summary>
        public Terrain Get(ushort index)
        {
            if (true == this.dicTerrain.ContainsKey(index))
            {
                return this.dicTerrain[index];
            }

            Debug.Log("Can not found TerrainIndex : " + index);

            return null;
        }

        /// <summary>
        /// Empties all 1,048,576 grid slots and, in the same loop, the cellSizeWidth slots of the
        /// bottom array. Terrains are emptied before the dictionary drops them. MinX, MaxX and
        /// BottomTerrainY are left as they are, because LoadCell reseeds them.
        /// </summary>
        public void Clear()
        {
            for (int i = 0; i < (Map.cellSizeWidth * Map.cellSizeHeight); ++i)
            {
                Map.CellArray[i] = null;

                if (i < Map.cellSizeWidth)
                {
                    Map.BottomCellArray[i] = null;
                }
            }
            
            foreach (KeyValuePair<UInt16, Terrain> kv in this.dicTerrain)
            {
                kv.Value.ClearCell();
                kv.Value.ClearSlope();
            }

            this.dicTerrain.Clear();
            this.bottomTerrain = null;
        }
    }
}
