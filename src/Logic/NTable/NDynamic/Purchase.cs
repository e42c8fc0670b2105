/*
 * Holds the purchase table, where each row links a uint index and a code string to an event
 * package index. The container indexes every row twice, by Index and by EventPackageIndex, so
 * Search can find the purchase for an EventPackage. Deserialize clears the container, inserts each
 * row read from the reader and writes them all to purchase.bin. Load rebuilds both maps from that
 * file only when the table is empty and the stored protocol is 4.
 */
using System.Collections.Generic;
using System.IO;

namespace Logic.NTable.NDynamic
{
    using System.Collections.Generic;
    using System.IO;
    using Swift.Infra.Clock;
    using Swift.Infra.NFlyweight;
    using Swift.Infra.IO;

    public class Purchase
    {
        #region class

        public class Container
        {
            /// <summary>
            /// Written first to purchase.bin; Load stops when a file holds any other value.
            /// </summary>
            private const int protocol = 4;

            //!< Common //!< 
            private Dictionary<uint, Purchase> tree = new Dictionary<uint, Purchase>();

            //!< Extra //!< 
            private Dictionary<int, Purchase> eventPackageTree = new Dictionary<int, Purchase>();

            public Container()
            {
                this.Version = string.Empty;
            }

            public string Version { get; set; }

            /// <summary>
            /// Adds the row to both maps. A repeated Index or EventPackageIndex makes
            /// Dictionary.Add throw. If only the second key repeats, the row stays in tree but is
            /// missing from eventPackageTree.
            /// </summary>
            public void Insert(Purchase purchase)
            {
                this.tree.Add(purchase.Index, purchase);
                this.eventPackageTree.Add(purchase.EventPackageIndex, purchase);
            }

            public void Clear()
            {
                this.tree.Clear();
                this.eventPackageTree.Clear();
            }

            #region Save

            /// <summary>
            /// Layout: protocol, version, int count, then for each row its uint index, code string
            /// and int event package index, in tree enumeration order. Load reads it back field for
            /// field.
            /// </summary>
            public void Save()
            {
                Directory.CreateDirectory(Static.Instance.TablePath);

                using(var writer = new DeviceWriter(Static.Instance.TablePath + "/purchase.bin"))
                {
                    var version = this.Version;

                    // Protocol
                    writer.Write(Container.protocol);

                    // Version
                    writer.Write(version);

                    var count = this.tree.Count;

                    writer.Write(count);

                    foreach(var outerIt in this.tree)
                    {
                        var index = outerIt.Value.Index;
                        var code = outerIt.Value.Code;
                        var eventPackageIndex = outerIt.Value.EventPackageIndex;

                        writer.Write(index);
                        writer.Write(code);
                        writer.Write(eventPackageIndex);
                    }
                }
            }

            #endregion

            #region Load

            /// <summary>
            /// Returns early when tree already holds rows, when the file is missing, or when the
            /// protocol differs. Otherwise it sets Version and fills both maps directly, bypassing
            /// Insert but with the same duplicate-key rules.
            /// </summary>
            public void Load()
            {
                if(this.tree.Count > 0)
                    return;

                var filepath = Static.Instance.TablePath + "/purchase.bin";

                if(!File.Exists(filepath))
                    return;

                using(var reader = new DeviceReader(filepath))
                {
                    // Protocol
                    int protocol; reader.Read(out protocol);

                    // On a mismatch the method returns before the version is read, so Version and
                    // both maps are unchanged.
                    if(protocol != Container.protocol)
                        return;

                    // Version
                    string version; reader.Read(out version);

                    // Version Up
                    this.Version = version;

                    int count;
                    reader.Read(out count);

                    for(int index = 0; index < count; ++index )
                    {
                        uint tankindex;
                        string code;
                        int evetPackage;

                        reader.Read(out tankindex);          // Tank Index
                        reader.Read(out code);               // Code
                        reader.Read(out evetPackage);


                        Purchase data = new Purchase();

                        data.Index = tankindex;         
                        data.Code = code;
                        data.EventPackageIndex = evetPackage;

                        // Insert
                        this.tree.Add(tankindex, data);
                        this.eventPackageTree.Add(data.EventPackageIndex, data);
                    }
                }
            }

            /// <summary>
            /// Looks the purchase up by the package's Index and returns null when no purchase
            /// refers to it.
            /// </summary>
            public Purchase Search(EventPackage eventPackage)
            {
                Purchase data = null;
                this.EventPackageTree.TryGetValue(eventPackage.Index, out data);

                return data;
            }

            /// <summary>
            /// An IDictionary view of the same map, not a copy.
            /// </summary>
            public System.Collections.Generic.IDictionary<uint, Purchase> Tree { get { return this.tree; } }

            public Dictionary<int, Purchase> EventPackageTree { get { return this.eventPackageTree; } }

            #endregion
        }

        #endregion

        #region Property

        public string Code { get; set; }

        public uint Index { get; set; }

        public int EventPackageIndex { get; set; }

        #endregion

        public Purchase()
        {
        }


        /// <summary>
        /// Stops if the leading flag cannot be read or is false. Otherwise it clears the container,
        /// sets the version, reads a UInt32 row count with three fields per row, inserts each row
        /// and saves the file. There is no filtering step, so every row read is kept.
        /// </summary>
        public static void Deserialize(Swift.Infra.IO.AReader reader)
        {
            bool ret = false;

            bool isContainerBinaryFile = false;

            ret = reader.Read(out isContainerBinaryFile);

            if (!ret)
                return;

            if (!isContainerBinaryFile)
                return;

            string version = string.Empty;

            reader.Read(out version);

            //!< CLEAR //!< 
            Static.Instance.PurchaseContainer.Clear();

            //!< VERSION UP //!< 
            Static.Instance.PurchaseContainer.Version = version;

            System.UInt32 count = 0;

            reader.Read(out count);

            for (System.UInt32 i = 0; i < count; ++i)
            {
                Purchase purchase = new Purchase();

                System.UInt32 index = 0;
                string code = string.Empty;
                int eventPackageIndex = 0;

                reader.Read(out index);
                reader.Read(out code);
                reader.Read(out eventPackageIndex);

                purchase.Index = index;
                purchase.Code = code;
                purchase.EventPackageIndex = eventPackageIndex;

                Static.Instance.PurchaseContainer.Insert(purchase);
            }

            // Saves only after every row is inserted, so purchase.bin matches the table just
            // received.
            Static.Instance.PurchaseContainer.Save();
        }
    }
}
