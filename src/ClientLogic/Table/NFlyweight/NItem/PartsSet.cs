/*
 * Loads the client PartsSet table and stores it as indexed binary records. Each row groups
 * character parts, and each part names a setting node, a resource and a list of image-layer codes.
 * OnAfterLoad resolves each part's node and inserts its resource asset while the sheet loads. The
 * Serializer writes one record per row into the facade's file table, replacing each image code
 * with its numeric ImgData index. IndexContainer.TryGetValue reads one record back by row index
 * into a BinaryFlyweight. Writer and reader must keep the same field order: row index, part count,
 * and then, per part, node, resource, layer count and layer indices.
 */
using System.Collections.Generic;
using Swift.Infra.NFlyweight;
using Swift.Infra.NSheet;
using NBase.NObject.NFlyweight;
using ClientLogic.NXml;
using ClientLogic.NXml.NCharacter;
using Swift.Infra.IO;

namespace ClientLogic.Table.NFlyweight.NItem
{
    using ClientLogic.Table.NFlyweight.NItemLayer;
    using UnityEngine;

    public class PartsSet
    {
        /// <summary>
        /// One part of a set: a node name, a resource name, and the ImgData codes of its image
        /// layers, in layer order.
        /// </summary>
        public class Parts : AElement
        {
            public Text Node;
            public Text Resource;
            public Elements<ImgElements> ImgData;
            
            /// <summary>
            /// These two are filled by OnAfterLoad, not read from the sheet; NodeFlyweight stays
            /// null when the node name is not found in the character setting.
            /// </summary>
            public CharacterSetting.Node NodeFlyweight;
            public Asset AssetFlyweight;
            
            public Parts() 
            {
                Node = new Text("Node", this);
                Resource = new Text("Resource", this);
                ImgData = new Elements<ImgElements>("ImgData", this);
            }
            
            /// <summary>
            /// One image layer, naming an ImgData row by its code.
            /// </summary>
            public class ImgElements : AElement
            {
                public Swift.Infra.NFlyweight.Text Code;
                
                public ImgElements ()
                {
                    Code = new Swift.Infra.NFlyweight.Text ("Code", this);
                }
            }
        }
        
        [Flyweight ("Client.PartsSet")]
        public class Flyweight : AFlyweight
        {
            public Swift.Infra.NFlyweight.Code Code;
            public Index Index;
            public Elements<Parts> Parts;

            public Flyweight ()
            {
                Code = new Swift.Infra.NFlyweight.Code ("Code", this);
                Index = new Swift.Infra.NFlyweight.Index("Index", this);
                Parts = new Elements<Parts>("Parts", this);
            }
        }

        class Extend : IExtend
        {
            public void OnAfterLoad(AFlyweight aflyweight, Dictionary<string, string> row)
            {
                // Every part in the row is resolved; a part whose node is missing keeps a null
                // NodeFlyweight, but its resource is still inserted.
                Flyweight flyweight = aflyweight as Flyweight;
                foreach(Parts parts in flyweight.Parts)
                {
                    // Inserts the resource name into the shared asset container and keeps the
                    // returned asset on the part.
                    parts.AssetFlyweight = NBase.NObject.NFlyweight.Static.Instance.AssetContainer.Insert(parts.Resource.Value, false);
                    parts.NodeFlyweight = XmlData.CharacterSetting.SearchNode(parts.Node.Value);


                    if (parts.NodeFlyweight == null)
                        continue;
                }
            }
            
            public Extend ()
            {
            }

            public void OnAfterLink ()
            {
            }
            
            public void OnAfterValidate ()
            {
            }
        }

        /// <summary>
        /// Runtime form of one part, built from a binary record rather than from the sheet.
        /// </summary>
        public class BinaryParts
        {
            public ClientLogic.NXml.NCharacter.CharacterSetting.Node NodeFlyweight;
            public Asset AssetFlyweight;
            /// <summary>
            /// Maps a layer's position in the part's ImgData list to its image; positions whose
            /// stored index was 0 or was not found get no entry.
            /// </summary>
            public Dictionary<int, ClientLogic.Table.NFlyweight.NItemLayer.ImgData.BinaryFlyweight> ImgDataTree = new Dictionary<int, ClientLogic.Table.NFlyweight.NItemLayer.ImgData.BinaryFlyweight>();
        }

        /// <summary>
        /// Runtime form of one PartsSet row, as rebuilt by IndexContainer.TryGetValue.
        /// </summary>
        public class BinaryFlyweight
        {
            public ushort Index;
            public BinaryParts[] Parts { get; set; }
        }
        
        public class Serializer : ISerializer
        {
            public Serializer()
            {

            }

