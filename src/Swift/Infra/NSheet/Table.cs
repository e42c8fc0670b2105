using System;
using System.Collections.Generic;

namespace Swift.Infra.NSheet
{
    public class Table
    {
		private string type;
		private int typeColumn;

        Dictionary<int, Dictionary<string, string>> dataSet = new Dictionary<int, Dictionary<string, string>>();

        public Table(string rawData)
        {
            load(rawData);
        }

        void load(string text)
		{
			// The text needs at least three lines, or the header lookups below go out of range.
			string[] lines = text.Split ( '\n');

			string[] types  = lines[1].Split (',');
			string[] names	= lines[2].Split (',');
			// Strips carriage returns left by CRLF endings and surrounding quotes, so "abc"\r
			// becomes abc.
			char[] triming = "\r\"".ToCharArray();

            for (int i = 0; i < names.Length; ++i )
                names[i] = names[i].Trim(triming);

			string[] firstLine = lines[0].Split (',');
			type = firstLine[typeColumn];

			for (int i = 3; i < lines.Length; ++i )
			{
				string[] values = lines[i].Split (',');
				
				// A line whose cell count differs is skipped, but only one with two or more cells
				// is reported, so a blank trailing line passes silently.
				if ( names.Length != values.Length )
				{
					if ( 1 < values.Length )
					{
						Trace.Fail( "names.Length : "+names.Length.ToString() + " / values.Length : " + values.Length.ToString() + " / " + lines[i]);
					}

					continue;
				}

				if ( values.Length == 1 && values[0].Trim(triming) == string.Empty)
					continue;

				try
				{

					var row = new Dictionary<string, string>();
					dataSet.Add( dataSet.Count, row );

					for (int j = 0; j < names.Length; ++j )
					{
						// A repeated column name keeps its first value; the later one is reported
						// and dropped.
						if ( row.ContainsKey(names[j]) )
						{
							Static.Error.ExistColumn("[" + j + " / " + names.Length + "] " + names[j]);						
						}
						else
						{
							row.Add(names[j], values[j].Trim(triming));
						}
					}
				}
				catch (Exception e)
				{
					Trace.WriteLine ("Exist Column " + e.ToString() );
					Trace.Assert(false);
                    
				}

			}
				
		}

        public string Type
        { get { return type; } }

        public Dictionary<int, Dictionary<string, string>> DataSet
        { get { return dataSet; } }
    }

}
