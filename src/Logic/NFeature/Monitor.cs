/*
 * Gathers monitoring values reported by infra agents and turns them into grid cells. Deserialize
 * stores each report under station (infra type), then node (infra index), then column name, and
 * flags what changed. AlterGrid compares two per-type lists of values and emits a cell for each
 * entry whose old and new values match. Rows follow the sorted order of infra types, and columns
 * come from the fixed TitleTree map. Serialize writes monitorTree as XML.
 */
using System;
using System.Collections.Generic;

namespace Logic.NFeature
{
	//IAgent Monitor

	public class Monitor
	{
		/// <summary>
		/// Fixed column numbers 0 to 12 for the grid; SearchColumns turns a column name into one of
		/// these numbers.
		/// </summary>
		public Monitor()
		{
			TitleTree.Add("InfraType",			0);
			TitleTree.Add("InfraIndex",			1);
			TitleTree.Add("CacheCount",			2);
			TitleTree.Add("ReleaseCount",		3);
			TitleTree.Add("WaitQueueCount",		4);
			TitleTree.Add("PendingCount",		5);
			TitleTree.Add("TimeoutCount",		6);
			TitleTree.Add("ProcedureCount",		7);
			TitleTree.Add("ReadCount",			8);
			TitleTree.Add("SaveLogicCount",		9);
			TitleTree.Add("SaveEngineCount",	10);
			TitleTree.Add("RowCount",			11);
			TitleTree.Add("LastUpdateTime",		12);
		}

		public Dictionary<string, int> TitleTree
		{
			get
			{
				return titleTree;
			}
		}

		private Dictionary<string, int> titleTree = new Dictionary<string, int>();

		/// <summary>
		/// An unknown name returns 0, the same number as InfraType, so a misspelled column lands in
		/// the first column.
		/// </summary>
		public int						SearchColumns(string column)
		{
			int index = 0;
			bool success = TitleTree.TryGetValue(column, out index);
			if (false == success)
				return 0;

			return index;
		}

		public bool ChangeData
		{
			get;
			set;
		}

		public long LastRefreshTick
		{
			get;
			set;
		}

		public SortedDictionary<string, Station> StationTree
		{
			get { return stationTree; }
		}

		private SortedDictionary<string, Station> stationTree = new SortedDictionary<string,Station>();

		/// <summary>
		/// Reads the infra type, the index and a value count, then that many name and value pairs.
		/// Station and node are created on first sight and reused afterwards. Each value read
		/// overwrites its column entry and sets Change on it and ChangeData on the monitor; this
		/// method never clears either flag.
		/// </summary>
		public void Deserialize(Swift.Infra.IO.AReader reader)
		{
			bool success = false;

			string infraType = null;
			success = reader.Read(out infraType);

			uint infraIndex = 0;
			success = reader.Read(out infraIndex);

			uint dataCount = 0;
			success = reader.Read(out dataCount);

			// This checks the count read; on failure the method returns before any station or node
			// is created.
			if (false == success)
				return;

			Monitor.Station station = null;
			bool changeData = StationTree.TryGetValue(infraType, out station);
			if (false == changeData)
			{
				station = new Station();
				station.InfraType = infraType;
				StationTree.Add(infraType, station);
			}

			Monitor.Station.Node infraNode;
			bool changeNode = station.NodeTree.TryGetValue(infraIndex, out infraNode);
			if (false == changeNode)//새로만들고...
			{
				infraNode = new Station.Node();
				infraNode.InfraIndex = infraIndex;
				station.NodeTree.Add(infraIndex, infraNode);
			}

			//Data는 다받는다...
			for (uint i = 0; i < dataCount; ++i)
			{
				string monitorName = null;
				success = reader.Read(out monitorName);

				string monitorValue = null;
				success = reader.Read(out monitorValue);

				// A failed pair read stops the loop, but pairs stored before it stay stored and
				// flagged.
				if (false == success)//실패면 무시...
					break;

				Station.ColumnData columnData;
				bool change = infraNode.ColumnDataTree.TryGetValue(monitorName, out columnData);
				if (false == change)//새로만들고...
				{
					columnData = new Station.ColumnData();
					infraNode.ColumnDataTree.Add(monitorName, columnData);
				}

				columnData.Name = monitorName;
				columnData.Value = monitorValue;
				columnData.Change = true;
				ChangeData = true;
			}
		}
		public class Station
		{

			private SortedDictionary<uint, Node> nodeTree = new SortedDictionary<uint, Node>();
			public Station() 
			{
			}
			public string InfraType { get; set; }
			public SortedDictionary<uint, Node> NodeTree 
			{ 
				get 
				{
					return nodeTree; 
				} 
			}

