/*
 * Keeps the registry of table loaders and drives their life cycle from text sheets or from binary
 * files. LoadDefine collects define codes into Static.DefineTree, and Loader then reads a
 * file-list sheet into Flyweight entries, skipping rows whose DefineTag is not defined, so
 * LoadDefine must run first for tags to count. FileLoad parses one sheet and hands it to the
 * loader registered under its name, and FileLinkValidate then links every loader before validating
 * any. Export writes a version stamp plus one .tbl file, and an .ifo when there is a file table,
 * for each loader with a Serializer, and Import reads them back under the same lowercased names
 * before linking and validating.
 */
using Swift.Infra.NFlyweight;
using Swift.Infra.NSheet;
using Swift.Infra.IO;
using System;
using DateTime = System.DateTime;
using System.Collections.Generic;
using UnityEngine;

namespace Swift.Infra.NSheet {
    public class FileList {
        /// <summary>
        /// One row of a file-list sheet: the table code, its file name and the UnityLogSkip flag.
        /// </summary>
        public class Flyweight {
            public string code;
            public string fileName;
            public bool unityLogSkip;

            public Flyweight() {

            }
        };
        private const string tableVersionFile = "table_version.ifo";
        private List<Flyweight> flyweightList = new List<Flyweight>();
        /// <summary>
        /// Loader per table name; this class reads it but never adds to it.
        /// </summary>
        private Dictionary<string, ILoader> loaderTree = new Dictionary<string, ILoader>();
        // true로 설정하면 데이터 에러 검사하고 예외 발생시킨다.(기본 : false)
        public static bool PropagateLinkFailException = false;

        public FileList() {

        }

        public List<Flyweight> FlyweightList { get { return flyweightList; } }
        public Dictionary<string, ILoader> LoaderTree { get { return loaderTree; } }

        /// <summary>
        /// A null rawData does nothing. Each row needs a non-empty Code; rows that lack one are
        /// reported and skipped, and the rest go into Static.DefineTree with the code as both key
        /// and value.
        /// </summary>
        public void LoadDefine(string fileName, string rawData) {
            if (rawData == null) {
                return;
            }
            NSheet.Table sheet = new NSheet.Table(rawData);
            foreach (KeyValuePair<int, Dictionary<string, string>> pair in sheet.DataSet) {
                string defineSymbol_ = "Code";
                if (pair.Value.ContainsKey(defineSymbol_) == false) {
                    Infra.NSheet.Static.Error.NotExistColumn(defineSymbol_);
                    continue;
                }
                string code = pair.Value[defineSymbol_];
                if (code.Length == 0) {
                    Infra.NSheet.Static.Error.EmptyValue(defineSymbol_);
                    continue;
                }
                Infra.NSheet.Static.DefineTree.Add(code, code);
            }
        }

        public void Loader(string fileName, string rawData) {
            Infra.NSheet.Static.Error.OnBeforeLoadFile(fileName);

            NSheet.Table table = new NSheet.Table(rawData);
            foreach (KeyValuePair<int, Dictionary<string, string>> pair in table.DataSet) {
                string defineTag;
                // A row with a non-empty DefineTag loads only if LoadDefine added that tag; a row
                // with no tag, or an empty one, always loads.
                if (pair.Value.TryGetValue("DefineTag", out defineTag) == true) {
                    if (string.IsNullOrEmpty(defineTag) == false) {
                        if (Static.DefineTree.ContainsKey(defineTag) == false) {
                            continue;
                        }
                    }
                }
                

                string codeColumnName = "Code";
                if (pair.Value.ContainsKey(codeColumnName) == false) {
                    Static.Error.NotExistColumn(codeColumnName);
                    continue;
                }
                string code = pair.Value[codeColumnName];
                if (code.Length == 0) {
                    Static.Error.EmptyValue(codeColumnName);
                    continue;
                }
                string fileColumnName = "Filename";
                if (pair.Value.ContainsKey(fileColumnName) == false) {
                    Static.Error.NotExistColumn(fileColumnName);
                    continue;
                }
                string filename = pair.Value[fileColumnName];
                if (filename.Length == 0) {
                    Static.Error.EmptyValue(fileColumnName);
                    continue;
                }

                bool unityLogSkip = false;
                {
                    string key = "UnityLogSkip";
                    if (pair.Value.ContainsKey(key) == true) {
                        var valueSymbol = pair.Value[key];
                        if(string.IsNullOrEmpty(valueSymbol) == false) {
                            // Convert.ToBoolean accepts only True or False in any letter case and
                            // throws FormatException for anything else, which nothing here
                            // catches.
                            unityLogSkip = Convert.ToBoolean(valueSymbol);
                        }
                    }
                }

                Flyweight elem = new Flyweight();
                elem.code = code;
                elem.fileName = filename;
                elem.unityLogSkip = unityLogSkip;
                // Entries are appended without looking for an existing code, so loading the same
                // list twice duplicates them.
                flyweightList.Add(elem);
            }
        }

