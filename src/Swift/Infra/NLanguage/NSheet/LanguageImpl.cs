/*
 * Load-time bookkeeping for language sheets. Error keeps the current file name and the last
 * failing cell, and every report method writes a trace line and clears Success. FileList reads an
 * index of Code and Filename rows and hands each table's raw text to the loader registered under
 * that name. It then links and validates all loaders, and can write or read their binary forms.
 * Static holds the shared lists and the single Error, so reports from every list and loader change
 * the same Success flag.
 */
namespace Swift.Infra.NLanguage.NSheet {

public class Error {

/// <summary>
/// Name of the column last recorded by a failing value; reset to empty for each new file.
/// </summary>
private string loadFailValueName;

private bool success = true;

private string loadFailValue = string.Empty;

private string type = string.Empty;

private string file = string.Empty;

	public Error() {

	}

	public bool Success {
		get {
			return success;
		}
		set {
			success = value;
		}
	}

	public void ExistColumn(string column) {

		Success = false;
		Trace.WriteLine("Language Column is exist / File : " + file + " / Column : " + loadFailValueName + " / Column : " + column);
	}

	public void NotExistFile(string type, string fileName) {

		Success = false;
		Trace.WriteLine("Language File is not exist / Type : " + type + " / FileName : " + fileName);
	}

	public void NotExistColumn(string column) {

		Success = false;
		Trace.WriteLine("Language Column is not exist / File : " + file + " / Column : " + loadFailValueName + " / Column : " + column);
	}

	public void LoadFileException(string name, string message) {

		Success = false;
		// Uses Trace.Fail instead of WriteLine, so this report takes the trace listeners' failure
		// path, as a failed assertion does.
		Trace.Fail("Language LoadFileException / File : " + file + " / Column : " + loadFailValueName + " / Name : " + name + " / " + message);
	}

	public void EmptyValue(string column) {

		Success = false;
		Trace.WriteLine("Language Value is empty / File : " + file + " / Column : " + loadFailValueName + " / Column : " + column);
	}

	public void ExistIdentity(int index) {

		Success = false;
		Trace.WriteLine("Language ExistIdentity / File : " + file + " / Column : " + loadFailValueName + " / Index : " + index);
	}

	public void ExistIdentity(string code) {

		Success = false;
		Trace.WriteLine("Language ExistIdentity / File : " + file + " / Column : " + loadFailValueName + " / Code : " + code);
	}

	public void CriticalLoadFail(string column, string descEng, string descKor) {

		Success = false;
		Trace.WriteLine("Language CriticalLoadFail / File : " + file + " / Column : " + loadFailValueName + " / Column : " + column + " / Desc : " + descEng + " / Desc : " + descKor);
	}

	public void WarnningLoadFail(string column, string descEng, string descKor) {

		Success = false;
		Trace.WriteLine("Language WarnningLoadFail / File : " + file + " / Column : " + loadFailValueName + " / Column : " + column + " / Desc : " + descEng + " / Desc : " + descKor);
	}

	public void LinkFail(string foreignType, string foreignCode) {

		Trace.WriteLine("Language LinkFail / ForeignType : " + foreignType + " / ForeignCode : " + foreignCode);
		Success = false;
	}

	public void LinkFail(string column, string foreignType, string foreignCode) {

		Trace.WriteLine("Language LinkFail / Column : " + column + " / ForeignType : " + foreignType + " / ForeignCode : " + foreignCode);
		Success = false;
	}

	public void ValidateFail(string message) {

		Success = false;
		Trace.WriteLine("Language ValidateFail / Message : " + message);
	}

	public void OnBeforeLoad(string type) {

	}

	/// <summary>
	/// Called at the start of each FileLoad, so messages name the right file and do not carry a
	/// cell over from the previous file.
	/// </summary>
	public void OnBeforeLoadFile(string file) {

		this.file = file;
		loadFailValueName = string.Empty;
		loadFailValue = string.Empty;
	}

	/// <summary>
	/// Values call this just before returning a failure code, and ValueLoadFail then prints what
	/// was recorded. For a missing cell, value is null and prints as empty.
	/// </summary>
	public void SetLoadFailValueName(string name, string value) {

		loadFailValueName = name;
		loadFailValue = value;
	}

	/// <summary>
	/// Writes the field directly, which has the same effect as the Success setter.
	/// </summary>
	public void ValueLoadFail(string desc) {

		Trace.WriteLine("Language  ValueLoadFail : " + type + " / File : " + file + " / Column : " + loadFailValueName + " / Value : " + loadFailValue + " / Desc : " + desc);
		success = false;
	}
}

//=====================================================================================================//

public class FileList {

private System.Collections.Generic.List<Flyweight> flyweightList = new System.Collections.Generic.List<Flyweight>();

/// <summary>
/// Loaders keyed by table type name; each Loader adds itself here in its constructor.
/// </summary>
private System.Collections.Generic.Dictionary<string, ILoader> loaderTree = new System.Collections.Generic.Dictionary<string, ILoader>();

