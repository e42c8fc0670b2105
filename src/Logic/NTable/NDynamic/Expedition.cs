/*
 * Holds the expedition table. Each expedition carries open days with daily time slots, and modes
 * with level limits, place and revive references, drops and revive buffs. Deserialize reads the
 * whole table from a reader and stages every expedition in the container's saveTree. It writes
 * that stage to expedition.bin with Save, then MoveToTree copies into tree only the expeditions
 * whose place, cash revive and buff indexes all resolve. Load rebuilds the same stage from the
 * file when tree is empty, so Save and Load must handle fields in the same order, and
 * DeserializeRefreshData attaches ticket data only to expeditions already in tree.
 */
using System.Collections.Generic;
using System.IO;
using System;

namespace Logic.NTable.NDynamic
{
    using System.Collections.Generic;
    using System.IO;
    using Swift.Infra.Clock;
    using Swift.Infra.NFlyweight;
    using Swift.Infra.IO;
    using System;
    using DateTime = System.DateTime;

    /// <summary>
    /// One expedition row. The constructor is private, so instances come only from Load in the
    /// nested Container and from Deserialize. These are also the only code here that sets the
    /// private-set properties.
    /// </summary>
    public class Expedition
    {
        #region enum

        /// <summary>
        /// Day of week, stored as its int value and used as the OpenDayTree key. Values run from 0
        /// for Sunday to 6 for Saturday, the same numbering as System.DayOfWeek.
        /// </summary>
        public enum DayType
        {
            Sunday = 0,		// 일요일
            Monday,			// 월요일
            Tuesday,		// 화요일
            Wednesday,		// 수요일
            Thursday,		// 목요일
            Friday,			// 금요일
            Saturday,		// 토요일
        };

        #endregion

        #region class

        /// <summary>
        /// Keeps two maps keyed by expedition index. saveTree holds every expedition read; tree
        /// holds only those whose references resolved in MoveToTree. Save writes saveTree, while
        /// the Tree property exposes tree.
        /// </summary>
        public class Container
        {
            /// <summary>
            /// Written first to expedition.bin and compared by Load, which ignores a file carrying
            /// any other value. A change to the layout in Save and Load therefore needs a new value
            /// here, so that old files are skipped.
            /// </summary>
            private const int protocol = 9;

            //!< Common //!< 
            private Dictionary<int, Expedition> tree = new Dictionary<int, Expedition>();
            /// <summary>
            /// Staging map filled by InsertSaveTree and Load. It keeps the expeditions that
            /// MoveToTree rejects, so the saved file still carries them.
            /// </summary>
            private Dictionary<int, Expedition> saveTree = new Dictionary<int, Expedition>();

            //!< Extra //!< 
            public List<ExpeditionHotTimeData> HotTimeTree = new List<ExpeditionHotTimeData>();

            public Container()
            {
                // Starts as an empty string so Version holds a string even before Load or
                // Deserialize sets it.
                this.Version = string.Empty;
            }

            public string Version { get; set; }

            /// <summary>
            /// Dictionary.Add throws ArgumentException on an index that is already staged, so Clear
            /// must run before a fresh set is inserted, as Deserialize does.
            /// </summary>
            public void InsertSaveTree(Expedition expedition)
            {
                this.saveTree.Add(expedition.Index, expedition);
            }