        /// <summary>
        /// True only when a loader is registered under code and has a Serializer, the same
        /// condition Export and Import use to pick tables.
        /// </summary>
        public bool IsBinaryLoader(string code) {
            ILoader loader;
            loaderTree.TryGetValue(code, out loader);
            if (loader == null) {
                return false;
            }
            if(loader.Serializer == null) {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Returns false when no loader is registered under name, or when parsing or loading throws
        /// and PropagateLinkFailException is off, in which case the exception is rethrown instead.
        /// A null rawData fails inside the Table constructor and is logged as a possibly missing
        /// file.
        /// </summary>
        public bool FileLoad(string name, string fileName, string rawData) {
            try {
                Infra.NSheet.Static.Error.OnBeforeLoadFile(fileName);

                ILoader loader;
                loaderTree.TryGetValue(name, out loader);
                if (loader == null) {
                    return false;
                }
                NSheet.Table table = new NSheet.Table(rawData);
                loader.Load(table);
            }
            catch (Exception exception) {
                Infra.NSheet.Static.Error.LoadFileException(name, exception.StackTrace);
                if (rawData == null) {
                    Debug.LogError("TableName: " + name + " Is this file exist? : " + fileName);
                }
                else {
                    Debug.LogError("TableName: " + name + " file: " + fileName);
                }
                Debug.LogError(exception.ToString());
                if (PropagateLinkFailException) {
                    throw exception;
                }
                return false;
            }
            return true;
        }
        /// <summary>
        /// Links every loader before validating any, so Validate can count on all cross-table links
        /// being in place. A failure in one loader is logged and the rest still run; only after
        /// both passes is one exception thrown, and only when PropagateLinkFailException is set.
        /// </summary>
        public void FileLinkValidate() {
            bool error = false;

            string groupValidate = "validate ";
            string groupLink = "link ";
            foreach (var pair in loaderTree) {
                try {
                    pair.Value.Link();
                }
                catch (Exception exception) {
                    Infra.NSheet.Static.Error.ValidateFail("Link Exception " + pair.Key + "\r\n" + exception.ToString());
                    Debug.LogError("Link Exception " + pair.Key + "\r\n" + exception.ToString());
                    error = true;
                }
            }
            foreach (var pair in loaderTree) {
                try {
                    pair.Value.Validate();
                }
                catch (Exception exception) {
                    Infra.NSheet.Static.Error.ValidateFail("Validate Exception " + pair.Key + "\r\n" + exception.StackTrace);
                    Debug.LogError("Validate Exception " + pair.Key + "\r\n" + exception.StackTrace);
                    error = true;
                }
            }

            if (error == true && PropagateLinkFailException) {
                throw new Exception("Link Failed. See above..");
            }
        }

        /// <summary>
        /// root is joined to file names by plain concatenation, so it must end with a path
        /// separator. Returns the names written, relative to root and in writing order: the version
        /// file first, then each serializable table's .tbl followed by its .ifo when it has a file
        /// table.
        /// </summary>
        public List<string> Export(string root, DateTime version) {
            List<string> exportList = new List<string>();
            {
                using (DeviceWriter writer = new DeviceWriter(root + tableVersionFile)) {
                    exportList.Add(tableVersionFile);
                    writer.Write(version);
                }
            }
            foreach (var pair in loaderTree) {
                if (pair.Value.Serializer != null) {
                    // File names are lowercased, as Import reads them, so export and import agree
                    // on systems whose file names are case-sensitive.
                    string fileName = (pair.Key + ".tbl").ToLower();
                    exportList.Add(fileName);

                    FileTable fileTable = pair.Value.GetFileTable();
                    using (DeviceWriter writer = new DeviceWriter(root + fileName)) {
                        if (fileTable != null) {
                            // The file table is attached to the writer before the table data goes
                            // in, and its own state is written to the .ifo only after the .tbl is
                            // complete.
                            fileTable.OpenWriter(writer);
                        }
                        pair.Value.Serializer.Serialize(writer);
                    }

                    // 파일 테이블
                    if (fileTable != null) {
                        string writableFileInfoName = (pair.Key + ".ifo").ToLower();
                        exportList.Add(writableFileInfoName);
                        using (DeviceWriter writer = new DeviceWriter(root + writableFileInfoName)) {
                            fileTable.Serialize(writer);
                        }
                    }
                }
            }

            return exportList;
        }

        /// <summary>
        /// Number of loaders with a Serializer, set by BeginImport; together with ImportedCount it
        /// tracks how far Import has got.
        /// </summary>
        public int ImportCount { get; private set; }
        public int ImportedCount { get; private set; }
        /// <summary>
        /// Call before Import for the counts to mean anything, since Import increments
        /// ImportedCount without resetting it.
        /// </summary>
        public void BeginImport() {
            ImportCount = 0;
            ImportedCount = 0;
            foreach (var pair in loaderTree) {
                if (pair.Value.Serializer == null) {
                    continue;
                }
                ImportCount += 1;
            }
        }
        /// <summary>
        /// Returns false when the stored stamp differs from tableVersion; version then holds the
        /// stored stamp and no table is read. Otherwise it reads every serializable loader, then
        /// links them all, then validates them all, and returns true; exceptions from reading,
        /// linking or validating reach the caller.
        /// </summary>
        public bool Import(string root, DateTime tableVersion, out DateTime version) {
            using (DeviceReader reader = new DeviceReader(root + tableVersionFile)) {
                reader.Read(out version);
                if(tableVersion != version) {
                    return false;
                }
            }
            foreach (var pair in loaderTree) {
                if (pair.Value.Serializer != null) {

                    // 파일 테이블
                    FileTable fileTable = pair.Value.GetFileTable();
                    if (fileTable != null) {
                        // With ForceDeserialize the .tbl is also read through the Serializer; the
                        // file table is then opened on that same .tbl and restored from the .ifo.
                        if (fileTable.ForceDeserialize == true) {
                            using (DeviceReader reader = new DeviceReader(root + pair.Key.ToLower() + ".tbl")) {
                                pair.Value.Serializer.Deserialize(reader);
                            }
                        }
                        fileTable.OpenRead(root + pair.Key.ToLower() + ".tbl");
                        using (DeviceReader reader = new DeviceReader(root + pair.Key.ToLower() + ".ifo")) {
                            fileTable.Deserialize(reader);
                        }
                    }
                    else {
                        using (DeviceReader reader = new DeviceReader(root + pair.Key.ToLower() + ".tbl")) {
                            pair.Value.Serializer.Deserialize(reader);
                        }
                    }
                    

                    ImportedCount += 1;
                }
            }
            // Linking waits until every table is read, so links can reach tables that come later
            // in loaderTree.
            foreach (var pair in loaderTree) {
                if (pair.Value.Serializer != null) {
                    pair.Value.Serializer.Link();
                }
            }
            foreach (var pair in loaderTree) {
                if (pair.Value.Serializer != null) {
                    pair.Value.Serializer.Validate();
                }
            }
            return true;
        }
    }
}
