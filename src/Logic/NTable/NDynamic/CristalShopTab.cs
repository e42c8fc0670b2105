/*
 * Keeps the shop's opening tab choices: an initial main and sub tab, plus a remembered sub tab for
 * each of five main tabs. Deserialize copies them from a server stream into the shared container's
 * CristalShopTab and writes them to cristalshoptab.bin. Container.Load reads that file back once
 * each time FirstLoad is set. OpenSubTabIndex maps a main tab to its stored sub tab, and the
 * OverRange methods reset single values to 0 in memory.
 */
namespace Logic.NTable.NDynamic
{
    using System;
    using Swift.Infra.IO;
    using Logic.NTable.NDynamic;
    /// <summary>
    /// The constructor is private, so instances are created only by Container. The values change
    /// only through Deserialize, Container.Load and the reset methods, because every setter is
    /// private.
    /// </summary>
    public class CristalShopTab
    {
        private CristalShopTab()
        {

        }

        public int InitMainTab { get; private set; }

        public int InitSubTab { get; private set; }

        public int OpenMainSubTab { get; private set; }

        public int OpenCodySubTab { get; private set; } 

        public int OpenDecoSubTab { get; private set; }

        public int OpenPetSubTab { get; private set; }

        public int OpenGameSubTab { get; private set; }
        
        /// <summary>
        /// Only memory changes; cristalshoptab.bin keeps the old value until the next Save.
        /// </summary>
        public void OverRangeSetInitMainTabIndex()
        {
            InitMainTab = 0;
        }

        public void OverRangeSetSubMainTabIndex()
        {
            InitSubTab = 0;
        }

        /// <summary>
        /// Returns 0 for a main tab outside the five known ones, the same value the reset methods
        /// store.
        /// </summary>
        public int OpenSubTabIndex(int mainTab)
        {
            switch (mainTab)
            {
                // The Cristal main tab keeps its value in OpenMainSubTab.
                case (int)MarketMainTab.CRISTAL:
                    return OpenMainSubTab;

                case (int)MarketMainTab.CODY:
                    return OpenCodySubTab;

                case (int)MarketMainTab.DECO:
                    return OpenDecoSubTab;

                case (int)MarketMainTab.PET:
                    return OpenPetSubTab;

                case (int)MarketMainTab.GAME:
                    return OpenGameSubTab;
            }

            return 0;
        }

        /// <summary>
        /// A main tab outside the five known ones changes nothing.
        /// </summary>
        public void OverRangeSetSubTabIndex(int mainTab)
        {
            switch (mainTab)
            {
                case (int)MarketMainTab.CRISTAL:
                    OpenMainSubTab = 0;
                    break;

                case (int)MarketMainTab.CODY:
                    OpenCodySubTab = 0;
                    break;

                case (int)MarketMainTab.DECO:
                    OpenDecoSubTab = 0;
                    break;

                case (int)MarketMainTab.PET:
                    OpenPetSubTab = 0;
                    break;

                case (int)MarketMainTab.GAME:
                    OpenGameSubTab = 0;
                    break;

            }
        }

        /// <summary>
        /// A false leading flag returns without touching anything. Otherwise the seven values are
        /// read in the order Save writes them, stored, and then saved to the file.
        /// </summary>
        public static void Deserialize(AReader reader)
        {
            bool isValid = false;
            bool read = reader.Read(out isValid);
            if (!isValid)
            {
                return;
            }

            // Setting FirstLoad makes the next Container.Load read the file again. By then the
            // file holds the values that Save writes at the end of this method.
            Static.Instance.CristalShopTabContainer.FirstLoad = true;

            string version;
            read = reader.Read(out version);
            Static.Instance.CristalShopTabContainer.Version = version;

            int initMainTab;
            read = reader.Read(out initMainTab);
            int initSubTab;
            read = reader.Read(out initSubTab);
            int openCristalSubTab;
            read = reader.Read(out openCristalSubTab);
            int openCodySubTab;
            read = reader.Read(out openCodySubTab);
            int openDecoSubTab;
            read = reader.Read(out openDecoSubTab);
            int openPetSubTab;
            read = reader.Read(out openPetSubTab);
            int openGameSubTab;
            read = reader.Read(out openGameSubTab);
            Static.Instance.CristalShopTabContainer.CristalShopTab.InitMainTab = initMainTab;
            Static.Instance.CristalShopTabContainer.CristalShopTab.InitSubTab = initSubTab;
            Static.Instance.CristalShopTabContainer.CristalShopTab.OpenMainSubTab = openCristalSubTab;
            Static.Instance.CristalShopTabContainer.CristalShopTab.OpenCodySubTab = openCodySubTab;
            Static.Instance.CristalShopTabContainer.CristalShopTab.OpenDecoSubTab = openDecoSubTab;
            Static.Instance.CristalShopTabContainer.CristalShopTab.OpenPetSubTab = openPetSubTab;
            Static.Instance.CristalShopTabContainer.CristalShopTab.OpenGameSubTab = openGameSubTab;

            Static.Instance.CristalShopTabContainer.Save();
        }