            /// <summary>
            /// Looks up each mode's wait-room place, start place and cash revive indexes, and each
            /// revive buff index, in the flyweight tables. An expedition joins tree only if every
            /// lookup in every mode returns non-null. Resolved flyweights are written onto the
            /// ModeData objects even when the expedition is later rejected. tree is not cleared
            /// here, so an index already present in it makes Add throw.
            /// </summary>
            public void MoveToTree()
            {
                foreach (var exData in this.saveTree)
                {
                    var expedition = exData.Value;
                    // Set when any mode fails. It ends the mode loop at once, so the remaining
                    // modes of this expedition are not looked up.
                    bool isBreak = false;

                    foreach (var modeData in expedition.ModeTree)
                    {
                        var mode = modeData.Value;

                        mode.WaitRoomPlaceFlyweight = Logic.NTable.NFlyweight.NWorld.Place.Static.Instance.Container.SearchIndex(mode.WaitRoomPlaceFlyIndex);
                        mode.StartPlaceFlyweight = Logic.NTable.NFlyweight.NWorld.Place.Static.Instance.Container.SearchIndex(mode.StartPlaceFlyIndex);
                        mode.CashReviveFlyweight = Logic.NTable.NFlyweight.NShop.CashRevive.Static.Instance.Container.SearchIndex(mode.CashReviveFlyIndex);

                        // A null from any one of the three lookups rejects the whole expedition,
                        // not just this mode.
                        if (mode.WaitRoomPlaceFlyweight == null ||
                            mode.StartPlaceFlyweight == null ||
                            mode.CashReviveFlyweight == null)
                        {
                            isBreak = true;
                            break;
                        }

                        // Cleared on the first buff index that finds no flyweight. The buffs after
                        // it are not looked up.
                        bool buffTrue = true;

                        foreach (var buffdata in mode.ReviveBuffList)
                        {
                            buffdata.buffFlyweight = Logic.NTable.NFlyweight.NBattle.Buff.Static.Instance.BinaryContainer.SearchIndex(buffdata.buffFlyIndex);

                            if (buffdata.buffFlyweight == null)
                            {
                                buffTrue = false;
                                break;
                            }
                        }

                        if (buffTrue == false)
                        {
                            isBreak = true;
                            break;
                        }
                    }

                    // Rejected expeditions stay only in saveTree; they are neither removed nor
                    // reported.
                    if (isBreak == true)
                    {
                    }
                    else
                    {
                        this.tree.Add(expedition.Index, expedition);
                    }
                }
            }

            /// <summary>
            /// Empties both maps but leaves Version and HotTimeTree unchanged.
            /// </summary>
            public void Clear()
            {
                this.saveTree.Clear();
                this.tree.Clear();
            }

            #region Save

            /// <summary>
            /// Writes saveTree to TablePath/expedition.bin in this order: protocol, version,
            /// expedition count, then for each expedition its index, open flag, first open time,
            /// three boss strings, open days with their slots, and modes with their fields, drops
            /// and buffs. Load reads this exact sequence, so a field added here must be added there
            /// at the same position.
            /// </summary>
            public void Save()
            {
                // CreateDirectory returns without error when the folder already exists, so saving
                // again does not fail here.
                Directory.CreateDirectory(Static.Instance.TablePath);

                using (var writer = new DeviceWriter(Static.Instance.TablePath + "/expedition.bin"))
                {
                    // The protocol goes first so Load can reject a file before reading anything
                    // else.
                    writer.Write(Container.protocol);
                    var version = this.Version;
                    writer.Write(version);

                    //!< ExpeditioCount //!< 
                    var nTree = this.saveTree.Count;
                    // A count comes before each list so the reader knows how many entries follow.
                    // The same pattern repeats for open days, time slots, modes, drops and buffs.
                    writer.Write(nTree);

                    //!< Expedition //!< 
                    foreach (var exData in this.saveTree)
                    {
                        var expedition = exData.Value;

                        //!< Parse //!< 
                        var index = expedition.Index;
                        var isOpen = expedition.IsOpen;

                        //!< Write //!< 
                        writer.Write(index);
                        writer.Write(isOpen);

                        var firstOpenTime = expedition.FirstOpenTime;

                        writer.Write(firstOpenTime);

                        var bossBigIcon = expedition.BossBigIcon;
                        var bossSmallIcon = expedition.BossSmallIcon;
                        var bossName = expedition.BossName;

                        writer.Write(bossBigIcon);
                        writer.Write(bossSmallIcon);
                        writer.Write(bossName);

                        //!< OpenDayCount //!< 
                        var openDayTreeCount = expedition.OpenDayTree.Count;

                        writer.Write(openDayTreeCount);

                        //!< OpenDay //!< 
                        foreach (var opdData in expedition.OpenDayTree)
                        {
                            var openDay = opdData.Value;

                            // The day type is stored as its int value, 0 to 6.
                            int openDayType = (int)openDay.openDayType;

                            writer.Write(openDayType);

                            writer.Write(openDay.openTimeList.Count);

                            foreach (var time in openDay.openTimeList)
                            {
                                // Each slot is written as five ints. The notify fields from
                                // SetNotifyTime are not saved; Load recomputes them.
                                writer.Write(time.hour);
                                writer.Write(time.min);
                                writer.Write(time.startTime);
                                writer.Write(time.endTime);
                                writer.Write(time.durationMin);
                            }
                        }

                        //!< ModeCount //!< 
                        var modeTreeCount = expedition.ModeTree.Count;

                        writer.Write(modeTreeCount);

                        //!< Mode //!< 

                        foreach (var moData in expedition.ModeTree)
                        {
                            var mode = moData.Value;

                            var modeIndex = mode.ModeIndex;

                            // The mode index comes first because Load uses it as the ModeTree key.
                            writer.Write(modeIndex);

                            var timeLimit = mode.TimeLimit;
                            var minLevel = mode.MinLevel;
                            var maxLevel = mode.MaxLevel;
                            var maxUser = mode.MaxUser;
                            var modeIconName = mode.ModeIconName;
                            var modeBossName = mode.ModeBossName;
                            var bossDescription = mode.BossDescription;

                            //!< Write //!< 
                            writer.Write(timeLimit);
                            writer.Write(minLevel);
                            writer.Write(maxLevel);
                            writer.Write(maxUser);
                            writer.Write(modeIconName);
                            writer.Write(modeBossName);
                            writer.Write(bossDescription);

                            //!< Get //!< 
                            var waitRoomPlaceFlyIndex = mode.WaitRoomPlaceFlyIndex;
                            var startPlaceFlyIndex = mode.StartPlaceFlyIndex;
                            var cashReviveFlyIndex = mode.CashReviveFlyIndex;

                            //!< Write //!< 
                            writer.Write(waitRoomPlaceFlyIndex);
                            writer.Write(startPlaceFlyIndex);
                            writer.Write(cashReviveFlyIndex);

                            //!< DropCount //!< 
                            var dropCount = mode.DropList.Count;
                            writer.Write(dropCount);

                            int dropIndex = 0;

                            while (dropIndex < dropCount)
                            {
                                var dropData = mode.DropList[dropIndex++];
                                var languageCode = dropData.languageCode;

                                // Each drop is saved as its language code alone.
                                writer.Write(languageCode);
                            }

                            var reviveBuffCount = mode.ReviveBuffList.Count;

                            writer.Write(reviveBuffCount);

                            int buffIndex = 0;

                            while (buffIndex < reviveBuffCount)
                            {
                                var reviveBuffData = mode.ReviveBuffList[buffIndex++];

                                //!< Parse //!< 
                                int reviveBuff = reviveBuffData.buffFlyIndex;
                                int timeLength = reviveBuffData.timeLength;

                                // Each revive buff is saved as a pair: the buff index, then the
                                // time length.
                                writer.Write(reviveBuff);
                                writer.Write(timeLength);
                            }
                        }
                    }
                }
            }

