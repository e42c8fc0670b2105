/*
 * Loads localized message tables from CSV sheets for two countries, packs them into a hashed
 * binary pair of files, and reads messages back by code at run time. Container.LoadSheet fills
 * per-country tables from each country's FileList.csv. Serialize writes an .ifo index of
 * hash-to-offset pairs and a .tbl data file, Deserialize loads the index, and GetMessage seeks
 * into the data file for one code. Static is the lazily created singleton: its GetMessage tries
 * the binary Container first and then the facade rows, which Serializer writes through a FileTable
 * that CodeContainer reads back. Lookups are cached per code until a scene is hidden.
 */
using System;
using System.IO;
using System.Text;
using System.Collections.Generic;
using UnityEngine;
using Swift.Infra.IO;
using Swift.Infra.NSheet;
using Swift.Infra.NLanguage.NFlyweight;
using NGameProcess.NTitle.NState;
using NBase.NObject;
using ClientLogic.ExtensionMethod;

namespace ClientLogic.Table.NFlyweight.NLanguage
{
	public class Language
	{
		/// <summary>
		/// Enum names go as-is into load folder paths and lowercased into output file names, so KOR
		/// reads from Language/KOR and writes kor.ifo and kor.tbl.
		/// </summary>
		public enum Country : int
		{
			KOR,
			USA,
		}

		/// <summary>
		/// Sheet row for one message: the Code column gives the key and the Name column the text,
		/// which defaults to an empty string.
		/// </summary>
		[Serializable][Swift.Infra.NLanguage.NFlyweight.Flyweight("Client.Language")]
		public class Flyweight : AFlyweight
		{
			public Code Code;
			public Text Msg;

			#region Non-Serialize
			[NonSerialized] public string code;
			[NonSerialized] public string msg;
			#endregion

			public Flyweight()
			{
				this.Code = new Code("Code", this);
				this.Msg  = new Text("Name", this);
				
				this.Msg.SetDefault(string.Empty);
			}
		}

		/// <summary>
		/// Cached result of a lookup, pairing the requested code with the text resolved for it.
		/// </summary>
		public class BinaryFlyweight
		{
			public string Code;
			public struct MsgStruct
			{
				public string Value;
			}
			public MsgStruct Msg;
		}
	
		public class Container
		{
			private Sheet sheet;
			private Binary binary;
			/// <summary>
			/// Per-code cache that also keeps fallback entries whose text is the code itself;
			/// onSceneHidden swaps it for an empty dictionary.
			/// </summary>
			private Dictionary<string, BinaryFlyweight> CodeTree = new Dictionary<string, BinaryFlyweight>();

			public Container()
			{
				// Each scene hide drops the lookup cache, so it is rebuilt from the binary files
				// on later lookups.
				Fader.onSceneHidden += new Fader.OnSceneHidden(this.onSceneHidden);
			}

			/// <summary>
			/// Returns the cached entry, or builds one from GetMessage and caches it. Null is
			/// returned only while no binary index is loaded, and it is not cached, so a call after
			/// Deserialize succeeds. An unknown code is cached with the code itself as its message.
			/// </summary>
			public BinaryFlyweight SearchCode(string code)
			{
				BinaryFlyweight source = null;
				if (CodeTree.TryGetValue(code, out source)) { return source; }

				string msg = GetMessage(code);
				if (msg == null) { return null; }

				source = new BinaryFlyweight();
				source.Code = code;
				source.Msg = new BinaryFlyweight.MsgStruct();
				source.Msg.Value = msg;

				CodeTree.Add(code, source);
				return source;
			}

			private void onSceneHidden()
			{
				CodeTree = new Dictionary<string, BinaryFlyweight>();
			}

			/// <summary>
			/// Must run before Serialize, which reads sheet; calling it again starts a fresh Sheet
			/// and reloads both countries.
			/// </summary>
			public void LoadSheet(string rootPath)
			{
				sheet = new Sheet();
				this.load(Country.KOR, rootPath);
				this.load(Country.USA, rootPath);
			}

