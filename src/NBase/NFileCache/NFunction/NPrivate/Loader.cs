/*
 * Parses comma-separated text into numbered rows. The first field of the first line becomes Type,
 * and the second line gives the column names. Each later line becomes a dictionary of column name
 * to value, numbered in load order. Quotes and carriage returns are trimmed from names and values.
 * Fields are split at every comma, so a comma inside quotes still splits the field.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Swift.Infra;

namespace NBase.NFileCache.NFunction.NPrivate
{
	class Loader
	{
		private string type;
		public string Type { get { return type; } }

		private int typeColumn = 0;
		private Dictionary<int, Dictionary<string, string>> dataSet = new Dictionary<int, Dictionary<string, string>>();
		public Dictionary<int, Dictionary<string, string>> DataSet {get {return dataSet;} }

		public Loader(string rawData)
		{
			load(rawData);
		}

		private void load(string text)
		{
			string[] lines = text.Split('\n');

			// Text with fewer than two lines leaves Type null and DataSet empty.
			if (lines.Length < 2)
				return;

			string[] names = lines[1].Split(',');
			char[] trims = "\r\"".ToCharArray();
			for (int i = 0; i < names.Length; ++i)
			{
				names[i] = names[i].Trim(trims);
			}

			string[] typeColumns = lines[0].Split(',');
			this.type = typeColumns[this.typeColumn];


			for (int lineIndex = 2; lineIndex < lines.Length; ++lineIndex)
			{
				string[] values = lines[lineIndex].Split(',');
				// Lines whose field count differs from the header are skipped; a one-field line is
				// skipped silently, and any other mismatch goes to Trace.Fail.
				if (names.Length != values.Length)
				{
					if(1 < values.Length) // 공란 제외
						Trace.Fail("names.Length : " + names.Length.ToString() + " / values.Length : " + values.Length.ToString() + " / " + lines[lineIndex]);
					continue;
				}
				// Reachable only when the header has exactly one column; a blank line is then
				// skipped.
				if (values.Length == 1 && values[0].Trim(trims) == string.Empty) // 빈 문자
					continue;
				

				try
				{
					Dictionary<string, string> dataElement = new Dictionary<string, string>();
					// The row is registered before its cells are filled, so a failure partway
					// through leaves a partial row in DataSet.
					this.dataSet.Add(this.dataSet.Count, dataElement);
					
					for (int nameIndex = 0; nameIndex < names.Length; ++nameIndex)
					{
						// A repeated column name keeps its first value and reports the duplicate.
						if (dataElement.ContainsKey(names[nameIndex]))
						{
							Swift.Infra.NSheet.Static.Error.ExistColumn("[" + nameIndex.ToString() + " / " + names.Length.ToString() + "] " + names[nameIndex]);
							continue;
						}

						dataElement.Add(names[nameIndex], values[nameIndex].Trim(trims));
					}
				}
				catch (System.Exception exception)
				{
					Crittercism.LogHandledException(exception);
					Trace.WriteLine("Exist Column " + exception.ToString());
					Trace.Assert(false);
				}
			}
		}
	}
}
