/*
 * Reads the physics and slope file lists and passes each listed table to the table map; it also
 * writes the binary form of that data and reopens it. Loader fills flyweightList with code and
 * file-name pairs, and FileLoad and FileLoadSlope parse one table's text and hand it to
 * Static.Map.Load or LoadSlope. Export writes all loaded terrain and slope records, grouped by
 * world, into .tbl files with .ifo indexes and then drops them from memory. Import opens those
 * same four files for reading.
 */
using Swift.Infra.NSheet;
using ClientLogic.NXml;
using System;
using System.Collections.Generic;
using Swift.Infra.NFlyweight;
using NGameObject.NResource.NMonoBehaviour.NDownload;
using Swift.Infra;
using Swift.Infra.IO;

namespace NPhysics.NTable
{
    public class FileList
    {
        public class Flyweight
        {
            public string code;
            public string fileName;
        }

        /// <summary>
        /// Import sets StepOrder to 0 while opening files and to 2 when done, and zeroes the two
        /// counters.
        /// </summary>
        public int StepOrder;
        public int TotalCount;
        public int ProcessCount;

        private List<Flyweight> flyweightList = new List<Flyweight>();

        public List<Flyweight> FlyweightList
        {
            get { return this.flyweightList; }
        }
                        
        /// <summary>
        /// Rows that lack the Code or Filename column, or hold an empty value in either, are
        /// reported and skipped. Entries are appended, so the list keeps earlier entries until the
        /// caller clears it.
        /// </summary>
        public void Loader(string fileName, string rawData)
        {
            Swift.Infra.NSheet.Static.Error.OnBeforeLoadFile(fileName);
            
            Table table = new Table(rawData);

            foreach (KeyValuePair<int, Dictionary<string, string>> set in table.DataSet) 
            {
                string key = "Code";
                if (false == set.Value.ContainsKey(key)) 
                {
                    Swift.Infra.NSheet.Static.Error.NotExistColumn(key);
                    continue;
                }

                string code = set.Value[key];
                if (0 == code.Length)
                {
                    Swift.Infra.NSheet.Static.Error.EmptyValue(key);
                    continue;
                }

                key = "Filename";
                if (false == set.Value.ContainsKey(key))
                {
                    Swift.Infra.NSheet.Static.Error.NotExistColumn(key);
                    continue;
                }

                string filename = set.Value[key];
                if (0 == filename.Length)
                {
                    Swift.Infra.NSheet.Static.Error.EmptyValue(key);
                    continue;
                }

                Flyweight fileListInformation = new Flyweight();
                fileListInformation.code = code;
                fileListInformation.fileName = filename;

                this.flyweightList.Add(fileListInformation);
            }
        }

        /// <summary>
        /// Any exception while parsing or loading is logged, reported with its stack trace under
        /// name, and turned into a false return.
        /// </summary>
        public bool FileLoad(string name, string fileName, string rawData)
        {
            try
            {
                Swift.Infra.NSheet.Static.Error.OnBeforeLoadFile(fileName);

                Table table = new Table(rawData);
                
                Static.Map.Load(table);

                return true;
            }
            catch (Exception exe)
            {
                Crittercism.LogHandledException(exe);

                Swift.Infra.NSheet.Static.Error.LoadFileException(name, exe.StackTrace);
                return false;
            }
        }
                
        /// <summary>
        /// Works like FileLoad, but a failure is only logged as a handled exception, without the
        /// LoadFileException report.
        /// </summary>
        public bool FileLoadSlope(string name, string fileName, string rawData)
        {
            try
            {
                Swift.Infra.NSheet.Static.Error.OnBeforeLoadFile(fileName);

                Table table = new Table(rawData);

                Static.Map.LoadSlope(table);

                return true;
            }
            catch (Exception exe)
            {
                Crittercism.LogHandledException(exe);
                return false;
            }
        }

