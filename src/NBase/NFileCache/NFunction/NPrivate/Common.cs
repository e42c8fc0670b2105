/*
 * Persists schema-based tables as comma-separated text files in a FileCache folder, one file per
 * schema and division named by MakeFilePath. SearchLoadAndCreateLoad returns a table from the
 * shared TableContainer, loads it from its file, or creates an empty file and table, registering
 * new tables in TableContainer. InsertRow adds a keyed row and queues the table in ChangeTableTree
 * through AddChangeTableTree. FileWriteFlush rewrites a whole file from memory. Each file starts
 * with a timestamp line and a line of column values, followed by one line per row.
 */
using System.IO;
using System.Collections.Generic;
using System.Linq;
using Swift.Infra;
using UnityEngine;
using System;

// Common File & Code 

namespace NBase.NFileCache.NFunction.NPrivate
{
    /*
     * File IO Common
     */
    static class Common
    {
        /// <summary>
        /// Subfolder under the platform base path from pathForDocumentsFile; every file path below
        /// is built as directory + "/" + file name.
        /// </summary>
        private static string directory = "FileCache";           /// FileCache Directory..


        /// <summary>
        /// Creates the folder if it is absent. The load, create and flush paths call this first, so
        /// FileStream never opens into a missing folder.
        /// </summary>
        private static void checkCreateDirectory(string folderName)
        {
            string path = pathForDocumentsFile(folderName);
            DirectoryInfo directoryInfo = new System.IO.DirectoryInfo(path);
            if (!directoryInfo.Exists)
            {
                directoryInfo.Create();
            }
        }
        /// <summary>
        /// Writes two lines: the current local time, then the ColumnTree values joined by commas.
        /// For values A, B, C the second line is "A,B,C". An empty ColumnTree gives an empty second
        /// line.
        /// </summary>
        private static void fileHeaderWrite(StreamWriter streamWriter, NFeature.Schema schema)
        {
            streamWriter.WriteLine(DateTime.Now.ToString());

            int maxCount = schema.ColumnTree.Count;
            int count = 0;
            foreach (KeyValuePair<string, string> pair in schema.ColumnTree)
            {
                count++;
                // Only the last column skips the trailing comma. count reaching maxCount marks
                // that last entry.
                if (maxCount == count)
                {
                    streamWriter.Write(pair.Value);
                }
                else
                {
                    streamWriter.Write(pair.Value + ",");
                }
            }

            streamWriter.WriteLine();
        }

        /// <summary>
        /// iOS uses persistentDataPath/Documents. Android uses the parent folder of
        /// persistentDataPath. Other platforms use the parent folder of dataPath, which in the
        /// Unity editor is the project folder above Assets. For example, "/a/b/files" becomes
        /// "/a/b", and then "/a/b/FileCache/x.txt".
        /// </summary>
        private static string pathForDocumentsFile(string filename)
        {
            if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                string iosPath = Application.persistentDataPath + "/Documents/" + filename;
                return iosPath;
            }

            if (Application.platform == RuntimePlatform.Android)
            {
                string androidPath = Application.persistentDataPath;

                // Cuts at the last '/', so the result is the parent folder with no trailing slash,
                // ready for Path.Combine.
                androidPath = androidPath.Substring(0, androidPath.LastIndexOf('/'));


                return Path.Combine(androidPath, filename);
            }

            string path = Application.dataPath;

            path = path.Substring(0, path.LastIndexOf('/'));


            return Path.Combine(path, filename);
        }

