/*
 * Defines table rows for character data: job-level rows, the JobSet job filter, level rows with
 * asset limits, races and stamina purchases. Each table has a Flyweight row type whose constructor
 * registers named columns, an Extend class implementing the after-load, after-link and
 * after-validate hooks, and a Static singleton facade whose Container holds the rows. JobLevel
 * also round-trips its rows through a binary stream. Serializer.Serialize writes every loaded row,
 * Deserialize rebuilds them as BinaryFlyweight records in BinaryFlyweightList, and Link must then
 * run to attach each record to its job. Level and StaminaPurchase derive lookup structures from
 * loaded rows, after validation or on first access.
 */
namespace Logic.NTable.NFlyweight.NCharacter
{
    public class JobLevel
    {
        #region Flyweight

        /// <summary>
        /// One row per job and level pair. The job is referenced by code and the level by index.
        /// Each row also holds stat points, an option block, duty task lists and per-skill-layer
        /// points.
        /// </summary>
        [Swift.Infra.NFlyweight.Flyweight("JobLevel")]
        public class Flyweight : Swift.Infra.NFlyweight.AFlyweight
        {
            #region Instance
            public Swift.Infra.NFlyweight.CodeRef<Job.Flyweight> Job;
            public Swift.Infra.NFlyweight.IndexRef<Level.Flyweight> Level;
            public Swift.Infra.NFlyweight.Integer UserStatPoint;
            /// <summary>
            /// Unlike the other fields, Option is not created with a column name and owner.
            /// OnAfterLoad fills it from the raw row instead.
            /// </summary>
            public Logic.NTable.NSubFlyweight.Option Option;
            #endregion
            #region Nested
            /// <summary>
            /// DailyDuty holds two task lists, a fixed Static one and a Dynamic one, with
            /// DynamicAllocateCount stored beside them. Both lists are serialized before
            /// SerialDuty.
            /// </summary>
            public TDailyDuty DailyDuty;
            public TSerialDuty SerialDuty;
            public Swift.Infra.NFlyweight.Elements<SkillPointElement> SkillPoint;
            #endregion
            #region Constructor
            public Flyweight()
            {
                Job = new Swift.Infra.NFlyweight.CodeRef<Job.Flyweight>("Job", this);
                Level = new Swift.Infra.NFlyweight.IndexRef<Level.Flyweight>("Level", this);

                UserStatPoint = new Swift.Infra.NFlyweight.Integer("UserStatPoint", this);
                UserStatPoint.SetDefault(0);

                Option = new Logic.NTable.NSubFlyweight.Option();
                DailyDuty = new TDailyDuty("DailyDuty", this);
                SerialDuty = new TSerialDuty("SerialDuty", this);
                SkillPoint = new Swift.Infra.NFlyweight.Elements<SkillPointElement>("SkillPoint", this);
            }
            #endregion
            #region SubFlyweight

            /// <summary>
            /// A single list entry that points to a duty task. Serialize writes the referenced
            /// task's index. Deserialize resolves that index back to a task through the task
            /// container's Parent search.
            /// </summary>
            public class TDuty : Swift.Infra.NFlyweight.AElement
            {
                public Swift.Infra.NFlyweight.ParentCodeRef<Logic.NTable.NFlyweight.NDuty.Task.Flyweight> Flyweight;
                public TDuty()
                {
                    this.Flyweight = new Swift.Infra.NFlyweight.ParentCodeRef<Logic.NTable.NFlyweight.NDuty.Task.Flyweight>("Flyweight", this);
                }
            }

            public class TDailyDuty : Swift.Infra.NFlyweight.SubFlyweight
            {
                public Swift.Infra.NFlyweight.Integer DynamicAllocateCount;
                public Swift.Infra.NFlyweight.Elements<TDuty> Static;
                public Swift.Infra.NFlyweight.Elements<TDuty> Dynamic;
                public TDailyDuty(string name, Swift.Infra.NFlyweight.AFlyweight flyweight)
                    : base(name, flyweight)
                {
                    DynamicAllocateCount = new Swift.Infra.NFlyweight.Integer("DynamicAllocateCount", this);
                    this.Static = new Swift.Infra.NFlyweight.Elements<TDuty>("Static", this);
                    this.Dynamic = new Swift.Infra.NFlyweight.Elements<TDuty>("Dynamic", this);

                    DynamicAllocateCount.SetDefault(0);
                }
            }

            /// <summary>
            /// Serial duties have only a static task list. It is written and read after both daily
            /// lists.
            /// </summary>
            public class TSerialDuty : Swift.Infra.NFlyweight.SubFlyweight
            {
                public Swift.Infra.NFlyweight.Elements<TDuty> Static;
                public TSerialDuty(string name, Swift.Infra.NFlyweight.AFlyweight flyweight)
                    : base(name, flyweight)
                {
                    this.Static = new Swift.Infra.NFlyweight.Elements<TDuty>("Static", this);
                }
            }

