/*
 * Maps image codes and integer indices to per-animation layer tables, merging records from a main
 * binary file with records from an extra table. ImgData.BinaryContainer keeps two dictionaries of
 * flyweights. LoadInfoFull fills both from a comma-separated text file. Import fills only the
 * index dictionary and records the folder that later binary reads use. SearchIndex fills a
 * flyweight's AnimTree lazily: it seeks the main binary file at the stored cursor, then overlays
 * entries from ImgDataExtra, whose Import has to run first for extra records to be found.
 * SearchCode ties an extra-table row to an index, and ImgDataExtra.Export writes only rows that
 * have such an index.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Swift.Infra.IO;
using Swift.Infra.NFlyweight;
using Swift.Infra.NSheet;
using ClientLogic.NXml;

namespace ClientLogic.Table.NFlyweight.NItemLayer
{
    //############################################################

    public class ImgData
    {
        /// <summary>
        /// One image entry: code and index identify it, and cursor is its byte offset in the main
        /// binary file. AnimTree stays null until a load finds at least one known animation.
        /// extraOnly marks entries known only to the extra table, which have no usable cursor.
        /// </summary>
        public class BinaryFlyweight
        {
            public string code;
            public int index;
            public int cursor;

            /// <summary>
            /// Maps a layer offset to the alpha byte read for it. In LoadBinary the first alpha for
            /// a layer wins, while LoadImgData overwrites existing values.
            /// </summary>
            public class AnimData
            {
                public Dictionary<int, int> layerTree = new Dictionary<int, int>();
            }

            /// <summary>
            /// Keyed by animation code. A null value is what SearchIndex treats as not yet loaded.
            /// </summary>
            public Dictionary<string, AnimData> AnimTree;
            public bool extraOnly { get; set; }
        }

        public class BinaryContainer
        {
            /// <summary>
            /// codeTree is filled by LoadInfoFull and SearchCode. indexTree is filled by
            /// LoadInfoFull, Import and SearchIndex, and Import clears only indexTree.
            /// </summary>
            public Dictionary<string, BinaryFlyweight> codeTree = new Dictionary<string, BinaryFlyweight>();
            public Dictionary<int, BinaryFlyweight> indexTree = new Dictionary<int, BinaryFlyweight>();
            /// <summary>
            /// Folder set by Import. Until then it is empty, so BinaryPath + BinFile is the bare
            /// file name relative to the working directory.
            /// </summary>
            string BinaryPath = string.Empty;

            /// <summary>
            /// Never reset, including by LoadInfoFull, so a second load continues numbering from
            /// where the first stopped.
            /// </summary>
            int indexer = 0;

            public BinaryContainer()
            {
            }

            /// <summary>
            /// Increments before returning, so the first index handed out is 1 and 0 is never
            /// allocated, which lets SearchIndex treat 0 as no image.
            /// </summary>
            public int AllocIndex()
            {
                indexer++;
                return indexer;
            }

            public void LoadInfoFull()
            {
                codeTree.Clear();
                indexTree.Clear();
                // The trees are cleared even when the feature is off, so lookups then find
                // nothing.
                if (false == UseImgDataCsv)
                    return;

                if (false == File.Exists("Assets/BundleResources/Info/Table/ItemLayer/ImgData.ifo"))
                    return;

                using (StreamReader reader = new StreamReader("Assets/BundleResources/Info/Table/ItemLayer/ImgData.ifo"))
                {
                    // Reading stops at end of file or at the first empty line, so a blank line
                    // ends the load. Each line is code,cursor; for example "sword01,128" becomes a
                    // flyweight with code sword01, cursor 128 and the next allocated index.
                    for (string line = reader.ReadLine(); false == string.IsNullOrEmpty(line); line = reader.ReadLine())
                    {
                        string[] args = line.Split(',');
                        // Short lines, duplicate codes and non-numeric cursors are skipped before
                        // AllocIndex runs, so they use up no index.
                        if (2 > args.Length)
                        {
                            continue;
                        }

                        string code = args[0];
                        if (codeTree.ContainsKey(code))
                        {
                            continue;
                        }

                        int cursor;
                        if (false == int.TryParse(args[1], out cursor))
                        {
                            continue;
                        }

                        BinaryFlyweight flyweight = new BinaryFlyweight();
                        flyweight.code = code;
                        flyweight.index = AllocIndex();
                        flyweight.cursor = cursor;

                        codeTree.Add(flyweight.code, flyweight);
                        indexTree.Add(flyweight.index, flyweight);
                    }

                    reader.Close();
                }
            }

            /// <summary>
            /// Returns the flyweight for a code, creating an extra-only entry when the code exists
            /// only in the extra table. It also sets the extra row's Index to the image index,
            /// which is what lets SearchIndex and ImgDataExtra.Export find that row later. Returns
            /// null when the main binary file is missing, when the code is null or empty, or when
            /// neither table knows the code.
            /// </summary>
            public BinaryFlyweight SearchCode(string code)
            {
                if (false == File.Exists("Assets/BundleResources/Info/Table/ItemLayer/ImgData.tbl"))
                {
                    return null;
                }

                if (string.IsNullOrEmpty(code))
                {
                    return null;
                }

                ImgDataExtra.Flyweight extraFlyweight = ImgDataExtra.Static.Instance.Container.SearchCode(code);

                BinaryFlyweight imgFlyweight;
                if (false == codeTree.TryGetValue(code, out imgFlyweight))
                {
                    if (null == extraFlyweight)
                    {
                        return null;
                    }

                    // The new entry goes into codeTree only; indexTree gets its own entry when
                    // SearchIndex is later called with this index.
                    extraFlyweight.Index = AllocIndex();

                    imgFlyweight = new BinaryFlyweight();
                    imgFlyweight.code = code;
                    imgFlyweight.index = extraFlyweight.Index;
                    imgFlyweight.extraOnly = true;
                    codeTree.Add(code, imgFlyweight);
                }

                // Also runs for codes already in codeTree, so the extra row takes the main table's
                // index. For example, a code loaded as index 5 sets the extra row's Index to 5.
                if (null != extraFlyweight)
                {
                    extraFlyweight.Index = imgFlyweight.index;
                }

                return imgFlyweight;
            }

            /// <summary>
            /// Checks in order: feature flag, main binary file, index 0, then the two trees. An
            /// index unknown to both containers returns null. An index known only to the extra
            /// container gets a new codeless extraOnly flyweight filled from the extra file. Other
            /// entries are returned from cache, read from the extra table only, or read through
            /// LoadBinary.
            /// </summary>
            public BinaryFlyweight SearchIndex(int index)
            {
                if (false == UseImgDataCsv)
                    return null;

                if (false == File.Exists(BinaryPath + BinFile))
                {
                    UnityEngine.Debug.LogError("ImgData Search Fail 1");
                    return null;
                }

                if (0 == index)
                {
                    return null;
                }

                BinaryFlyweight imgFlyweight;
                if (false == indexTree.TryGetValue(index, out imgFlyweight))
                {
                    if (false == ImgDataExtra.Static.Instance.BinaryContainer.Exists(index))
                    {
                        return null;
                    }

                    imgFlyweight = new BinaryFlyweight();
                    imgFlyweight.index = index;
                    imgFlyweight.extraOnly = true;
                    indexTree.Add(index, imgFlyweight);

                    ImgDataExtra.Static.Instance.BinaryContainer.LoadImgData(index, imgFlyweight);
                    return imgFlyweight;
                }

                // A non-null AnimTree means data was loaded earlier, so no file is read. If no
                // record resolved to a known animation, AnimTree stays null and each call reads
                // the files again.
                if (null != imgFlyweight.AnimTree)
                {
                    return imgFlyweight;
                }

                // Extra-only entries have no offset in the main file, so only the extra table is
                // read.
                if (imgFlyweight.extraOnly)
                {
                    ImgDataExtra.Static.Instance.BinaryContainer.LoadImgData(index, imgFlyweight);
                    return imgFlyweight;
                }

                return LoadBinary(imgFlyweight);
            }

            /// <summary>
            /// Reads the record at cursor: a 32-bit length, then that many bytes taken as triples
            /// of animation index, layer offset and alpha. For example, length 6 with bytes
            /// 2,4,200,2,7,255 gives animation 2 the layers 4→200 and 7→255. Triples whose
            /// animation index is unknown are skipped.
            /// </summary>
            BinaryFlyweight LoadBinary(BinaryFlyweight flyweight)
            {
                using (FileStream stream = new FileStream(BinaryPath + BinFile, FileMode.Open, FileAccess.Read, FileShare.Read))
                {
                    stream.Seek(flyweight.cursor, SeekOrigin.Begin);

                    using (BinaryReader reader = new BinaryReader(stream))
                    {
                        int bufferLength = reader.ReadInt32();
                        byte[] buffer = new byte[bufferLength];
                        reader.Read(buffer, 0, bufferLength);

                        for (int i = 0; i < bufferLength; i += 3)
                        {
                            byte animIndex = buffer[i];
                            byte layerOffset = buffer[i + 1];
                            byte layerAlpha = buffer[i + 2];

                            Animation.Flyweight animFlyweight = Animation.Static.Instance.Container.SearchIndex(animIndex);
                            if (null == animFlyweight)
                            {
                                continue;
                            }

                            if (null == flyweight.AnimTree)
                            {
                                flyweight.AnimTree = new Dictionary<string, BinaryFlyweight.AnimData>();
                            }

                            BinaryFlyweight.AnimData animData;
                            if (false == flyweight.AnimTree.TryGetValue(animFlyweight.Code.Value, out animData))
                            {
                                animData = new BinaryFlyweight.AnimData();
                                flyweight.AnimTree.Add(animFlyweight.Code.Value, animData);
                            }

                            // An existing key keeps its value, so the first alpha for a layer wins
                            // within this record.
                            if (false == animData.layerTree.ContainsKey(layerOffset))
                            {
                                animData.layerTree.Add(layerOffset, layerAlpha);
                            }

                            int useLayerOffset;
                            // ExtraTree maps a layer offset to a second layer that takes the same
                            // alpha. For example, an entry 4→9 gives layer 9 the alpha 200
                            // whenever layer 4 gets 200.
                            if (animFlyweight.ExtraTree.TryGetValue(layerOffset, out useLayerOffset))
                            {
                                if (false == animData.layerTree.ContainsKey(useLayerOffset))
                                {
                                    animData.layerTree.Add(useLayerOffset, layerAlpha);
                                }
                            }
                        }

                        reader.Close();
                    }

                    stream.Close();
                }

                // Runs after the main record so that extra values replace matching layers read
                // above.
                ImgDataExtra.Static.Instance.BinaryContainer.LoadImgData(flyweight.index, flyweight);
                return flyweight;
            }

            /// <summary>
            /// Reads pairs of 32-bit index and cursor until a read fails, rebuilding indexTree and
            /// leaving codeTree as it is. The new entries have no code. BinaryPath changes only
            /// after the loop, so SearchIndex and LoadBinary read from this folder afterwards.
            /// </summary>
            public void Import(string path)
            {
                if (false == UseImgDataCsv)
                    return;

                if (false == File.Exists(path + InfoFile))
                {
                    UnityEngine.Debug.LogError("ImgData Import Fail!!! ");
                    return;
                }

                indexTree.Clear();

                DeviceReader reader = new DeviceReader(path + InfoFile);
                while (true)
                {
                    int index;
                    bool result = reader.Read(out index);
                    if (false == result)
                    {
                        break;
                    }

                    int cursor;
                    result = reader.Read(out cursor);
                    if (false == result)
                    {
                        break;
                    }

                    BinaryFlyweight flyweight = new BinaryFlyweight();
                    flyweight.index = index;
                    flyweight.cursor = cursor;
                    indexTree.Add(index, flyweight);
                }
                reader.Dispose();

                BinaryPath = path;
            }

            /// <summary>
            /// Copies the main binary file unchanged from TablePath, then writes index and cursor
            /// pairs from the singleton's indexTree. Extra-only entries are skipped because they
            /// have no offset in the copied file. An existing target is set to Normal attributes
            /// first so that a read-only file can be deleted before the copy.
            /// </summary>
            public void Export(string path)
            {
                string binaryPath = path + BinFile;
                if (File.Exists(binaryPath))
                {
                    File.SetAttributes(binaryPath, FileAttributes.Normal);
                    File.Delete(binaryPath);
                }
                File.Copy(TablePath + BinFile, binaryPath);

                DeviceWriter writer = new DeviceWriter(path + InfoFile);
                foreach (var pair in ImgData.Static.Instance.BinaryContainer.indexTree)
                {
                    BinaryFlyweight imgFlyweight = pair.Value;
                    if (imgFlyweight.extraOnly)
                        continue;
                    int index = imgFlyweight.index;
                    int cursor = imgFlyweight.cursor;
                    writer.Write(index);
                    writer.Write(cursor);
                }
                writer.Dispose();
            }
        }

        /// <summary>
        /// Computed once and cached in useImgDataCsv, and defaults to true when there is no version
        /// data for Config.Version. When it is false, LoadInfoFull, Import and SearchIndex do no
        /// work, so SearchIndex returns null.
        /// </summary>
        public static bool UseImgDataCsv
        {
            get
            {
                if (!useImgDataCsv.HasValue)
                {
                    ClientLogic.NXml.Version.Data versionData = ClientLogic.NXml.Version.GetData(new System.Version(Config.Version));
                    if (null == versionData)
                    {
                        useImgDataCsv = true;
                    }
                    else
                    {
                        useImgDataCsv = versionData.UseImgDataCsv;
                    }
                }

                return useImgDataCsv.Value;
            }
        }
        static bool? useImgDataCsv;

        //############################################################

        public class Static
        {
            /// <summary>
            /// Lazily created singleton that owns the one BinaryContainer instance.
            /// </summary>
            public Static()
            {
                BinaryContainer = new BinaryContainer();
            }

            private static Static instance = null;

            public static Static Instance
            {
                get
                {
                    if (instance == null) instance = new Static();
                    return instance;
                }
            }

            public BinaryContainer BinaryContainer;
        }

        //############################################################

        public const string TablePath = "Assets/BundleResources/Info/Table/ItemLayer/";
        /// <summary>
        /// Combined with TablePath or an imported folder to form the paths of the index file (.ifo)
        /// and the record file (.tbl).
        /// </summary>
        public const string FileName = "ImgData";
        public const string InfoFile = FileName + ".ifo";
        public const string BinFile = FileName + ".tbl";
    }

    //############################################################

    public class ImgDataExtra
    {
        /// <summary>
        /// Where one extra record starts in ImgDataExtra.tbl, keyed by the same index as the image
        /// entry.
        /// </summary>
        public class BinaryFlyweight
        {
            public int Index;
            public int cursor;
        }

        public class BinaryContainer
        {
            public Dictionary<int, BinaryFlyweight> indexTree = new Dictionary<int, BinaryFlyweight>();
            string BinaryPath = string.Empty;

            public BinaryContainer()
            {
            }

            /// <summary>
            /// SearchIndex uses this to decide whether an index unknown to the main table is still
            /// valid.
            /// </summary>
            public bool Exists(int index)
            {
                return indexTree.ContainsKey(index);
            }

            /// <summary>
            /// Reads the record for index, a 16-bit count followed by that many triples, into
            /// imgFlyweight.AnimTree. It writes through the indexer, so values here replace layers
            /// already loaded from the main file. A missing file or an unknown index leaves
            /// imgFlyweight unchanged.
            /// </summary>
            public void LoadImgData(int index, ImgData.BinaryFlyweight imgFlyweight)
            {
                if (false == File.Exists(BinaryPath + BinFile))
                {
                    UnityEngine.Debug.LogError("ImgDataExtra Search Fail");
                    return;
                }

                BinaryFlyweight extFlyweight = null;
                indexTree.TryGetValue(index, out extFlyweight);
                if (null == extFlyweight)
                {
                    return;
                }

                DeviceReader reader = new DeviceReader(BinaryPath + BinFile);
                // The cursor comes from Import and is a byte offset counted the same way as in
                // Export.
                reader.Seek(extFlyweight.cursor);
                {
                    ushort size = 0;
                    reader.Read(out size);

                    byte animIndex;
                    byte layerOffset;
                    byte layerAlpha;

                    for (int i = 0; i < size; ++i)
                    {
                        reader.Read(out animIndex);
                        reader.Read(out layerOffset);
                        reader.Read(out layerAlpha);

                        Animation.Flyweight animFlyweight = Animation.Static.Instance.Container.SearchIndex(animIndex);
                        if (null == animFlyweight)
                        {
                            continue;
                        }

                        if (null == imgFlyweight.AnimTree)
                        {
                            imgFlyweight.AnimTree = new Dictionary<string, ImgData.BinaryFlyweight.AnimData>();
                        }

                        ImgData.BinaryFlyweight.AnimData animData = null;
                        if (false == imgFlyweight.AnimTree.TryGetValue(animFlyweight.Code.Value, out animData))
                        {
                            animData = new ImgData.BinaryFlyweight.AnimData();
                            imgFlyweight.AnimTree.Add(animFlyweight.Code.Value, animData);
                        }

                        // Plain assignment, so a later triple for the same layer overwrites an
                        // earlier one.
                        animData.layerTree[layerOffset] = layerAlpha;

                        int extraLayerOffset;
                        // Mirrors the alpha onto the mapped layer, as LoadBinary does, but this
                        // also overwrites.
                        if (animFlyweight.ExtraTree.TryGetValue(layerOffset, out extraLayerOffset))
                        {
                            animData.layerTree[extraLayerOffset] = layerAlpha;
                        }
                    }
                }
                reader.Dispose();
            }

            /// <summary>
            /// Same pair format as ImgData.Import, but indexTree is not cleared before the new
            /// pairs are added.
            /// </summary>
            public void Import(string path)
            {
                if (false == ImgData.UseImgDataCsv)
                    return;

                if (false == File.Exists(path + InfoFile))
                {
                    UnityEngine.Debug.LogError("ImgDataExtra Import Fail!!! ");
                    return;
                }

                DeviceReader reader = new DeviceReader(path + InfoFile);
                while (true)
                {
                    int index;
                    bool result = reader.Read(out index);
                    if (false == result)
                    {
                        break;
                    }

                    int cursor;
                    result = reader.Read(out cursor);
                    if (false == result)
                    {
                        break;
                    }

                    BinaryFlyweight flyweight = new BinaryFlyweight();
                    flyweight.Index = index;
                    flyweight.cursor = cursor;
                    indexTree.Add(index, flyweight);
                }
                reader.Dispose();

                BinaryPath = path;
            }

            /// <summary>
            /// Writes every table row that has a nonzero Index. The index file gets the index and a
            /// running byte offset, and the binary file gets a 16-bit count plus one triple per
            /// Anim element. cursor counts bytes written, 2 for the count and 3 per triple, so a
            /// first row with two elements starts at 0 and the next row at 8.
            /// </summary>
            public void Export(string path)
            {
                DeviceWriter infoWriter = new DeviceWriter(path + InfoFile);
                DeviceWriter binaryWriter = new DeviceWriter(path + BinFile);

                int cursor = 0;

                foreach (AFlyweight ele in ImgDataExtra.Static.Instance.Container)
                {
                    Flyweight extFlyweight = ele as Flyweight;

                    int index = extFlyweight.Index;
                    // Index is 0 until SearchCode assigns one, so rows never looked up through
                    // ImgData are skipped.
                    if (0 == index)
                    {
                        continue;
                    }

                    infoWriter.Write(index);
                    infoWriter.Write(cursor);

                    ushort size = (ushort)extFlyweight.Anim.Count;
                    binaryWriter.Write(size);
                    cursor += 2;

                    foreach (Flyweight.AnimElements animEle in extFlyweight.Anim)
                    {
                        // An unknown animation name or layer code leaves 0 in that byte, and the
                        // casts keep only the low 8 bits.
                        byte animIndex = 0;
                        Animation.Flyweight animFlyweight = Animation.Static.Instance.Container.SearchCode(animEle.Name.Value);
                        if (null != animFlyweight)
                        {
                            animIndex = (byte)animFlyweight.Index.Value;
                        }

                        byte layerOffset = 0;
                        ItemLayer.Flyweight layerFlyweight = ItemLayer.Static.Instance.Container.SearchCode(animEle.Layer.Value);
                        if (null != layerFlyweight)
                        {
                            layerOffset = (byte)layerFlyweight.Offset.Value;
                        }

                        // The Frame column is what the readers use as the layer alpha.
                        byte layerAlpha = (byte)animEle.Frame.Value;

                        binaryWriter.Write(animIndex);
                        binaryWriter.Write(layerOffset);
                        binaryWriter.Write(layerAlpha);
                        cursor += 3;
                    }
                }

                infoWriter.Dispose();
                binaryWriter.Dispose();
            }
        }

        //############################################################

        public class Serializer : ISerializer
        {
            /// <summary>
            /// Every serialization hook here is empty; the extra table's data reaches the binary
            /// files only through BinaryContainer.
            /// </summary>
            public Serializer() { }
            public void Serialize(AWriter writerOld) { }
            public void Deserialize(AReader reader) { }
            public void Link() { }
            public void Validate() { }
        }

        //############################################################

        [Flyweight("Client.ItemLayerImgDataExtra")]
        public class Flyweight : AFlyweight
        {
            /// <summary>
            /// Not a table column: it is a runtime index set by ImgData.BinaryContainer.SearchCode,
            /// and Export skips rows where it is 0.
            /// </summary>
            public int Index { get; set; }

            public Code Code;

            /// <summary>
            /// One Anim row: an animation name, a Frame value exported as alpha, and a reference to
            /// an ItemLayer code.
            /// </summary>
            public class AnimElements : AElement
            {
                public Text Name;
                public Integer Frame;
                public CodeRef<ItemLayer.Flyweight> Layer;

                public AnimElements()
                {
                    Name = new Text("Name", this);
                    Frame = new Integer("Frame", this);
                    Layer = new CodeRef<ItemLayer.Flyweight>("Layer", this);
                }
            }

            public Elements<AnimElements> Anim;

            public Flyweight()
            {
                Code = new Code("Code", this);
                Anim = new Elements<AnimElements>("Anim", this);
            }
        }

        private class Extend : IExtend
        {
            public Extend() { }
            public void OnAfterLoad(AFlyweight flyweight, Dictionary<string, string> row) { }
            public void OnAfterLink() { }
            public void OnAfterValidate() { }
        }

        //############################################################

        public class Static : Facade<Flyweight>
        {
            /// <summary>
            /// Facade singleton for the extra table; it also owns the BinaryContainer that handles
            /// runtime reads.
            /// </summary>
            public Static()
                : base(new Extend())
            {
                BinaryContainer = new BinaryContainer();
                SetSerializer(new Serializer());
            }

            private static Static instance = null;

            public static Static Instance
            {
                get
                {
                    if (instance == null) instance = new Static();
                    return instance;
                }
            }

            public BinaryContainer BinaryContainer { get; private set; }
        }

        //############################################################

        public const string FileName = "ImgDataExtra";
        public const string InfoFile = FileName + ".ifo";
        public const string BinFile = FileName + ".tbl";
    }
}