            #endregion

            #region Load

            /// <summary>
            /// Reads expedition.bin into saveTree, then runs MoveToTree. It returns without changes
            /// when tree already holds entries, when the file is missing, or when the stored
            /// protocol is not 9.
            /// </summary>
            public void Load()
            {
                // A filled tree is kept as it is; the file is read only into an empty table.
                if (this.tree.Count > 0)
                    return;

                string filepath = Static.Instance.TablePath + "/expedition.bin";

                if (!File.Exists(filepath))
                    return;

                using (var reader = new DeviceReader(filepath))
                {
                    int protocol = 0;

                    bool ret = reader.Read(out protocol);

                    // On a mismatch the method returns before Version is set, and no rows are
                    // added.
                    if (protocol != Container.protocol)
                    return;

                    string version = string.Empty;

                    reader.Read(out version);

                    this.Version = version;

                    //!< ExpeditionCount //!< 
                    int nTree = 0;

                    reader.Read(out nTree);

                    //!< ExpeditionCount Read //!< 
                    for (int i = 0; i < nTree; ++i)
                    {
                        // The private constructor can be called here because Container is nested
                        // inside Expedition.
                        Expedition expedition = new Expedition();

                        //!< read //!< 
                        int index = 0;
                        reader.Read(out index);
                        bool isOpen = false;
                        reader.Read(out isOpen);

                        expedition.Index = index;
                        expedition.IsOpen = isOpen;

                        DateTime firstOpenTime;

                        ret = reader.Read(out firstOpenTime);

                        expedition.FirstOpenTime = firstOpenTime;

                        string bossBigIcon = string.Empty;
                        string bossSmallIcon = string.Empty;
                        string bossName = string.Empty;

                        reader.Read(out bossBigIcon);
                        reader.Read(out bossSmallIcon);
                        reader.Read(out bossName);

                        expedition.BossBigIcon = bossBigIcon;
                        expedition.BossSmallIcon = bossSmallIcon;
                        expedition.BossName = bossName;

                        //!< OpenDayCount //!< 
                        int dayCount = 0;

                        reader.Read(out dayCount);

                        //!< OpenDay Read //!< 
                        for (int i2 = 0; i2 < dayCount; ++i2)
                        {
                            int openDayType = 0;
                            ret = reader.Read(out openDayType);

                            OpenDay openDay = new OpenDay();
                            openDay.openDayType = (DayType)openDayType;

                            openDay.openTimeList = new List<OpenTime>();

                            int count = 0;
                            ret = reader.Read(out count);

                            for (int i3 = 0; i3 < count; ++i3)
                            {
                                OpenTime time = new OpenTime();

                                ret = reader.Read(out time.hour);
                                ret = reader.Read(out time.min);
                                ret = reader.Read(out time.startTime);
                                ret = reader.Read(out time.endTime);
                                ret = reader.Read(out time.durationMin);

                                openDay.openTimeList.Add(time);
                            }

                            // Notify values are computed from the server's current local date at
                            // the moment of loading, before the day is stored.
                            expedition.SetNotifyTime(openDay);

                            // Keyed by day type, so two entries for the same day in the file make
                            // Add throw.
                            expedition.OpenDayTree.Add((int)openDay.openDayType, openDay);
                        }

                        //!< ModeCount //!< 
                        int modeCount = 0;

                        reader.Read(out modeCount);

                        //!< Mode Read //!< 
                        for (int i4 = 0; i4 < modeCount; ++i4)
                        {
                            // A new ModeData already has empty DropList and ReviveBuffList from
                            // its field initializers, so entries can be appended directly.
                            ModeData modeData = new ModeData();

                            int modeIndex = 0;
                            reader.Read(out modeIndex);

                            modeData.ModeIndex = modeIndex;

                            int timeLimit = 0;
                            int minLevel = 0;
                            int maxLevel = 0;
                            int maxUser = 0;
                            string modeIconName = string.Empty;
                            string modeBossName = string.Empty;
                            string bossDescription = string.Empty;

                            ret = reader.Read(out timeLimit);
                            ret = reader.Read(out minLevel);
                            ret = reader.Read(out maxLevel);
                            ret = reader.Read(out maxUser);
                            ret = reader.Read(out modeIconName);
                            ret = reader.Read(out modeBossName);
                            ret = reader.Read(out bossDescription);

                            modeData.TimeLimit = timeLimit;
                            modeData.MinLevel = minLevel;
                            modeData.MaxLevel = maxLevel;
                            modeData.MaxUser = maxUser;
                            modeData.ModeIconName = modeIconName;
                            modeData.ModeBossName = modeBossName;
                            modeData.BossDescription = bossDescription;
                  
                            //!< Get //!< 
                            int waitRoomPlaceFlyIndex = 0;
                            int startPlaceFlyIndex = 0;
                            int cashReviveFlyIndex = 0;

                            ret = reader.Read(out waitRoomPlaceFlyIndex);
                            ret = reader.Read(out startPlaceFlyIndex);
                            ret = reader.Read(out cashReviveFlyIndex);

                            modeData.WaitRoomPlaceFlyIndex = waitRoomPlaceFlyIndex;
                            modeData.StartPlaceFlyIndex = startPlaceFlyIndex;
                            modeData.CashReviveFlyIndex = cashReviveFlyIndex;

                            //!< DropCount //!< 
                            int dropCount = 0;
                            ret = reader.Read(out dropCount);

                            for (int i5 = 0; i5 < dropCount; ++i5)
                            {
                                string languageCode = string.Empty;
                              
                                ret = reader.Read(out languageCode);

                                Drop drop = new Drop();

                                drop.languageCode = languageCode;

                                modeData.DropList.Add(drop);
                            }

                            //!< ReviveBuffCount //!< 
                            int reviveBuffCount = 0;

                            ret = reader.Read(out reviveBuffCount);

                            for (int i6 = 0; i6 < reviveBuffCount; ++i6)
                            {
                                int reviveBuff = 0;
                                int timeLength = 0;

                                ret = reader.Read(out reviveBuff);
                                ret = reader.Read(out timeLength);

                                ReviveBuff buff = new ReviveBuff();

                                buff.buffFlyIndex = reviveBuff;
                                buff.timeLength = timeLength;

                                modeData.ReviveBuffList.Add(buff);
                            }

                            // Keyed by mode index; a repeated index makes Add throw.
                            expedition.ModeTree.Add(modeIndex, modeData);
                        }

                        // The expedition is only staged here; a repeated expedition index makes
                        // Add throw.
                        this.saveTree.Add(index, expedition);
                    }

                    // Filters the staged rows into tree, so Tree holds only expeditions whose
                    // flyweight references exist.
                    this.MoveToTree();
                }
            }

