/*
 * Groups the cells and slope segments of one terrain of a Map. Cells stay in the order
 * Map.LoadCell added them, and both lookups and Link depend on that order: Get expects ascending
 * CellX and GetVertical descending CellY. Link joins list-adjacent cells into Prev/Next chains,
 * Get and GetVertical find the cell covering a column or row, and InterpolateSlope gives the
 * ground height at a position from the first slope segment that covers it.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using System;

namespace NPhysics.NMatrix
{
    public class Terrain
    {
        public List<Cell> ListCell
        {
            get { return this.listCell; }
        }

        public List<Slope> ListSlope
        {
            get { return this.listSlope; }
        }

        public Map Map
        {
            get { return this.map; }
        }

        public UInt16 Index
        {
            get;
            set;
        }

        public bool IsVertical
        {
            get;
            set;
        }

        private Map map;

        private List<Cell> listCell = new List<Cell>();
        private List<Slope> listSlope = new List<Slope>();

        public Terrain(Map map)
        {
            this.map = map;
        }

        /// <summary>
        /// Only consecutive list entries whose Offset differs by exactly one are joined, so a gap
        /// in Offset breaks the chain. In horizontal terrains the later cell becomes Next of the
        /// earlier one. In vertical terrains Offset must drop by one, and the later cell becomes
        /// Prev of the earlier one.
        /// </summary>
        public void Link()
        {
            Cell befCell = null;

            if (this.IsVertical)
            {
                foreach (Cell cell in this.listCell)
                {
                    if (null != befCell && (befCell.Offset - 1) == cell.Offset)
                    {
                        befCell.Prev = cell;
                        cell.Next = befCell;
                    }

                    befCell = cell;
                }
            }
            else
            {
                foreach (Cell cell in this.listCell)
                {
                    if (null != befCell && (befCell.Offset + 1) == cell.Offset)
                    {
                        befCell.Next = cell;
                        cell.Prev = befCell;
                    }

                    befCell = cell;
                }
            }
        }

        public void AddCell(Cell cell) 
        {
            this.listCell.Add(cell);
        }
        
        public int GetBaseX()
        {
            return 0;
        }

        public int GetBaseY()
        {
            return 0;
        }
        
        public Link FirstLink()
        {
			return null;
        }
		
        public Link NextLink()
        {
            return null;
        }

        /// <summary>
        /// Returns the first listed cell whose CellY is at most cellY. Example: cells at CellY 9,
        /// 8, 5 give 9 for 12 and 5 for 7, while 4 lies below the last cell, so it is logged and
        /// null is returned. Throws on an empty list, as Last does.
        /// </summary>
        public Cell GetVertical(short cellY)
        {
            if (cellY < (this.listCell.Last().CellY))
            {
                Debug.LogError("Can not found CellY : " + cellY + " Terrain : " + this.Index + " World : " + this.Map.Index);
                return null;
            }

            Cell result = null;

            for (int i = 0; i < this.listCell.Count; ++i)
            {
                result = this.listCell[i];
                
                if (cellY >= result.CellY)
                {
                    if (i >= (this.listCell.Count - 1))
                    {
                        return result;
                    }

                    Cell nextCell = this.listCell[i + 1];

                    if (cellY > nextCell.CellY)
                    {
                        return result;
                    }
                }
            }

            return result;
        }
        
        /// <summary>
        /// Returns the cell whose CellX is at most cellX and below the next cell's CellX, so a
        /// column inside a gap maps to the cell before the gap. Example: cells at CellX 2, 3, 7
        /// give the 3 cell for 5, the 7 cell for 9, and null for 1. Throws on an empty list, as
        /// First does.
        /// </summary>
        public Cell Get(short cellX)
        {
            if (cellX < (this.listCell.First().CellX))
            {
                return null;
            }

            Cell result = null;

            for (int i = 0; i < this.listCell.Count; ++i)
            {
                result = this.listCell[i];
                
                if (cellX >= result.CellX)
                {
                    if (i >= (this.listCell.Count - 1))
                    {
                        return result;
                    }

                    Cell nextCell = this.listCell[i + 1];
                    if (cellX < nextCell.CellX)
                    {
                        return result;
                    }
                }
            }

            return result;
        }

        public void ClearCell()
        {
            this.listCell.Clear();
        }

        public void AddSlope(Slope slope)
        {
            listSlope.Add(slope);
        }

        public void ClearSlope()
        {
            listSlope.Clear();
        }

        /// <summary>
        /// The first segment in list order with aX &lt;= x &lt; bX decides the height; if none
        /// matches, the result is false with y = 0. Rising and falling lines both yield aY plus the
        /// rounded-up rise, the falling case reaching it through bY. Example: A (0,0), B (20,15),
        /// slope 0.75, x 5 gives ceil(3.75) = 4. A flat segment returns aY.
        /// </summary>
        public bool InterpolateSlope(int x, out int y)
        {
            y = 0;

            for (int i = 0; i < this.listSlope.Count; ++i)
            {
                Slope tSlope = this.listSlope[i];

                if (x < tSlope.aX || x >= tSlope.bX)
                {
                    continue;
                }

                if (tSlope.slopeValue > 0f)  
                {
                    y = (int)Mathf.Ceil(tSlope.slopeValue * (x - tSlope.aX));
                    y = y + tSlope.aY;
                    return true;
                }
                else if (tSlope.slopeValue < 0.0f)  
                {
                    y = (int)Mathf.Ceil(tSlope.slopeValue * (x - tSlope.aX) + (tSlope.aY - tSlope.bY));
                    y = y + tSlope.bY;
                    return true;
                }

                y = y + tSlope.aY;
                return true;
            }

            return false;
        }
    }
}
