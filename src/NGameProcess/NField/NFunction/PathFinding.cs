/*
 * Finds a route between two cells by searching breadth-first, one terrain at a time. Find seeds a
 * Context with the start node and the goal. SearchDepth walks each frontier node along its own
 * terrain with LinkInTerrain, which at every cell has LinkNextDepth (and through it LinkFall)
 * queue entry cells on other terrains for the next round. A terrain is marked as soon as it is
 * queued, so it is entered at most once. Find turns the goal's prev chain into next links, and
 * Test draws that chain as arrows.
 */
namespace NGameProcess.NField.NFunction
{
    using NPhysics.NMatrix;
    using System.Collections.Generic;

    //! PathFinding は最短経路検索の機能を提供します。
    public class PathFinding
    {
        /// <summary>
        /// One step of a route; following prev from any node ends at the root, whose prev is null.
        /// </summary>
        public class Node
        {
            public Cell cell;
            public Node prev;
            /// <summary>
            /// Set only on nodes of the finished route, by Find after the goal is found.
            /// </summary>
            public Node next;

            public Node(Cell cell, Node prev)
            {
                this.cell = cell;
                this.prev = prev;
            }
        }

        /// <summary>
        /// Search state shared by the recursive calls of a single Find; each Find creates its own.
        /// </summary>
        public class Context
        {
            public Cell goal;
            /// <summary>
            /// Terrains already queued or started from, keyed by Index; each Add after the first is
            /// guarded by ContainsKey, so a duplicate key never throws and no terrain is queued
            /// twice.
            /// </summary>
            public Dictionary<ushort, Terrain> blackTerrainTree = new Dictionary<ushort, Terrain>();
            /// <summary>
            /// depth is the frontier being walked and depthNext collects the next one; SearchDepth
            /// swaps the two lists.
            /// </summary>
            public List<Node> depth = new List<Node>();
            public List<Node> depthNext = new List<Node>();
        }

        /// <summary>
        /// Returns the root with next links leading to the goal, or null when a cell is null or no
        /// route exists; if fromCell equals toCell, the result is the single root node.
        /// </summary>
        public static Node Find(Cell fromCell, Cell toCell)
        {
            if (fromCell == null || toCell == null)
                return null;

            Node root = new Node(fromCell, null);
            Context context = new Context();
            context.goal = toCell;
            // Marking the start terrain stops other terrains from linking back into it.
            context.blackTerrainTree.Add(fromCell.Terrain.Index, fromCell.Terrain);
            context.depth.Add(root);
            Node node = SearchDepth(context);
            if (node == null)
                return null;

            // Sets each predecessor's next while walking back from the goal; root.next is set
            // last.
            for (Node p = node; p.prev != null; p = p.prev)
                p.prev.next = p;

            return root;
        }

        /// <summary>
        /// Handles one frontier per call and recurses on the next, so the recursion is as deep as
        /// the number of terrain changes searched; returns null once a round queues nothing new.
        /// </summary>
        private static Node SearchDepth(Context context)
        {
            if ( context.depth.Count == 0 )
                return null;

            foreach (Node node in context.depth)
            {
                // true when the goal lies at a larger coordinate on the terrain's axis, Y for
                // vertical terrain and X otherwise: a node at CellX 5 with the goal at CellX 9
                // walks the Next side first.
                bool direction = false;
                if (node.cell.Terrain.IsVertical)
                {
                    if (node.cell.CellY < context.goal.CellY)
                        direction = true;
                }
                else
                {
                    if (node.cell.CellX < context.goal.CellX)
                        direction = true;
                }
                {
                    Node result = LinkInTerrain(node, direction, context);
                    if (result != null)
                        return result;
                }
                {
                    // The other side is walked as well; LinkNextDepth on the start cell then runs
                    // again, but its terrains are already marked.
                    Node result = LinkInTerrain(node, !direction, context);
                    if (result != null)
                        return result;
                }
            }
            // Clearing before the swap leaves the new depthNext empty.
            context.depth.Clear();
            List<Node> depth = context.depth;
            context.depth = context.depthNext;
            context.depthNext = depth;
            return SearchDepth(context);
        }

        
        /// <summary>
        /// Recurses once per cell along one terrain and returns the goal node if reached, or null
        /// at the terrain end or where CanMove refuses; each new node's prev is the previous cell,
        /// so every walked cell is on the route.
        /// </summary>
        private static Node LinkInTerrain(Node node, bool direction, Context context)
        {
            if (node.cell == context.goal)
                return node;

            // Branches are queued from every walked cell, before checking whether the walk can go
            // on.
            LinkNextDepth(node, context);
            
            Cell nextCell = null;
            if (direction)
            {
                nextCell = node.cell.Next;
            }
            else 
            {
                nextCell = node.cell.Prev;
            }

            if (nextCell == null)
                return null;

            if (CanMove(node.cell, nextCell) == false)
                return null;
            

            Node nextNode = new Node(nextCell, node);
            
            return LinkInTerrain(nextNode, direction, context);
        }