			public class ColumnData
			{
				public ColumnData()
				{
				}
				public string Name { get; set; }
				public string Value { get; set; }
				public bool Change { get; set; }
			}
			public class Node
			{
				public Node()
				{
				}
				public uint InfraIndex { get; set; }
				private DateTime lastUpdateTime { get; set; }
				private SortedDictionary<string, ColumnData> columnDataTree = new SortedDictionary<string, ColumnData>();
				public SortedDictionary<string, ColumnData> ColumnDataTree 
				{ 
					get 
					{
						return columnDataTree;
					} 
				}
			};
		};

		public class GridData
		{
			private uint infraIndex;
			private int row;
			private int cell;
			private string data;
			private string infraType;
			public GridData() 
			{
			}
			public uint InfraIndex
			{
				get
				{
					return infraIndex;
				}
				set
				{
					infraIndex = value;
				}
			}
			public string InfraType
			{
				get
				{
					return infraType;
				}
				set
				{
					infraType = value;
				}
			}
			public int Row
			{
				get
				{
					return row;
				}
				set
				{
					row = value;
				}
			}
			public int Cell
			{
				get
				{
					return cell;
				}
				set
				{
					cell = value;
				}
			}
			public string Data
			{
				get
				{
					return data;
				}
				set
				{
					data = value;
				}
			}
		}

		public struct MonitorData
		{
			public string infraType;
			public uint infraIndex;
			public string columnName;
			public string columnValue;
		}

		private SortedDictionary<string, List<MonitorData>> monitorSubTree = new SortedDictionary<string, List<MonitorData>>();
		private SortedDictionary<string, List<MonitorData>> monitorTree = new SortedDictionary<string, List<MonitorData>>();
		public SortedDictionary<string, List<MonitorData>> MonitorTree
		{
			get { return monitorTree; }
		}

		/// <summary>
		/// Returns no cells until monitorSubTree holds at least 11 infra types. Otherwise it walks
		/// the infra types of monitorTree in sorted order, one row each, and emits a cell where the
		/// old and new values at the same position are equal. monitorSubTree is then emptied, so
		/// the next call waits again for 11 types.
		/// </summary>
		public List<GridData> AlterGrid()
		{
			List<GridData> grids = new List<GridData>();

			//subTree가 다 들어오지 않았으면
			if (11 > monitorSubTree.Count)
			{
				return grids;
			}

			// A copy is walked because the loop assigns into MonitorTree, and changing a
			// SortedDictionary while enumerating it makes the enumerator throw.
			var monitorTemp = new SortedDictionary<string, List<MonitorData>>(this.monitorTree);//변경전 데이터
			int row = 0;

			foreach (var inputInfraType in monitorTemp)//인프라 타입 하나 잡고
			{
				string input = inputInfraType.Key;
				List<MonitorData> inputVectorParameter = null;
				if (false == monitorSubTree.TryGetValue(input, out inputVectorParameter))
				{
					// Types missing from the new data still use up a row number. For example, with
					// types A, B and C and no new data for B, A is row 0 and C is row 2.
					row++;
					continue;
				}

				// The index runs over the new list and is also used on the old list, so the old
				// list must be at least as long as the new one.
				for (int i = 0; i < inputVectorParameter.Count; i++)//인프라 타입안에 있는 정보 갯수 만큼...
				{
					string baseString = inputInfraType.Value[i].columnValue;
					string inputString = inputVectorParameter[i].columnValue;

					if (baseString == inputString)//만약 같으면(즉 데이터가 입력되었으면)
					{
						GridData gridData = new GridData();						
						gridData.InfraIndex = inputInfraType.Value[i].infraIndex;
						gridData.InfraType = inputInfraType.Value[i].infraType;
						gridData.Row = row;
						gridData.Cell = SearchColumns(inputVectorParameter[i].columnName);
						gridData.Data = inputString;//데이터
						grids.Add(gridData);
						// The whole new list for this type replaces the old one as soon as one
						// position matches.
						MonitorTree[input] = inputVectorParameter;//입력
					}
				}

				row++;
			}

			monitorSubTree.Clear();
			return grids;
		}

		/// <summary>
		/// Writes one IAgent element per infra type holding its name, with one nested element per
		/// value carrying type, column name and value.
		/// </summary>
		public void Serialize(System.Xml.XmlWriter xmlWriter)
		{
			foreach (var infraType in MonitorTree)
			{
				string input = infraType.Key;
				using (var formatter = new Logic.XmlFormatter(xmlWriter, this, "IAgent"))
				{
					formatter.Write("infraType", input);
					foreach (var monitorData in infraType.Value)
					{
						using (var formatterMonitorData = new Logic.XmlFormatter(xmlWriter, this))
						{
							formatterMonitorData.Write("type", monitorData.infraType);
							formatterMonitorData.Write("name", monitorData.columnName);
							formatterMonitorData.Write("value", monitorData.columnValue);
						}
					}
				}
			}
		}
	}
}
