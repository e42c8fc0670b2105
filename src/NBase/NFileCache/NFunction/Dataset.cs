/*
 * Schema-driven table access for the file cache. Build compares a freshly assembled table with the
 * cached table for the same schema and division. It keeps the cached one only when it already
 * covers every row and column of the new one. Otherwise the new table replaces it in the registry
 * and is marked changed. The other methods edit rows and cells and mark the owning table's file
 * path as changed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Swift.Infra;
using Schema = NBase.NFileCache.NFeature.Schema;
using Table = NBase.NFileCache.NFeature.Table;
using Row = NBase.NFileCache.NFeature.Row;
using Cell = NBase.NFileCache.NFeature.Cell;

namespace NBase.NFileCache.NFunction
{
	public static class Dataset
	{
		public static void DeclareSchema(string schemaName, Schema schema)
		{
			Dictionary<string, Schema> schemaContainer = NFeature.Static.SchemaContainer;
			if(true == schemaContainer.ContainsKey(schemaName))
			{
				Trace.WriteLine("[ERROR] [DeclareSchema] [Schema(" + schemaName + ") is duplication Declare");
				Trace.Assert(false);
				return;
			}
			schemaContainer.Add(schemaName, schema);
		}
	
		/// <summary>
		/// Example: if tempTable has rows a and b and the cached table has only a, the loop reaches
		/// b, stores tempTable in its place and returns it. Rows or columns found only in the
		/// cached table never cause a replacement.
		/// </summary>
		public static Table Build(string schemaName, string division, Table tempTable)
		{
			string filePath = NPrivate.Common.MakeFilePath(schemaName, division);
			Table realTable = null;
			NPrivate.Common.SearchLoadAndCreateLoad(schemaName, division, out realTable);
			// An empty cached table is always replaced by tempTable.
			if(0 == realTable.Count)
			{
				NFeature.Static.TableContainer[filePath] = tempTable;
				NPrivate.Common.AddChangeTableTree(filePath);
				return NFeature.Static.TableContainer[filePath];
			}

			foreach(KeyValuePair<string, Row> keyValue in tempTable.RowTree)
			{
				bool existkey = realTable.RowTree.ContainsKey(keyValue.Key);
				if(false == existkey)
				{
					NFeature.Static.TableContainer[filePath] = tempTable;
					NPrivate.Common.AddChangeTableTree(filePath);
					return NFeature.Static.TableContainer[filePath];
				}
				Row realRow  = null;
				// This lookup finds the row, since ContainsKey has just confirmed the key.
				realTable.RowTree.TryGetValue(keyValue.Key, out realRow);
				foreach(KeyValuePair<string, Cell> cellKeyValue in keyValue.Value.CellTree)
				{
					bool existCellKey = realRow.CellTree.ContainsKey(cellKeyValue.Key);
					if(false == existCellKey)
					{
						NFeature.Static.TableContainer[filePath] = tempTable;
						NPrivate.Common.AddChangeTableTree(filePath);
						return NFeature.Static.TableContainer[filePath];
					}
				}
			}
			// Cell values are never compared; matching keys and column names are enough to keep
			// the cached table.
			return realTable;
		}

		public static Table SearchTable(string schemaName, string division)
		{
			string filePath = NPrivate.Common.MakeFilePath(schemaName, division);
			Table table = null;
			NFeature.Static.TableContainer.TryGetValue(filePath, out table);
			return table;
		}

		public static void InsertRow(Table table, string key, params Cell[] cellList)
		{
			NPrivate.Common.InsertRow(table, key, cellList);
		}

		/// <summary>
		/// Marks the table changed even when the key was not present.
		/// </summary>
		public static void RemoveRow(Table table, string key)
		{
			table.RowTree.Remove(key);
			NPrivate.Common.AddChangeTableTree(table.FilePath);
		}

		public static void SetCell(Row row, Cell cell)
		{
			// Only columns the row already has can be set; this method never adds a column to a
			// row.
			bool existColumn = row.CellTree.ContainsKey(cell.columnName);
			if(false == existColumn)
			{
				Trace.WriteLine("[ERROR] [Dataset.SetCell] Not Exist Column : " + cell.columnName);
				Trace.Assert(false);
				return;
			}
			row.CellTree[cell.columnName] = cell;
			NPrivate.Common.AddChangeTableTree(row.ParentsTable.FilePath);
		}
	}
}