            /// <summary>
            /// Pairs a skill layer, referenced by code, with a point amount. For each element,
            /// Serialize writes the layer's index and then the point.
            /// </summary>
            public class SkillPointElement : Swift.Infra.NFlyweight.AElement
            {
                public Swift.Infra.NFlyweight.CodeRef<Logic.NTable.NFlyweight.NBattle.NSkill.SkillLayer.Flyweight> SkillLayer;
                public Swift.Infra.NFlyweight.Integer Point;
                public SkillPointElement()
                {
                    this.SkillLayer = new Swift.Infra.NFlyweight.CodeRef<Logic.NTable.NFlyweight.NBattle.NSkill.SkillLayer.Flyweight>("SkillLayer", this);
                    this.Point = new Swift.Infra.NFlyweight.Integer("Point", this);
                }
            }

            #endregion
        }
        #endregion

        #region Extend

        /// <summary>
        /// Hooks for JobLevel rows. After load, each row's Option block is filled. After link, each
        /// row is registered under its job.
        /// </summary>
        private class Extend : Swift.Infra.NFlyweight.IExtend
        {
            public Extend()
            {
            }

            /// <summary>
            /// Option has no column binding of its own, so it is loaded here, once per row, from
            /// the raw column-to-value dictionary of that row.
            /// </summary>
            public void OnAfterLoad(Swift.Infra.NFlyweight.AFlyweight flyweight, System.Collections.Generic.Dictionary<string, string> row)
            {
                var jobLevel = flyweight as Flyweight;
                jobLevel.Option.Load(string.Empty, row);
            }

            public void OnAfterLink()
            {
                // Runs once for the whole table, not per row, so every loaded JobLevel is visited
                // here.
                foreach (Swift.Infra.NFlyweight.AFlyweight all in Static.Instance.Container)
                {
                    var jobLevel = all as Flyweight;
                    // Registers the row in its job's ToolkitLevelTree, keyed by the level's index
                    // value. This reads both the Job and the Level references, so it can only work
                    // once linking has resolved them.
                    jobLevel.Job.Flyweight.ToolkitLevelTree.Add(jobLevel.Level.Flyweight.Index.Value, jobLevel);
                }
            }

            public void OnAfterValidate()
            {
            }
        }
        #endregion
        #region BinaryFlyweight

        /// <summary>
        /// A plain record rebuilt from the binary stream. It holds resolved Job and Level rows and
        /// lists of task rows in place of the column objects used by Flyweight.
        /// </summary>
        public class BinaryFlyweight
        {
            public Job.Flyweight Job;
            public Level.Flyweight Level;
            public int UserStatPoint;
            /// <summary>
            /// Deserialize never sets SkillPoint or AccumulateSkillPointTree. Only
            /// SkillPointTree gets filled.
            /// </summary>
            public int SkillPoint;
            public Logic.NTable.NSubFlyweight.Option Option;

            /// <summary>
            /// DailyDuty in binary form. Static and Dynamic keep only the active tasks that were
            /// read, so either list can be shorter than the count written for it.
            /// </summary>
            public class TDailyDuty
            {
                public System.Collections.Generic.List<Logic.NTable.NFlyweight.NDuty.Task.Flyweight> Static { get; private set; }
                public System.Collections.Generic.List<Logic.NTable.NFlyweight.NDuty.Task.Flyweight> Dynamic { get; private set; }
                public int DynamicAllocateCount;
                public TDailyDuty()
                {
                    this.Static = new System.Collections.Generic.List<Logic.NTable.NFlyweight.NDuty.Task.Flyweight>();
                    this.Dynamic = new System.Collections.Generic.List<Logic.NTable.NFlyweight.NDuty.Task.Flyweight>();
                }
            }

            public class TSerialDuty
            {
                public System.Collections.Generic.List<Logic.NTable.NFlyweight.NDuty.Task.Flyweight> Static { get; private set; }
                public TSerialDuty()
                {
                    this.Static = new System.Collections.Generic.List<Logic.NTable.NFlyweight.NDuty.Task.Flyweight>();
                }
            }

            public TDailyDuty DailyDuty { get; private set; }
            public TSerialDuty SerialDuty { get; private set; }
            /// <summary>
            /// Maps each skill layer index read from the stream to its point value. Deserialize
            /// uses Dictionary.Add, so a repeated key within one record throws.
            /// </summary>
            public System.Collections.Generic.Dictionary<ushort, int> SkillPointTree { get; private set; }
            public System.Collections.Generic.Dictionary<ushort, int> AccumulateSkillPointTree { get; private set; }

