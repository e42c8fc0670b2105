/*
 * Parses sheet text into a Table and turns each row into a Flyweight holding its Type, Key and
 * Value strings, which is appended to a list. A row that lacks any of those columns, or has one
 * empty, is reported through the sheet error reporter and skipped. The checks run in the order
 * Type, Key, Value and stop at the first problem in that row.
 */
using System.Collections.Generic;
using Swift.Infra.NSheet;

namespace Swift.Infra.NConfig {
	using Static = Swift.Infra.NSheet.Static;

	public class Config {
		public class Flyweight {
			public string type;
			public string  key;
			public string value;
		}

		/// <summary>
		/// Never cleared, so calling Loader twice keeps the rows from both loads.
		/// </summary>
		private List<Flyweight> flyweightList = new List<Flyweight>();

		public Config() {
		}

		public List<Flyweight> FlyweightList {
			get { return flyweightList; }
		}

		public void Loader(string rawData) {
			Table table = new Table(rawData);
			foreach (var row in table.DataSet)
			{
				var datas = row.Value;
				{
					string key = "Type";
					if (!datas.ContainsKey(key)) {
						Static.Error.NotExistColumn(key);
						continue;
					}
					if (datas[key].Length == 0) {
						Static.Error.EmptyValue(key);
						continue;
					}
				}

				{
					string key = "Key";
					if (!datas.ContainsKey(key)) {
						Static.Error.NotExistColumn(key);
						continue;
					}
					if (datas[key].Length == 0) {
						Static.Error.EmptyValue(key);
						continue;
					}
				}

				{
					string key = "Value";
					if (!datas.ContainsKey(key)) {
						Static.Error.NotExistColumn(key);
						continue;
					}
					if (datas[key].Length == 0) {
						Static.Error.EmptyValue(key);
						continue;
					}
				}

				var flyweight = new Flyweight();

				flyweight.type = datas["Type"];
	
				flyweight.key = datas["Key"];
	
				flyweight.value = datas["Value"];

				flyweightList.Add(flyweight);
			}
		}
	}
}