			/// <summary>
			/// Reads Language/&lt;country&gt;/FileList.csv and then every file it names, adding
			/// each Code/Name pair to two views: a flat code table and a table bucketed by the hash
			/// of the code. If two codes share a hash they land in the same inner dictionary, which
			/// Serialize writes as one block.
			/// </summary>
			private void load(Country country, string rootPath)
			{
				string masterDir = rootPath + "/Language";
				string listFile = string.Format("{0}/{1}/FileList.csv", masterDir, country);
				Encoding encoding;
				// KOR language files are decoded with a fixed code page and every other country
				// with UTF-8; the list file is loaded without an explicit encoding.
				if (country == Country.KOR){ encoding = Encoding.GetEncoding(51949);}
				else { encoding = Encoding.UTF8; }
			
				string data = NGameProcess.NTitle.NState.Common.LoadText(listFile);
				Swift.Infra.NSheet.Table table = new Swift.Infra.NSheet.Table(data);

				Dictionary<string, string> codeTable = null;
				bool result = sheet.CodeTree.TryGetValue(country, out codeTable);
				if (result == false) { codeTable = new Dictionary<string, string>(); sheet.CodeTree.Add(country, codeTable); }

				// Rows that lack the Filename column or have an empty filename are reported and
				// skipped, and the rest of the list still loads.
				foreach (var pair in table.DataSet)
				{
					string lStr = "Filename";
					if (pair.Value.ContainsKey(lStr) == false)
					{
						Swift.Infra.NSheet.Static.Error.NotExistColumn(lStr);
						continue;
					}

					var filename = pair.Value[lStr];
					if (filename.Length == 0)
					{
						Swift.Infra.NSheet.Static.Error.EmptyValue(lStr);
						continue;
					}

					string languageFile = string.Format("{0}/{1}/{2}", masterDir, country, filename);
					
					string languageData = NGameProcess.NTitle.NState.Common.LoadText(encoding, languageFile);

					if (languageData == null)
					{
						UnityEngine.Debug.LogError(string.Format("{0} : File Not Found!!!", languageFile));
					}
					
					Swift.Infra.NSheet.Static.Error.OnBeforeLoadFile(languageFile);
					Swift.Infra.NLanguage.NSheet.Table languageTable = new Swift.Infra.NLanguage.NSheet.Table(languageData);
					foreach (var languagePair in languageTable.DataSet)
					{
						string code = string.Empty;
						string message = string.Empty;
						result = languagePair.Value.TryGetValue("Code", out code);
						if (result == false) {Swift.Infra.NSheet.Static.Error.NotExistColumn("Code"); continue; }
						result = languagePair.Value.TryGetValue("Name", out message);
						if (result == false) {Swift.Infra.NSheet.Static.Error.NotExistColumn("Name"); continue; }

						// Add throws on a code already seen for this country in any of its files.
						// The duplicate is reported and skipped, so the first file in list order
						// wins and the hashed view stays in step with the flat one.
						try
						{
							codeTable.Add(code, message);
						}
						catch (Exception)
						{
							Swift.Infra.NSheet.Static.Error.ExistIdentity(code);
							continue;
						}

						Dictionary<int, Dictionary<string, string>> hashCodeTable;
						result = sheet.HashCountryTree.TryGetValue(country, out hashCodeTable);
						if (result == false) {hashCodeTable = new Dictionary<int, Dictionary<string, string>>(); sheet.HashCountryTree.Add(country, hashCodeTable); }

						Dictionary<string, string> countryCodeTable = null;
						// GetMessage uses the same hash function, so the bucket key must match
						// exactly between writing and lookup.
						int hashedCode = code.GetStableHashCode();
						result = hashCodeTable.TryGetValue(hashedCode, out countryCodeTable);
						if (result == false) {countryCodeTable = new Dictionary<string, string>(); hashCodeTable.Add(hashedCode, countryCodeTable); }

						countryCodeTable.Add(code, message);
					}
				}
			}
			/// <summary>
			/// Build-time holder: CodeTree catches duplicate codes per country, and HashCountryTree
			/// groups codes by hash for Serialize.
			/// </summary>
			private class Sheet
			{
				public Sheet()
				{
					CodeTree = new Dictionary<Country, Dictionary<string, string>>();
					HashCountryTree = new Dictionary<Country, Dictionary<int, Dictionary<string, string>>>();
				}

				public Dictionary<Country, Dictionary<string, string>> CodeTree { get; private set; }
				public Dictionary<Country, Dictionary<int, Dictionary<string, string>>> HashCountryTree { get; private set; }
			}

			/// <summary>
			/// Run-time index for one country: OffsetTree maps a code hash to the byte offset of
			/// its bucket in the .tbl file under Root.
			/// </summary>
			private class Binary
			{
				public Binary(string root, Country country)
				{
					OffsetTree = new Dictionary<int, int>();

					Root = root;
					Country = country;
				}

				public Dictionary<int, int> OffsetTree { get; private set; }
				public string Root { get; private set; }
				public Country Country { get; private set; }
			}