            public BinaryFlyweight()
            {
                Option = new Logic.NTable.NSubFlyweight.Option();
                DailyDuty = new TDailyDuty();
                SerialDuty = new TSerialDuty();
                this.SkillPointTree = new System.Collections.Generic.Dictionary<ushort, int>();
                this.AccumulateSkillPointTree = new System.Collections.Generic.Dictionary<ushort, int>();
            }
        }
        #endregion
        #region Serializer

        /// <summary>
        /// Writes and reads JobLevel rows in a fixed binary layout. Link must run after Deserialize
        /// so the records are attached to their jobs.
        /// </summary>
        public class Serializer : Swift.Infra.NSheet.ISerializer
        {
            public Serializer()
            {
            }

            /// <summary>
            /// Writes every row in container order as one record. The record is: job index, level
            /// index, user stat points, the Option block, the daily dynamic allocate count, then
            /// three count-prefixed lists of task indexes (daily static, daily dynamic, serial
            /// static), and finally a count-prefixed list of skill layer index and point pairs. No
            /// overall row count is written. For example, a row with 2 daily static tasks, no
            /// dynamic tasks, 1 serial task and 1 skill point writes: job, level, points, option,
            /// alloc, 2, t1, t2, 0, 1, s1, 1, layer, point.
            /// </summary>
            public void Serialize(Swift.Infra.IO.AWriter writer)
            {
                foreach (Swift.Infra.NFlyweight.AFlyweight all in Static.Instance.Container)
                {
                    var jobLevel = all as Flyweight;

                    int job = jobLevel.Job.Flyweight.Index.Value;
                    int level = jobLevel.Level.Flyweight.Index.Value;
                    int point = jobLevel.UserStatPoint.Value;

                    writer.Write(job);
                    writer.Write(level);
                    writer.Write(point);

                    // Option writes its own bytes here. Deserialize reads them back at the same
                    // position, right after the level and points.
                    Logic.NTable.NSubFlyweight.Option.Serialize(jobLevel.Option, writer);

                    int alloc = jobLevel.DailyDuty.DynamicAllocateCount.Value;
                    writer.Write(alloc);

                    int sc = jobLevel.DailyDuty.Static.Count;
                    writer.Write(sc);
                    // Deserialize passes the count it reads to the same debug slot with
                    // SetDeserialize, so the written and read values sit side by side.
                    Swift.Infra.NFlyweight.Static.DebugVariable2.SetSerialize(sc);
                    foreach (Flyweight.TDuty t in jobLevel.DailyDuty.Static)
                    {
                        int tc = t.Flyweight.Flyweight.Index.Value;
                        writer.Write(tc);
                    }

                    int dc = jobLevel.DailyDuty.Dynamic.Count;
                    writer.Write(dc);
                    foreach (Flyweight.TDuty t in jobLevel.DailyDuty.Dynamic)
                    {
                        int tc = t.Flyweight.Flyweight.Index.Value;
                        writer.Write(tc);
                    }

                    int c = jobLevel.SerialDuty.Static.Count;
                    writer.Write(c);
                    foreach (Flyweight.TDuty t in jobLevel.SerialDuty.Static)
                    {
                        int tc = t.Flyweight.Flyweight.Index.Value;
                        writer.Write(tc);
                        // The matching SetDeserialize call in Deserialize receives the task index
                        // read at this position.
                        Swift.Infra.NFlyweight.Static.DebugVariable3.SetSerialize(tc);
                    }


                    int spc = jobLevel.SkillPoint.Count;
                    writer.Write(spc);
                    foreach (Flyweight.SkillPointElement e in jobLevel.SkillPoint)
                    {
                        writer.Write(e.SkillLayer.Flyweight.Index.Value);
                        writer.Write(e.Point.Value);
                    }
                }
            }