        /// <summary>
        /// Leaves table null when the file is missing. Otherwise it builds a Row from each parsed
        /// entry, mapping column name to Cell, and stores the row under its "Key" cell value.
        /// </summary>
        private static void loadFileCache(string schemaName, string division, out NFeature.Table table)
        {
            table = null;

            string filePath = MakeFilePath(schemaName, division);

            checkCreateDirectory(directory);
            string path = pathForDocumentsFile(directory + "/" + filePath);
            // fileCheck is given the bare file name and adds the folder itself, so it must not
            // receive path.
            bool isSearch = Common.fileCheck(filePath);

            if (isSearch == true)
            {
                FileStream fileStream = new FileStream(path, FileMode.Open, FileAccess.Read);
                StreamReader streamReader = new StreamReader(fileStream);

                table = new NFeature.Table(schemaName, division);

                Loader loader = new Loader(streamReader.ReadToEnd());

                foreach (KeyValuePair<int, Dictionary<string, string>> loadPair in loader.DataSet)
                {
                    NFeature.Row row = new NFeature.Row(table);

                    foreach (KeyValuePair<string, string> rowPair in loadPair.Value)
                    {
                        row.CellTree.Add(rowPair.Key, new NFeature.Cell(rowPair.Key, rowPair.Value));
                    }

                    // Key Insert Row
                    string key = row.GetCell("Key");

                    // Dictionary.Add throws if two lines in the file share a Key value.
                    table.RowTree.Add(key, row);
                }

                streamReader.Close();
                fileStream.Close();
            }
        }
        /// <summary>
        /// FileMode.Create truncates any existing file, so the result holds only the header lines.
        /// </summary>
        private static void createFileWrite(string schemaName, string division)
        {
            string filePath = MakeFilePath(schemaName, division);
            checkCreateDirectory(directory);

            string path = pathForDocumentsFile(directory + "/" + filePath);
            FileStream fileStream = new FileStream(path, FileMode.Create, FileAccess.Write);

            StreamWriter streamWriter = new System.IO.StreamWriter(fileStream);

            NFeature.Schema schema = Common.GetSchema(schemaName);

            fileHeaderWrite(streamWriter, schema);

            streamWriter.Close();
            fileStream.Close();
        }
        /// <summary>
        /// Builds the same path as the other methods but does not create the folder first.
        /// </summary>
        private static void deleteFile(string schemaName, string division)
        {
            string filePath = MakeFilePath(schemaName, division);

            string path = pathForDocumentsFile(directory + "/" + filePath);
            System.IO.File.Delete(path);
        }
        /// <summary>
        /// Also ensures the FileCache folder exists, so a check can create an empty folder as a
        /// side effect.
        /// </summary>
        private static bool fileCheck(string filePath)
        {
            checkCreateDirectory(directory);

            string path = pathForDocumentsFile(directory + "/" + filePath);
            if (false == System.IO.File.Exists(path))
            {
                return false;
            }
            return true;
        }

        /*
         * Schema Container
         */
        public static NFeature.Schema GetSchema(string schemaName)
        {
            // Looks up the schema in the shared SchemaContainer. A missing name is traced and
            // asserted, and then null is returned.
            NFeature.Schema schema = null;
            NFeature.Static.SchemaContainer.TryGetValue(schemaName, out schema);

            if (null == schema)
            {
                Trace.WriteLine("[ERROR] [Common.GetSchema] [Schema(" + schemaName + ") is Not Exist");
                Trace.Assert(false);

                return null;
            }
            return schema;
        }

        /// Save
        public static void FileWriteFlush(NFeature.Table table)
        {
            // Rewrites the whole file: header, then one line per row with cell values in CellTree
            // order. Any exception is logged and swallowed, so callers see no failure.
            try
            {
                checkCreateDirectory(directory);
                string path = pathForDocumentsFile(directory + "/" + table.FilePath);
                FileStream fileStream = new System.IO.FileStream(path, FileMode.Create, FileAccess.Write);

                StreamWriter streamWriter = new System.IO.StreamWriter(fileStream);

                NFeature.Schema schema = Common.GetSchema(table.SchemaName);

                fileHeaderWrite(streamWriter, schema);

                int maxCount = 0;
                int count = 0;
                foreach (KeyValuePair<string, NFeature.Row> rowPair in table.RowTree)
                {
                    maxCount = rowPair.Value.CellTree.Count;
                    count = 0;
                    foreach (KeyValuePair<string, NFeature.Cell> cellPair in rowPair.Value.CellTree)
                    {
                        count++;
                        if (maxCount == count)
                        {
                            streamWriter.Write(cellPair.Value.value);
                        }
                        else
                        {
                            streamWriter.Write(cellPair.Value.value + ",");
                        }
                    }
                    streamWriter.WriteLine();
                }

                streamWriter.Close();
                fileStream.Close();
            }
            catch (Exception e)
            {
                Debug.LogError(e.ToString());
                Trace.Exception(e);
            }

        }