            /// <summary>
            /// Returns the live filtered map, not a copy. DeserializeRefreshData looks expeditions
            /// up through it.
            /// </summary>
            public Dictionary<int, Expedition> Tree { get { return this.tree; } }

            #endregion
        }

        /// <summary>
        /// One daily time slot: hour and min give its start and durationMin its length, while
        /// startTime and endTime are saved and loaded as read. SetNotifyTime fills the ten notify
        /// fields, each encoded as hour*10000 + minute*100 + second.
        /// </summary>
        public class OpenTime
        {
            public int hour;
            public int min;
            public int startTime;
            public int endTime;
            public int durationMin;

            public int startNotiConvertTime;
            public int StartFiveAgoConvertTime;
            public int StartTenAgoConvertTime;
            public int StartThirtyAgoConvert;
            public int StartEndNotifyConvert;

            public int endNotiConvertTime;
            public int endFiveAgoConvertTime;
            public int endTenAgoConvertTime;
            public int endThirtyAgoConvert;
            public int endEndNotifyConvert;
        }

        /// <summary>
        /// A new OpenDay has openTimeList null. Load and Deserialize create the list before adding
        /// slots.
        /// </summary>
        public class OpenDay
        {
            #region PublicVariable

            public DayType openDayType;

            public List<OpenTime> openTimeList;
            