        public class Container
        {
            /// <summary>
            /// Written as the first int of the file. Load compares against the literal 1, so both
            /// must change together or Load rejects every file.
            /// </summary>
            private const int protocol = 1;

            public Container()
            {
                Version = string.Empty;

                this.CristalShopTab = new CristalShopTab();

                // Starting true lets the first Load read the file.
                FirstLoad = true;
            }

            public string Version
            {
                get;
                set;
            }

            public CristalShopTab CristalShopTab
            {
                get;
                set;
            }

            public bool FirstLoad
            {
                get;
                set;
            }

            /// <summary>
            /// Writes the protocol, Version, InitMainTab and InitSubTab, then the sub tabs for the
            /// Cristal, Cody, Deco, Pet and Game main tabs. Load and Deserialize read in this same
            /// order.
            /// </summary>
            public void Save()
            {
                System.IO.Directory.CreateDirectory(Static.Instance.TablePath);
                using (DeviceWriter deviceWriter = new DeviceWriter(Static.Instance.TablePath + "/cristalshoptab.bin"))
                {
                    string localVersion = Version;

                    // protorol
                    deviceWriter.Write(protocol);

                    // version
                    deviceWriter.Write(localVersion);

                    // value
                    int initMainTab = CristalShopTab.InitMainTab;
                    int initSubTab = CristalShopTab.InitSubTab;
                    int openCristalSubTab = CristalShopTab.OpenMainSubTab;
                    int codySubTab = CristalShopTab.OpenCodySubTab;
                    int decoSubTab = CristalShopTab.OpenDecoSubTab;
                    int petSubTab = CristalShopTab.OpenPetSubTab;
                    int gameSubTab = CristalShopTab.OpenGameSubTab;
                    deviceWriter.Write(initMainTab);
                    deviceWriter.Write(initSubTab);
                    deviceWriter.Write(openCristalSubTab);
                    deviceWriter.Write(codySubTab);
                    deviceWriter.Write(decoSubTab);
                    deviceWriter.Write(petSubTab);
                    deviceWriter.Write(gameSubTab);
                }
            }

            /// <summary>
            /// Runs only while FirstLoad is true, and clears the flag before any check. A missing
            /// file or a protocol mismatch still uses up the attempt and leaves the current values,
            /// which are all 0 on a new container.
            /// </summary>
            public void Load()
            {
                if (FirstLoad == false)
                {
                    return;
                }

                FirstLoad = false;

                string cristalShopPath = Static.Instance.TablePath + "/cristalshoptab.bin";
                if (System.IO.File.Exists(cristalShopPath) == false)
                {
                    return;
                }

                // file read
                using (DeviceReader deviceReader = new DeviceReader(cristalShopPath))
                {
                    int localProtocol;
                    bool read = deviceReader.Read(out localProtocol);
                    if (localProtocol != 1)
                    {
                        return;
                    }

                    // version
                    string tableVersion;
                    read = deviceReader.Read(out tableVersion);
                    Version = tableVersion;

                    // value
                    int initMainTab;
                    read = deviceReader.Read(out initMainTab);
                    int initSubTab;
                    read = deviceReader.Read(out initSubTab);
                    int openCristalSubTab;
                    read = deviceReader.Read(out openCristalSubTab);
                    int openCodySubTab;
                    read = deviceReader.Read(out openCodySubTab);
                    int openDecoSubTab;
                    read = deviceReader.Read(out openDecoSubTab);
                    int openPetSubTab;
                    read = deviceReader.Read(out openPetSubTab);
                    int openGameSubTab;
                    read = deviceReader.Read(out openGameSubTab);
                    this.CristalShopTab.InitMainTab = initMainTab;
                    this.CristalShopTab.InitSubTab = initSubTab;
                    this.CristalShopTab.OpenMainSubTab = openCristalSubTab;
                    this.CristalShopTab.OpenCodySubTab = openCodySubTab;
                    this.CristalShopTab.OpenDecoSubTab = openDecoSubTab;
                    this.CristalShopTab.OpenPetSubTab = openPetSubTab;
                    this.CristalShopTab.OpenGameSubTab = openGameSubTab;
                }
            }
        }
    }
}
