/*
 * In-memory model of cached text tables. A Table holds Rows keyed by row key, and each Row maps
 * column names to Cells. A Schema lists the allowed column names, with Key added before the rest.
 * Static keeps process-wide registries: loaded tables by file path, declared schemas by name, and
 * tables marked as changed.
 */
using System.Collections.Generic;

namespace NBase.NFileCache.NFeature
{
	public class Cell
	{
		public string columnName;
		public string value;
		public Cell(string columnName, string value)
		{
			this.columnName = columnName;
			this.value = value;
		}
	}

	/// <summary>
	/// A Row keeps a reference back to its table so that cell updates can mark that table's file as
	/// changed.
	/// </summary>
	public class Row
	{
		private Table parentsTable = null;
		private Dictionary<string, Cell> cellTree = new Dictionary<string, Cell>();

		public Row(Table table)
		{
			this.parentsTable = table;
		}
		public Table ParentsTable
		{
			get { return this.parentsTable; }
		}
		public Dictionary<string, Cell> CellTree
		{
			get { return this.cellTree; }
		}
		/// <summary>
		/// Returns null both for a missing column and for a cell whose value is null.
		/// </summary>
		public string GetCell(string key)
		{
			Cell cell = null;
			this.cellTree.TryGetValue(key, out cell);
			if(null == cell)
			{
				return null;
			}
			return cell.value;
		}
	}

	public class Schema
	{
		public Dictionary<string, string> ColumnTree = new Dictionary<string, string>();
		/// <summary>
		/// ColumnTree maps each column name to itself; Key is always added before the caller's
		/// columns, so passing "Key" again trips the duplicate check.
		/// </summary>
		public Schema(params string[] list)
		{
			this.ColumnTree.Add("Key", "Key");
			foreach(string column in list)
			{
				if(this.ColumnTree.ContainsKey(column))
				{
					Swift.Infra.Trace.WriteLine("[ERROR] [Declare Column] [column(" + column + ") is duplication Declare");
					Swift.Infra.Trace.Assert(false);
				}
				this.ColumnTree.Add(column, column);
			}
		}
	}

	public static class Static
	{
		private static Dictionary<string, Table> tableContainer = new Dictionary<string, Table>();
		private static Dictionary<string, Schema> schemaContainer = new Dictionary<string, Schema>();
		/// <summary>
		/// Filled through Common.AddChangeTableTree, which callers give a table's file path.
		/// </summary>
		private static Dictionary<string, Table> changeTableTree = new Dictionary<string, Table>();

		public static Dictionary<string, Table> TableContainer
		{
			get { return tableContainer; }
		}

		public static Dictionary<string, Schema> SchemaContainer
		{
			get { return schemaContainer; }
		}

		public static Dictionary<string, Table> ChangeTableTree
		{
			get { return changeTableTree; }
		}
	}

	public class Table
	{
		private string filePath = string.Empty;
		private string schemaName = string.Empty;
		private Dictionary<string, Row> rowTree = new Dictionary<string, Row>();
		public Table(string schemaName, string Division)
		{
			this.schemaName = schemaName;
			// Example: schema "Config" with division "A" gives the path "Config_A.txt".
			this.filePath = schemaName + "_" + Division + ".txt";
		}
		public string FilePath
		{
			get { return this.filePath; }
		}
		public string SchemaName
		{
			get { return this.schemaName; }
		}
		public Dictionary<string, Row> RowTree
		{
			get { return this.rowTree; }
		}
		public int Count
		{
			get { return this.rowTree.Count; }
		}
		/// <summary>
		/// Returns null when the key is absent.
		/// </summary>
		public Row SearchRow(string key)
		{
			Row row = null;
			this.rowTree.TryGetValue(key, out row);
			return row;
		}
	}
}