            /// <summary>
            /// Reads records in the order Serialize writes them. The loop ends only when reading a
            /// job index returns false, which means the stream has no more records. Each record
            /// becomes one BinaryFlyweight appended to BinaryFlyweightList.
            /// </summary>
            public void Deserialize(Swift.Infra.IO.AReader reader)
            {
                while (true)
                {
                    var result = reader.Read(out int job);
                    if (!result) break;

                    result = reader.Read(out int level);
                    result = reader.Read(out int point);

                    var flyweight = new BinaryFlyweight();
                    flyweight.UserStatPoint = point;

                    // An unknown job index aborts the whole load. The exception carries both the
                    // job and the level numbers read.
                    flyweight.Job = Job.Static.Instance.Container.SearchIndex(job);
                    if (flyweight.Job == null)
                    {
                        throw new System.Exception("JobLevel Fail : Wrong Job : " + job + " / " + level);
                    }
                    flyweight.Level = Level.Static.Instance.Container.SearchIndex(level);
                    // Option is read at the same point where Serialize wrote it, so the duty
                    // counts that follow line up.
                    Logic.NTable.NSubFlyweight.Option.Deserialize(flyweight.Option, reader);


                    // Duty
                    {
                        result = reader.Read(out int daAlloc);
                        flyweight.DailyDuty.DynamicAllocateCount = daAlloc;

                        result = reader.Read(out int c1);
                        Swift.Infra.NFlyweight.Static.DebugVariable2.SetDeserialize(c1);
                        for (int i = 0; i < c1; ++i)
                        {
                            // The task index is read before the Active check, so skipping an
                            // inactive task still consumes its value and keeps the stream aligned.
                            // For example, if 3 indexes are written and one task is inactive, the
                            // list gets 2 entries.
                            result = reader.Read(out int duty);
                            Logic.NTable.NFlyweight.NDuty.Task.Flyweight df = Logic.NTable.NFlyweight.NDuty.Task.Static.Instance.Container.Parent.Search(duty) as Logic.NTable.NFlyweight.NDuty.Task.Flyweight;
                            if (df.Active.Value == false)//서버와 데이터 싱크가 안맞을 경우 크래쉬남.
                            {
                                //자동 넘어가도록
                                continue;
                            }
                            flyweight.DailyDuty.Static.Add(df);
                        }

                        result = reader.Read(out int c2);
                        for (int i = 0; i < c2; ++i)
                        {
                            // Same read-then-skip rule as the static list: an inactive task's
                            // index is consumed but not added to Dynamic.
                            result = reader.Read(out int duty);
                            Logic.NTable.NFlyweight.NDuty.Task.Flyweight df = Logic.NTable.NFlyweight.NDuty.Task.Static.Instance.Container.Parent.Search(duty) as Logic.NTable.NFlyweight.NDuty.Task.Flyweight;
                            if (df.Active.Value == false)
                            {
                                //자동 넘어가도록
                                continue;
                            }
                            flyweight.DailyDuty.Dynamic.Add(df);
                        }

                        result = reader.Read(out int c3);
                        for (int i = 0; i < c3; ++i)
                        {
                            // Serial tasks follow the same rule. The raw index is passed to the
                            // debug slot before the lookup and the Active check.
                            result = reader.Read(out int duty);
                            Swift.Infra.NFlyweight.Static.DebugVariable3.SetDeserialize(duty);
                            Logic.NTable.NFlyweight.NDuty.Task.Flyweight df = Logic.NTable.NFlyweight.NDuty.Task.Static.Instance.Container.Parent.Search(duty) as Logic.NTable.NFlyweight.NDuty.Task.Flyweight;
                            if (df.Active.Value == false)
                            {
                                //자동 넘어가도록
                                continue;
                            }
                            flyweight.SerialDuty.Static.Add(df);
                        }
                    }

                    // The skill point block is a count followed by that many pairs, each a ushort
                    // layer key and an int point value.
                    result = reader.Read(out int count);
                    for (int j = 0, length = count; j < length; j++)
                    {
                        result = reader.Read(out ushort key);
                        result = reader.Read(out int value);
                        flyweight.SkillPointTree.Add(key, value);
                    }

                    // Records are kept in stream order. None of them is attached to a job until
                    // Link runs.
                    Static.Instance.BinaryFlyweightList.Add(flyweight);
                }
            }

            /// <summary>
            /// Must run after Deserialize. It attaches each record to its job's LevelTree, keyed by
            /// the level's index. Only after all records are attached does it call the job table's
            /// static OnBinaryAfterLink, once.
            /// </summary>
            public void Link()
            {
                foreach (BinaryFlyweight flyweight in Static.Instance.BinaryFlyweightList)
                {
                    flyweight.Job.LevelTree.Add(flyweight.Level.Index.Value, flyweight);
                }

                Job.Flyweight.OnBinaryAfterLink();
            }

            public void Validate()
            {
            }
        }
        #endregion
        #region Static

        /// <summary>
        /// Singleton facade for JobLevel rows. The constructor passes the Extend hooks to the base,
        /// installs the binary Serializer, and creates the list that Deserialize appends to.
        /// </summary>
        public class Static : Swift.Infra.NFlyweight.Facade<Flyweight>
        {
            static Static instance = new Static();
            public static Static Instance { get { return instance; } }
            public System.Collections.Generic.List<BinaryFlyweight> BinaryFlyweightList { get; private set; }