	public FileList() {

	}

	public System.Collections.Generic.List<Flyweight> FlyweightList {
		get {
			return flyweightList;
		}
	}

	public System.Collections.Generic.Dictionary<string, ILoader> LoaderTree {
		get {
			return loaderTree;
		}
	}

	/// <summary>
	/// Reads the index table. A row with a missing or empty Code or Filename column is reported and
	/// skipped; for example, Code Item with an empty Filename gives EmptyValue("Filename") and adds
	/// nothing.
	/// </summary>
	public void Loader(string rawData) {

		Table				table = new Table(rawData);

		foreach(System.Collections.Generic.KeyValuePair<int, System.Collections.Generic.Dictionary<string, string>> index in table.DataSet) {

			string			codeColumn = "Code";

			if(!index.Value.ContainsKey(codeColumn)) {

				Static.Error.NotExistColumn(codeColumn);
				continue;
			}

			string		code = index.Value[codeColumn];

			if(0 == code.Length) {

				Static.Error.EmptyValue(codeColumn);
				continue;
			}

			string			fileNameColumn = "Filename";

			if(!index.Value.ContainsKey(fileNameColumn)) {

				Static.Error.NotExistColumn(fileNameColumn);
				continue;
			}

			string		fileName = index.Value[fileNameColumn];

			if(0 == fileName.Length) {

				Static.Error.EmptyValue(fileNameColumn);
				continue;
			}

			Flyweight		flyweight = new Flyweight();

			flyweight.code = code;
			flyweight.fileName = fileName;

			flyweightList.Add(flyweight);
		}
	}

	/// <summary>
	/// Returns false without reporting an error when no loader has the given name. Any exception
	/// from parsing or loading is reported with its stack trace and also returns false.
	/// </summary>
	public bool FileLoad(string name, string fileName, string rawData) {

		try {
			// Runs first, so that value failures during this load name this file.
			Static.Error.OnBeforeLoadFile(fileName);

			ILoader		loader;

			loaderTree.TryGetValue(name, out loader);

			if(null == loader) {
				return false;
			}

			Table		table = new Table(rawData);

			loader.Load(table);

			return true;
		}
		catch(System.Exception exception) {

			Static.Error.LoadFileException(name, exception.StackTrace);
			UnityEngine.Debug.LogError(name);
			UnityEngine.Debug.LogError(exception.ToString());
			return false;
		}
	}

/// <summary>
/// Writes lan_&lt;type&gt;.tbl for each loader, plus lan_&lt;type&gt;.ifo when the loader has a
/// FileTable. Names are lowercased and root is used as given, so type Item gives lan_item.tbl and
/// lan_item.ifo. Returns the written names in the order written.
/// </summary>
private System.Collections.Generic.List<string> Export(string root) {
		
		System.Collections.Generic.List<string> nameList = new System.Collections.Generic.List<string>();

		foreach(System.Collections.Generic.KeyValuePair<string, ILoader> iter in loaderTree) {

			string					tableName = ("lan_" + iter.Key + ".tbl").ToLower();

			nameList.Add(tableName);

			Swift.Infra.NFlyweight.FileTable		fileTable = iter.Value.GetFileTable();

			using(Swift.Infra.IO.DeviceWriter deviceWriter = new Swift.Infra.IO.DeviceWriter(root + tableName)) {

				if(null != fileTable) {
					// The FileTable is attached to the writer before the serializer writes, and
					// its own data goes to the .ifo file afterwards.
					fileTable.OpenWriter (deviceWriter);
				}

				// The serializer is called in both branches, so each loader needs one set before
				// export.
				iter.Value.Serializer.Serialize(deviceWriter);
			}

			if(null != fileTable) {

				string				infoName = ("lan_" + iter.Key + ".ifo").ToLower();

				nameList.Add(infoName);

				using(Swift.Infra.IO.DeviceWriter deviceWriter = new Swift.Infra.IO.DeviceWriter(root + infoName)) {
					fileTable.Serialize (deviceWriter);
				}
			}
		}

		return nameList;
	}

	/// <summary>
	/// Mirrors Export. With a FileTable, the .tbl file is opened through it and only the .ifo file
	/// is deserialized here; without one, the serializer reads the .tbl file directly.
	/// </summary>
	public void Import(string root) {

		foreach(System.Collections.Generic.KeyValuePair<string, ILoader> iter in loaderTree) {

			Swift.Infra.NFlyweight.FileTable		fileTable = iter.Value.GetFileTable();

			if(null != fileTable) {

				string				fileName = root + "lan_" + iter.Key.ToLower();

				fileTable.OpenRead(fileName + ".tbl");

				using(Swift.Infra.IO.DeviceReader deviceReader = new Swift.Infra.IO.DeviceReader(fileName + ".ifo")) {
					fileTable.Deserialize(deviceReader);
				}
			}
			else {

				using(Swift.Infra.IO.DeviceReader deviceReader = new Swift.Infra.IO.DeviceReader(root + "lan_" + iter.Key.ToLower() + ".tbl")) {

					iter.Value.Serializer.Deserialize(deviceReader);
				}
			}
		}
	}

