namespace NGameProcess.NTitle.NState
{
	using System;
	using System.Collections.Generic;
	using System.IO;

	/// <summary>
	/// The record of what the title's resource check has downloaded: each bundle or table (path,
	/// CRC, version) and the two pack sets. It is kept in a file beside the downloads, so a later
	/// start, or a run that was cut off, fetches only what is missing or changed. Writes during a
	/// download are appended; BeginCheck and EndCheck rewrite the file whole. A false return means
	/// the record could not be written.
	/// </summary>
	public class DownloadInfo
	{
		/// <summary>
		/// One pack set: its version (the pack CRC), how many packs it has, and the packs held.
		/// </summary>
		public class PackSet
		{
			public string Version = string.Empty;
			public int Total;
			public Dictionary<string, string> Tree = new Dictionary<string, string>();
		}

		private class Entry
		{
			public uint CRC;
			public int Version;
			public bool Table;
		}

		private Dictionary<string, Entry> tree = null;
		private PackSet pack = new PackSet();
		private PackSet tablePack = new PackSet();
		private StreamWriter writer = null;

		private static string FilePath { get { return NBase.NObject.Package.rootPath + "download.info"; } }

		public PackSet Pack { get { Load(); return pack; } }
		public PackSet TablePack { get { Load(); return tablePack; } }

		/// <summary>
		/// Forgets the record held in memory; the next use reads the file again.
		/// </summary>
		public void Clear()
		{
			EndWriteDownload();
			tree = null;
			pack = new PackSet();
			tablePack = new PackSet();
		}

		/// <summary>
		/// Drops the whole record, so every bundle, table and pack counts as not downloaded.
		/// </summary>
		public void DeleteDownloads()
		{
			Clear();
			if (File.Exists(FilePath)) {
				File.Delete(FilePath);
			}
			tree = new Dictionary<string, Entry>();
		}

		public bool BeginCheck()
		{
			Load();
			return Save();
		}

		public bool EndCheck()
		{
			return Save();
		}

		/// <summary>
		/// True when the record holds this path at this version with this CRC, or with the legacy CRC
		/// that older clients recorded.
		/// </summary>
		public bool CheckDownload(string path, uint crc, uint legacyCrc, int version, bool table)
		{
			Load();
			Entry entry;
			if (tree.TryGetValue(path, out entry) == false || entry.Version != version || entry.Table != table) {
				return false;
			}
			return entry.CRC == crc || (legacyCrc != 0 && entry.CRC == legacyCrc);
		}

		public bool WriteDownload(string path, uint crc, int version, bool table)
		{
			Load();
			tree[path] = new Entry() { CRC = crc, Version = version, Table = table };
			return Append(string.Join("\t", "D", path, crc.ToString(), version.ToString(), table ? "1" : "0"));
		}

		/// <summary>
		/// Starts a new pack set; the packs still held are written again with WritePack(name).
		/// </summary>
		public bool WritePack(string version, int total)
		{
			Load();
			pack.Version = version;
			pack.Total = total;
			return Append(string.Join("\t", "P", version, total.ToString()));
		}

		public bool WritePack(string name)
		{
			Load();
			pack.Tree[name] = name;
			return Append("p\t" + name);
		}

		public bool WriteTablePack(string version, int total)
		{
			Load();
			tablePack.Version = version;
			tablePack.Total = total;
			return Append(string.Join("\t", "T", version, total.ToString()));
		}

		public bool WriteTablePack(string name)
		{
			Load();
			tablePack.Tree[name] = name;
			return Append("t\t" + name);
		}

		/// <summary>
		/// Ends the writes of a download run; what was appended stays in the file.
		/// </summary>
		public void EndWriteDownload()
		{
			if (writer != null) {
				writer.Dispose();
				writer = null;
			}
		}

		/// <summary>
		/// Called once the download has finished: the record is closed and released.
		/// </summary>
		public void Close()
		{
			Clear();
		}

		private void Load()
		{
			if (tree != null) {
				return;
			}
			tree = new Dictionary<string, Entry>();
			if (File.Exists(FilePath) == false) {
				return;
			}
			// Later lines win, and a pack set line starts that set anew.
			foreach (string line in File.ReadAllLines(FilePath)) {
				string[] cell = line.Split('\t');
				switch (cell[0]) {
				case "D":
					tree[cell[1]] = new Entry() { CRC = uint.Parse(cell[2]), Version = int.Parse(cell[3]), Table = cell[4] == "1" };
					break;
				case "P":
					pack = new PackSet() { Version = cell[1], Total = int.Parse(cell[2]) };
					break;
				case "T":
					tablePack = new PackSet() { Version = cell[1], Total = int.Parse(cell[2]) };
					break;
				case "p":
					pack.Tree[cell[1]] = cell[1];
					break;
				case "t":
					tablePack.Tree[cell[1]] = cell[1];
					break;
				}
			}
		}

		private bool Save()
		{
			EndWriteDownload();
			List<string> lines = new List<string>();
			lines.Add(string.Join("\t", "P", pack.Version, pack.Total.ToString()));
			foreach (string name in pack.Tree.Keys) {
				lines.Add("p\t" + name);
			}
			lines.Add(string.Join("\t", "T", tablePack.Version, tablePack.Total.ToString()));
			foreach (string name in tablePack.Tree.Keys) {
				lines.Add("t\t" + name);
			}
			foreach (var pair in tree) {
				lines.Add(string.Join("\t", "D", pair.Key, pair.Value.CRC.ToString(), pair.Value.Version.ToString(), pair.Value.Table ? "1" : "0"));
			}
			try {
				File.WriteAllLines(FilePath, lines);
				return true;
			}
			catch (Exception e) when (e is IOException || e is UnauthorizedAccessException) {
				UnityEngine.Debug.LogException(e);
				return false;
			}
		}

		private bool Append(string line)
		{
			try {
				if (writer == null) {
					writer = new StreamWriter(FilePath, true);
				}
				writer.WriteLine(line);
				writer.Flush();
				return true;
			}
			catch (Exception e) when (e is IOException || e is UnauthorizedAccessException) {
				UnityEngine.Debug.LogException(e);
				return false;
			}
		}
	}
}