            #endregion
        }

        public class Drop
        {
            #region PublicVariable

            public string languageCode;

            #endregion
        }

        /// <summary>
        /// buffFlyIndex and timeLength come from the data. MoveToTree fills buffFlyweight from the
        /// battle buff binary table.
        /// </summary>
        public class ReviveBuff
        {
            #region PublicVariable

            public int buffFlyIndex;
            public int timeLength;

            #endregion

            #region ExtraVariable

            public Logic.NTable.NFlyweight.NBattle.Buff.BinaryFlyweight buffFlyweight;

            #endregion
        }

        /// <summary>
        /// Filled by DeserializeRefreshData: index is the expedition index, and ticketCount and
        /// ticketCheck are the two values read after it.
        /// </summary>
        public class ExpeditionRefreshData
        {
            public int index;
            public int ticketCount;
            public bool ticketCheck;
        }

        /// <summary>
        /// Element type of Container.HotTimeTree. Neither Save nor Load writes or reads it.
        /// </summary>
        public class ExpeditionHotTimeData
        {
            public int ticketCount;
            public DateTime OpenTime;
            public DateTime EndTime;
            public int OpenTime_sec;
            public int EndTime_sec;
            public bool addTime;
            public int addTimeIndex;
        }

        /// <summary>
        /// Per-mode settings, keyed by ModeIndex in ModeTree. The three index properties are saved,
        /// and the matching flyweight properties stay null until MoveToTree sets them.
        /// </summary>
        public class ModeData
        {
            #region PublicVariable

            public int ModeIndex { get; set; }

            public int TimeLimit { get; set; }

            public int MinLevel { get; set; }

            public int MaxLevel { get; set; }

            public int MaxUser { get; set; }

            public string ModeIconName { get; set; }

            public string ModeBossName { get; set; }

            public string BossDescription { get; set; }

            #endregion

            #region Variable

            //!< Flyweight //!< 
            public int WaitRoomPlaceFlyIndex { get; set; }

            public int StartPlaceFlyIndex { get; set; }

            public NFlyweight.NWorld.Place.Flyweight WaitRoomPlaceFlyweight { get; set; }

            public NFlyweight.NWorld.Place.Flyweight StartPlaceFlyweight { get; set; }
  
            public int CashReviveFlyIndex { get; set; }

            public NFlyweight.NShop.CashRevive.Flyweight CashReviveFlyweight { get; set; }

            /// <summary>
            /// Initialized here so that the loaders can append without creating the lists first.
            /// </summary>
            public List<Drop> DropList = new List<Drop>();

            public List<ReviveBuff> ReviveBuffList = new List<ReviveBuff>();

            #endregion
        }

        #endregion

        #region Property

        /// <summary>
        /// The key in both container maps, and the value DeserializeRefreshData matches against.
        /// </summary>
        public int Index { get; private set; }

        public bool IsOpen { get; private set; }