        /// <summary>
        /// Writes two table/index pairs under root, which is prefixed as is and so needs its own
        /// trailing separator. Each world code becomes one entry keyed by its world index, with an
        /// unknown code giving index 0. Each entry holds the record count and then every record's
        /// fields in a fixed order that readers must follow. Returns the four file names written.
        /// </summary>
        public List<string> Export(string root)
        {
            List<string> list = new List<string>();

            string mainFileName = "physicx_terrain.tbl";
            string indexFileName = "physicx_terrain.ifo";
            
            list.Add(mainFileName);
            list.Add(indexFileName);

            using (DeviceWriter file = new DeviceWriter(root + mainFileName))
            {
                FileTable fileTable = new FileTable(FileTable.Type.IndexOnly, false);
                fileTable.OpenWriter(file);

                foreach (KeyValuePair<string, List<Map.Flyweight>> kv in Static.Map.DicFlyweight)
                {
                    string key = kv.Key;

                    Logic.NTable.NFlyweight.NWorld.World.Flyweight worldFlyweight 
                        = Logic.NTable.NFlyweight.NWorld.World.Static.Instance.Container.SearchCode(key);
                    ushort worldIndex = null == worldFlyweight ? (ushort)0 : worldFlyweight.Index.Value;

                    int count = kv.Value.Count;

                    fileTable.AddWrite(worldIndex);
                    fileTable.Write(count);

                    // Per record, in this order: vertical, terrainIndex, x, minY, maxY, downJump.
                    foreach (Map.Flyweight node in kv.Value)
                    {   
                        bool vertical = node.vertical;
                        ushort terrainIndex = node.terrainIndex;
                        int x = node.x;
                        int minY = node.minY;
                        int maxY = node.maxY;
                        bool downJump = node.downJump;

                        fileTable.Write(vertical);
                        fileTable.Write(terrainIndex);
                        fileTable.Write(x);
                        fileTable.Write(minY);
                        fileTable.Write(maxY);
                        fileTable.Write(downJump);
                    }
                }

                // The index file is serialized only after every entry is written, while the table
                // file is still open.
                using(DeviceWriter writeFile = new DeviceWriter(root + indexFileName))
                {
                    fileTable.Serialize(writeFile);
                }
            }

            string mainSlopeFileName = "physicx_slope.tbl";
            string indexSlopeFileName = "physicx_slope.ifo";
            
            list.Add(mainSlopeFileName);
            list.Add(indexSlopeFileName);

            using (DeviceWriter file = new DeviceWriter(root + mainSlopeFileName))
            {
                FileTable fileTable = new FileTable(FileTable.Type.IndexOnly, false);
                fileTable.OpenWriter(file);

                foreach (KeyValuePair<string, List<Map.FlyweightSlope>> kv in Static.Map.DicFlyweightSlope)
                {
                    string key = kv.Key;

                    Logic.NTable.NFlyweight.NWorld.World.Flyweight worldFlyweight 
                        = Logic.NTable.NFlyweight.NWorld.World.Static.Instance.Container.SearchCode(key);
                                        
                    ushort worldIndex = null == worldFlyweight ? (ushort)0 : worldFlyweight.Index.Value;
                    int count = kv.Value.Count;

                    fileTable.AddWrite(worldIndex);
                    fileTable.Write(count);

                    // Per record, in this order: terrainIndex, aX, aY, bX, bY.
                    foreach (Map.FlyweightSlope node in kv.Value)
                    {
                        ushort terrainIndex = node.terrainIndex;
                        int aX = node.aX;
                        int aY = node.aY;
                        int bX = node.bX;
                        int bY = node.bY;

                        fileTable.Write(terrainIndex);
                        fileTable.Write(aX);
                        fileTable.Write(aY);
                        fileTable.Write(bX);
                        fileTable.Write(bY);
                    }
                }

                using(DeviceWriter writeFile = new DeviceWriter(root + indexSlopeFileName))
                {
                    fileTable.Serialize(writeFile);
                }
            }

            // Export consumes the loaded records, so a second call without a new load writes
            // tables with no entries.
            Static.Map.DicFlyweight.Clear();
            Static.Map.DicFlyweightSlope.Clear();

            return list;
        }

        /// <summary>
        /// For both the terrain table and the slope table, attaches a reading FileTable to the
        /// map's index tree: it opens the .tbl file and then fills the index from the matching .ifo
        /// file. root needs its own trailing separator.
        /// </summary>
        public void Import(string root)
        {
            StepOrder = 0;

            string indexFileName = "physicx_terrain.ifo";
            string fileName = "physicx_terrain.tbl";

            Static.Map.IndexTree.FileTable = new FileTable(FileTable.Type.IndexOnly, false);
            Static.Map.IndexTree.FileTable.OpenRead(root + fileName);
            
            using (DeviceReader file = new DeviceReader(root + indexFileName))
            {
                Static.Map.IndexTree.FileTable.Deserialize(file);
            }

            string indexSlopeFileName = "physicx_slope.ifo";
            string slopeFileName = "physicx_slope.tbl";

            Static.Map.IndexSlopeTree.FileTable = new FileTable(FileTable.Type.IndexOnly, false);
            Static.Map.IndexSlopeTree.FileTable.OpenRead(root + slopeFileName);

            using (DeviceReader file = new DeviceReader(root + indexSlopeFileName))
            {
                Static.Map.IndexSlopeTree.FileTable.Deserialize(file); 
            }

            StepOrder = 2;
            TotalCount = 0;
            ProcessCount = 0;
        }
    }
}
