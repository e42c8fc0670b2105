/*
 * Builds a graph over the terrains of Static.Map so that a cell's terrain can be checked against
 * others. Initialize must run after the map is loaded: it makes one Node per terrain, then
 * LinkNode scans the shared cell grid around each terrain and records every other terrain it finds
 * in that node's linkedTree. Links are one-directional, and each pair gets at most one link per
 * direction, since LinkTerrain skips terrains already linked. Finding compares two cells using
 * this tree.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using UnityEngine;

namespace NPhysics.NMatrix
{
    public class Path
    {
        public class Node
        {
	        public Terrain terrain;
	        public Dictionary<ushort, Node> linkedTree;

	        public Node()
	        {
		        this.terrain = null;
		        this.linkedTree = new Dictionary<ushort, Node>();
	        }
        }

		private Dictionary<ushort, Node> nodeTree;

		public Path()
		{
			this.nodeTree = new Dictionary<ushort, Node>();
		}

		public void Initialize()
		{
			this.nodeTree.Clear();
	
			Dictionary<ushort, Terrain>.Enumerator it = Static.Map.DicTerrain.GetEnumerator();
			while (it.MoveNext())
			{
				Terrain terrain = it.Current.Value;
                Node node = new Node();
				node.terrain = terrain;
				this.nodeTree.Add(terrain.Index, node);
			}
			
			Dictionary<ushort, Node>.Enumerator itNode = this.nodeTree.GetEnumerator();
			while (itNode.MoveNext())
			{
				Node node = itNode.Current.Value;
				LinkNode(node, Static.Map.DicTerrain);
			}
		}

		/// <summary>
		/// Adds terrain to node's links, reusing the node Initialize made for that terrain or
		/// creating one when it has none.
		/// </summary>
		private void LinkTerrain(Node node, Terrain terrain)
		{
			if (true == node.linkedTree.ContainsKey(terrain.Index))
			{
				return;
			}
            
            Node findNode = null;
			if (false == this.nodeTree.TryGetValue(terrain.Index, out findNode))
			{
				findNode = new Node();
				findNode.terrain = terrain;
				this.nodeTree.Add(terrain.Index, findNode);
			}
			
			node.linkedTree.Add(findNode.terrain.Index, findNode);
		}

		private void LinkNode(Node node, Dictionary<ushort, Terrain> terrainTree)
		{
			// A vertical terrain links to the nearest other-terrain cell at lower row indexes in
			// its first listed cell's column, and at higher row indexes in its last listed cell's
			// column.
			if (node.terrain.IsVertical)
			{
				Cell startCell = node.terrain.ListCell.First();
				
				for (int yPos = startCell.CellY; yPos >= 0; --yPos)
				{
					Cell cell = Map.CellArray[Map.cellSizeWidth * yPos + startCell.CellX];
					if (null == cell || cell.Terrain == startCell.Terrain)
					{
						continue;
					}

					LinkTerrain(node, cell.Terrain);
					break;
				}
				
				Cell endCell = node.terrain.ListCell.Last();
				
				for (int yPos = endCell.CellY; yPos < Map.cellSizeHeight; ++yPos)
				{
					Cell cell = Map.CellArray[Map.cellSizeWidth * yPos + endCell.CellX];
					if (null == cell || cell.Terrain == endCell.Terrain)
					{
						continue;
					}

					LinkTerrain(node, cell.Terrain);
					break;
				}
			}
			else
			{
				// For horizontal terrains the outer loop only decides whether to scan again. While
				// some other terrain is still unlinked, every cell of this terrain rescans its
				// surroundings and links whatever terrains it meets, not just the one being
				// iterated.
				Dictionary<ushort, Terrain>.Enumerator it = terrainTree.GetEnumerator();
				while (it.MoveNext())
				{
					Terrain terrain = it.Current.Value;
					if ((terrain == node.terrain) || (node.linkedTree.ContainsKey(terrain.Index)))
					{
						continue;
					}
					
					foreach(Cell terrainCell in node.terrain.ListCell)
					{
						// The window covers 7 columns on either side and rows from 12 below to 6
						// above the cell's row index, clamped to the grid. Example: a cell at
						// column 3, row 5 scans columns 0 to 10 and rows 0 to 11.
						int minXPos = Math.Max(0, terrainCell.CellX - 7);
						int maxXPos = Math.Min(terrainCell.CellX + 7, (int)Map.cellSizeWidth - 1);
						
						int minYPos = Math.Max(0, terrainCell.CellY - 12);
						int maxYPos = Math.Min(terrainCell.CellY + 6, (int)Map.cellSizeHeight - 1);
						
						for (int xPos = minXPos; xPos <= maxXPos; ++xPos)
						{
							for (int yPos = minYPos; yPos <= maxYPos; ++yPos)
							{
								Cell cell = Map.CellArray[yPos * (int)Map.cellSizeWidth + xPos];
								if (null == cell || cell.Terrain == node.terrain)
								{
									continue;
								}

								LinkTerrain(node, cell.Terrain);
							}							
						}
						
						// Also links the nearest other terrain straight down its column by
						// decreasing row index, however far away it is.
						for (int yPos = terrainCell.CellY; yPos >= 0; --yPos)
						{
							Cell cell = Map.CellArray[yPos * (int)Map.cellSizeWidth + terrainCell.CellX];
							if (null == cell || cell.Terrain == node.terrain)
							{
								continue;
							}

							LinkTerrain(node, cell.Terrain);
							break;
						}
					}
				}
			}
		}
		
		/// <summary>
		/// Returns true when both cells share a terrain. Otherwise it returns whether fromCell's
		/// terrain has a node, without walking linkedTree or looking at toCell's terrain.
		/// </summary>
		public bool Finding(Cell fromCell, Cell toCell)
		{
			if (fromCell.Terrain == toCell.Terrain)
			{
				return true;
			}
			
            Node node = null;
			if (false == this.nodeTree.TryGetValue(fromCell.Terrain.Index, out node))
			{
				return false;
			}

			return true;
        }
    }
}