            public Static()
                : base(new Extend())
            {
                BinaryFlyweightList = new System.Collections.Generic.List<BinaryFlyweight>();
                SetSerializer(new Serializer());
            }
        }
        #endregion
    }

    /// <summary>
    /// A sub-block that names a set of jobs by a Type text and up to two codes. After link it is
    /// resolved into the type enum and the referenced rows, and it is used to test whether a given
    /// job belongs to the set.
    /// </summary>
    public class JobSet : Swift.Infra.NFlyweight.SubFlyweight
    {
        public enum EType
        {
            Nodefine,
            All,
            Class,
            Job
        }

        /// <summary>
        /// Enum form of the Type column. It stays Nodefine until OnAfterLink runs, and also when
        /// the text is none of "All", "Class" or "Job".
        /// </summary>
        public EType type;
        public Swift.Infra.NFlyweight.Text Type;
        public Swift.Infra.NFlyweight.Text Code;
        public Swift.Infra.NFlyweight.Text Code2;

        /// <summary>
        /// For a Class set, holds the class row found by Code. For a Job set, holds the job row
        /// found by Code. It is left unset for All.
        /// </summary>
        public Swift.Infra.NFlyweight.AFlyweight flyweight;
        /// <summary>
        /// Set only for a Job set: the job row found by Code2.
        /// </summary>
        public Swift.Infra.NFlyweight.AFlyweight flyweight2;

        public JobSet(string name, Swift.Infra.NFlyweight.AFlyweight flyweight)
            : base(name, flyweight)
        {
            Type = new Swift.Infra.NFlyweight.Text("Type", this);
            Code = new Swift.Infra.NFlyweight.Text("Code", this);
            Code2 = new Swift.Infra.NFlyweight.Text("Code2", this);

            Code.SetDefault(string.Empty);
            Code2.SetDefault(string.Empty);

            type = EType.Nodefine;
        }

        /// <summary>
        /// Maps the Type text to the enum by exact, case-sensitive match and looks up the
        /// referenced rows by code. Any lookup that finds no row leaves its reference null, and
        /// Binary.Serialize then writes 0 for that slot.
        /// </summary>
        public void OnAfterLink()
        {
            switch (Type.Value)
            {
                case "All":
                    type = EType.All;
                    break;
                case "Class":
                    type = EType.Class;
                    flyweight = Class.Static.Instance.Container.SearchCode(Code.Value);
                    break;
                case "Job":
                    type = EType.Job;
                    flyweight = Job.Static.Instance.Container.SearchCode(Code.Value);
                    flyweight2 = Job.Static.Instance.Container.SearchCode(Code2.Value);
                    break;
            }
        }

        /// <summary>
        /// Matches by code text, not by the resolved rows. Class compares the job's class code with
        /// Code. Job accepts a job whose code equals either Code or Code2. For example, with Code
        /// "A" and Code2 empty, a job with code "A" is included. All always returns true. Nodefine
        /// always returns false.
        /// </summary>
        public bool IsInclude(Job.Flyweight jobFlyweight)
        {
            switch (type)
            {
                case EType.All:
                    {
                        return true;
                    }
                case EType.Class:
                    {
                        if (jobFlyweight.Class.Code == this.Code.Value)
                            return true;
                        return false;
                    }
                case EType.Job:
                    {
                        if (jobFlyweight.Code.Value == Code.Value || jobFlyweight.Code.Value == Code2.Value)
                            return true;
                        return false;
                    }
            }
            return false;
        }

        /// <summary>
        /// Compact form of JobSet: the type plus two ushort indexes standing in for the resolved
        /// rows.
        /// </summary>
        public class Binary
        {
            public EType Type;
            public ushort Index;
            public ushort Index2;

            /// <summary>
            /// Writes an int type and two ushort slots. For Class, the first slot is the class
            /// index. For Job, the first slot is the first job's index and the second slot is the
            /// second job's. When the first reference is null, both slots stay 0 even if flyweight2
            /// was found. Example: a Job set whose codes resolve to jobs 3 and 7 writes the type,
            /// then 3, then 7.
            /// </summary>
            public static void Serialize(JobSet flyweight, Swift.Infra.IO.AWriter writer)
            {
                int type = (int)flyweight.type;
                ushort classIndex = 0;
                ushort jobIndex = 0;
                if (flyweight.flyweight != null)
                {
                    switch (flyweight.type)
                    {
                        case EType.Class:
                            {
                                classIndex = (flyweight.flyweight as Class.Flyweight).Index.Value;
                                break;
                            }
                        case EType.Job:
                            {
                                classIndex = (flyweight.flyweight as Job.Flyweight).Index.Value;
                                if (flyweight.flyweight2 != null)
                                    jobIndex = (flyweight.flyweight2 as Job.Flyweight).Index.Value;
                                break;
                            }
                    }
                }

                writer.Write(type);
                writer.Write(classIndex);
                writer.Write(jobIndex);
            }

