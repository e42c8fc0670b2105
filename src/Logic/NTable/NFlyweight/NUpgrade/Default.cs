/*
 * Defines the per-level default upgrade table. Each sheet row ties an upgrade and a level to an
 * option block, two nullable buff blocks, outcome weights and minigame settings. The Serializer
 * writes each loaded sheet row to a binary stream. Its Deserialize reads the same layout back into
 * BinaryFlyweight objects, creates Upgrade.BinaryFlyweight entries by handle index as needed, and
 * files each row in that upgrade's DefaultTree by level. Link has to run after Deserialize,
 * because it walks the filled BinaryContainer and chains the rows of one upgrade through Prev and
 * Next by consecutive level. Static is the singleton that owns the sheet container, the binary
 * container and the serializer.
 */
using System.Collections.Generic;
using Swift.Infra.IO;
using Swift.Infra.NFlyweight;
using Swift.Infra.NSheet;
using Logic.NTable.NFlyweight.NBattle;
using Logic.NTable.NSubFlyweight;

namespace Logic.NTable.NFlyweight.NUpgrade
{
    public class Default
    {
        /// <summary>
        /// Each field registers itself on this row under the name passed as a string, and that name
        /// can differ from the field name: Upgrade registers as "Code".
        /// </summary>
        [Flyweight("UpgradeDefault")]
        public class Flyweight : AFlyweight
        {
            /// <summary>
            /// The Serializer writes the referenced row's HandleIndex rather than its code, and
            /// writes 0 when the reference resolves to no row.
            /// </summary>
            public CodeRef<Upgrade.Flyweight> Upgrade;
            public Integer Level;
            
            /// <summary>
            /// Unlike the other blocks, Option is built without a name or owner; Extend.OnAfterLoad
            /// fills it from the row using the "Default." prefix.
            /// </summary>
            public Option Option;
            public SkillUsedBuffSub SkillUsedBuff;
            public AttackedBuffSub AttackedBuff;
            public ProbabilitySub Probability;
            public MinigameSub Minigame;

            public Flyweight()
            {
                Upgrade = new CodeRef<Upgrade.Flyweight>("Code", this);
                Level = new Integer("Level", this);
                
                Option = new Option();
                SkillUsedBuff = new SkillUsedBuffSub("SkillUsedBuff", this);
                AttackedBuff = new AttackedBuffSub("AttackedBuff", this);
                Probability = new ProbabilitySub("Probability", this);
                Minigame = new MinigameSub("Minigame", this);

                // Of the four sub-blocks, only the two buff blocks are marked nullable here.
                SkillUsedBuff.SetNullable();
                AttackedBuff.SetNullable();
            }

            /// <summary>
            /// A buff with a probability, a duration and a description; AttackedBuffSub has the
            /// same four fields, and both binary counterparts write them in the same order.
            /// </summary>
            public class SkillUsedBuffSub : SubFlyweight
            {
                public Integer Probability;
                public CodeRef<Logic.NTable.NFlyweight.NBattle.Buff.Flyweight> Buff;
                public Integer TimeLength;
                public Text Description;

                public SkillUsedBuffSub(string name, AFlyweight flyweight) : base(name, flyweight)
                {
                    Probability = new Integer("Probability", this);
                    Buff = new CodeRef<Logic.NTable.NFlyweight.NBattle.Buff.Flyweight>("Buff", this);
                    TimeLength = new Integer("TimeLength", this);
                    Description = new Text("Description", this);
                }
            }

            public class AttackedBuffSub : SubFlyweight
            {
                public Integer Probability;
                public CodeRef<Logic.NTable.NFlyweight.NBattle.Buff.Flyweight> Buff;
                public Integer TimeLength;
                public Text Description;

                public AttackedBuffSub(string name, AFlyweight flyweight) : base(name, flyweight)
                {
                    Probability = new Integer("Probability", this);
                    Buff = new CodeRef<Logic.NTable.NFlyweight.NBattle.Buff.Flyweight>("Buff", this);
                    TimeLength = new Integer("TimeLength", this);
                    Description = new Text("Description", this);
                }
            }

            /// <summary>
            /// Outcome weights of one upgrade attempt. Seal registers as "Destroy" and
            /// NothingHappen registers as "KeepLevel", so those are the names to match, not the
            /// field names.
            /// </summary>
            public class ProbabilitySub : SubFlyweight
            {
                public Integer Seal;
                public Integer LevelDown;
                public Integer NothingHappen;
                public Integer NormalSuccess;

                public ProbabilitySub(string name, AFlyweight flyweight) : base(name, flyweight)
                {
                    Seal = new Integer("Destroy", this);
                    LevelDown = new Integer("LevelDown", this);
                    NothingHappen = new Integer("KeepLevel", this);
                    NormalSuccess = new Integer("NormalSuccess", this);
                }
            }

