/*
 * Key/value settings stored through the file cache: each config schema has a single Value column
 * besides Key, and rows are read and written by key. GetCell adds a missing row with an empty
 * value. SetCell records the table's file path as changed after each write it accepts.
 */
using System.Collections.Generic;
using Swift.Infra;
using Schema = NBase.NFileCache.NFeature.Schema;
using Table = NBase.NFileCache.NFeature.Table;
using Row = NBase.NFileCache.NFeature.Row;
using Cell = NBase.NFileCache.NFeature.Cell;

namespace NBase.NFileCache.NFunction
{
	public static class Config
	{
		public static void DeclareSchema(string schemaName)
		{
			Dictionary<string, Schema> schemaContainer = NFeature.Static.SchemaContainer;
			if(true == schemaContainer.ContainsKey(schemaName))
			{
				Trace.WriteLine("[ERROR] [Config.DeclareSchema] [Schema(" + schemaName + ") is duplication Declare");
				Trace.Assert(false);
				return;
			}
			// Every config schema gets the same Value column; only the schema name tells config
			// tables apart.
			Schema schema = new Schema("Value");
			schemaContainer.Add(schemaName, schema);
		}

		public static Table SearchAndCreateTable(string schemaName, string division)
		{
			Table tempTable = null;
			// Hands the work to Common.SearchLoadAndCreateLoad, which supplies the table through
			// its out parameter.
			NPrivate.Common.SearchLoadAndCreateLoad(schemaName, division, out tempTable);
			return tempTable;
		}

		public static void DeleteTable(string schemaName, string division)
		{
			NPrivate.Common.DeleteTable(schemaName, division);
		}

		public static Table SearchTable(string schemaName, string division)
		{
			string filePath = NPrivate.Common.MakeFilePath(schemaName, division);
			Table table = null;
			NFeature.Static.TableContainer.TryGetValue(filePath, out table);
			return table;
		}
		public static string GetCell(Table table, string key)
		{
			string columnName = string.Empty;
			Schema schema = NPrivate.Common.GetSchema(table.SchemaName);
			// Leaves columnName set to the last column the enumeration yields; for a config schema
			// built as Key and then Value, that is Value.
			foreach(KeyValuePair<string, string> kv in schema.ColumnTree)
			{
				columnName = kv.Value;
			}
			
			Row row = table.SearchRow(key);
			if(null == row)
			{
				// A missing key is added with an empty cell, so reading an unknown key also grows
				// the table.
				NPrivate.Common.InsertRow(table, key, new Cell(columnName, string.Empty));
				return string.Empty;
			}
			return row.GetCell(columnName);
		}
		public static void SetCell(Table table, string key, Cell cell)
		{
			Row row = table.SearchRow(key);
			if(null == row)
			{
				// A new row gets a copy of the cell, while an existing row stores the passed Cell
				// object itself.
				NPrivate.Common.InsertRow(table, key, new Cell(cell.columnName, cell.value));
				NPrivate.Common.AddChangeTableTree(table.FilePath);
				return;
			}
			Cell oldCell = null;
			row.CellTree.TryGetValue(cell.columnName, out oldCell);
			// An existing row must already have this column; otherwise the write is rejected and
			// nothing is marked changed.
			if(null == oldCell)
			{
				Trace.WriteLine("[ERROR] [Config.SetCell] Not Exist Column : " + cell.columnName);
				Trace.Assert(false);
				return;
			}
			row.CellTree[cell.columnName] = cell;
			NPrivate.Common.AddChangeTableTree(table.FilePath);
		}
	}
}