            /// <summary>
            /// Reads the int type and the two ushort slots in the same order Serialize writes them.
            /// </summary>
            public static void Deserialize(Binary flyweight, Swift.Infra.IO.AReader reader)
            {
                reader.Read(out int type);
                reader.Read(out ushort classIndex);
                reader.Read(out ushort jobIndex);
                flyweight.Type = (EType)type;
                flyweight.Index = classIndex;
                flyweight.Index2 = jobIndex;
            }

            /// <summary>
            /// Works on the client-side objects reached through each argument's pair field. A
            /// weapon-type rule runs before the set test. When the job has a required weapon type,
            /// and the item's Equip is not Null and is for the weapon part, an item with a
            /// different weapon type is excluded whatever the Type. Otherwise, Class compares the
            /// job's class index with Index, and Job accepts a job whose index equals Index or
            /// Index2.
            /// </summary>
            public bool IsInclude(Job.Flyweight jobFlyweight, Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight itemFlyweight)
            {
                var job = jobFlyweight.pair as ClientLogic.Table.NFlyweight.NCharacter.Job.Flyweight;
                var item = itemFlyweight.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;

                if (job.CheckWeaponType.Flyweight != null && item.Equip.Null == false)
                {
                    if (StringRef.Weapon == item.Equip.Parts.Code.Value)
                    {
                        if (job.CheckWeaponType.Flyweight != item.Equip.WeaponType) return false;
                    }
                }

                switch (Type)
                {
                    case EType.All:
                        {
                            return true;
                        }
                    case EType.Class:
                        {
                            if (jobFlyweight.Class.Index == this.Index)
                                return true;
                            return false;
                        }
                    case EType.Job:
                        {
                            if (jobFlyweight.Index.Value == Index || jobFlyweight.Index.Value == Index2)
                                return true;
                            return false;
                        }
                }
                return false;
            }
        }
    }
}

namespace Logic.NTable.NFlyweight.NCharacter
{
    /// <summary>
    /// Level table. Each row has an index, an experience amount, a survey flag, and separate asset
    /// amounts for bag and storage.
    /// </summary>
    public class Level
    {
        #region Flyweight

        [Swift.Infra.NFlyweight.Flyweight("Level")]
        public class Flyweight : Swift.Infra.NFlyweight.AFlyweight
        {
            #region Instance
            public Swift.Infra.NFlyweight.Index Index;
            public Swift.Infra.NFlyweight.Integer64 Experience;
            public Swift.Infra.NFlyweight.Bool Survey;
            #endregion
            #region Nested
            public AssetLimitSub AssetLimit;
            #endregion
            #region Constructor
            public Flyweight()
            {
                Index = new Swift.Infra.NFlyweight.Index("Index", this);
                Experience = new Swift.Infra.NFlyweight.Integer64("Experience", this);
                Survey = new Swift.Infra.NFlyweight.Bool("Survey", this);
                AssetLimit = new AssetLimitSub("AssetLimit", this);

                Survey.SetDefault(false);
            }
            #endregion

            /// <summary>
            /// Four integer amounts for one holder. Metho, Cash and GoldLeaf default to 0, and
            /// Mureung defaults to a large value.
            /// </summary>
            public class Holder : Swift.Infra.NFlyweight.SubFlyweight
            {
                public Swift.Infra.NFlyweight.Integer Metho;
                public Swift.Infra.NFlyweight.Integer Cash;
                public Swift.Infra.NFlyweight.Integer GoldLeaf;
                public Swift.Infra.NFlyweight.Integer Mureung;

                public Holder(string name, Swift.Infra.NFlyweight.AFlyweight flyweight)
                    : base(name, flyweight)
                {
                    Metho = new Swift.Infra.NFlyweight.Integer("Metho", this);
                    Cash = new Swift.Infra.NFlyweight.Integer("Cash", this);
                    GoldLeaf = new Swift.Infra.NFlyweight.Integer("GoldLeaf", this);
                    Mureung = new Swift.Infra.NFlyweight.Integer("Mureung", this);

                    Metho.SetDefault(0);
                    Cash.SetDefault(0);
                    GoldLeaf.SetDefault(0);
                    Mureung.SetDefault(9999_9999);
                }
            }

            /// <summary>
            /// Gives each level one Holder for Bag and one for Storage. Only Bag.Metho is read when
            /// building BagMoneyLimitTree.
            /// </summary>
            public class AssetLimitSub : Swift.Infra.NFlyweight.SubFlyweight
            {
                public Holder Bag;
                public Holder Storage;