            public class MinigameSub : SubFlyweight
            {
                public Integer BarWidth;
                public Integer StarTripTime;
                public Integer LuckyBonus;

                public MinigameSub(string name, AFlyweight flyweight) : base(name, flyweight)
                {
                    BarWidth = new Integer("BarWidth", this);
                    StarTripTime = new Integer("StarTripTime", this);
                    LuckyBonus = new Integer("LuckyBonus", this);
                }
            }
        }

        /// <summary>
        /// These are the facade's hooks for this table; of the three, only OnAfterLoad does any
        /// work.
        /// </summary>
        private class Extend : IExtend
        {
            public void OnAfterLoad(AFlyweight flyweight, Dictionary<string, string> row)
            {
                // `as` yields null for any other AFlyweight type, and the call on the next line
                // would then throw.
                var flyweightInstance = flyweight as Flyweight;
                flyweightInstance.Option.Load("Default.", row);
            }

            public void OnAfterLink()
            {
            }

            public void OnAfterValidate()
            {
            }
        }

        /// <summary>
        /// Runtime form of a row, rebuilt from the binary stream. Prev and Next stay null until
        /// Serializer.Link connects rows of the same Upgrade whose levels differ by one.
        /// </summary>
        public class BinaryFlyweight
        {
            public int Level;
            public Upgrade.BinaryFlyweight Upgrade;
            public BinaryFlyweight Prev;
            public BinaryFlyweight Next;
            
            /// <summary>
            /// The sub-blocks are created up front so that the static Deserialize methods can fill
            /// them in place.
            /// </summary>
            public Option Option = new Option();
            public SkillUsedBuffSub SkillUsedBuff = new SkillUsedBuffSub();
            public AttackedBuffSub AttackedBuff = new AttackedBuffSub();
            public ProbabilitySub Probability = new ProbabilitySub();
            public MinigameSub Minigame = new MinigameSub();

            public class SkillUsedBuffSub
            {
                /// <summary>
                /// When this flag is true, the stream held no further fields for this block, and
                /// the other fields keep their defaults.
                /// </summary>
                public bool Null;
                
                public int Probability;
                public int TimeLength;
                public string Description;
                
                /// <summary>
                /// The stream yields only the index. The Buff property looks it up in the Buff
                /// binary container on first access and caches the result; a null result is not
                /// cached, so the lookup repeats on each access until it finds an entry.
                /// </summary>
                private ushort buffIndex;
                private Logic.NTable.NFlyweight.NBattle.Buff.BinaryFlyweight buff;
                public Logic.NTable.NFlyweight.NBattle.Buff.BinaryFlyweight Buff
                {
                    get
                    {
                        if (buff == null)
                        {
                            buff = Logic.NTable.NFlyweight.NBattle.Buff.Static.Instance.BinaryContainer.SearchIndex(buffIndex);
                        }
                        return buff;
                    }
                }
                
                /// <summary>
                /// Writes the Null flag first and stops there when it is set. Otherwise it writes
                /// probability, time length, description and a ushort buff index, in the order
                /// Deserialize reads them.
                /// </summary>
                public static void Serialize(Flyweight.SkillUsedBuffSub flyweight, AWriter writer)
                {
                    var isNull = flyweight.Null;
                    writer.Write(isNull);
                    if (isNull)
                    {
                        return;
                    }
                    
                    var probability = flyweight.Probability.Value;
                    var timeLength = flyweight.TimeLength.Value;
                    var description = flyweight.Description.Value;
                    // Index 0 is what gets written when the buff reference resolves to no row.
                    var buff = flyweight.Buff.Flyweight == null ? (ushort) 0 : (ushort) flyweight.Buff.Flyweight.Index.Value;
                    writer.Write(probability);
                    writer.Write(timeLength);
                    writer.Write(description);
                    writer.Write(buff);
                }

                /// <summary>
                /// Mirrors Serialize field for field. Reading in any other order would shift every
                /// later value in the stream, including the blocks that follow this one.
                /// </summary>
                public static void Deserialize(SkillUsedBuffSub flyweight, AReader reader)
                {
                    bool isNull;
                    reader.Read(out isNull);
                    flyweight.Null = isNull;
                    if (flyweight.Null)
                    {
                        return;
                    }
                    
                    int probability;
                    reader.Read(out probability);
                    int timeLength;
                    reader.Read(out timeLength);
                    string description;
                    reader.Read(out description);
                    ushort buff;
                    reader.Read(out buff);
                    flyweight.Probability = probability;
                    flyweight.TimeLength = timeLength;
                    flyweight.Description = description;
                    flyweight.buffIndex = buff;
                }
            }

            public class AttackedBuffSub
            {
                public bool Null;
                
                public int Probability;
                public int TimeLength;
                public string Description;
                public Logic.NTable.NFlyweight.NBattle.Buff.Flyweight Buff;
                