        public DateTime FirstOpenTime { get;private set; }

        public string BossBigIcon { get; private set; }

        public string BossSmallIcon { get; private set; }

        public string BossName { get; set; }

        #endregion

        /// <summary>
        /// Null until DeserializeRefreshData finds this expedition in Tree; each later refresh
        /// replaces the object.
        /// </summary>
        public Expedition.ExpeditionRefreshData RefreshData;

        /// <summary>
        /// Keyed by (int)DayType, so it holds at most one OpenDay per day type value.
        /// </summary>
        public Dictionary<int, OpenDay> OpenDayTree = new Dictionary<int, OpenDay>();
        public Dictionary<int, ModeData> ModeTree = new Dictionary<int, ModeData>();

        /// <summary>
        /// Private, so only code inside Expedition, including the nested Container, can create
        /// rows.
        /// </summary>
        private Expedition()
        {
        }

        /// <summary>
        /// For each slot of the given day, computes five notification pairs: at the start, 5, 10
        /// and 30 minutes before it, and at the end (start plus durationMin). Each pair is a start
        /// value with zero seconds and an end value one second later. Example: hour 20, min 0,
        /// durationMin 60 gives 200000/200001, 195500/195501, 195000/195001, 193000/193001 and
        /// 210000/210001. A pair whose shifted time falls on another calendar day becomes start 1,
        /// end 0.
        /// </summary>
        public void SetNotifyTime(Expedition.OpenDay openDay)
        {
            // Today's server date anchors the slot. Only the time of day reaches the stored
            // values; the date is used to detect midnight crossings.
            DateTime dtNow = Swift.Infra.Clock.Static.ServerTime.LocalTime();

            foreach (var item in openDay.openTimeList)
            {
                // The DateTime constructor throws ArgumentOutOfRangeException if hour is outside
                // 0–23 or min is outside 0–59.
                DateTime dtTime = new DateTime(dtNow.Year, dtNow.Month, dtNow.Day,
                              item.hour, item.min, 0);

                DateTime dtEndTime = dtTime.AddMinutes((double)item.durationMin);
                DateTime dtStart = dtTime;
                DateTime dtEnd = dtStart.AddSeconds(1);
                item.startNotiConvertTime = dtStart.Hour * 10000 + dtStart.Minute * 100;
                // dtTime has zero seconds, so each end value is always its start value plus one.
                item.endNotiConvertTime = dtEnd.Hour * 10000 + dtEnd.Minute * 100 + dtEnd.Second;

                dtStart = dtTime.AddMinutes(-5);
                dtEnd = dtStart.AddSeconds(1);

                item.StartFiveAgoConvertTime = dtStart.Hour * 10000 + dtStart.Minute * 100;
                item.endFiveAgoConvertTime = dtEnd.Hour * 10000 + dtEnd.Minute * 100 + dtEnd.Second;

                // Example: a slot at 00:03 puts five-minutes-before at 23:58 of the previous day,
                // so this pair becomes 1 and 0 and the start is greater than the end.
                if (dtTime.Year != dtStart.Year ||
                    dtTime.Month != dtStart.Month ||
                    dtTime.Day != dtStart.Day)
                {
                    item.StartFiveAgoConvertTime = 1;
                    item.endFiveAgoConvertTime = 0;
                }


                dtStart = dtTime.AddMinutes(-10);
                dtEnd = dtStart.AddSeconds(1);

                item.StartTenAgoConvertTime = dtStart.Hour * 10000 + dtStart.Minute * 100;
                item.endTenAgoConvertTime = dtEnd.Hour * 10000 + dtEnd.Minute * 100 + dtEnd.Second;

                if ( dtTime.Year != dtStart.Year ||
                    dtTime.Month != dtStart.Month ||
                    dtTime.Day != dtStart.Day)
                {
                    item.StartTenAgoConvertTime = 1;
                    item.endTenAgoConvertTime = 0;
                }

                dtStart = dtTime.AddMinutes(-30);
                dtEnd = dtStart.AddSeconds(1);

                item.StartThirtyAgoConvert = dtStart.Hour * 10000 + dtStart.Minute * 100;
                item.endThirtyAgoConvert = dtEnd.Hour * 10000 + dtEnd.Minute * 100 + dtEnd.Second;

                if (dtTime.Year != dtStart.Year ||
                    dtTime.Month != dtStart.Month ||
                    dtTime.Day != dtStart.Day)
                {
                    item.StartThirtyAgoConvert = 1;
                    item.endThirtyAgoConvert = 0;
                }

                dtStart = dtEndTime;
                dtEnd = dtStart.AddSeconds(1);

                item.StartEndNotifyConvert = dtStart.Hour * 10000 + dtStart.Minute * 100;
                item.endEndNotifyConvert = dtEnd.Hour * 10000 + dtEnd.Minute * 100 + dtEnd.Second;

                // Compares against the slot start's day. A slot at 23:30 lasting 60 minutes ends
                // at 00:30 the next day, so its end pair becomes 1 and 0.
                if (dtTime.Year != dtStart.Year ||
                    dtTime.Month != dtStart.Month ||
                    dtTime.Day != dtStart.Day)
                {
                    item.StartEndNotifyConvert = 1;
                    item.endEndNotifyConvert = 0;
                }
            
            }
        }