        //! 指定したセルに移動可能かどうか
        private static bool CanMove(Cell fromCell, Cell toCell)
        {
            if (toCell == null)
                return false;

            // On vertical terrain a Climb toward the target row is simulated, otherwise a Walk
            // toward the target column; either counts only if it ends exactly on toCell.
            if (fromCell.Terrain.IsVertical)
            {
                var command = NPhysics.NMatrix.Static.Command.Climb(fromCell, Convert.ToPositionY(toCell.CellY));
                if (command.toCell == toCell)
                    return true;
                else
                    return false;
            }

            
            NPhysics.NMatrix.Command.Result result = NPhysics.NMatrix.Static.Command.Walk(fromCell, Convert.ToPositionX(toCell.CellX));
            if (result.toCell == toCell)
                return true;

            // A blocked walk still passes when toCell.CellY is at most fromCell.CellY + 6: from
            // CellY 10, a target at 16 passes and one at 17 fails.
            if (result.status == EStatus.Enum.Block && fromCell.CellY + 6 >= toCell.CellY)
                return true;
                    
            return false;
        }

        /// <summary>
        /// Passes targets within 8 cells in straight-line distance: offset (6, 5) gives about 7.81
        /// and passes, (6, 6) gives about 8.49 and fails.
        /// </summary>
        private static bool CheckValidateDistance(Cell fromCell, int cellX, int cellY)
        {
            int x = cellX - fromCell.CellX;
            int y = cellY - fromCell.CellY;
            double distance = System.Math.Sqrt(x * x + y * y);
            if ( 8.0 < distance )
                return false;
            return true;
        }