                /// <summary>
                /// Same flag-then-fields layout and order as SkillUsedBuffSub.Serialize.
                /// </summary>
                public static void Serialize(Flyweight.AttackedBuffSub flyweight, AWriter writer)
                {
                    var isNull = flyweight.Null;
                    writer.Write(isNull);
                    if (isNull)
                    {
                        return;
                    }
                    
                    var probability = flyweight.Probability.Value;
                    var timeLength = flyweight.TimeLength.Value;
                    var description = flyweight.Description.Value;
                    var buff = flyweight.Buff.Flyweight == null ? (ushort) 0 : (ushort) flyweight.Buff.Flyweight.Index.Value;
                    writer.Write(probability);
                    writer.Write(timeLength);
                    writer.Write(description);
                    writer.Write(buff);
                }

                public static void Deserialize(AttackedBuffSub flyweight, AReader reader)
                {
                    bool isNull;
                    reader.Read(out isNull);
                    flyweight.Null = isNull;
                    if (flyweight.Null)
                    {
                        return;
                    }
                    
                    int probability;
                    reader.Read(out probability);
                    int timeLength;
                    reader.Read(out timeLength);
                    string description;
                    reader.Read(out description);
                    ushort buff;
                    reader.Read(out buff);
                    flyweight.Probability = probability;
                    flyweight.TimeLength = timeLength;
                    flyweight.Description = description;
                    // Unlike SkillUsedBuffSub, the buff is resolved at once from the Buff sheet
                    // container, not lazily from the binary container, so that container must
                    // already hold the Buff rows when this runs.
                    flyweight.Buff = Logic.NTable.NFlyweight.NBattle.Buff.Static.Instance.Container.SearchIndex(buff);
                }
            }

            public class ProbabilitySub
            {
                public bool Null;
                
                public int Seal;
                public int LevelDown;
                public int NothingHappen;
                public int NormalSuccess;

                /// <summary>
                /// Writes Seal, LevelDown, NothingHappen and NormalSuccess as ints after the Null
                /// flag; the local names follow the registered names.
                /// </summary>
                public static void Serialize(Flyweight.ProbabilitySub flyweight, AWriter writer)
                {
                    var isNull = flyweight.Null;
                    writer.Write(isNull);
                    if (isNull)
                    {
                        return;
                    }
                    
                    var destroy = flyweight.Seal.Value;
                    var levelDown = flyweight.LevelDown.Value;
                    var keepLevel = flyweight.NothingHappen.Value;
                    var normalSuccess = flyweight.NormalSuccess.Value;
                    writer.Write(destroy);
                    writer.Write(levelDown);
                    writer.Write(keepLevel);
                    writer.Write(normalSuccess);
                }

                public static void Deserialize(ProbabilitySub flyweight, AReader reader)
                {
                    bool isNull;
                    reader.Read(out isNull);
                    flyweight.Null = isNull;
                    if (flyweight.Null)
                    {
                        return;
                    }
                    
                    int destroy;
                    reader.Read(out destroy);
                    int levelDown;
                    reader.Read(out levelDown);
                    int keepLevel;
                    reader.Read(out keepLevel);
                    int normalSuccess;
                    reader.Read(out normalSuccess);
                    flyweight.Seal = destroy;
                    flyweight.LevelDown = levelDown;
                    flyweight.NothingHappen = keepLevel;
                    flyweight.NormalSuccess = normalSuccess;
                }
            }
            
            public class MinigameSub
            {
                public bool Null;
                
                public int BarWidth;
                public int StarTripTime;
                public int LuckyBonus;

                /// <summary>
                /// Writes three ints after the Null flag, and Deserialize reads them back in the
                /// same order.
                /// </summary>
                public static void Serialize(Flyweight.MinigameSub flyweight, AWriter writer)
                {
                    var isNull = flyweight.Null;
                    writer.Write(isNull);
                    if (isNull)
                    {
                        return;
                    }
                    
                    var barWidth = flyweight.BarWidth.Value;
                    var startTripTime = flyweight.StarTripTime.Value;
                    var luckyBonus = flyweight.LuckyBonus.Value;
                    writer.Write(barWidth);
                    writer.Write(startTripTime);
                    writer.Write(luckyBonus);
                }

                public static void Deserialize(MinigameSub flyweight, AReader reader)
                {
                    bool isNull;
                    reader.Read(out isNull);
                    flyweight.Null = isNull;
                    if (flyweight.Null)
                    {
                        return;
                    }
                    
                    int barWidth;
                    reader.Read(out barWidth);
                    int startTripTime;
                    reader.Read(out startTripTime);
                    int luckyBonus;
                    reader.Read(out luckyBonus);
                    flyweight.BarWidth = barWidth;
                    flyweight.StarTripTime = startTripTime;
                    flyweight.LuckyBonus = luckyBonus;
                }
            }
        }

