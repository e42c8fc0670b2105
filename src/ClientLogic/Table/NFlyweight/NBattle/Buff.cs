using System;
using System.Collections.Generic;
using Swift.Infra.IO;
using Swift.Infra.NFlyweight;
using Swift.Infra.NSheet;

namespace ClientLogic.Table.NFlyweight.NBattle
{
    /// <summary>
    /// Client part of the buffs: name, icon and kind of each stacking level. As in the logic buff
    /// table, rows sharing an Index are the levels of one buff; the first row is the head and
    /// every level sits in the head's StackTree by its StackOffset.
    /// </summary>
    public class Buff
    {
        [Flyweight("Client.Buff")]
        public class Flyweight : AFlyweight
        {
            public Text Code;
            public Integer Index;
            public Integer StackOffset;
            public Text Type;
            /// <summary>
            /// Language code of the buff's name.
            /// </summary>
            public Text Language;
            public Text IconName;
            public StrategyRef Sort;

            public Flyweight()
            {
                Code = new Text("Code", this);
                Index = new Integer("Index", this);
                StackOffset = new Integer("StackOffset", this);
                Type = new Text("Type", this);
                Language = new Text("Language", this);
                IconName = new Text("IconName", this);
                Sort = new StrategyRef("Sort", this, Static.Instance.SortRegister);

                // The same default as the logic table, so a level without an offset is the first.
                StackOffset.SetDefault(1);
                IconName.SetDefault(string.Empty);
                Sort.SetDefault("Buff");
            }
        }

        class Extend : IExtend
        {
            /// <summary>
            /// The first row of an Index becomes the head, found by Index and by Code. A Type that
            /// names no kind throws and fails the row.
            /// </summary>
            public void OnAfterLoad(AFlyweight flyweight, Dictionary<string, string> row)
            {
                Flyweight fw = flyweight as Flyweight;
                Enum.Parse(typeof(BinaryFlyweight.EType), fw.Type.Value);

                if (Static.Instance.Container.SearchIndex(fw.Index.Value) == null)
                {
                    Static.Instance.Container.Insert(fw.Index.Value, fw);
                    Static.Instance.Container.Insert(fw.Code.Value, fw);
                }
            }

            public void OnAfterLink()
            {
            }

            public void OnAfterValidate()
            {
            }
        }

        public class BinaryFlyweight
        {
            public enum EType
            {
                Skill,
                Item,
            }

            public string Code;
            public ushort Index;
            public int StackOffset;
            public EType eType;
            public string Language;
            public string IconName;
            /// <summary>
            /// The registered sort strategy, or null when none is registered under its name.
            /// </summary>
            public IStrategy Sort;
            /// <summary>
            /// Filled on the head only: every level of the buff by its stack offset, the head too.
            /// </summary>
            public Dictionary<int, BinaryFlyweight> StackTree = new Dictionary<int, BinaryFlyweight>();
            /// <summary>
            /// The logic level of the same index and stack offset, set when the tables are linked;
            /// that logic level's pair is this level.
            /// </summary>
            public Logic.NTable.NFlyweight.NBattle.Buff.BinaryFlyweight Logic;
        }

        public class Serializer : ISerializer
        {
            public void Serialize(AWriter writer)
            {
                foreach (AFlyweight aflyweight in Static.Instance.Container)
                {
                    Flyweight flyweight = aflyweight as Flyweight;
                    writer.Write(flyweight.Code.Value);
                    writer.Write((ushort)flyweight.Index.Value);
                    writer.Write(flyweight.StackOffset.Value);
                    writer.Write(flyweight.Type.Value);
                    writer.Write(flyweight.Language.Value);
                    writer.Write(flyweight.IconName.Value);
                    writer.Write(flyweight.Sort.Text);
                }
            }

            public void Deserialize(AReader reader)
            {
                while (true)
                {
                    BinaryFlyweight flyweight = new BinaryFlyweight();
                    if (false == reader.Read(out flyweight.Code))
                    {
                        break;
                    }
                    reader.Read(out flyweight.Index);
                    reader.Read(out flyweight.StackOffset);
                    string text;
                    reader.Read(out text);
                    flyweight.eType = (BinaryFlyweight.EType)Enum.Parse(typeof(BinaryFlyweight.EType), text);
                    reader.Read(out flyweight.Language);
                    reader.Read(out flyweight.IconName);
                    reader.Read(out text);
                    flyweight.Sort = Static.Instance.SortRegister.Search(text);

                    BinaryFlyweight head = Static.Instance.BinaryContainer.SearchIndex(flyweight.Index);
                    if (head == null)
                    {
                        head = flyweight;
                        Static.Instance.BinaryContainer.Insert(flyweight.Code, flyweight);
                        Static.Instance.BinaryContainer.Insert(flyweight.Index, flyweight);
                    }
                    // Two levels of one buff with the same offset throw.
                    head.StackTree.Add(flyweight.StackOffset, flyweight);
                }
            }

            /// <summary>
            /// Pairs each level with the logic level of the same index and offset; levels the logic
            /// table lacks stay unpaired.
            /// </summary>
            public void Link()
            {
                foreach (BinaryFlyweight head in Static.Instance.BinaryContainer)
                {
                    var logicHead = global::Logic.NTable.NFlyweight.NBattle.Buff.Static.Instance.BinaryContainer.SearchIndex(head.Index);
                    if (logicHead == null)
                    {
                        continue;
                    }
                    foreach (var pair in head.StackTree)
                    {
                        global::Logic.NTable.NFlyweight.NBattle.Buff.BinaryFlyweight logic;
                        if (logicHead.StackTree.TryGetValue(pair.Key, out logic))
                        {
                            pair.Value.Logic = logic;
                            logic.pair = pair.Value;
                        }
                    }
                }
            }

            public void Validate()
            {
            }
        }

        public class Static : Facade<Flyweight>
        {
            static Static instance = new Static();
            public static Static Instance { get { return instance; } }

            /// <summary>
            /// The sort strategies by the names a buff's Sort may hold; the game attaches one
            /// strategy to each name at start.
            /// </summary>
            public Register SortRegister = new Register();

            public BinaryContainer<BinaryFlyweight> BinaryContainer { get; private set; }

            public Static() : base(new Extend())
            {
                SortRegister.Regist("Buff");
                SortRegister.Regist("CashBuff");
                SortRegister.Regist("Debuff");
                BinaryContainer = new BinaryContainer<BinaryFlyweight>();
                SetSerializer(new Serializer());
            }
        }
    }
}