                public AssetLimitSub(string name, Swift.Infra.NFlyweight.AFlyweight flyweight)
                    : base(name, flyweight)
                {
                    Bag = new Holder("Bag", this);
                    Storage = new Holder("Storage", this);
                }
            }
        }
        #endregion

        #region Extend

        private class Extend : Swift.Infra.NFlyweight.IExtend
        {
            public Extend()
            {
            }

            public void OnAfterLoad(Swift.Infra.NFlyweight.AFlyweight flyweight, System.Collections.Generic.Dictionary<string, string> row)
            {
            }

            public void OnAfterLink()
            {
            }

            /// <summary>
            /// Builds BagMoneyLimitTree by walking the levels in container order. Each level gets
            /// one entry. MinLevel is the first level of the current run of equal bag Metho values,
            /// MaxLevel is that level itself, and LimitMoney is that Metho. Example: levels 1-3 at
            /// 100 and levels 4-5 at 200 give 1→{1,1,100}, 2→{1,2,100}, 3→{1,3,100}, 4→{4,4,200},
            /// 5→{4,5,200}.
            /// </summary>
            public void OnAfterValidate()
            {
                {
                    int start = 0;
                    int end = 0;

                    long metho = 0;

                    System.Collections.Generic.IEnumerator<Swift.Infra.NFlyweight.AFlyweight> e = Static.Instance.Container.GetEnumerator();
                    while (e.MoveNext())
                    {
                        var level = e.Current as Flyweight;
                        // start equal to 0 means no level has been seen yet. If the first level's
                        // index is itself 0, start stays 0 until Metho changes.
                        if (start == 0)
                            start = level.Index.Value;
                        end = level.Index.Value;

                        // metho starts at 0, so a first level with a non-zero limit begins a new
                        // run at itself. With a 0 limit, the run begun by the start check simply
                        // continues.
                        if (metho != level.AssetLimit.Bag.Metho.Value)
                        {
                            start = level.Index.Value;
                            metho = level.AssetLimit.Bag.Metho.Value;
                        }

                        // Each level gets its own entry object, so an earlier level's MaxLevel is
                        // not widened when later levels join the same run.
                        var data = new Static.BagMoneyLimit();
                        data.MinLevel = start;
                        data.MaxLevel = end;
                        data.LimitMoney = metho;

                        // Dictionary.Add throws if two rows share a level index.
                        Static.Instance.BagMoneyLimitTree.Add(level.Index.Value, data);
                    }
                }
            }
        }
        #endregion

        #region Static

        public class Static : Swift.Infra.NFlyweight.Facade<Flyweight>
        {
            /// <summary>
            /// Keyed by level index. It is filled only by OnAfterValidate, so it is empty before
            /// validation runs.
            /// </summary>
            public System.Collections.Generic.Dictionary<int, Static.BagMoneyLimit> BagMoneyLimitTree = new System.Collections.Generic.Dictionary<int, Static.BagMoneyLimit>();

            public class BagMoneyLimit
            {
                public int MinLevel;
                public int MaxLevel;
                public long LimitMoney;
            }

            static Static instance = new Static();
            public static Static Instance { get { return instance; } }

            public Static()
                : base(new Extend())
            {
            }
        }
        #endregion
    }
}


namespace Logic.NTable.NFlyweight.NCharacter
{
    /// <summary>
    /// Race table. Rows carry display texts, a sort order, a new-mark flag, and an Active flag that
    /// defaults to true.
    /// </summary>
    public class Race
    {
        #region Flyweight

        [Swift.Infra.NFlyweight.Flyweight("Race")]
        public class Flyweight : Swift.Infra.NFlyweight.AFlyweight
        {
            #region Instance
            public Swift.Infra.NFlyweight.Index Index;
            public Swift.Infra.NFlyweight.Code Code;
            public Swift.Infra.NFlyweight.Text RaceName;

            public Swift.Infra.NFlyweight.Text RaceNameStrokeColor;
            public Swift.Infra.NFlyweight.Text RaceNameEng;