			/// <summary>
			/// For each loaded country, writes root+country.ifo as (hash, offset) int pairs and
			/// root+country.tbl as buckets, each a count followed by that many code and message
			/// strings. Offset adds up the byte counts returned by each table write, so it marks
			/// where the next bucket starts: if the first bucket takes 40 bytes, the second index
			/// entry records 40. Root is joined without a separator, and the returned names omit
			/// it.
			/// </summary>
			public List<string> Serialize(string root)
			{
				var fileNames = new List<string>();

				foreach (var countryPair in sheet.HashCountryTree)
				{
					string country = countryPair.Key.ToString().ToLower();
					string outFileName = string.Format("{0}{1}.ifo", root, country);
					string tableFilename = string.Format("{0}{1}.tbl", root, country);
					fileNames.Add(string.Format("{0}.ifo", country));
					fileNames.Add(string.Format("{0}.tbl", country));
					using (DeviceWriter tableInfo = new DeviceWriter(outFileName))
					{
						int offset = 0;
						using (DeviceWriter tableLanguage = new DeviceWriter(tableFilename))
						{
							foreach (var codePair in countryPair.Value)
							{
								int hashedCode = codePair.Key;
								tableInfo.Write(hashedCode);
								tableInfo.Write(offset);

								int count = codePair.Value.Count;

								offset += (int)tableLanguage.Write(count);

								foreach(var message in codePair.Value)
								{
									string code = message.Key;
									// Literal backslash-n sequences from the sheets become real
									// newlines in the stored text.
									string msg = message.Value.Replace("\\n", "\n");

									offset += (int)tableLanguage.Write(code);
									offset += (int)tableLanguage.Write(msg);
								}
							}
						}
					}
				}
				return fileNames;
			}

			public void Deserialize(string root, string country)
			{
				// Matching ignores case, and any value other than kor or usa falls back to KOR.
				switch (country.ToLower()) {
					case "kor":		
						this.Deserialize(root, Country.KOR);
						break;
					case "usa":		
						this.Deserialize(root, Country.USA);
						break;
					default:	
						this.Deserialize(root, Country.KOR);
						break;
				}
			}

			/// <summary>
			/// Replaces any loaded index and reads .ifo pairs until reading a hash fails at end of
			/// file. Serialize writes each hash once per country, and Add relies on that.
			/// </summary>
			public void Deserialize(string root, Country country)
			{
				Debug.Log("Country : " + country);
				binary = new Binary(root, country);
				string fileName = string.Format("{0}{1}.ifo", root, country.ToString().ToLower());
				using (DeviceReader reader = new DeviceReader(fileName))
				{
					while (true)
					{
						int hashedCode;
						int offset;
						bool read = reader.Read(out hashedCode);
						if (read == false) { break; }
						read = reader.Read(out offset);
						binary.OffsetTree.Add(hashedCode, offset);
					}
				}
			}

			/// <summary>
			/// Returns null when no index is loaded, the code itself when its hash has no bucket or
			/// nothing in the bucket matches, and the stored message otherwise. Each call opens the
			/// .tbl file, seeks to the bucket offset and compares codes exactly, which tells apart
			/// codes that share a hash.
			/// </summary>
			public string GetMessage(string code)
			{
				if (binary == null) return null;

				string fileName = string.Format("{0}{1}.tbl", binary.Root, binary.Country.ToString().ToLower());

				int hashedCode = code.GetStableHashCode();

				int offset = 0;
				bool result = binary.OffsetTree.TryGetValue(hashedCode, out offset);
				if (result == false) { return code; }
				using (DeviceReader reader = new DeviceReader(fileName))
				{
					reader.Seek(offset);
					int count = 0;
					result = reader.Read(out count);

					for (int i = 0; i < count; i++)
					{
						string cStr = string.Empty;
						string mStr = string.Empty;
						result = reader.Read(out cStr);
						result = reader.Read(out mStr);

						if (code == cStr) { return mStr; }
					}
				}
				return code;
			}
		}

		#region Extend
		private class Extend : IExtend
		{
			public Extend() {}

			public void OnAfterLoad(AFlyweight flyweight, Dictionary<string, string> row)
			{
			}

			public void OnAfterLink()
			{
			}

			public void OnAfterValidate()
			{
			}
		}
		#endregion
	
		/// <summary>
		/// Writes every facade row into the shared FileTable. AddWrite registers the code, then the
		/// code and the message follow in that order, the same order CodeContainer.Deserialize
		/// reads them.
		/// </summary>
		public class Serializer : ISerializer
		{
			public Serializer() {}

			public void Serialize(AWriter writerOld)
			{
				Swift.Infra.NFlyweight.FileTable writer = Static.Instance.BinaryContainer.FileTable;

				foreach (var item in Static.Instance.FacadeContainer)
				{
					Flyweight source = item as Flyweight;
			
					string code = source.Code.Value;
					string msg = source.Msg.Value;

					writer.AddWrite(code);
					
					writer.Write(code);
					writer.Write(msg);
				}
			}

			public void Deserialize(AReader reader)
			{
			}

			public void Link()
			{
			}

			public void Validate()
			{
			}
		}