        /// <summary>
        /// For example, ("Item", "01") gives "Item_01.txt". The same string is the key in
        /// TableContainer and ChangeTableTree.
        /// </summary>
        public static string MakeFilePath(string schemaName, string division)
        {
            return schemaName + "_" + division + ".txt";
        }
        /// <summary>
        /// Checks memory first, then disk, then creates. Each newly created or loaded table is
        /// added to TableContainer once. Later calls with the same names return that same instance
        /// and do not read the file again.
        /// </summary>
        public static void SearchLoadAndCreateLoad(string schemaName, string division, out NFeature.Table table)
        {
            string filePath = MakeFilePath(schemaName, division);

            table = null;

            bool isSearch = NFeature.Static.TableContainer.ContainsKey(filePath);
            if (false == isSearch)
            {
                isSearch = Common.fileCheck(filePath);
                if (false == isSearch)
                {
                    createFileWrite(schemaName, division);

                    table = new NFeature.Table(schemaName, division);
                    NFeature.Static.TableContainer.Add(filePath, table);
                }
                else
                {
                    loadFileCache(schemaName, division, out table);

                    NFeature.Static.TableContainer.Add(filePath, table);
                }
            }
            else
            {
                NFeature.Static.TableContainer.TryGetValue(filePath, out table);
            }
        }

        /// <summary>
        /// Removes only the file. A table already held in TableContainer or ChangeTableTree stays
        /// there.
        /// </summary>
        public static void DeleteTable(string schemaName, string division)
        {
            string filePath = MakeFilePath(schemaName, division);

            bool isSearch = NFeature.Static.TableContainer.ContainsKey(filePath);
            if (false == isSearch)
            {
                isSearch = Common.fileCheck(filePath);
                if (isSearch == true)
                {
                    deleteFile(schemaName, division);
                }
            }
            else
            {
                deleteFile(schemaName, division);
            }
        }

        /// <summary>
        /// cellList must hold every column except Key, which is added here from the key argument. A
        /// 4-column schema therefore needs 3 cells, and a mismatch is traced and nothing is
        /// inserted.
        /// </summary>
        public static void InsertRow(NFeature.Table table, string key, params NFeature.Cell[] cellList)
        {
            NFeature.Schema schema = GetSchema(table.SchemaName);

            if (schema.ColumnTree.Count != (cellList.Count() + 1))
            {
                Trace.WriteLine("[ERROR] [Dataset.InsertRow] Schema Colum Count(" + schema.ColumnTree.Count + ") != Input Parameter CellCount(" + cellList.Count() + ")");
                Trace.Assert(false);

                return;
            }

            NFeature.Row row = new NFeature.Row(table);
            // Key goes into CellTree first, so it is written first in the row line. Cells then
            // follow in argument order.
            row.CellTree.Add("Key", new NFeature.Cell("Key", key));
            foreach (NFeature.Cell cell in cellList)
            {
                row.CellTree.Add(cell.columnName, cell);
            }
            // A duplicate key, or a duplicate column name among the cells, throws from
            // Dictionary.Add.
            table.RowTree.Add(key, row);

            // Marks the table for the next Saver.Save, which flushes each entry in ChangeTableTree
            // and then clears it.
            AddChangeTableTree(table.FilePath);

        }
        /// <summary>
        /// Queues only tables registered in TableContainer. A table already queued is not added
        /// twice, so repeated inserts cause one flush.
        /// </summary>
        public static void AddChangeTableTree(string filePath)
        {
            if (false == NFeature.Static.TableContainer.ContainsKey(filePath))
            {
                return;
            }
            NFeature.Table table = NFeature.Static.TableContainer[filePath];

            if (NFeature.Static.ChangeTableTree.ContainsKey(filePath) == false)
            {
                NFeature.Static.ChangeTableTree.Add(filePath, table);
            }
        }
    }
}