        /// <summary>
        /// Reads a full expedition table from a reader. A leading bool must be true, or nothing
        /// changes. The method then clears the container, stores the version, and reads a UInt32
        /// count of expeditions using the same field order as the file. Every expedition goes into
        /// saveTree, Save writes them all to disk, and MoveToTree then moves the ones whose
        /// references resolve into tree.
        /// </summary>
        public static void Deserialize(Swift.Infra.IO.AReader reader)
        {
            bool ret = false;

            bool isContainerBinaryFile = false;

            //!< Container //!< 
            ret = reader.Read(out isContainerBinaryFile);

            // Returns before any clearing, so a false flag leaves the current table untouched.
            if (!isContainerBinaryFile)
                return;

            // Both maps are cleared after the version is read, so indexes sent again cannot
            // collide in InsertSaveTree or MoveToTree.
            string version = string.Empty;

            reader.Read(out version);

            //!< CLEAR //!< 
            Static.Instance.ExpeditionContainer.Clear();

            //!< VERSION UP //!< 
            Static.Instance.ExpeditionContainer.Version = version;

            // This count is an unsigned 32-bit value, while Save and Load use an int for the same
            // count.
            System.UInt32 count = 0;

            reader.Read(out count);

            for (System.UInt32 i = 0; i < count; ++i)
            {
                Expedition expedition = new Expedition();

                int index = 0;
                bool isOpen = false;

                ret = reader.Read(out index);
                ret = reader.Read(out isOpen);

                expedition.Index = index;
                expedition.IsOpen = isOpen;

                //!< FirstOpenTime //!< 
                DateTime firstOpenTime;

                ret = reader.Read(out firstOpenTime);

                expedition.FirstOpenTime = firstOpenTime;

                string bossBigIcon = string.Empty;
                string bossSmallIcon = string.Empty;
                string bossName = string.Empty;

                reader.Read(out bossBigIcon);
                reader.Read(out bossSmallIcon);
                reader.Read(out bossName);

                expedition.BossBigIcon = bossBigIcon;
                expedition.BossSmallIcon = bossSmallIcon;
                expedition.BossName = bossName;

                //!< Count //!< 
                int openDayCount = 0;

                ret = reader.Read(out openDayCount);

                int openDayIndex = 0;

                while (openDayIndex < openDayCount)
                {
                    ++openDayIndex;

                    int openDayType = 0;
                    ret = reader.Read(out openDayType);

                    OpenDay openDay = new OpenDay();

                    openDay.openDayType = (DayType)openDayType;

                    openDay.openTimeList = new List<OpenTime>();

                    int openTimeCount = 0;
                    ret = reader.Read(out openTimeCount);

                    for (int i2 = 0; i2 < openTimeCount; ++i2)
                    {
                        OpenTime time = new OpenTime();

                        ret = reader.Read(out time.hour);
                        ret = reader.Read(out time.min);
                        ret = reader.Read(out time.startTime);
                        ret = reader.Read(out time.endTime);
                        ret = reader.Read(out time.durationMin);

                        openDay.openTimeList.Add(time);
                    }

                    expedition.SetNotifyTime(openDay);
 
                    expedition.OpenDayTree.Add((int)openDay.openDayType, openDay);
                }

                //!< Mode Count //!< 
                int modeCount = 0;

                ret = reader.Read(out modeCount);

                for (int i3 = 0; i3 < modeCount; ++i3)
                {
                    ModeData model = new ModeData();

                    int modeIndex = 0;
                    reader.Read(out modeIndex);

                    model.ModeIndex = modeIndex;

                    int timeLimit = 0;
                    int minLevel = 0;
                    int maxLevel = 0;
                    int maxUser = 0;
                    string modeIconName = string.Empty;
                    string modeBossName = string.Empty;
                    string bossDescription = string.Empty;

                    ret = reader.Read(out timeLimit);
                    ret = reader.Read(out minLevel);
                    ret = reader.Read(out maxLevel);
                    ret = reader.Read(out maxUser);
                    ret = reader.Read(out modeIconName);
                    ret = reader.Read(out modeBossName);
                    ret = reader.Read(out bossDescription);

                    model.TimeLimit = timeLimit;
                    model.MinLevel = minLevel;
                    model.MaxLevel = maxLevel;
                    model.MaxUser = maxUser;
                    model.ModeIconName = modeIconName;
                    model.ModeBossName = modeBossName;
                    model.BossDescription = bossDescription;
       
                    int waitRoomPlaceFlyIndex = 0;
                    int startPlaceFlyIndex = 0;
                    int cashReviveFlyIndex = 0;

                    ret = reader.Read(out waitRoomPlaceFlyIndex);
                    ret = reader.Read(out startPlaceFlyIndex);
                    ret = reader.Read(out cashReviveFlyIndex);

                    model.WaitRoomPlaceFlyIndex = waitRoomPlaceFlyIndex;
                    model.StartPlaceFlyIndex = startPlaceFlyIndex;
                    model.CashReviveFlyIndex = cashReviveFlyIndex;

                    //!< DropCount //!< 
                    int dropCount = 0;
                    ret = reader.Read(out dropCount);

                    int dropIndex = 0;

                    while (dropIndex < dropCount)
                    {
                        ++dropIndex;

                        string languageCode;

                        ret = reader.Read(out languageCode);

                        Drop drop = new Drop();

                        drop.languageCode = languageCode;

                        model.DropList.Add(drop);
                    }

                    //!< ReviveBuffCount //!< 
                    int reviveBuffCount = 0;

                    ret = reader.Read(out reviveBuffCount);

                    int reviveIndex = 0;

                    while (reviveIndex < reviveBuffCount)
                    {
                        ++reviveIndex;

                        int reviveBuff = 0;
                        int timeLength = 0;

                        ret = reader.Read(out reviveBuff);
                        ret = reader.Read(out timeLength);

                        ReviveBuff buff = new ReviveBuff();

                        buff.buffFlyIndex = reviveBuff;
                        buff.timeLength = timeLength;

                        model.ReviveBuffList.Add(buff);
                    }

                    expedition.ModeTree.Add(modeIndex, model);
                }
                      
                //!< Insert //!< 
                Static.Instance.ExpeditionContainer.InsertSaveTree(expedition);
            }

            //!< Save * Load //!< 
            Static.Instance.ExpeditionContainer.Save();
            // Runs after Save, so the file holds every received expedition, including those
            // MoveToTree rejects here.
            Static.Instance.ExpeditionContainer.MoveToTree();
        }