		/// <summary>
		/// Singleton facade. Construction opens a code-only FileTable for BinaryContainer, installs
		/// the Serializer and creates the Container that GetMessage uses.
		/// </summary>
		public class Static : Facade<Flyweight>
		{
			public Static() : base(new Extend())
			{
				BinaryContainer = new CodeContainer(OpenFileTable(Swift.Infra.NFlyweight.FileTable.Type.CodeOnly));
				SetSerializer(new Serializer());
				
				NewContainer = new Container();
			}
			#region Instance
			private static Static instance = null;
			public static Static Instance
			{
				get
				{
					if (instance == null)
					{
						instance = new Static();
					}
					return instance;
				}
			}
			#endregion
			#region Holder
		
			/// <summary>
			/// Cache over the FileTable. SearchCode returns the cached entry or reads one record
			/// through FileTable.GetReader, and returns null when the table has no reader for the
			/// code.
			/// </summary>
			public class CodeContainer
			{
				private Dictionary<string, BinaryFlyweight> codeTree	= new Dictionary<string, BinaryFlyweight>();
					
				public Dictionary<string, BinaryFlyweight> CodeTree
				{
					get { return codeTree; }
				}

				public CodeContainer(Swift.Infra.NFlyweight.FileTable fileTable)
				{
					FileTable = fileTable;
				}
				
				public Swift.Infra.NFlyweight.FileTable FileTable { get; private set; }

				public BinaryFlyweight SearchCode(string code)
				{
					BinaryFlyweight source;
					bool result = codeTree.TryGetValue(code, out source);
					if (result) { return source; }

					AReader reader = FileTable.GetReader(code);
					if (reader == null) { return null; }

					source = new BinaryFlyweight();
					this.Deserialize(source, reader, code);
					return source;
				}

				/// <summary>
				/// A record whose code is new is cached under the code read, not the target. If the
				/// code read is already cached, Add throws: the error is logged and reported, and
				/// the entry is stored under the requested code with the text &lt;err&gt;.
				/// </summary>
				private bool Deserialize(BinaryFlyweight flyweight, AReader reader, string targetCode)
				{
					string code;	reader.Read(out code);
					string msg;		reader.Read(out msg);
				
					flyweight.Code		= code;
					flyweight.Msg.Value	= msg;
					try
					{
						codeTree.Add(code, flyweight);
					}
					catch(Exception exception)
					{
						string message = "Language - target:[" + targetCode + "] read:[" + code + "]";
						UnityEngine.Debug.LogError(message);
						Crittercism.LeaveBreadcrumb(message);
						Crittercism.LogHandledException(exception);

						flyweight.Code		= targetCode;
						flyweight.Msg.Value	= "<err>";

						if (codeTree.ContainsKey(targetCode) == false)
						{
							codeTree.Add(targetCode, flyweight);
						}
						return false;
					}

					return true;
				}
			}

			public CodeContainer		BinaryContainer	{ get; private set; }
			
			public Container			Container		{ get { return NewContainer; } }
			public Container			NewContainer	{ get; private set; }
			/// <summary>
			/// Container and NewContainer return the same instance, and FacadeContainer exposes the
			/// base container of loaded rows.
			/// </summary>
			public Swift.Infra.NLanguage.NFlyweight.Container<Flyweight>	FacadeContainer	{ get { return base.Container; } }
			private Dictionary<object, bool> changeTree = new Dictionary<object, bool>();
			/// <summary>
			/// The first call for an object records and returns true; later calls return the stored
			/// flag, which stays false after OffChangeLanguageFlag.
			/// </summary>
			public bool LanguageCheck(object _object)
			{
				bool value = false;
				bool success = changeTree.TryGetValue(_object, out value);
				if (success == false)
				{
					value = true;
					changeTree.Add(_object, value);
				}
				return value;
			}

			/// <summary>
			/// Does nothing for an object never passed to LanguageCheck.
			/// </summary>
			public void OffChangeLanguageFlag(object _object)
			{
				bool value = false;
				bool success = changeTree.TryGetValue(_object, out value);
				if (success == false) { return; }
				changeTree[_object] = false;
			}

			/// <summary>
			/// A binary hit counts only when its text differs from the code, because the binary
			/// container echoes unknown codes. An unknown code X comes back as X from there, so the
			/// facade rows are tried next, and X is returned if neither source has it.
			/// </summary>
			public string GetMessage(string code)
			{
				BinaryFlyweight source = this.Container.SearchCode(code);

				if (source != null && source.Msg.Value != code) { return source.Msg.Value; }

				Flyweight facade = FacadeContainer.SearchCode(code);

				if (facade != null) { return facade.Msg.Value; }

				return code;
			}
		
			#endregion
		}
	}
}
