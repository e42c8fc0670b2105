// Stands in for the game server's own copy of the game tables: reads a text sheet that the client
// ships (Resources/Table/<name>.csv beside the program: the sheet's name, its types, its column
// names, then one row a line), so the server's answers agree with the client's rows.
using System;
using System.Collections.Generic;
using System.IO;

namespace GameServer.Parts
{
    public static class Sheet
    {
        /// <summary>
        /// The rows of the sheet, each by column name.
        /// </summary>
        public static List<Dictionary<string, string>> Read(string name)
        {
            List<Dictionary<string, string>> rows = new List<Dictionary<string, string>>();
            string path = Path.Combine(AppContext.BaseDirectory, "Resources", "Table", name + ".csv");
            if (!File.Exists(path))
            {
                return rows;
            }
            string[] lines = File.ReadAllLines(path);
            if (lines.Length < 3)
            {
                return rows;
            }
            string[] columns = lines[2].Split(',');
            for (int i = 3; i < lines.Length; i++)
            {
                if (lines[i].Trim().Length == 0)
                {
                    continue;
                }
                string[] cells = lines[i].Split(',');
                Dictionary<string, string> row = new Dictionary<string, string>();
                for (int c = 0; c < columns.Length && c < cells.Length; c++)
                {
                    row[columns[c]] = cells[c];
                }
                rows.Add(row);
            }
            return rows;
        }
    }
}