            public Swift.Infra.NFlyweight.Text RaceSelectImage;
            public Swift.Infra.NFlyweight.Text RaceSelectDesc;
            public Swift.Infra.NFlyweight.Bool RaceSelectNewMark;
            public Swift.Infra.NFlyweight.Text LobbyFlag;
            public Swift.Infra.NFlyweight.Integer SortOrder;
            public Swift.Infra.NFlyweight.Bool Active;
            #endregion
            #region Nested
            #endregion
            #region Constructor
            public Flyweight()
            {
                Index = new Swift.Infra.NFlyweight.Index("Index", this);
                Code = new Swift.Infra.NFlyweight.Code("Code", this);
                RaceName = new Swift.Infra.NFlyweight.Text("RaceName", this);

                RaceNameStrokeColor = new Swift.Infra.NFlyweight.Text("RaceNameStrokeColor", this);
                RaceNameEng = new Swift.Infra.NFlyweight.Text("RaceNameEng", this);

                RaceSelectImage = new Swift.Infra.NFlyweight.Text("RaceSelectImage", this);
                RaceSelectDesc = new Swift.Infra.NFlyweight.Text("RaceSelectDesc", this);
                RaceSelectNewMark = new Swift.Infra.NFlyweight.Bool("RaceSelectNewMark", this);
                LobbyFlag = new Swift.Infra.NFlyweight.Text("LobbyFlag", this);
                SortOrder = new Swift.Infra.NFlyweight.Integer("SortOrder", this);
                Active = new Swift.Infra.NFlyweight.Bool("Active", this);

                RaceSelectNewMark.SetDefault(false);
                SortOrder.SetDefault(0);
                Active.SetDefault(true);
            }
            #endregion
        }
        #endregion
        #region Extend

        private class Extend : Swift.Infra.NFlyweight.IExtend
        {
            public Extend()
            {
            }

            public void OnAfterLoad(Swift.Infra.NFlyweight.AFlyweight flyweight, System.Collections.Generic.Dictionary<string, string> row)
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
        #region Static

        public class Static : Swift.Infra.NFlyweight.Facade<Flyweight>
        {
            static Static instance = new Static();
            public static Static Instance { get { return instance; } }

            public Static()
                : base(new Extend())
            {
            }
        }
        #endregion
    }
}

namespace Logic.NTable.NFlyweight.NCharacter
{
    /// <summary>
    /// Stamina purchase table. Each row holds an index with Cash and Stamina amounts, and rows are
    /// chained in container order through Next.
    /// </summary>
    public class StaminaPurchase
    {
        #region Flyweight

        [Swift.Infra.NFlyweight.Flyweight("StaminaPurchase")]
        public class Flyweight : Swift.Infra.NFlyweight.AFlyweight
        {
            #region Instance
            public Swift.Infra.NFlyweight.Index Index;
            public Swift.Infra.NFlyweight.Integer Cash;
            public Swift.Infra.NFlyweight.Integer Stamina;
            #endregion
            #region Nested
            #endregion
            #region Constructor
            public Flyweight()
            {
                Index = new Swift.Infra.NFlyweight.Index("Index", this);
                Cash = new Swift.Infra.NFlyweight.Integer("Cash", this);
                Stamina = new Swift.Infra.NFlyweight.Integer("Stamina", this);
            }
            #endregion

            /// <summary>
            /// Set only by UpdateLink. The last row in the container keeps null.
            /// </summary>
            internal StaminaPurchase.Flyweight next;

            /// <summary>
            /// The chain is built once, on the first read of any row's Next. Rows added to the
            /// container after that read are never linked.
            /// </summary>
            public StaminaPurchase.Flyweight Next
            {
                get
                {
                    Static.Instance.UpdateLink();
                    return next;
                }
            }
        }
        #endregion
        #region Extend

        private class Extend : Swift.Infra.NFlyweight.IExtend
        {
            public Extend()
            {
            }

            public void OnAfterLoad(Swift.Infra.NFlyweight.AFlyweight flyweight, System.Collections.Generic.Dictionary<string, string> row)
            {
                Flyweight sp = flyweight as Flyweight;
                // Called once per loaded row, so MaxFlyweight ends up as the last row loaded.
                Static.Instance.MaxFlyweight = sp;
            }

            public void OnAfterLink()
            {
            }

            public void OnAfterValidate()
            {

            }
        }

        #endregion
        #region Static

        public class Static : Swift.Infra.NFlyweight.Facade<Flyweight>
        {
            /// <summary>
            /// Marks that UpdateLink has already run, so the chain is built at most once.
            /// </summary>
            private bool link = false;
            public Flyweight MaxFlyweight = null;

            static Static instance = new Static();
            public static Static Instance { get { return instance; } }

            public Static()
                : base(new Extend())
            {
            }

            /// <summary>
            /// Sets link before walking, so later calls return at once. Each row's next is pointed
            /// at the row that follows it in container order. Example: rows A, B and C give A.next
            /// = B, B.next = C, and C.next stays null.
            /// </summary>
            internal void UpdateLink()
            {
                if (link)
                    return;

                link = true;

                Flyweight prev = null;
                foreach (Swift.Infra.NFlyweight.AFlyweight all in Container)
                {
                    StaminaPurchase.Flyweight flyweight = all as Flyweight;
                    if (prev != null)
                        prev.next = flyweight;
                    prev = flyweight;
                }
            }
        }
        #endregion
    }
}