	/// <summary>
	/// All loaders are linked before any is validated, so validation sees resolved references.
	/// Exceptions are caught per loader so the remaining loaders still run.
	/// </summary>
	public void FileLinkValidate() {

		bool					is_ = true;

		foreach(System.Collections.Generic.KeyValuePair<string, ILoader> iter in loaderTree) {

			try {
				iter.Value.Link();
			}
			catch(System.Exception exception) {
				Static.Error.LinkFail("FileList", iter.Key + "\r\n" + exception.StackTrace);
				UnityEngine.Debug.LogError("FileList " + iter.Key + "\r\n" + exception.StackTrace);
			}
		}

		foreach(System.Collections.Generic.KeyValuePair<string, ILoader> iter in loaderTree) {

			try {
				iter.Value.Validate();
			}
			catch(System.Exception exception) {
				Static.Error.ValidateFail(iter.Key + "\r\n" + exception.StackTrace);
				UnityEngine.Debug.LogError(iter.Key + "\r\n" + exception.StackTrace);
			}
		}

		// is_ stays true, so this asserts that no failure was reported anywhere, including during
		// the earlier loads.
		Trace.Assert(is_ == Static.Error.Success);
	}

public class Flyweight {

public string code;

public string fileName;

	public Flyweight() {

	}
}
}

//=====================================================================================================//

public abstract class IFlyweight {

	/// <summary>
	/// Each Load overload asserts false unless it is overridden, so a subclass must override the
	/// overload its caller uses.
	/// </summary>
	public virtual void Load(System.Collections.Generic.Dictionary<string, string> row) {
		Trace.Assert(false);
	}

	public virtual void Load(string code, System.Collections.Generic.Dictionary<string, string> row) {
		Trace.Assert(false);
	}

	public virtual void Load(ushort index, System.Collections.Generic.Dictionary<string, string> row) {
		Trace.Assert(false);
	}

	public virtual void Load(string code, ushort index, System.Collections.Generic.Dictionary<string, string> row) {
		Trace.Assert(false);
	}

	public abstract void Link();

	public abstract void Validate();
}

//=====================================================================================================//

public class QuestFileList {

private System.Collections.Generic.List<Flyweight> flyweightList = new System.Collections.Generic.List<Flyweight>();

private System.Collections.Generic.Dictionary<string, ILoader> loaderTree = new System.Collections.Generic.Dictionary<string, ILoader>();

	public QuestFileList() {

	}

	public System.Collections.Generic.List<Flyweight> FlyweightList {
		get {
			return flyweightList;
		}
	}

	public System.Collections.Generic.Dictionary<string, ILoader> LoaderTree {
		get {
			return loaderTree;
		}
	}

	/// <summary>
	/// Works like FileList.Loader but reads only the Filename column; a row without a non-empty
	/// file name is reported and skipped.
	/// </summary>
	public void Loader(string rawData) {

		Table				table = new Table(rawData);

		foreach(System.Collections.Generic.KeyValuePair<int, System.Collections.Generic.Dictionary<string, string>> index in table.DataSet) {

			string			fileNameColumn = "Filename";

			if(!index.Value.ContainsKey(fileNameColumn)) {

				Static.Error.NotExistColumn(fileNameColumn);
				continue;
			}

			string		fileName = index.Value[fileNameColumn];

			if(0 == fileName.Length) {

				Static.Error.EmptyValue(fileNameColumn);
				continue;
			}

			Flyweight		flyweight = new Flyweight();

			flyweight.fileName = fileName;

			flyweightList.Add(flyweight);
		}
	}

public class Flyweight {

public string fileName;

	public Flyweight() {

	}
}
}

//=====================================================================================================//

public static class Static {

/// <summary>
/// FileList and BuildInFileList are separate instances, and each Loader registers in both.
/// </summary>
private static FileList fileList = new FileList();

private static FileList buildInFileList = new FileList();

private static QuestFileList questFileList = new QuestFileList();

/// <summary>
/// The single Error instance, shared by all lists and values.
/// </summary>
private static Error error = new Error();

	public static FileList FileList {
		get {
			return fileList;
		}
	}

	public static FileList BuildInFileList {
		get {
			return buildInFileList;
		}
	}

	public static QuestFileList QuestFileList {
		get {
			return questFileList;
		}
	}

	public static Error Error {
		get {
			return error;
		}
	}
}
}