        /// <summary>
        /// Queues one entry node per unmarked terrain reachable from this cell: the Down cell when
        /// DownJump is set, nearby Land or Vertical cells of other terrains, and fall landings from
        /// a terrain end.
        /// </summary>
        private static void LinkNextDepth(Node node, Context context)
        {
            {
                if (node.cell.DownJump && node.cell.Down != null)
                {
                    if (context.blackTerrainTree.ContainsKey(node.cell.Down.Terrain.Index) == false)
                    {
                        Node downNode = new Node(node.cell.Down, node);
                        context.blackTerrainTree.Add(downNode.cell.Terrain.Index, downNode.cell.Terrain);
                        context.depthNext.Add(downNode);
                    }
                }
            }

            // Scans rows CellY to CellY + 6 and up to 8 columns each side, non-negative offsets
            // first; the first cell found for a terrain becomes its entry.
            for (int y = 0; y <= 6; ++y)
            {
                for (int x = 0; x <= 8; ++x)
                {
                    int cellX = node.cell.CellX + x;
                    int cellY = node.cell.CellY + y;
                    // When a vertical-terrain cell has both neighbours, cells in its own column
                    // are skipped.
                    if (node.cell.Terrain.IsVertical && node.cell.Prev != null && node.cell.Next != null && node.cell.CellX == cellX)
                        continue;

                    if (CheckValidateDistance(node.cell, cellX, cellY) == false)
                        continue;

                    long index = cellY * Map.cellSizeWidth + cellX;
                    // The column check keeps an index from wrapping into the next row: with width
                    // 100, cellX 100 on row 3 would land on column 0 of row 4.
                    if (cellX >= Map.cellSizeWidth || index >= Map.CellArray.Length)
                        continue;
                    Cell nextCell = Map.CellArray[index];
                    // Cells of the current terrain are reached by walking, so only other terrains
                    // are queued here.
                    if (nextCell == null || nextCell.Terrain == node.cell.Terrain || (nextCell.Type != Cell.EType.Land && nextCell.Type != Cell.EType.Vertical))
                        continue;

                    if (context.blackTerrainTree.ContainsKey(nextCell.Terrain.Index) == true)
                        continue;
                    
                    Node nextNode = new Node(nextCell, node);
                    context.blackTerrainTree.Add(nextNode.cell.Terrain.Index, nextNode.cell.Terrain);
                    context.depthNext.Add(nextNode);
                }
                for (int x = -1; x >= -8; --x)
                {
                    int cellX = node.cell.CellX + x;
                    int cellY = node.cell.CellY + y;
                    if (node.cell.Terrain.IsVertical && node.cell.Prev != null && node.cell.Next != null && node.cell.CellX == cellX)
                        continue;

                    if (CheckValidateDistance(node.cell, cellX, cellY) == false)
                        continue;

                    long index = cellY * Map.cellSizeWidth + cellX;
                    if (cellX < 0 || index >= Map.CellArray.Length)
                        continue;
                    Cell nextCell = Map.CellArray[index];
                    if (nextCell == null || nextCell.Terrain == node.cell.Terrain || (nextCell.Type != Cell.EType.Land && nextCell.Type != Cell.EType.Vertical))
                        continue;

                    if (context.blackTerrainTree.ContainsKey(nextCell.Terrain.Index) == true)
                        continue;
                    
                    Node nextNode = new Node(nextCell, node);
                    context.blackTerrainTree.Add(nextNode.cell.Terrain.Index, nextNode.cell.Terrain);
                    context.depthNext.Add(nextNode);
                }
            }

            if (node.cell.Next == null || node.cell.Prev == null)
            {
                LinkFall(node, context);
            }
        }

        
        private static void LinkFall(Node node, Context context)
        {
            // Prev is checked first, so a cell missing both neighbours uses -1.
            int direction = 0;
            if (node.cell.Prev == null)
                direction = -1;
            else if (node.cell.Next == null)
                direction = 1;
            else
                return;

            float height = 0.0f;
            float fromPositionX = Convert.ToPositionX(node.cell.CellX);
            float fromPositionY = Convert.ToPositionY(node.cell.CellY);
            // The first target is 384 along X and 288 less in Y, clamped to X between 0 and the
            // last column's position and to Y at least 0.
            float toPositionX = fromPositionX + 384 * direction;
            toPositionX = System.Math.Max(0, System.Math.Min(toPositionX, Convert.ToPositionX((short)(Map.cellSizeWidth - 1))));
            float toPositionY = fromPositionY - 288;
            toPositionY = System.Math.Max(toPositionY, 0);


            {
                Cell to = NPhysics.NMatrix.Static.Command.Air(false, fromPositionX, fromPositionY, toPositionX, toPositionY, null, node.cell, out height);
                if (to != null)
                {
                    if (context.blackTerrainTree.ContainsKey(to.Terrain.Index) == false)
                    {
                        Node toNode = new Node(to, node);
                        context.blackTerrainTree.Add(toNode.cell.Terrain.Index, toNode.cell.Terrain);
                        context.depthNext.Add(toNode);
                    }
                }
            }

            // The second try shifts start and target another 128 the same way, with the same
            // clamping.
            fromPositionX += 128 * direction;
            fromPositionX = System.Math.Max(0, System.Math.Min(fromPositionX, Convert.ToPositionX((short)(Map.cellSizeWidth - 1))));
            toPositionX += 128 * direction;
            toPositionX = System.Math.Max(0, System.Math.Min(toPositionX, Convert.ToPositionX((short)(Map.cellSizeWidth - 1))));

            {
                Cell to = NPhysics.NMatrix.Static.Command.Air(false, fromPositionX, fromPositionY, toPositionX, toPositionY, null, node.cell, out height);
                if (to != null)
                {
                    if (context.blackTerrainTree.ContainsKey(to.Terrain.Index) == false)
                    {
                        Node toNode = new Node(to, node);
                        context.blackTerrainTree.Add(toNode.cell.Terrain.Index, toNode.cell.Terrain);
                        context.depthNext.Add(toNode);
                    }
                }
            }
        }

        /// <summary>
        /// Routes from field.PC's walker cell to the land cell found for (x, y) and places an arrow
        /// at each route cell; nothing is drawn when either search fails.
        /// </summary>
        public static void Test(int x, int y)
        {
            Cell toCell = NPhysics.NMatrix.Static.Command.SearchLandCell(x, y);
            if (toCell == null)
                return;
            

            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            Cell fromCell = field.PC.ActionNew.Walker.Cell;

            Node root = Find(fromCell, toCell);
            for (; root != null; root = root.next)
            {
                NTutorial.Common.CreateArrow((int)Convert.ToPositionX(root.cell.CellX), (int)Convert.ToPositionY(root.cell.CellY), 0);
            }
        }
    }
}