        /// <summary>
        /// Reads a UInt32 count of entries, each an expedition index, a ticket count and a check
        /// flag, and sets each entry as RefreshData on the matching expedition in Tree. Entries
        /// whose index is not in Tree are still read, which keeps the reader in step, and are then
        /// dropped. Tree must already be filled by Deserialize or Load.
        /// </summary>
        public static void DeserializeRefreshData(Swift.Infra.IO.AReader reader)
        {
            bool ret1 = false;
            uint count = 0;
            
            ret1 = reader.Read(out count);
 

            // The int counter is widened to long for the comparison with the unsigned count.
            for (int i = 0; i < (long)count; ++i)
            {
                Expedition.ExpeditionRefreshData data = new Expedition.ExpeditionRefreshData();
                int index1 = 0;

                ret1 = reader.Read(out index1);

                int index2 = 0;

                ret1 = reader.Read(out index2);

                bool ticketCheck = false;

                ret1 = reader.Read(out ticketCheck);

                data.index = index1;
                data.ticketCount = index2;
                data.ticketCheck = ticketCheck;

                Expedition expedition = null;

                bool ret = Static.Instance.ExpeditionContainer.Tree.TryGetValue(index1, out expedition);

                if (ret == true && expedition != null)
                {  
                    if (expedition.RefreshData != null)
                    {
                        expedition.RefreshData = null;
                    }

                    // Replaces any earlier refresh entry for this expedition.
                    expedition.RefreshData = data;
                }
            }
        }
    }
}