            public void Serialize(AWriter writerOld)
            {
                // Output goes to the facade's own index file table; the writer passed in is not
                // used.
                FileTable writer = PartsSet.Static.Instance.IndexTree.FileTable;
                foreach (AFlyweight afly in PartsSet.Static.Instance.Container)
                {
                    PartsSet.Flyweight item = afly as PartsSet.Flyweight;

                    ushort itemIndex = item.Index.Value;
                    // The row index is given to AddWrite, and it is the same index TryGetValue
                    // later passes to GetReader; it is also written as the record's first field.
                    writer.AddWrite(itemIndex);
                    writer.Write(itemIndex);

                    int partCount = item.Parts.Count;
                    writer.Write(partCount);
                    
                    foreach(var parts in item.Parts)
                    {
                        string nodeName = parts.Node.Value;
                        string resource = parts.Resource.Value;
                        writer.Write(nodeName);
                        writer.Write(resource);

                        int layerCount = parts.ImgData.Count;
                        writer.Write(layerCount);

                        // Layers are written as int indices in list order, so the reader recovers
                        // each layer's position from the order it reads them in.
                        var to = parts.ImgData.GetEnumerator();
                        while(to.MoveNext())
                        {
                            // 0 stands for a code with no ImgData binary row, and the reader skips
                            // it. Example: codes A, unknown, B, with A and B at indices 12 and 30,
                            // are written as 12, 0, 30.
                            int imgIndex = 0;

                            var logicImg = ClientLogic.Table.NFlyweight.NItemLayer.ImgData.Static.Instance.BinaryContainer.SearchCode(to.Current.Code.Value);

                            if (logicImg != null)
                                imgIndex = logicImg.index;

                            writer.Write(imgIndex);
                        }
                    }
                }
            }

            public void Deserialize(AReader reader)
            {
            }

            public void Link ()
            {
            }

            public void Validate()
            {
            }
        }
    
        public class Static : Facade<Flyweight>
        {
            public Static () : base (new Extend ())
            {
                IndexTree2 = new Dictionary<ushort, BinaryFlyweight>();
                SetSerializer(new PartsSet.Serializer());
                // The index file table is opened once here and kept by IndexTree; both Serialize
                // and TryGetValue work through it.
                IndexTree = new IndexContainer(OpenFileTable(FileTable.Type.IndexOnly, false));
            }
            public Dictionary<ushort, BinaryFlyweight> IndexTree2 { get; private set; }

            public IndexContainer IndexTree
            { get; private set; }
            
            /// <summary>
            /// Created eagerly by the static initializer; Instance always returns this object.
            /// </summary>
            private static Static instance = new Static ();
            
            public static Static Instance
            {
                get
                {
                    return Static.instance;
                }
            }
            
            /// <summary>
            /// Reads one record from the file table per call and keeps no results between calls.
            /// </summary>
            public class IndexContainer
            {
                public IndexContainer(FileTable fileTable)
                {
                    FileTable = fileTable;
                }
                
                public FileTable FileTable
                { get; private set; }
                
                /// <summary>
                /// Returns false with a null result when the file table has no reader for the
                /// index. Otherwise it builds a new BinaryFlyweight on every call, reading the
                /// fields in exactly the order Serialize wrote them.
                /// </summary>
                public bool TryGetValue(ushort index, out BinaryFlyweight binaryFlyweight)
                {
                    AReader reader = FileTable.GetReader(index);

                    if(reader == null)
                    {
                        binaryFlyweight = null;
                        return false;
                    }
                    binaryFlyweight = new BinaryFlyweight();
                    ushort dummy = 0;
                    // The first field is the row index that Serialize wrote right after AddWrite.
                    reader.Read(out dummy);
                    binaryFlyweight.Index = dummy;
                    int countParts = 0;
                    
                    reader.Read(out countParts);
                    
                    binaryFlyweight.Parts = new BinaryParts[countParts];

                    for(int part = 0; part < countParts; part++)
                    {
                        string node;
                        string resource;
                        reader.Read(out node);
                        reader.Read(out resource);

                        BinaryParts parts = new BinaryParts();

                        // Node and asset are resolved again on every read, just as in OnAfterLoad;
                        // a missing node leaves NodeFlyweight null.
                        parts.NodeFlyweight = XmlData.CharacterSetting.SearchNode(node);
                        parts.AssetFlyweight = NBase.NObject.NFlyweight.Static.Instance.AssetContainer.Insert(resource, false);

                        int layerCount = 0;
                        reader.Read(out layerCount);
                        // layer is the position in the written list, so skipped layers leave gaps
                        // in the keys. Example: indices 12, 0, 30 give ImgDataTree keys 0 and 2
                        // when both indices are found.
                        for(int layer=0; layer<layerCount; ++layer)
                        {
                            int imgIndex = 0;
                            reader.Read(out imgIndex);

                            // 0 is what Serialize writes for an unknown code, so there is nothing
                            // to look up.
                            if (imgIndex == 0)
                                continue;

                            ClientLogic.Table.NFlyweight.NItemLayer.ImgData.BinaryFlyweight imgFlyweight = ClientLogic.Table.NFlyweight.NItemLayer.ImgData.Static.Instance.BinaryContainer.SearchIndex(imgIndex);
                            

                            // An index with no ImgData binary row is dropped the same way as 0.
                            if(imgFlyweight != null)
                                parts.ImgDataTree.Add(layer, imgFlyweight);
                        }
                        
                        binaryFlyweight.Parts[part] = parts;
                    }
                    return true;
                }
            }
        }
    }
}
