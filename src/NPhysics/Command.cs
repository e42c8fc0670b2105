/*
 * Moves a walker over a grid of terrain cells: walking along horizontal terrain, climbing vertical
 * terrain, moving through the air with collision, flying freely, and looking up land cells. Every
 * walker method reads and rewrites the same walker state: Cell, Terrain, ColliderCell, Absolute
 * (map position) and Relative (position measured from the terrain base, plus jumpY). The
 * cell-level Walk, Climb and Air overloads only trace the grid and return where they stopped; the
 * walker-level overloads turn that result into pixel positions and store it. ResetWalk and
 * ResetClimb set Cell and clear ColliderCell before Walk or Climb, which need a non-null Terrain
 * and Cell. Air keeps a hit in ColliderCell between calls and lands on it on a later call.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace NPhysics
{
    namespace NMatrix
    {
        public class Command
        {
            public Command()
            {
            }

            /// <summary>
            /// 歩行の開始位置を再計算する.
            /// Terrain.Y の同期を取る.
            /// </summary>
            /// <param name="toX">To x.</param>

            public void ResetWalk(Walker walker, int toX, out int reviseX)
            {
                // Places the walker on horizontal terrain at toX. It takes the cell in toX's
                // column, or the terrain's first cell when that column has none, then sets Cell,
                // Absolute and Relative. reviseX returns the x that was actually used.
                short toCellX = NMatrix.Convert.ToCellX(toX);
                Terrain terrain = walker.Terrain;
                // On vertical or missing terrain the walker is left as it is, and reviseX returns
                // its current relative x.
                if (terrain == null || terrain.IsVertical)
                {
                    reviseX = (int)walker.Relative.x;
                    return;
                }
                Cell cell = terrain.Get(toCellX);

                reviseX = toX;

                if (cell == null)
                {
                    // This fallback needs ListCell to hold at least one cell. For example, if the
                    // first cell has CellX 3, the walker is put at x 48, the left edge of that
                    // cell.
                    cell = terrain.ListCell[0];
                    reviseX = (int)NMatrix.Convert.ToPositionX(cell.CellX);
                }
                walker.Cell = cell;
                // Clearing ColliderCell drops any landing target that Air recorded while the
                // walker was airborne.
                walker.ColliderCell = null;
                // The absolute y is the terrain base plus the cell's own height Y, so the walker
                // stands on the cell surface.
                walker.Absolute = new Coordinate.Absolute(terrain.GetBaseX() + reviseX, terrain.GetBaseY() + cell.Y); ;
                walker.Relative = new Coordinate.Relative(reviseX, 0, 0);

            }
            /// <summary>
            /// 歩行する。
            /// </summary>
            /// <param name="toX">To x.</param>

            public void Walk(Walker walker, float toX, out Output output)
            {
                // The requested x, truncated, is the default endPointNextOffset. It is replaced
                // only when the walk ends with EndPoint.
                output = new Output();
                output.endPointNextOffset = (int)toX;
                Cell fromCell = walker.Cell;
                // Both null checks log and return before the walker is touched, so Status keeps
                // its default value.
                if (walker.Terrain == null)
                {
                    int offsetX = -1;
                    if (fromCell != null)
                    {
                        offsetX = fromCell.Offset;
                    }
                    UnityEngine.Debug.LogError("Walk Fail : Terrain NULL / Cell : " + offsetX + " / toX : " + toX);
                    return;
                }
                if (fromCell == null)
                {
                    UnityEngine.Debug.LogError("Walk Fail : FromCell NULL/ Terrain : " + walker.Terrain.Index + " / toX : " + toX);
                    return;
                }
                // toX is cut to a whole number before the cell lookup, so a fractional target
                // falls into the column of its integer part.
                Result result = Walk(fromCell, (float)(int)toX);
                output.Status = result.status;
                float finalX;
                // Only a Goal result puts the walker exactly on the requested x. Any other status
                // stops it on an edge of the cell where the trace ended.
                if (result.status == EStatus.Enum.Goal)
                {
                    finalX = toX;
                }
                else
                {
                    // If the trace never left the start cell, the walker is pushed to that cell's
                    // edge in the direction of travel. With Offset 5, moving right gives 6*16-1 =
                    // 95 and moving left gives 5*16 = 80.
                    if (fromCell == result.toCell)
                    {

                        if (walker.Relative.x < toX)
                        {
                            finalX = NMatrix.Convert.ToPositionX((short)(result.toCell.Offset + 1)) - 1;
                        }
                        else
                        {
                            finalX = NMatrix.Convert.ToPositionX((result.toCell.Offset));
                        }


                    }
                    else
                    {

                        // After entering another cell, the walker stops on that cell's left edge
                        // whatever the direction. Offset 7 gives 112.
                        finalX = NMatrix.Convert.ToPositionX(result.toCell.Offset);


                    }
                }

                // For EndPoint, endPointNextOffset is the first pixel past the stop cell. With
                // Offset 7, moving right gives 128 and moving left gives 111.
                if (result.status == EStatus.Enum.EndPoint)
                {
                    if (walker.Relative.x < toX)
                    {
                        output.endPointNextOffset = (int)NMatrix.Convert.ToPositionX((short)(result.toCell.Offset + 1));
                    }
                    else
                    {
                        output.endPointNextOffset = (int)NMatrix.Convert.ToPositionX((result.toCell.Offset)) - 1;
                    }
                }
                {
                    // Once past the null checks, the cell and both positions are updated for every
                    // status, Block included.
                    walker.Cell = result.toCell;
                    walker.Absolute = new Coordinate.Absolute(walker.Terrain.GetBaseX() + finalX, walker.Terrain.GetBaseY() + result.toCell.Y);
                    walker.Relative = new Coordinate.Relative(finalX, 0F, 0F);
                }

            }
            /// <summary>
            ///  歩行する
            /// </summary>
			/// <returns>The walk.</returns>
			/// <param name="fromCell">移動の開始地点のセル</param>
			/// <param name="toX">目的地の X 値</param>

            public Result Walk(Cell fromCell, float toX)
            {
                // Follows the linked cells through Next or Prev toward the target column, one
                // neighbour at a time. A neighbour more than MaxClimbHeight above stops the trace
                // with Block. A neighbour more than MaxClimbHeight below, or the end of the list,
                // leaves the status as EndPoint. The returned cell is the last one stood on; the
                // neighbour that blocked or dropped is never entered.
                EStatus.Enum status = EStatus.Enum.EndPoint;

                Cell cell = fromCell;
                int MaxClimbHeight = 60;
                short offsetX = NMatrix.Convert.ToCellX(toX);
                // Only a strictly larger target column follows Next. An equal column goes to the
                // Prev branch and stops at once on the offset match.
                if (fromCell.Offset < offsetX)
                {
                    for (; cell.Next != null; cell = cell.Next)
                    {
                        if (cell.Offset == offsetX)
                            break;
                        // For example, with the current cell at Y 100, a next cell at Y 170 is
                        // above 160 and blocks. A next cell at Y 30 is below 40 and ends the
                        // trace.
                        if (cell.Next.Y > cell.Y + MaxClimbHeight)
                        {
                            status = EStatus.Enum.Block;
                            break;
                        }
                        if (cell.Next.Y < cell.Y - MaxClimbHeight)
                        {
                            break;
                        }
                    }
                }
                else
                {
                    for (; cell.Prev != null; cell = cell.Prev)
                    {
                        if (cell.Offset == offsetX)
                            break;
                        if (cell.Prev.Y > cell.Y + MaxClimbHeight)
                        {
                            status = EStatus.Enum.Block;
                            break;
                        }
                        if (cell.Prev.Y < cell.Y - MaxClimbHeight)
                        {
                            break;
                        }
                    }
                }
                // Goal is decided after the loop, so reaching the target on the last linked cell
                // still counts. A Block break always happens on a cell that has already failed the
                // offset test.
                if (cell.Offset == offsetX)
                {
                    status = EStatus.Enum.Goal;
                }
                return new Result(cell, status);
            }

            /// <summary>
            /// 登る開始位置を再計算する.
            /// Terrain.X の同期を取る.
            /// </summary>
            /// <param name="toY">To y.</param>

            public void ResetClimb(Walker walker, int toY, out int reviseY)
            {
                // The vertical counterpart of ResetWalk. It finds the cell by row through
                // GetVertical and falls back to the first cell at row bottom CellY*16. The
                // walker's x is fixed to the cell's X column.
                short toCellY = NMatrix.Convert.ToCellY(toY);
                Terrain terrain = walker.Terrain;
                // On horizontal or missing terrain the walker is left as it is, and reviseY
                // returns its current relative y.
                if (terrain == null || terrain.IsVertical == false)
                {
                    reviseY = (int)walker.Relative.y;
                    return;
                }
                Cell cell = terrain.GetVertical(toCellY);

                reviseY = toY;

                if (cell == null)
                {
                    cell = terrain.ListCell[0];
                    reviseY = (int)NMatrix.Convert.ToPositionY(cell.CellY);
                }
                walker.Cell = cell;
                walker.ColliderCell = null;
                walker.Absolute = new Coordinate.Absolute(terrain.GetBaseX() + cell.X, terrain.GetBaseY() + reviseY); ;
                walker.Relative = new Coordinate.Relative(0, reviseY, 0);


            }

            /// <summary>
            /// 登る
            /// </summary>
            /// <param name="toY">To y.</param>

            public void Climb(Walker walker, float toY, out Output output)
            {                
                // Unlike the walking overload, endPointNextOffset is not preset to the target
                // here. It is only set when the result is EndPoint.
                output = new Output();
                Cell fromCell = walker.Cell;
                Terrain terrain = walker.Terrain;
                if (terrain == null)
                {
                    int offsetX = -1;
                    if (fromCell != null)
                    {
                        offsetX = fromCell.Offset;
                    }
                    UnityEngine.Debug.LogError("Climb Fail : Terrain NULL / Cell : " + offsetX + " / toY : " + toY);
                    return;
                }
                if (fromCell == null)
                {
                    UnityEngine.Debug.LogError("Climb Fail : FromCell NULL / Terrain : " + terrain.Index + " / toY : " + toY);
                    return;
                }
                // toY is passed without the integer truncation that Walk applies to x.
                Result result = Climb(fromCell, toY);
                output.Status = result.status;
                float finalY;
                if (result.status == EStatus.Enum.Goal)
                {
                    finalY = toY;
                }
                else
                {
                    // A trace that stays in the start cell keeps the current relative y. Reaching
                    // another cell moves the walker to that cell's bottom edge, Offset*16.
                    if (fromCell == result.toCell)
                    {
                        finalY = walker.Relative.y;
                    }
                    else
                    {
                        finalY = NMatrix.Convert.ToPositionY(result.toCell.Offset);
                    }
                }

                // The same rule as walking, along y. Moving up with Offset 4 gives 80; moving down
                // gives 63.
                if (result.status == EStatus.Enum.EndPoint)
                {
                    if (walker.Relative.y < toY)
                    {
                        output.endPointNextOffset = (int)NMatrix.Convert.ToPositionY((short)(result.toCell.Offset + 1));
                    }
                    else
                    {
                        output.endPointNextOffset = (int)NMatrix.Convert.ToPositionY((result.toCell.Offset)) - 1;
                    }
                }
                {
                    walker.Cell = result.toCell;
                    // The absolute x stays on the cell's column, and only y follows the climb.
                    walker.Absolute = new Coordinate.Absolute(terrain.GetBaseX() + result.toCell.X, terrain.GetBaseY() + finalY);
                    walker.Relative = new Coordinate.Relative(0f, finalY, 0F);
                }
            }

            /// <summary>
            /// 登る
            /// </summary>
            /// <returns>The climb.</returns>
            /// <param name="fromCell">From cell.</param>
            /// <param name="toY">To y.</param>

            public Result Climb(Cell fromCell, float toY)
            {
                // Status starts as Goal and there is no height limit or Block case. The trace only
                // follows links until the offset matches.
                EStatus.Enum status = EStatus.Enum.Goal;

                Cell cell = fromCell;

                short offsetY = NMatrix.Convert.ToCellY(toY);
                if (fromCell.Offset < offsetY)
                {
                    for (; cell.Next != null; cell = cell.Next)
                    {
                        if (cell.Offset == offsetY)
                            break;
                    }
                    // When moving up, ending on the last linked cell always gives EndPoint, even
                    // when that cell is the target. The loop never tests the last cell's offset,
                    // and the check below only turns a result into EndPoint, never into Goal.
                    if( cell.Next == null ){
                        status = EStatus.Enum.EndPoint ;
                    }
                }
                else
                {
                    for (; cell.Prev != null; cell = cell.Prev)
                    {
                        if (cell.Offset == offsetY)
                            break;
                    }
                }
                // Any stop short of the target row gives EndPoint. When moving down, this is the
                // only place where a miss is detected.
                if (cell.Offset != offsetY)
                {
                    status = EStatus.Enum.EndPoint;
                }
                return new Result(cell, status);
            }

            /// <summary>
            /// 地形と今の座標を同期させる
            /// </summary>
            /// <param name="walker">Walker.</param>

            public void ReviseRelative(Walker walker)
            {
                // Rebuilds Relative from Absolute and the current cell, so Terrain and Cell must
                // both be set. On horizontal terrain, y is the height above the cell surface. On
                // vertical terrain, x is the offset from the cell's column.
                float localX, localY;
                //位置の修正
                if (walker.Terrain.IsVertical)
                {
                    localX = walker.Absolute.x - walker.Cell.X - walker.Terrain.GetBaseX();
                    localY = walker.Absolute.y - walker.Terrain.GetBaseY();
                }
                else
                {
                    localX = walker.Absolute.x - walker.Terrain.GetBaseX();
                    localY = walker.Absolute.y - walker.Cell.Y - walker.Terrain.GetBaseY();
                }

                // jumpY is measured from the bottom of the cell's row. Absolute y 200 on CellY 10
                // gives 200-160 = 40.
                float JumpY = walker.Absolute.y - NMatrix.Convert.ToPositionY(walker.Cell.CellY);

                walker.Relative = new Coordinate.Relative(localX, localY, JumpY);
            }

            /// <summary>
            /// 空中にいる.
            /// </summary>
            /// <param name="toX">To x.</param>

            public void ResetAir(Walker walker, int toX, int toZ, int jumpY)
            {
                // Puts the walker in the air at relative toX and jumpY above its cell. Without a
                // Terrain or Cell, Absolute becomes (0,0) while Relative still takes toX and
                // jumpY.
                Terrain terrain = walker.Terrain;
                int x = 0;
                int y = 0;
                if (terrain != null && walker.Cell != null)
                {
                    if (terrain.IsVertical)
                    {
                        x = terrain.GetBaseX() + walker.Cell.X + toX;
                        // On vertical terrain, y comes from the cell's row (Offset*16) plus jumpY,
                        // with no terrain base Y added.
                        y = (int)NMatrix.Convert.ToPositionY(walker.Cell.Offset) + jumpY;
                        // x is clamped into the map's MinX..MaxX range, and toX is recomputed so
                        // that Relative matches the clamped x.
                        if (x < walker.Terrain.Map.MinX)
                        {
                            x = walker.Terrain.Map.MinX;
                            toX = x - terrain.GetBaseX() - walker.Cell.X;
                        }
                        else if (x > walker.Terrain.Map.MaxX)
                        {
                            x = walker.Terrain.Map.MaxX;
                            toX = x - terrain.GetBaseX() - walker.Cell.X;
                        }
                    }
                    else
                    {
                        // For example, with base 100 and toX -150, x is -50. If MinX is 0, x
                        // becomes 0 and toX becomes -100.
                        x = terrain.GetBaseX() + toX;
                        y = terrain.GetBaseY() + walker.Cell.Y + jumpY;
                        if (x < walker.Terrain.Map.MinX)
                        {
                            x = walker.Terrain.Map.MinX;
                            toX = x - terrain.GetBaseX();
                        }
                        if (x > walker.Terrain.Map.MaxX)
                        {
                            x = walker.Terrain.Map.MaxX;
                            toX = x - terrain.GetBaseX();
                        }
                    }
                }
                walker.Absolute = new Coordinate.Absolute(x, y);
                // Relative y is carried over unchanged, and ColliderCell is cleared so the next
                // Air call starts without a landing target.
                walker.Relative = new Coordinate.Relative(toX, walker.Relative.y, jumpY);
                walker.ColliderCell = null;
            }

            /// <summary>
            /// 空中にいる.
            /// </summary>
            /// <param name="toX">To x.</param>
            /// <param name="skipEqualTerrain">If set to <c>true</c> skip equal terrain.</param>
            /// <param name="isLand">Out is land.</param>
            public void Air(Walker walker, float toX, float jumpY, bool skipEqualTerrain, out bool isLand, out ushort terrainIndex)
            {
                // Moves the walker one step through the air and needs a non-null Terrain and Cell.
                // It builds the target point the same way ResetAir does, then sweeps the grid from
                // Absolute to that point. There are three outcomes: land on a recorded collider
                // cell, land on the column's bottom cell, or keep flying. isLand and terrainIndex
                // report a landing.
                isLand = false;
                terrainIndex = 0;
                float x = 0;
                float y = 0;
                if (walker.Terrain.IsVertical)
                {
                    x = walker.Terrain.GetBaseX() + walker.Cell.X + toX;
                    y = NMatrix.Convert.ToPositionY(walker.Cell.Offset) + jumpY;

                    if (x < walker.Terrain.Map.MinX)
                    {
                        toX = walker.Terrain.Map.MinX - walker.Terrain.GetBaseX() - walker.Cell.X;
                        x = walker.Terrain.Map.MinX;
                    }
                    if (x > walker.Terrain.Map.MaxX)
                    {
                        toX = walker.Terrain.Map.MaxX - walker.Terrain.GetBaseX() - walker.Cell.X;
                        x = walker.Terrain.Map.MaxX;
                    }
                }
                else
                {
                    x = walker.Terrain.GetBaseX() + toX;
                    y = walker.Terrain.GetBaseY() + walker.Cell.Y + jumpY;
                    if (x < walker.Terrain.Map.MinX)
                    {
                        toX = walker.Terrain.Map.MinX - walker.Terrain.GetBaseX();
                        x = walker.Terrain.Map.MinX;
                    }
                    if (x > walker.Terrain.Map.MaxX)
                    {
                        toX = walker.Terrain.Map.MaxX - walker.Terrain.GetBaseX();
                        x = walker.Terrain.Map.MaxX;
                    }
                }

                float destX;
                // The sweep can pull x back at Block cells, and toX is shifted by the same amount.
                // For example, x 200 with destX 175 lowers toX by 25.
                Cell land = Air(skipEqualTerrain, walker.Absolute.x, walker.Absolute.y, x, y, walker.ColliderCell, walker.SkipLandCell, out destX);
                if (x != destX)
                {
                    toX += destX - x;
                    x = destX;
                }
                // The first hit is only recorded, and the walker does not land yet. If the target
                // y is below the hit cell's surface, y is raised to that surface.
                if (walker.ColliderCell == null)
                {
                    walker.ColliderCell = land;

                    if (land != null)
                    {
                        if (land.Terrain.GetBaseY() + land.Y > y)
                        {
                            y = land.Terrain.GetBaseY() + land.Y;
                        }
                    }
                }
                else if (walker.ColliderCell != land)
                {
                    // A recorded collider now differs from this step's hit (null included), so the
                    // walker lands on the recorded collider. The vertical step toward the collider
                    // height is capped by this step's own vertical travel.
                    float heightY = walker.Terrain.GetBaseY() + walker.ColliderCell.Y;
                    float distY = y - walker.Absolute.y;
                    float stepY = heightY - walker.Absolute.y;
                    if (Mathf.Abs(stepY) > Mathf.Abs(distY))
                    {
                        stepY = distY;
                    }
                    float distX = x - walker.Absolute.x;
                    float stepX = 0;
                    if (distY != 0)
                    {
                        // x moves in proportion to the vertical step. From (100,200) toward
                        // (140,150) with heightY 180: distY -50, stepY -20, distX 40, so stepX is
                        // 16 and destX2 is 116.
                        stepX = (stepY * distX) / distY;
                    }
                    float destX2 = walker.Absolute.x + stepX;
                    // destX2 is clamped into the collider cell's 16-pixel span, posX through
                    // posX+15.
                    float posX = NMatrix.Convert.ToPositionX(walker.ColliderCell.CellX);
                    if (destX2 < posX)
                    {
                        destX2 = posX;
                    }

                    if (destX2 >= posX + 16)
                    {
                        destX2 = posX + 16 - 1;
                    }

                    // While still above the collider height (unless skipEqualTerrain), the walker
                    // keeps falling and ColliderCell stays recorded for the next call.
                    if (!skipEqualTerrain && y > heightY)
                    {
                        float distX2 = destX2 - walker.Terrain.GetBaseX();
                        if (walker.Terrain.IsVertical)
                        {
                            distX2 -= walker.Cell.X;
                        }
                        walker.Absolute = new Coordinate.Absolute(destX2, y);
                        walker.Relative = new Coordinate.Relative(distX2, 0, jumpY);
                        return;
                    }

                    // Landing puts y on the collider height, switches Cell and clears
                    // ColliderCell. walker.Terrain is not changed here; terrainIndex reports the
                    // terrain that was landed on.
                    walker.Absolute = new Coordinate.Absolute(destX2, heightY);
                    walker.Relative = new Coordinate.Relative(destX2 - walker.Terrain.GetBaseX(), 0, 0);

                    walker.Cell = walker.ColliderCell;
                    isLand = true;
                    terrainIndex = walker.ColliderCell.Terrain.Index;
                    walker.ColliderCell = null;
                    return;
                }

                // Indexes are clamped to the grid before the per-column BottomCellArray lookup.
                short bottomCellX = (short)Mathf.Min((Map.cellSizeWidth - 1), Mathf.Max(0, NMatrix.Convert.ToCellX(x)));
                short bottomCellY = (short)Mathf.Min((Map.cellSizeHeight - 1), Mathf.Max(0, NMatrix.Convert.ToCellY(y)));
                Cell bottomCell = Map.BottomCellArray[bottomCellX];
                // If the target row is below the column's bottom cell, the walker lands on that
                // cell's top-left pixel corner. A column with no bottom cell also lands, back on
                // the current cell.
                if (bottomCell == null || bottomCell.CellY > bottomCellY)
                {
                    Cell currentCell = walker.Cell;
                    if (bottomCell != null)
                    {
                        currentCell = bottomCell;
                    }

                    {
                        isLand = true;
                        terrainIndex = currentCell.Terrain.Index;
                    }
                    walker.ColliderCell = null;
                    walker.Cell = currentCell;
                    float posX = NMatrix.Convert.ToPositionX(currentCell.CellX);
                    float posY = NMatrix.Convert.ToPositionY(currentCell.CellY);
                    walker.Absolute = new Coordinate.Absolute(posX, posY);
                    walker.Relative = new Coordinate.Relative(walker.Absolute.x - currentCell.Terrain.GetBaseX(), 0, 0);
                    return;
                }

                // No landing happened, so the walker flies to the target. Relative y is kept, and
                // the new jumpY is stored.
                walker.Absolute = new Coordinate.Absolute(x, y);
                walker.Relative = new Coordinate.Relative(toX, walker.Relative.y, jumpY);
            }

            /// <summary>
            /// 空中にいる。
            /// </summary>
            /// <returns>The air.</returns>
            /// <param name="skipEqualTerrain">If set to <c>true</c> skip equal terrain.</param>
            /// <param name="fromX">From x.</param>
            /// <param name="fromY">From y.</param>
            /// <param name="toX">To x.</param>
            /// <param name="toY">To y.</param>

            public Cell Air(bool skipEqualTerrain, float fromX, float fromY, float toX, float toY, Cell colliderLandCell, Cell skipLandCell, out float destX)
            {
                // Sweeps grid cells from the start point to the target, column by column. In each
                // column it scans every row from the previous column's end row to the row
                // interpolated for this column. It returns the first Land cell hit. destX starts
                // at fromX, is pulled back by Block cells, and becomes toX when nothing is met.
                destX = fromX;
                short toCellX = NMatrix.Convert.ToCellX(toX);
                short toCellY = NMatrix.Convert.ToCellY(toY);
                short min = 0;
                short max = (short)Map.cellSizeWidth;
                toCellX = Math.Max(toCellX, min);
                toCellX = Math.Min(toCellX, max);
                toCellY = Math.Max(toCellY, min);
                // The Y index is clamped to the last row of the grid.
                toCellY = Math.Min(toCellY, (short)(Map.cellSizeHeight - 1));

                short offsetX = NMatrix.Convert.ToCellX(fromX);
                short offsetY = NMatrix.Convert.ToCellY(fromY);
                // A start outside the grid returns null with destX still equal to fromX.
                if (offsetX < 0 || offsetY < 0 || offsetX > Map.cellSizeWidth || offsetY > Map.cellSizeHeight)
                {
                    return null;
                }
                int stepX = 1;
                int stepY = 1;

                short distX = (short)(toCellX - offsetX);
                short distY = (short)(toCellY - offsetY);
                float deltaX = toX - fromX;
                float deltaY = toY - fromY;
                // The distances are made non-negative, and stepX and stepY carry the direction.
                // The direction comes from the float deltas, so motion inside one cell still has a
                // sign.
                if (deltaX < 0)
                {
                    distX = (short)(offsetX - toCellX);
                    stepX = -1;
                }

                if (deltaY < 0)
                {
                    distY = (short)(offsetY - toCellY);
                    stepY = -1;
                }
                int beginX = offsetX;
                int beginY = offsetY;


                Cell HitCell = null;
                short blockCount = 0;
                for (short y = 0; y <= distX; y++)
                {
                    // y は X  :  distY は　Y
                    int tstepY = distY * (y + 1) / (distX+1);
                    if (tstepY > distY)
                    {
                        tstepY = distY;
                    }
                    if (distX == 0)
                    {
                        tstepY = distY;
                    }
                    // Each Block hit so far holds x back by one column. For example, with offsetX
                    // 5 moving right, a block at tgtX 6 makes the next column 6 again.
                    int tgtX = offsetX + (y - blockCount) * stepX;
                    int tgtY = offsetY + tstepY * stepY;

                    bool blockHit = false;
                    // The scan is inclusive at both ends, so the row shared with the previous
                    // column is checked again.
                    for (int i = 0; i <= Mathf.Abs(tgtY - beginY); i++)
                    {
                        int curY = beginY + i * stepY;
                        int curX = tgtX;
                        int index = curY * (int)Map.cellSizeWidth + curX;
                        Cell curCell = Map.CellArray[index];

                        // Once a collider is recorded, the first scanned cell that is not that
                        // collider is returned at once. That cell may be null, which gives a null
                        // result.
                        if (colliderLandCell != null)
                        {
                            if (curCell != colliderLandCell)
                            {
                                return curCell;
                            }
                        }
                        else
                        {
                            if (curCell != null)
                            {
                                // A Block cell only sets a flag, and the scan continues down the
                                // column, so a Land cell past it can still be hit.
                                if (curCell.Type == Cell.EType.Block)
                                {
                                    blockHit = true;
                                }

                                if (curCell.Type == Cell.EType.Land)
                                {
                                    // skipEqualTerrain ignores every Land cell. skipLandCell
                                    // ignores itself and any land whose height Y is not below its
                                    // own.
                                    if (skipEqualTerrain)
                                    {
                                        continue;
                                    }
                                    if (skipLandCell != null)
                                    {
                                        if (skipLandCell == curCell)
                                        {
                                            continue;
                                        }

                                        if (skipLandCell.Y <= curCell.Y)
                                        {
                                            continue;
                                        }
                                    }
                                    HitCell = curCell;
                                    break;
                                }
                            }
                        }
                    }
                    if (blockHit)
                    {
                        blockCount++;
                        if (stepX > 0)
                        {
                            // Moving right, destX becomes the pixel before the blocked column, and
                            // the largest value is kept. Moving left, it becomes the pixel after
                            // the column, and the smallest is kept. With tgtX 10 these are 159 and
                            // 176.
                            float blockX = NMatrix.Convert.ToPositionX((short)tgtX) - 1;
                            if (blockX > destX)
                            {
                                destX = blockX;
                            }
                        }
                        else
                        {
                            float blockX = NMatrix.Convert.ToPositionX((short)tgtX) + 16;
                            if (blockX < destX)
                            {
                                destX = blockX;
                            }
                        }
                    }
                    if (HitCell != null)
                    {
                        // A land hit sets destX to the hit column's far edge, capped at toX. With
                        // tgtX 10 moving right and toX 170, this is min(175,170) = 170.
                        if (stepX > 0)
                        {
                            float hitX = NMatrix.Convert.ToPositionX((short)tgtX) + 16 - 1;
                            destX = Math.Min(hitX, toX);
                        }
                        else
                        {
                            float hitX = NMatrix.Convert.ToPositionX((short)tgtX);
                            destX = Math.Max(hitX, toX);
                        }
                        break;
                    }
                    // The next column's scan starts at the row where this column ended.
                    beginY = tgtY;
                }

                if (blockCount == 0 && HitCell == null)
                {
                    destX = toX;
                }
                return HitCell;
            }

            /// <summary>
            /// 落下の際に位置情報を再計算する.
            /// </summary>
            /// <returns>The fly.</returns>
            /// <param name="toX">To x.</param>
            /// <param name="toY">To y.</param>

            public Terrain ResetFly(Walker walker, float toX, float toY)
            {
                // Looks for land in toX's column between row 0 and toY's row, on the current
                // terrain first and then anywhere in the grid. It moves walker.Terrain to that
                // cell's terrain. It returns null and leaves the walker unchanged when nothing is
                // found, and walker.Terrain must already be set.
                Cell cell = FindLandCell(walker, (int)toX, 0, (int)toY, true);
                if (cell == null)
                {
                    return null;
                }

                walker.Cell = cell;
                walker.Terrain = cell.Terrain;
                float localX = toX - cell.Terrain.GetBaseX();
                float localY = toY - cell.Terrain.GetBaseY();
                // jumpY is the height above the found cell's row bottom, floored at 0. For
                // example, toY 200 on CellY 10 gives 40.
                float jumpY = Math.Max(0, toY - NMatrix.Convert.ToPositionY(cell.CellY));

                walker.Absolute = new Coordinate.Absolute(toX, toY);
                walker.Relative = new Coordinate.Relative(localX, localY, jumpY);

                return cell.Terrain;
            }

            /// <summary>
            /// Sets both positions directly, with no collision, cell change or jumpY, so
            /// walker.Terrain must be set.
            /// </summary>
            public void Fly(Walker walker, float toX, float toY)
            {
                walker.Absolute = new Coordinate.Absolute(toX, toY);
                walker.Relative = new Coordinate.Relative(toX - walker.Terrain.GetBaseX(), toY - walker.Terrain.GetBaseY(), 0);
            }
            /// <summary>
            /// 指定 x y 付近の walk 可能なセルを検索する
            /// </summary>
            /// <returns>The land cell.</returns>
            /// <param name="x">The x coordinate.</param>
            /// <param name="y">The y coordinate.</param>


            public Cell SearchLandCell(float x, float y)
            {
                // Returns whatever cell fills the grid square under (x,y), of any type, or null
                // for an empty square.
                short destX = NMatrix.Convert.ToCellX(x);
                short destY = NMatrix.Convert.ToCellY(y);

                // Indexes outside 0..size-1 return null. In-range
                // indexes are 0..size-1.
                if (destX < 0 || destY < 0 || destX >= Map.cellSizeWidth || destY >= Map.cellSizeHeight)
                {
                    return null;
                }

                // CellArray is row-major: row times width plus column.
                int destIndex = destY * (int)Map.cellSizeWidth + destX;

                return Map.CellArray[destIndex];
            }

            public float ToHeight(Walker walker, float x, float y)
            {
                // Returns the height above the land found under (x,y), floored at 0. Without a
                // terrain or a land cell, it returns the walker's current relative y.
                float pHeight = walker.Relative.y;
                if (walker.Terrain == null)
                {
                    return pHeight;
                }

                Cell landCell = FindLandCell(walker, (int)x, 0, (int)y, true);
                if (landCell == null)
                {
                    return pHeight;
                }

                pHeight = System.Math.Max(0, y - NMatrix.Convert.ToPositionY(landCell.CellY));

                return pHeight;
            }

            public bool FindY(Terrain terrain, int x, out int y)
            {
                // Returns the Y of the first listed cell in x's column. It returns false, with y
                // 0, when no cell matches.
                y = 0;
                int findX = NMatrix.Convert.ToCellX(x);
                foreach (Cell cell in terrain.ListCell)
                {
                    if (cell.CellX == findX)
                    {
                        y = cell.Y;
                        return true;
                    }
                }
                return false;
            }

            public bool FindX(Terrain terrain, out int x)
            {
                // Only the first listed cell is read. An empty list returns false with x 0.
                x = 0;
                foreach (Cell cell in terrain.ListCell)
                {
                    x = cell.X;
                    return true;
                }
                return false;
            }

            public void FindRectCell(float fromX, float fromY, float toX, float toY, out Dictionary<Terrain, List<Cell>> cellTree)
            {
                // Gathers every Land cell in the grid rectangle spanned by the two points, grouped
                // by the cell's Terrain. Each list is filled column by column, from the from
                // corner toward the to corner.
                cellTree = new Dictionary<Terrain, List<Cell>>();

                int dirX = 1;
                if (fromX > toX)
                {
                    dirX = -1;
                }
                int dirY = 1;
                if (fromY > toY)
                {
                    dirY = -1;
                }

                short offsetX = NMatrix.Convert.ToCellX(fromX);
                short destX = NMatrix.Convert.ToCellX(toX);
                short offsetY = NMatrix.Convert.ToCellY(fromY);
                short destY = NMatrix.Convert.ToCellY(toY);
                // Both corners are clamped into the grid, so a rectangle partly outside the map
                // still scans its inside part.
                if (0 > offsetX)
                {
                    offsetX = 0;
                }
                if (Map.cellSizeWidth <= offsetX)
                {
                    offsetX = (short)(Map.cellSizeWidth - 1);

                }


                if (0 > destX)
                {
                    destX = 0;
                }

                if (Map.cellSizeWidth <= destX)
                {
                    destX = (short)(Map.cellSizeWidth - 1);
                }

                if (0 > offsetY)
                {
                    offsetY = 0;
                }
                if (Map.cellSizeHeight <= offsetY)
                {
                    offsetY = (short)(Map.cellSizeHeight - 1);
                }

                if (0 > destY)
                {
                    destY = 0;
                }
                if (Map.cellSizeHeight <= destY)
                {
                    destY = (short)(Map.cellSizeHeight - 1);
                }
                int offsetDistX = Math.Abs(destX - offsetX);
                int offsetDistY = Math.Abs(destY - offsetY);

                for (int i = 0; i <= offsetDistX; i++)
                {
                    for (int j = 0; j <= offsetDistY; j++)
                    {
                        {
                            int index = (int)(offsetX + i * dirX + Map.cellSizeWidth * (offsetY + j * dirY));
                            Cell cell = Map.CellArray[index];
                            if (cell != null)
                            {
                                if (cell.Type == Cell.EType.Land)
                                {
                                    List<Cell> listCell = null;
                                    if (!cellTree.TryGetValue(cell.Terrain, out listCell))
                                    {
                                        listCell = new List<Cell>();
                                        cellTree.Add(cell.Terrain, listCell);
                                    }
                                    listCell.Add(cell);
                                }
                            }

                        }
                    }
                }
            }

            public Cell FindFarLandCell(Walker walker, float fromX, float fromY, float toX, float toY, bool isHorizontal, bool isVertical, bool isJumping)
            {

                // Looks for land as far as possible toward (toX,toY). When not jumping, it first
                // tries walking or climbing on the current terrain and returns the goal cell.
                // Otherwise it scans the clamped rectangle starting from the to corner, so the
                // farthest column wins first, then the farthest row.
                int dirX = 1;
                if (fromX > toX)
                {
                    dirX = -1;
                }
                int dirY = 1;
                if (fromY > toY)
                {
                    dirY = -1;
                }

                short offsetX = NMatrix.Convert.ToCellX(fromX);
                short destX = NMatrix.Convert.ToCellX(toX);

                short offsetY = NMatrix.Convert.ToCellY(fromY);
                short destY = NMatrix.Convert.ToCellY(toY);

                if (0 > offsetX)
                {
                    offsetX = 0;
                }
                if (Map.cellSizeWidth <= offsetX)
                {
                    offsetX = (short)(Map.cellSizeWidth - 1);
                }


                if (0 > destX)
                {
                    destX = 0;
                }

                if (Map.cellSizeWidth <= destX)
                {
                    destX = (short)(Map.cellSizeWidth - 1);
                }

                if (0 > offsetY)
                {
                    offsetY = 0;
                }
                if (Map.cellSizeHeight <= offsetY)
                {
                    offsetY = (short)(Map.cellSizeHeight - 1);
                }

                if (0 > destY)
                {
                    destY = 0;
                }
                if (Map.cellSizeHeight <= destY)
                {
                    destY = (short)(Map.cellSizeHeight - 1);
                }
                int offsetDistX = Math.Abs(destX - offsetX);
                int offsetDistY = Math.Abs(destY - offsetY);

                if (isHorizontal)
                {
                    if (!walker.Terrain.IsVertical && !isJumping)
                    {
                        Cell fromCell = walker.Cell;
                        // The same integer truncation of toX as the walking overload uses, so both
                        // reach the same goal column.
                        Result rt = Walk(fromCell, (float)(int)toX);

                        if (rt.status == EStatus.Enum.Goal)
                        {
                            return rt.toCell;
                        }
                    }
                }

                if (isVertical)
                {
                    if (walker.Terrain.IsVertical && !isJumping)
                    {
                        Cell fromCell = walker.Cell;
                        Result rt = Climb(fromCell, toY);
                        if (rt.status == EStatus.Enum.Goal)
                        {
                            return rt.toCell;
                        }
                    }
                }

                // Scanning backwards from the destination corner makes the first Land cell found
                // the one farthest from the start.
                for (int i = offsetDistX; i >= 0; i--)
                {
                    for (int j = offsetDistY; j >= 0; j--)
                    {
                        int index = (int)(offsetX + i * dirX + Map.cellSizeWidth * (offsetY + j * dirY));
                        Cell cell = Map.CellArray[index];
                        if (cell != null)
                        {
                            if (cell.Type == Cell.EType.Land)
                            {
                                return cell;
                            }
                        }
                    }
                }

                return null;
            }

            public Cell FindLandCell(Walker walker, int destX, int minY, int maxY, bool nearest)
            {
                // All three inputs are clamped to the grid. The walker's own terrain list is
                // searched first for a cell in the column with its row inside minY..maxY,
                // inclusive. walker.Terrain must be set.
                short destCellX = NMatrix.Convert.ToCellX(destX);
                destCellX = (short)Math.Max(0, Math.Min((Map.cellSizeWidth - 1), destCellX));

                short destCellMinY = NMatrix.Convert.ToCellY(minY);
                destCellMinY = (short)Math.Max(0, Math.Min((Map.cellSizeHeight - 1), destCellMinY));
                short destCellMaxY = NMatrix.Convert.ToCellY(maxY);
                destCellMaxY = (short)Math.Max(0, Math.Min((Map.cellSizeHeight - 1), destCellMaxY));
                foreach (Cell cell in walker.Terrain.ListCell)
                {
                    if (cell.CellX == destCellX && cell.CellY >= destCellMinY && cell.CellY <= destCellMaxY)
                    {
                        return cell;
                    }
                }

                // The map fallback excludes the minY row. nearest scans down from maxY, and
                // otherwise the scan goes up from minY to below maxY. For example, minY 0 and maxY
                // 200 give rows 12 down to 1.
                if (nearest)
                {
                    for (int y = destCellMaxY; y > destCellMinY; y--)
                    {
                        long destIndex2 = y * Map.cellSizeWidth + destCellX;
                        Cell cell2 = Map.CellArray[destIndex2];
                        if (cell2 != null && cell2.Type == Cell.EType.Land)
                        {
                            return cell2;
                        }
                    }
                }
                else
                {
                    for (int y2 = destCellMinY; y2 < destCellMaxY; y2++)
                    {
                        long destIndex3 = y2 * Map.cellSizeWidth + destCellX;
                        Cell cell3 = Map.CellArray[destIndex3];
                        if (cell3 != null && cell3.Type == Cell.EType.Land)
                        {
                            return cell3;
                        }
                    }
                }

                return null;
            }

            /// <summary>
            /// Pairs the cell where a Walk or Climb trace stopped with the status explaining why it
            /// stopped.
            /// </summary>
            public struct Result
            {
                public EStatus.Enum status;
                public Cell toCell;
                public Result(Cell toCell, EStatus.Enum status)
                {
                    this.toCell = toCell;
                    this.status = status;
                }
            }
        }
    }
}