        public class Serializer : ISerializer
        {
            public void Serialize(AWriter writer)
            {
                // The order in which the sheet container is enumerated here is the order in which
                // Deserialize later inserts rows into BinaryContainer.
                foreach (var pair in Static.Instance.Container)
                {
                    var flyweight = pair as Flyweight;
                    
                    var level = flyweight.Level.Value;
                    // Deserialize uses this value as the key into
                    // Upgrade.Static.Instance.BinaryContainer; a missing upgrade reference is
                    // written as 0.
                    var upgradeIndex = flyweight.Upgrade.Flyweight == null ? (ushort) 0 : flyweight.Upgrade.Flyweight.HandleIndex;
                    writer.Write(level);
                    writer.Write(upgradeIndex);
                    
                    // The block order here must match the order in Deserialize exactly.
                    NSubFlyweight.Option.Serialize(flyweight.Option, writer);
                    BinaryFlyweight.SkillUsedBuffSub.Serialize(flyweight.SkillUsedBuff, writer);
                    BinaryFlyweight.AttackedBuffSub.Serialize(flyweight.AttackedBuff, writer);
                    BinaryFlyweight.ProbabilitySub.Serialize(flyweight.Probability, writer);
                    BinaryFlyweight.MinigameSub.Serialize(flyweight.Minigame, writer);
                }
            }

            public void Deserialize(AReader reader)
            {
                // Reads whole rows until Read of the leading level returns false. Only that first
                // int of a row is checked this way.
                while (true)
                {
                    int level;
                    var isEnd = reader.Read(out level);
                    if (!isEnd)
                    {
                        break;
                    }
                    ushort upgradeIndex;
                    reader.Read(out upgradeIndex);
                    
                    var flyweight = new BinaryFlyweight();
                    flyweight.Level = level;
                    // Rows that carry the same handle index share one Upgrade.BinaryFlyweight: the
                    // first such row creates and registers it, and later rows reuse it. Example:
                    // three rows with handle 4 and levels 1, 2 and 3 all land in one DefaultTree.
                    var exists = Upgrade.Static.Instance.BinaryContainer.TryGetValue(upgradeIndex, out flyweight.Upgrade);
                    if (!exists)
                    {
                        flyweight.Upgrade = new global::Logic.NTable.NFlyweight.NUpgrade.Upgrade.BinaryFlyweight();
                        flyweight.Upgrade.HandleIndex = upgradeIndex;
                        Upgrade.Static.Instance.BinaryContainer.Add(upgradeIndex, flyweight.Upgrade);
                    }
                    
                    NSubFlyweight.Option.Deserialize(flyweight.Option, reader);
                    BinaryFlyweight.SkillUsedBuffSub.Deserialize(flyweight.SkillUsedBuff, reader);
                    BinaryFlyweight.AttackedBuffSub.Deserialize(flyweight.AttackedBuff, reader);
                    BinaryFlyweight.ProbabilitySub.Deserialize(flyweight.Probability, reader);
                    BinaryFlyweight.MinigameSub.Deserialize(flyweight.Minigame, reader);
                    
                    // Dictionary.Add throws when this upgrade already has a row at this level, so
                    // each pair of upgrade and level must appear once in the stream.
                    flyweight.Upgrade.DefaultTree.Add(flyweight.Level, flyweight);
                    Static.Instance.BinaryContainer.Insert(flyweight);
                }
            }
            
            /// <summary>
            /// For each row, looks up level + 1 in the same upgrade's DefaultTree and links the two
            /// rows both ways. Example: levels 1, 2 and 4 link 1 and 2, while 2.Next and 4.Prev
            /// stay null because level 3 is absent.
            /// </summary>
            public void Link()
            {
                foreach (var binaryFlyweight in Static.Instance.BinaryContainer)
                {
                    var current = binaryFlyweight;
                    // TryGetValue sets Next to null when no row exists at the next level.
                    current.Upgrade.DefaultTree.TryGetValue(current.Level + 1, out current.Next);
                    if (current.Next != null)
                    {
                        current.Next.Prev = current;
                    }
                }
            }
            
            public void Validate()
            {
            }
        }

        /// <summary>
        /// Singleton created by the static field initializer. The constructor hands the facade this
        /// table's Extend and Serializer, and BinaryContainer collects the rows built by
        /// Deserialize.
        /// </summary>
        public class Static : Facade<Flyweight>
        {
            private static Static instance = new Static();

            public static Static Instance
            {
                get { return instance; }
            }

            public BinaryContainer<BinaryFlyweight> BinaryContainer { get; private set; }

            public Static() : base(new Extend())
            {
                BinaryContainer = new BinaryContainer<BinaryFlyweight>();
                SetSerializer(new Serializer());
            }
        }
    }
}
