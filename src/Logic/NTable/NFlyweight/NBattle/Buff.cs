/*
 * Defines the Buff table in two forms. One is a sheet form whose fields are bound to named
 * columns; the other is a plain runtime form rebuilt from a binary stream. The Extend hook given
 * to the facade receives each loaded row. It files the first row of each Index as the head under
 * that Index and its Code, and adds every row to the head's StackTree by StackOffset. It then
 * fills the plain Option objects inside each Process from the raw row by column prefix. The
 * Serializer writes each sheet row as a four-value header plus the record from
 * BinaryFlyweight.Serialize, and reads the stream back into the binary container with the same
 * head-and-StackTree grouping. The stream carries no field names, so the writer and the reader
 * must keep exactly the same order and types.
 */
using System;
using System.Collections.Generic;
using Swift.Infra.NFlyweight;
using Swift.Infra.NSheet;

namespace Logic.NTable.NFlyweight.NBattle
{
    /// <summary>
    /// Gathers everything for this table: Extend holds the load hooks, Flyweight is the sheet row,
    /// BinaryFlyweight is the runtime row, Serializer converts between the two, and Static is the
    /// singleton facade that ties them together.
    /// </summary>
    public class Buff
    {
        /// <summary>
        /// Passed to the facade by the Static constructor; only its load hook does any work, while
        /// the link and validate hooks are empty.
        /// </summary>
        private class Extend : IExtend
        {
            public Extend()
            {
            }

            /// <summary>
            /// Receives one row and its raw column map, with column names as keys. When no head
            /// exists yet for this row's Index, the row itself becomes the head and is inserted
            /// under both its Index and its Code. This hook inserts only the head, so later rows
            /// with the same Index reach the container only through the head's StackTree.
            /// </summary>
            public void OnAfterLoad(AFlyweight flyweight, Dictionary<string, string> row)
            {
                // The facade hands over the base type; this table's rows are always Flyweight
                // instances, because the facade is declared over Flyweight.
                Flyweight fw = (Flyweight) flyweight;

                // 스택되는 버프의 경우, 만들어진 Flyweight를 하나로 묶어줍니다.
                Flyweight find = Static.Instance.Container.SearchIndex(fw.Index.Value);
                // A null result means this is the first row seen for this Index. Every later row
                // of the same Index attaches to the head chosen here, so row order in the sheet
                // decides which level becomes the head.
                if (find == null)
                {
                    Static.Instance.Container.Insert(fw.Index.Value, fw);
                    Static.Instance.Container.Insert(fw.Code.Value, fw);
                    find = fw;
                }

                // Every row, the head included, is keyed here by its own StackOffset, which
                // defaults to 1. For example, rows with Index 7 and offsets 1, 2 and 3 give a
                // single head (the first of them read) whose StackTree holds all three rows. A
                // second row with the same Index and StackOffset makes Dictionary.Add throw
                // ArgumentException.
                find.StackTree.Add(fw.StackOffset.Value, fw);

                Int32 iter = 0;
                // The Option objects are created with no column name or owner, unlike the bound
                // fields, so their values are pulled from the raw row here by prefix. iter counts
                // element positions from 0, so the third Process reads columns that start with
                // "Process[2].".
                foreach (Flyweight.Process ps in fw.ProcesssElements)
                {
                    string text;

                    text = String.Format("Process[{0}].", iter);
                    ps.Option.Flyweight.Load(text, row);

                    // string.Equals is ordinal and case-sensitive here, so only a Type of exactly
                    // SwitchToggle loads the two option sets. For element 0 they come from columns
                    // under "Process[0].SwitchToggle.First." and
                    // "Process[0].SwitchToggle.Second.".
                    if (ps.Type.Value.Equals("SwitchToggle") == true)
                    {
                        text = String.Format("Process[{0}].SwitchToggle.First.", iter);
                        ps.SwitchToggle.FirstOption.Load(text, row);

                        text = String.Format("Process[{0}].SwitchToggle.Second.", iter);
                        ps.SwitchToggle.SecondOption.Load(text, row);
                    }

                    iter += 1;
                }
            }

            public void OnAfterLink()
            {
            }

            public void OnAfterValidate()
            {
            }
        }

        /// <summary>
        /// Runtime form of one Buff row. Serializer.Deserialize fills the header fields, and the
        /// static Deserialize fills the rest of the record. References to other tables are kept as
        /// a tag handle or as result codes and are resolved on first access. Only the head row of
        /// each Index is registered in the binary container; its StackTree reaches every level.
        /// </summary>
        public class BinaryFlyweight
        {
            public object pair;
            public string Code;
            public ushort Index;
            public int StackOffset;
            public int MaxStackCount;
            public int Level;
            public int UILevel;
            /// <summary>
            /// Tag handle as written by Serialize: the referenced Tag row's HandleIndex, or 0 when
            /// the sheet row had none. The Tag property resolves it.
            /// </summary>
            public ushort tagIndex;
            /// <summary>
            /// Cache for the Tag property; it stays null until a lookup finds a row.
            /// </summary>
            public Logic.NTable.NFlyweight.NBattle.Tag.BinaryFlyweight tag;
            public int StartEffect;
            public int StartEffectDelayTimeLength;
            public int RepeatEffect;
            public int RepeatEffectDelayTimeLength;
            public int LuckyDiceEffect;
            public int LuckyDiceEffectDelayTimeLength;
            public int DoubleLuckyDiceEffect;
            public int DoubleLuckyDiceEffectDelayTimeLength;
            public int DoubleLuckyDiceSpecialEffect;
            public int DoubleLuckyDiceSpecialEffectDelayTimeLength;
            public bool NotDamageEffect;
            public bool UsePanacea;
            public bool AddPassiveOption;
            public string FakeLanguageCode;
            public bool UseCancel;
            public bool AppendTime;
            /// <summary>
            /// Starts with Null set to true. A record whose OverWidthEffect flag says absent
            /// therefore leaves it marked absent without any assignment; Deserialize clears the
            /// flag only when data follows.
            /// </summary>
            public TOverWidthEffect OverWidthEffect = new TOverWidthEffect();
            /// <summary>
            /// One entry per Process element of the sheet row, in stream order. Within each entry,
            /// every part whose presence mark was false stays null.
            /// </summary>
            public List<Process> ProcesssElements = new List<Process>();
            /// <summary>
            /// Taken from the last Process of type SwitchToggle in the sheet row, so there is one
            /// per buff rather than one per Process. Active says whether the stream carried any.
            /// </summary>
            public TSwitchToggle SwitchToggle = new TSwitchToggle();
            /// <summary>
            /// Maps StackOffset to the level's runtime row. Only the head's StackTree is filled; on
            /// every other row it stays empty.
            /// </summary>
            private Dictionary<int, Buff.BinaryFlyweight> stackTree = new Dictionary<int, Buff.BinaryFlyweight>();
            /// <summary>
            /// Deserialize always overwrites Null from the stream for both AgentScaleUp and
            /// AgentAlpha, so their initial values do not survive a read.
            /// </summary>
            public AgentScaleUpSub AgentScaleUp = new AgentScaleUpSub();
            public AgentAlphaSub AgentAlpha = new AgentAlphaSub();

            public BinaryFlyweight()
            {
            }

            /// <summary>
            /// Resolves tagIndex through the Tag table's handle index on first access. On a miss,
            /// TryGetValue sets the out field to null, so the result is null and the lookup is
            /// tried again on every later access until a row is found.
            /// </summary>
            public Logic.NTable.NFlyweight.NBattle.Tag.BinaryFlyweight Tag
            {
                get
                {
                    if (this.tag == null)
                    {
                        Logic.NTable.NFlyweight.NBattle.Tag.Static.Instance.HandleIndexTree.TryGetValue(this.tagIndex, out this.tag);
                    }

                    return this.tag;
                }
            }

            public Dictionary<int, Buff.BinaryFlyweight> StackTree
            {
                get
                {
                    return this.stackTree;
                }
            }

            /// <summary>
            /// Holds the two option sets of a SwitchToggle Process. When the stream had no
            /// SwitchToggle block, Active stays false and both options stay as their field
            /// initializers built them.
            /// </summary>
            public class TSwitchToggle
            {
                public bool Active;
                public Logic.NTable.NSubFlyweight.Option FirstOption = new Logic.NTable.NSubFlyweight.Option();
                public Logic.NTable.NSubFlyweight.Option SecondOption = new Logic.NTable.NSubFlyweight.Option();

                public TSwitchToggle()
                {
                }
            }

            /// <summary>
            /// Runtime Attack part. BuffCode holds the Code of a row in the Result table, because
            /// Serialize writes Attack.Result's Code there; it is not the code of a Buff row.
            /// </summary>
            public class Attack
            {
                public string BuffCode = string.Empty;
                private Logic.NTable.NFlyweight.NBattle.NResult.Result.BinaryFlyweight result = null;
                public int TimeLength;
                public int RatePercent;

                public Attack()
                {
                }

                /// <summary>
                /// Searches the Result table's binary container by code on first access and caches
                /// a hit. A miss returns null and is retried on the next call, so the row is only
                /// found once that container has been filled.
                /// </summary>
                public Logic.NTable.NFlyweight.NBattle.NResult.Result.BinaryFlyweight Result
                {
                    get
                    {
                        if (this.result == null)
                        {
                            this.result = NResult.Result.Static.Instance.BinaryContainer.SearchCode(this.BuffCode);
                        }
                        return this.result;
                    }
                }
            }

            /// <summary>
            /// Runtime Result part, holding two optional result references. When the stream marked
            /// a reference absent, RepeatCode or FinishCode keeps its initial value.
            /// </summary>
            public class Result
            {
                public string RepeatCode = string.Empty;
                public string FinishCode = string.Empty;

                private NResult.Result.BinaryFlyweight repeatResult = null;
                private NResult.Result.BinaryFlyweight finishResult = null;

                public Result()
                {
                }

                /// <summary>
                /// Each reference has its own cache, filled by a lazy code lookup in the same way
                /// as Attack.Result.
                /// </summary>
                public Logic.NTable.NFlyweight.NBattle.NResult.Result.BinaryFlyweight RepeatResult
                {
                    get
                    {
                        if (this.repeatResult == null)
                        {
                            this.repeatResult = NResult.Result.Static.Instance.BinaryContainer.SearchCode(this.RepeatCode);
                        }
                        return this.repeatResult;
                    }
                }

                public Logic.NTable.NFlyweight.NBattle.NResult.Result.BinaryFlyweight FinishResult
                {
                    get
                    {
                        if (this.finishResult == null)
                        {
                            this.finishResult = NResult.Result.Static.Instance.BinaryContainer.SearchCode(this.FinishCode);
                        }
                        return this.finishResult;
                    }
                }
            }

            /// <summary>
            /// Plain copy of three integers taken from the record. There is nothing to resolve, and
            /// the values are not range-checked.
            /// </summary>
            public class Immortal
            {
                public int TimeLength;
                public int RecoveryHealthPercent;
                public int RecoveryManaPercent;

                public Immortal()
                {
                }
            }

            /// <summary>
            /// Same three fields and the same lazy Result lookup as Attack, read from a separate
            /// presence mark in the record.
            /// </summary>
            public class CollideAttack
            {
                private Logic.NTable.NFlyweight.NBattle.NResult.Result.BinaryFlyweight result = null;
                public string BuffCode = string.Empty;
                public int TimeLength;
                public int RatePercent;

                public CollideAttack()
                {
                }

                public Logic.NTable.NFlyweight.NBattle.NResult.Result.BinaryFlyweight Result
                {
                    get
                    {
                        if (this.result == null)
                        {
                            this.result = NResult.Result.Static.Instance.BinaryContainer.SearchCode(this.BuffCode);
                        }
                        return this.result;
                    }
                }
            }

            /// <summary>
            /// Keeps the tag codes as text, in sheet order. Unlike the buff's own Tag handle, these
            /// codes are not resolved here.
            /// </summary>
            public class Dispel
            {
                public List<BuffTag> BuffTags = new List<BuffTag>();

                public Dispel()
                {
                }

                public class BuffTag
                {
                    public string Tag;

                    public BuffTag()
                    {
                    }
                }
            }

            /// <summary>
            /// Same shape as Dispel, with its own nested BuffTag class; the two lists come from
            /// separate marks in the record.
            /// </summary>
            public class AttackCounterStop
            {
                public List<BuffTag> BuffTags = new List<BuffTag>();

                public AttackCounterStop()
                {
                }

                public class BuffTag
                {
                    public string Tag;

                    public BuffTag()
                    {
                    }
                }
            }

            /// <summary>
            /// Same fields and lazy Result lookup as Attack. This part comes last in each Process
            /// block of the record.
            /// </summary>
            public class LinkSkillBuff
            {
                private Logic.NTable.NFlyweight.NBattle.NResult.Result.BinaryFlyweight result = null;
                public string BuffCode = string.Empty;
                public int TimeLength;
                public int RatePercent;

                public LinkSkillBuff()
                {
                }

                public Logic.NTable.NFlyweight.NBattle.NResult.Result.BinaryFlyweight Result
                {
                    get
                    {
                        if (this.result == null)
                        {
                            this.result = NResult.Result.Static.Instance.BinaryContainer.SearchCode(this.BuffCode);
                        }
                        return this.result;
                    }
                }
            }

            /// <summary>
            /// Runtime Process. Deserialize always sets Option. Each of the seven parts after it
            /// stays null when its mark was false, so users must null-check a part before reading
            /// it.
            /// </summary>
            public class Process
            {
                public Logic.NTable.NSubFlyweight.Option Option;
                public Swift.Infra.NFlyweight.Text Type;
                public Attack Attack;
                public Result Result;
                public Immortal Immortal;
                public CollideAttack CollideAttack;
                public Dispel Dispel;
                public AttackCounterStop AttackCounterStop;
                public LinkSkillBuff LinkSkillBuff;

                public Process()
                {
                }
            }

            /// <summary>
            /// Default effect and delay, plus width conditions kept in sheet order; no sorting or
            /// lookup by width is done here.
            /// </summary>
            public class TOverWidthEffect
            {
                /// <summary>
                /// true means absent. Deserialize sets it to false only when the stream's flag says
                /// data follows.
                /// </summary>
                public bool Null = true;
                public int DefaultFx;
                public int DefaultTimeLength;
                public List<TCondition> Condition = new List<TCondition>();

                public class TCondition
                {
                    public int Width;
                    public int Effect;
                    public int DelayTimeLength;

                    public TCondition()
                    {
                    }
                }
            }

            /// <summary>
            /// Null is copied straight from the stream; when it is true, ScalePercent keeps its
            /// default 0.
            /// </summary>
            public class AgentScaleUpSub
            {
                public bool Null;
                public int ScalePercent;

                public AgentScaleUpSub()
                {
                }
            }

            /// <summary>
            /// Same layout as AgentScaleUpSub, with a single Percent value.
            /// </summary>
            public class AgentAlphaSub
            {
                public bool Null;
                public int Percent;

                public AgentAlphaSub()
                {
                }
            }

            /// <summary>
            /// Writes one buff record from a loaded sheet row. The order is 19 scalar values, the
            /// Process count and each Process block, one SwitchToggle block, then AgentScaleUp,
            /// AgentAlpha and OverWidthEffect. Code, Index, StackOffset and MaxStackCount are not
            /// written here, because Serializer.Serialize writes them just before calling this. Any
            /// change to order or type here must be mirrored in Deserialize.
            /// </summary>
            public static void Serialize(Flyweight flyweight, Swift.Infra.IO.AWriter writer)
            {
                // -- Serialize to BinaryFlyweight
                int Level = flyweight.Level.Value;
                int UILevel = flyweight.UILevel.Value;
                // A Tag that refers to no row is written as 0; otherwise its ushort HandleIndex is
                // written, which Deserialize stores in tagIndex.
                ushort tagHandle = flyweight.Tag.Flyweight == null ? (ushort)0 : flyweight.Tag.Flyweight.HandleIndex;
                int StartEffect = flyweight.StartEffect.Value;
                int StartEffectDelayTimeLength = flyweight.StartEffectDelayTimeLength.Value;
                int RepeatEffect = flyweight.RepeatEffect.Value;
                int RepeatEffectDelayTimeLength = flyweight.RepeatEffectDelayTimeLength.Value;
                int LuckyDiceEffect = flyweight.LuckyDiceEffect.Value;
                int LuckyDiceEffectDelayTimeLength = flyweight.LuckyDiceEffectDelayTimeLength.Value;
                int DoubleLuckyDiceEffect = flyweight.DoubleLuckyDiceEffect.Value;
                int DoubleLuckyDiceEffectDelayTimeLength = flyweight.DoubleLuckyDiceEffectDelayTimeLength.Value;
                int DoubleLuckyDiceSpecialEffect = flyweight.DoubleLuckyDiceSpecialEffect.Value;
                int DoubleLuckyDiceSpecialEffectDelayTimeLength = flyweight.DoubleLuckyDiceSpecialEffectDelayTimeLength.Value;
                bool NotDamageEffect = flyweight.NotDamageEffect.Value;
                bool UsePanacea = flyweight.UsePanacea.Value;
                bool AddPassiveOption = flyweight.AddPassiveOption.Value;
                string FakeLanguageCode = flyweight.FakeLanguageCode.Value;
                bool UseCancel = flyweight.UseCancel.Value;
                bool AppendTime = flyweight.AppendTime.Value;

                // The values carry no names, so Deserialize relies only on this order and on each
                // value's type. Writing UILevel before Level, for example, would silently swap the
                // two.
                writer.Write(Level);
                writer.Write(UILevel);
                writer.Write(tagHandle);
                writer.Write(StartEffect);
                writer.Write(StartEffectDelayTimeLength);
                writer.Write(RepeatEffect);
                writer.Write(RepeatEffectDelayTimeLength);
                writer.Write(LuckyDiceEffect);
                writer.Write(LuckyDiceEffectDelayTimeLength);
                writer.Write(DoubleLuckyDiceEffect);
                writer.Write(DoubleLuckyDiceEffectDelayTimeLength);
                writer.Write(DoubleLuckyDiceSpecialEffect);
                writer.Write(DoubleLuckyDiceSpecialEffectDelayTimeLength);
                writer.Write(NotDamageEffect);
                writer.Write(UsePanacea);
                writer.Write(AddPassiveOption);
                writer.Write(FakeLanguageCode);
                writer.Write(UseCancel);
                writer.Write(AppendTime);

                // The count comes first so the reader knows how many Process blocks follow. Each
                // block is an Option followed by seven mark-prefixed parts.
                int processCount = flyweight.ProcesssElements.Count;
                writer.Write(processCount);

                // Overwritten on every SwitchToggle Process, so only the last one is kept. For
                // example, with Types Option, SwitchToggle, SwitchToggle, only the third element's
                // two option sets are written.
                Flyweight.Process switchToggleProcess = null;
                foreach (Flyweight.Process process in flyweight.ProcesssElements)
                {
                    // Option is written for every Process with no presence mark, even when the
                    // sheet left it empty, and Deserialize always reads one back.
                    Logic.NTable.NSubFlyweight.Option.Serialize(process.Option.Flyweight, writer);

                    // Each part follows the same pattern: a true mark followed by its fields, or a
                    // lone false mark. The mark is true when the part's Null flag is false.
                    if (process.Attack.Null == false)
                    {
                        bool mark = true;
                        writer.Write(mark);

                        // Writes the referenced Result row's Code, not a handle, and the runtime
                        // side looks it up by that code. A present Attack needs its Result
                        // reference to resolve to a row, because its Code is read directly.
                        writer.Write(process.Attack.Result.Flyweight.Code.Value);
                        writer.Write(process.Attack.TimeLength.Value);
                        writer.Write(process.Attack.RatePercent.Value);
                    }
                    else
                    {
                        bool mark = false;
                        writer.Write(mark);
                    }

                    // Result nests two more marks, one per optional reference, so a present Result
                    // can carry either code, both or neither. Example: with a repeat code and no
                    // finish code, the bytes written are true, true, the repeat code, then false.
                    if (process.Result.Null == false)
                    {
                        bool mark = true;
                        writer.Write(mark);

                        if (process.Result.RepeatResult.Flyweight != null)
                        {
                            mark = true;
                            writer.Write(mark);

                            writer.Write(process.Result.RepeatResult.Flyweight.Code.Value);
                        }
                        else
                        {
                            mark = false;
                            writer.Write(mark);
                        }

                        if (process.Result.FinishResult.Flyweight != null)
                        {
                            mark = true;
                            writer.Write(mark);

                            writer.Write(process.Result.FinishResult.Flyweight.Code.Value);
                        }
                        else
                        {
                            mark = false;
                            writer.Write(mark);
                        }
                    }
                    else
                    {
                        bool mark = false;
                        writer.Write(mark);
                    }

                    // Three integers follow the mark, in the order TimeLength,
                    // RecoveryHealthPercent, RecoveryManaPercent, which Deserialize reads the same
                    // way.
                    if (process.Immortal.Null == false)
                    {
                        bool mark = true;
                        writer.Write(mark);

                        int TimeLength = process.Immortal.TimeLength.Value;
                        int RecoveryHealthPercent = process.Immortal.RecoveryHealthPercent.Value;
                        int RecoveryManaPercent = process.Immortal.RecoveryManaPercent.Value;

                        writer.Write(TimeLength);
                        writer.Write(RecoveryHealthPercent);
                        writer.Write(RecoveryManaPercent);
                    }
                    else
                    {
                        bool mark = false;
                        writer.Write(mark);
                    }

                    // Same layout as Attack: a mark, the Result row's Code, TimeLength and
                    // RatePercent.
                    if (process.CollideAttack.Null == false)
                    {
                        bool mark = true;
                        writer.Write(mark);

                        writer.Write(process.CollideAttack.Result.Flyweight.Code.Value);
                        writer.Write(process.CollideAttack.TimeLength.Value);
                        writer.Write(process.CollideAttack.RatePercent.Value);
                    }
                    else
                    {
                        bool mark = false;
                        writer.Write(mark);
                    }

                    // A count followed by one tag code per element. A present Dispel with no
                    // elements writes true and then 0.
                    if (process.Dispel.Null == false)
                    {
                        bool mark = true;
                        writer.Write(mark);

                        int tagCount = process.Dispel.BuffTags.Count;
                        writer.Write(tagCount);
                        foreach (Flyweight.Dispel.DispelBuff db in process.Dispel.BuffTags)
                        {
                            string buffTagCode = db.Tag.Value;
                            writer.Write(buffTagCode);
                        }
                    }
                    else
                    {
                        bool mark = false;
                        writer.Write(mark);
                    }

                    // Same count-then-codes layout as Dispel, under its own mark.
                    if (process.AttackCounterStop.Null == false)
                    {
                        bool mark = true;
                        writer.Write(mark);

                        int tagCount = process.AttackCounterStop.BuffTags.Count;
                        writer.Write(tagCount);
                        foreach (Flyweight.AttackCounterStop.StopBuff db in process.AttackCounterStop.BuffTags)
                        {
                            string buffTagCode = db.Tag.Value;
                            writer.Write(buffTagCode);
                        }
                    }
                    else
                    {
                        bool mark = false;
                        writer.Write(mark);
                    }

                    // This Type check sits between AttackCounterStop and LinkSkillBuff but writes
                    // nothing, so it does not change the per-Process layout.
                    if (process.Type.Value.Equals("SwitchToggle") == true)
                    {
                        switchToggleProcess = process;
                    }

                    // Last part of each Process block, and Deserialize reads it last as well.
                    if (process.LinkSkillBuff.Null == false)
                    {
                        bool mark = true;
                        writer.Write(mark);

                        writer.Write(process.LinkSkillBuff.Result.Flyweight.Code.Value);
                        writer.Write(process.LinkSkillBuff.TimeLength.Value);
                        writer.Write(process.LinkSkillBuff.RatePercent.Value);
                    }
                    else
                    {
                        bool mark = false;
                        writer.Write(mark);
                    }
                }

                // One block for the whole record, after all Processes. It is a lone false when no
                // Process had Type SwitchToggle; otherwise true followed by the First and Second
                // option sets.
                if( switchToggleProcess == null )
                {
                    bool nullMark = false;
                    writer.Write(nullMark);
                }
                else 
                {
                    bool mark = true;
                    writer.Write(mark);

                    Logic.NTable.NSubFlyweight.Option.Serialize(switchToggleProcess.SwitchToggle.FirstOption, writer);
                    Logic.NTable.NSubFlyweight.Option.Serialize(switchToggleProcess.SwitchToggle.SecondOption, writer);
                }

                // -- AgentScaleUp
                bool null1 = flyweight.AgentScaleUp.Null;
                // Unlike the per-Process marks, these three flags carry the Null value itself, so
                // true means absent and nothing follows. The reader copies the flag with the same
                // polarity.
                writer.Write(null1);
                if (null1 == false)
                {
                    int ScalePercent = flyweight.AgentScaleUp.ScalePercent.Value;
                    writer.Write(ScalePercent);
                }

                // -- AgentAlpha
                bool null2 = flyweight.AgentAlpha.Null;
                writer.Write(null2);
                if (null2 == false)
                {
                    int percent = flyweight.AgentAlpha.Percent.Value;
                    writer.Write(percent);
                }

                // -- OverWidthEffect
                bool null3 = flyweight.OverWidthEffect.Null;
                writer.Write(null3);
                if (null3 == false)
                {
                    int defaultFx = flyweight.OverWidthEffect.DefaultFx.Value;
                    // The sheet's DefaultDelayTimeLength column is written here, and the reader
                    // stores it in the runtime field named DefaultTimeLength.
                    int defaultTimeLength = flyweight.OverWidthEffect.DefaultDelayTimeLength.Value;
                    writer.Write(defaultFx);
                    writer.Write(defaultTimeLength);

                    int conditionCount = flyweight.OverWidthEffect.Condition.Count;
                    writer.Write(conditionCount);
                    // The count comes first, so zero conditions write only 0. Each condition then
                    // writes Width, Effect and DelayTimeLength in that order.
                    foreach (Flyweight.OverWidthEffectSub.ConditionElement ce in flyweight.OverWidthEffect.Condition)
                    {
                        int width = ce.Width.Value;
                        int effect = ce.Effect.Value;
                        int timeLength = ce.DelayTimeLength.Value;
                        writer.Write(width);
                        writer.Write(effect);
                        writer.Write(timeLength);
                    }
                }
            }

            /// <summary>
            /// Reads one record in exactly the order Serialize wrote it and fills the given object,
            /// which Serializer.Deserialize creates fresh for each row after reading its header.
            /// Lists are appended to and never cleared, so an object reused for a second read would
            /// collect entries from both reads.
            /// </summary>
            public static void Deserialize(BinaryFlyweight flyweight, Swift.Infra.IO.AReader reader)
            {
                // All scalars are read into locals first and assigned afterward; only the read
                // order has to match the writer.
                int Level; reader.Read(out Level);
                int UILevel; reader.Read(out UILevel);
                ushort tagHandle; reader.Read(out tagHandle);
                int StartEffect; reader.Read(out StartEffect);
                int StartEffectDelayTimeLength; reader.Read(out StartEffectDelayTimeLength);
                int RepeatEffect; reader.Read(out RepeatEffect);
                int RepeatEffectDelayTimeLength; reader.Read(out RepeatEffectDelayTimeLength);
                int LuckyDiceEffect; reader.Read(out LuckyDiceEffect);
                int LuckyDiceEffectDelayTimeLength; reader.Read(out LuckyDiceEffectDelayTimeLength);
                int DoubleLuckyDiceEffect; reader.Read(out DoubleLuckyDiceEffect);
                int DoubleLuckyDiceEffectDelayTimeLength; reader.Read(out DoubleLuckyDiceEffectDelayTimeLength);
                int DoubleLuckyDiceSpecialEffect; reader.Read(out DoubleLuckyDiceSpecialEffect);
                int DoubleLuckyDiceSpecialEffectDelayTimeLength; reader.Read(out DoubleLuckyDiceSpecialEffectDelayTimeLength);
                bool NotDamageEffect; reader.Read(out NotDamageEffect);
                bool UsePanacea; reader.Read(out UsePanacea);
                bool AddPassiveOption; reader.Read(out AddPassiveOption);
                string FakeLanguageCode; reader.Read(out FakeLanguageCode);
                bool UseCancel; reader.Read(out UseCancel);
                bool AppendTime; reader.Read(out AppendTime);

                flyweight.Level = Level;
                flyweight.UILevel = UILevel;
                // Only the handle is stored here. The Tag property resolves it later, so the Tag
                // table does not need to be loaded yet.
                flyweight.tagIndex = tagHandle;
                flyweight.StartEffect = StartEffect;
                flyweight.StartEffectDelayTimeLength = StartEffectDelayTimeLength;
                flyweight.RepeatEffect = RepeatEffect;
                flyweight.RepeatEffectDelayTimeLength = RepeatEffectDelayTimeLength;
                flyweight.LuckyDiceEffect = LuckyDiceEffect;
                flyweight.LuckyDiceEffectDelayTimeLength = LuckyDiceEffectDelayTimeLength;
                flyweight.DoubleLuckyDiceEffect = DoubleLuckyDiceEffect;
                flyweight.DoubleLuckyDiceEffectDelayTimeLength = DoubleLuckyDiceEffectDelayTimeLength;
                flyweight.DoubleLuckyDiceSpecialEffect = DoubleLuckyDiceSpecialEffect;
                flyweight.DoubleLuckyDiceSpecialEffectDelayTimeLength = DoubleLuckyDiceSpecialEffectDelayTimeLength;
                flyweight.NotDamageEffect = NotDamageEffect;
                flyweight.UsePanacea = UsePanacea;
                flyweight.AddPassiveOption = AddPassiveOption;
                flyweight.FakeLanguageCode = FakeLanguageCode;
                flyweight.UseCancel = UseCancel;
                flyweight.AppendTime = AppendTime;

                int processCount;
                reader.Read(out processCount);

                // processCount comes from the stream; a value of 0 or below reads no Process
                // blocks.
                for (int iter = 0; iter < processCount; iter += 1)
                {
                    // An Option block is read for every Process, with no mark, matching the
                    // unmarked write.
                    Logic.NTable.NSubFlyweight.Option option = new Logic.NTable.NSubFlyweight.Option();
                    Logic.NTable.NSubFlyweight.Option.Deserialize(option, reader);
                    
                    Process process = new Process();
                    process.Option = option;

                    // Each part is allocated only when its mark is true; otherwise the Process
                    // field stays null.
                    bool attackMark;
                    reader.Read(out attackMark);
                    if (attackMark == true)
                    {
                        string code; reader.Read(out code);
                        int length; reader.Read(out length);
                        int percent; reader.Read(out percent);

                        Attack attack = new Attack();
                        attack.BuffCode = code;
                        attack.TimeLength = length;
                        attack.RatePercent = percent;

                        process.Attack = attack;
                    }

                    bool resultMark;
                    reader.Read(out resultMark);
                    if (resultMark == true)
                    {
                        // Each inner code is read only when its own mark is true, keeping the
                        // reader aligned with the writer's nested marks.
                        Result result = new Result();

                        bool repeatMark;
                        reader.Read(out repeatMark);
                        if (repeatMark == true)
                        {
                            string code; reader.Read(out code);

                            result.RepeatCode = code;
                        }

                        bool finishMark;
                        reader.Read(out finishMark);
                        if (finishMark == true)
                        {
                            string code; reader.Read(out code);

                            result.FinishCode = code;
                        }

                        process.Result = result;
                    }

                    // Three integers are read in the order they were written.
                    bool immortalMark;
                    reader.Read(out immortalMark);
                    if (immortalMark == true)
                    {
                        int timeLength; reader.Read(out timeLength);
                        int recoveryHealthPercent; reader.Read(out recoveryHealthPercent);
                        int recoveryManaPercent; reader.Read(out recoveryManaPercent);
                        
                        Immortal immortal = new Immortal();
                        immortal.TimeLength = timeLength;
                        immortal.RecoveryHealthPercent = recoveryHealthPercent;
                        immortal.RecoveryManaPercent = recoveryManaPercent;

                        process.Immortal = immortal;
                    }

                    // Same layout as Attack, stored in a CollideAttack.
                    bool collideMark;
                    reader.Read(out collideMark);
                    if (collideMark == true)
                    {
                        string code; reader.Read(out code);
                        int length; reader.Read(out length);
                        int percent; reader.Read(out percent);

                        CollideAttack collideAttack = new CollideAttack();
                        collideAttack.BuffCode = code;
                        collideAttack.TimeLength = length;
                        collideAttack.RatePercent = percent;

                        process.CollideAttack = collideAttack;
                    }
                    
                    // Reads a tag count and then that many codes, keeping stream order in the new
                    // Dispel.
                    bool dispelMark;
                    reader.Read(out dispelMark);
                    if (dispelMark == true)
                    {

                        Dispel dispel = new Dispel();

                        int dispelCount; reader.Read(out dispelCount);
                        for (int dispelIter = 0; dispelIter < dispelCount; dispelIter += 1)
                        {
                            string tagCode; reader.Read(out tagCode);

                            Dispel.BuffTag bt = new Dispel.BuffTag();
                            bt.Tag = tagCode;

                            dispel.BuffTags.Add(bt);
                        }

                        process.Dispel = dispel;
                    }

                    // Same count-then-codes read as Dispel, into an AttackCounterStop.
                    bool stopMark;
                    reader.Read(out stopMark);
                    if (stopMark == true)
                    {
                        AttackCounterStop stop = new AttackCounterStop();

                        int tagCount; reader.Read(out tagCount);
                        for (int stopIter = 0; stopIter < tagCount; stopIter += 1)
                        {
                            string tagCode; reader.Read(out tagCode);

                            AttackCounterStop.BuffTag bt = new AttackCounterStop.BuffTag();
                            bt.Tag = tagCode;

                            stop.BuffTags.Add(bt);
                        }

                        process.AttackCounterStop = stop;
                    }

                    // The last part of the block; after this the next Process's Option, or the
                    // SwitchToggle flag, begins.
                    bool linkSkillMark;
                    reader.Read(out linkSkillMark);
                    if (linkSkillMark == true)
                    {
                        string code; reader.Read(out code);
                        int length; reader.Read(out length);
                        int percent; reader.Read(out percent);

                        LinkSkillBuff linkSkillBuff = new LinkSkillBuff();
                        linkSkillBuff.BuffCode = code;
                        linkSkillBuff.TimeLength = length;
                        linkSkillBuff.RatePercent = percent;

                        process.LinkSkillBuff = linkSkillBuff;
                    }

                    // Processes are appended in stream order, matching the element order of the
                    // sheet row.
                    flyweight.ProcesssElements.Add(process);
                }


                // true means a SwitchToggle block follows. Active records that, and the two option
                // objects already built by the field initializer are filled in place.
                bool nullMark;
                reader.Read(out nullMark);
                if( nullMark == true )
                {
                    flyweight.SwitchToggle.Active = true;

                    Logic.NTable.NSubFlyweight.Option.Deserialize(flyweight.SwitchToggle.FirstOption, reader);
                    Logic.NTable.NSubFlyweight.Option.Deserialize(flyweight.SwitchToggle.SecondOption, reader);
                }

                // -- AgentScaleUp
                bool null1; reader.Read(out null1);
                // The flag is copied as Null, and ScalePercent is read only when it is false,
                // which keeps the reader in step with the writer.
                flyweight.AgentScaleUp.Null = null1;
                if (null1 == false)
                {
                    int ScalePercent; reader.Read(out ScalePercent);
                    flyweight.AgentScaleUp.ScalePercent = ScalePercent;
                }

                // -- Alpha
                bool null2; reader.Read(out null2);
                flyweight.AgentAlpha.Null = null2;
                if (null2 == false)
                {
                    int percent; reader.Read(out percent);
                    flyweight.AgentAlpha.Percent = percent;
                }

                // -- OverWidthEffect
                bool null3; reader.Read(out null3);
                // Unlike the two flags above, this one is stored only when false. On true nothing
                // is assigned, and the initial Null of true remains.
                if (null3 == false)
                {
                    flyweight.OverWidthEffect.Null = null3;

                    int defaultFx; reader.Read(out defaultFx);
                    int defaultTimeLength; reader.Read(out defaultTimeLength);
                    flyweight.OverWidthEffect.DefaultFx = defaultFx;
                    flyweight.OverWidthEffect.DefaultTimeLength = defaultTimeLength;

                    int conditionCount; reader.Read(out conditionCount);
                    // Conditions are appended in stream order, each with Width, Effect and
                    // DelayTimeLength read as written.
                    for (int conditionIter = 0; conditionIter < conditionCount; conditionIter += 1)
                    {
                        int width; reader.Read(out width);
                        int effect; reader.Read(out effect);
                        int timeLength; reader.Read(out timeLength);
                        
                        BinaryFlyweight.TOverWidthEffect.TCondition c = new BinaryFlyweight.TOverWidthEffect.TCondition();
                        c.Width = width;
                        c.Effect = effect;
                        c.DelayTimeLength = timeLength;

                        flyweight.OverWidthEffect.Condition.Add(c);
                    }
                }
            }
        }

        /// <summary>
        /// The Static constructor registers this with the facade. It writes every sheet row to a
        /// stream and rebuilds the runtime rows from it; Link and Validate do nothing for this
        /// table.
        /// </summary>
        public class Serializer : Swift.Infra.NSheet.ISerializer
        {
            public Serializer()
            {
            }

            /// <summary>
            /// For each row it writes Code, Index as a ushort, StackOffset and MaxStackCount, then
            /// the record. Deserialize reads these four values in the same order and with the same
            /// types.
            /// </summary>
            public void Serialize(Swift.Infra.IO.AWriter writer)
            {
                foreach (AFlyweight aflyweight in Static.Instance.Container)
                {
                    Flyweight flyweight = aflyweight as Flyweight;
                    writer.Write(flyweight.Code.Value);
                    // Narrowed to ushort to match the runtime Index field. In an unchecked context
                    // an Index of 65536 would be written as 0, so Index values must stay within 0
                    // to 65535 to round-trip.
                    writer.Write((ushort)flyweight.Index.Value);
                    writer.Write(flyweight.StackOffset.Value);
                    writer.Write(flyweight.MaxStackCount.Value);
                    BinaryFlyweight.Serialize(flyweight, writer);
                }
            }

            /// <summary>
            /// Reads the rows until the stream ends; as the sheet's rows do, the first of an Index
            /// is the head, found by Index and Code, and every level enters its StackTree.
            /// </summary>
            public void Deserialize(Swift.Infra.IO.AReader reader)
            {
                while (true)
                {
                    BinaryFlyweight flyweight = new BinaryFlyweight();
                    // Only this Code read is checked for the end of the stream. The rest of the
                    // row is read without checks, so the stream must end exactly on a row
                    // boundary.
                    if (false == reader.Read(out flyweight.Code))
                    {
                        break;
                    }
                    // The header reads mirror the four writes in Serializer.Serialize.
                    reader.Read(out flyweight.Index);
                    reader.Read(out flyweight.StackOffset);
                    reader.Read(out flyweight.MaxStackCount);
                    BinaryFlyweight.Deserialize(flyweight, reader);

                    // The head is the first row read for an Index. Only the head is inserted,
                    // under both Code and Index; later levels of that Index reach the container
                    // only through its StackTree.
                    BinaryFlyweight head = Static.Instance.BinaryContainer.SearchIndex(flyweight.Index);
                    if (head == null)
                    {
                        head = flyweight;
                        Static.Instance.BinaryContainer.Insert(flyweight.Code, flyweight);
                        Static.Instance.BinaryContainer.Insert(flyweight.Index, flyweight);
                    }
                    // Dictionary.Add throws ArgumentException on a repeated StackOffset for the
                    // same Index, the same rule as in the sheet load.
                    head.StackTree.Add(flyweight.StackOffset, flyweight);
                }
            }

            public void Link()
            {
            }

            public void Validate()
            {
            }
        }

        /// <summary>
        /// ```
        /// Buff (버프)
        /// ```
        /// </summary>
        [Flyweight("Buff")]
        public class Flyweight : AFlyweight
        {
#pragma warning disable 0169
            /// <summary>
            /// Each field is bound in the constructor to the column of the same name, with this row
            /// as owner.
            /// </summary>
            public Text Code;
            public Integer Index;
            public Integer StackOffset;
            public Integer MaxStackCount;
            public Integer Level;
            public Integer UILevel;
            public CodeRef<Tag.Flyweight> Tag;
            public Integer StartEffect;
            public Integer StartEffectDelayTimeLength;
            public Integer RepeatEffect;
            public Integer RepeatEffectDelayTimeLength;
            public Integer LuckyDiceEffect;
            public Integer LuckyDiceEffectDelayTimeLength;
            public Integer DoubleLuckyDiceEffect;
            public Integer DoubleLuckyDiceEffectDelayTimeLength;
            public Integer DoubleLuckyDiceSpecialEffect;
            public Integer DoubleLuckyDiceSpecialEffectDelayTimeLength;
            public Bool NotDamageEffect;
            public Bool UsePanacea;
            public AgentScaleUpSub AgentScaleUp;
            public Elements<Process> ProcesssElements;
            public OverWidthEffectSub OverWidthEffect;
            public AgentAlphaSub AgentAlpha;
            public Bool AddPassiveOption;
            public Text FakeLanguageCode;
            public Bool UseCancel;
            public Bool AppendTime;
#pragma warning restore 0169

            /// <summary>
            /// Filled only on the head row by the load hook, mapping StackOffset to each level's
            /// row; on other rows it stays empty.
            /// </summary>
            private Dictionary<int, Flyweight> stackTree = new Dictionary<int, Flyweight>();

            /// <summary>
            /// Binds each field to its column name with this row as owner, then sets defaults.
            /// StackOffset and MaxStackCount default to 1, the effect and delay integers to 0, the
            /// booleans to false, and FakeLanguageCode to string.Empty.
            /// </summary>
            public Flyweight()
            {
                this.Code = new Text("Code", this);
                this.Index = new Integer("Index", this);
                this.StackOffset = new Integer("StackOffset", this);
                this.MaxStackCount = new Integer("MaxStackCount", this);
                this.Level = new Integer("Level", this);
                this.UILevel = new Integer("UILevel", this);
                this.Tag = new CodeRef<Tag.Flyweight>("Tag", this);
                this.StartEffect = new Integer("StartEffect", this);
                this.StartEffectDelayTimeLength = new Integer("StartEffectDelayTimeLength", this);
                this.RepeatEffect = new Integer("RepeatEffect", this);
                this.RepeatEffectDelayTimeLength = new Integer("RepeatEffectDelayTimeLength", this);
                this.LuckyDiceEffect = new Integer("LuckyDiceEffect", this);
                this.LuckyDiceEffectDelayTimeLength = new Integer("LuckyDiceEffectDelayTimeLength", this);
                this.DoubleLuckyDiceEffect = new Integer("DoubleLuckyDiceEffect", this);
                this.DoubleLuckyDiceEffectDelayTimeLength = new Integer("DoubleLuckyDiceEffectDelayTimeLength", this);
                this.DoubleLuckyDiceSpecialEffect = new Integer("DoubleLuckyDiceSpecialEffect", this);
                this.DoubleLuckyDiceSpecialEffectDelayTimeLength = new Integer("DoubleLuckyDiceSpecialEffectDelayTimeLength", this);
                this.NotDamageEffect = new Bool("NotDamageEffect", this);
                this.UsePanacea = new Bool("UsePanacea", this);
                this.AgentScaleUp = new AgentScaleUpSub("AgentScaleUp", this);
                // The element list is bound under the name Process, the same stem that the load
                // hook uses in its "Process[i]." column prefixes.
                this.ProcesssElements = new Elements<Process>("Process", this);
                this.OverWidthEffect = new OverWidthEffectSub("OverWidthEffect", this);
                this.AddPassiveOption = new Bool("AddPassiveOption", this);
                this.FakeLanguageCode = new Text("FakeLanguageCode", this);
                this.UseCancel = new Bool("UseCancel", this);
                this.AppendTime = new Bool("AppendTime", this);
                this.AgentAlpha = new AgentAlphaSub("AgentAlpha", this);

                this.StackOffset.SetDefault(1);
                this.MaxStackCount.SetDefault(1);

                this.StartEffect.SetDefault(0);
                this.StartEffectDelayTimeLength.SetDefault(0);

                this.RepeatEffect.SetDefault(0);
                this.RepeatEffectDelayTimeLength.SetDefault(0);

                this.LuckyDiceEffect.SetDefault(0);
                this.LuckyDiceEffectDelayTimeLength.SetDefault(0);

                this.DoubleLuckyDiceEffect.SetDefault(0);
                this.DoubleLuckyDiceEffectDelayTimeLength.SetDefault(0);

                this.DoubleLuckyDiceSpecialEffect.SetDefault(0);
                this.DoubleLuckyDiceSpecialEffectDelayTimeLength.SetDefault(0);

                this.NotDamageEffect.SetDefault(false);
                this.UsePanacea.SetDefault(false);

                // These sub-flyweights may be left out of a row; their Null flags are exactly what
                // Serialize writes as the trailing flags.
                this.AgentScaleUp.SetNullable();
                this.OverWidthEffect.SetNullable();

                this.AddPassiveOption.SetDefault( false );
                this.FakeLanguageCode.SetDefault( string.Empty );

                this.UseCancel.SetDefault(false);
                this.AppendTime.SetDefault(false);

                this.AgentAlpha.SetNullable();
            }

            /// <summary>
            /// Returns the live dictionary, so callers that add to it change the grouping the load
            /// hook built.
            /// </summary>
            public Dictionary<int, Buff.Flyweight> StackTree
            {
                get
                {
                    return this.stackTree;
                }
            }

            /// <summary>
            /// Wraps a plain Option object whose values come from the load hook's prefix load, not
            /// from this sub-flyweight's own binding.
            /// </summary>
            public class Option : Swift.Infra.NFlyweight.SubFlyweight
            {
                public Logic.NTable.NSubFlyweight.Option Flyweight;

                public Option(string name, AFlyweight flyweight)
                    : base(name, flyweight)
                {
                    this.Flyweight = new Logic.NTable.NSubFlyweight.Option();
                }
            }

            /// <summary>
            /// Holds the two plain option sets that the load hook fills for Processes of type
            /// SwitchToggle.
            /// </summary>
            public class SwitchToggle : Swift.Infra.NFlyweight.SubFlyweight
            {
                public Logic.NTable.NSubFlyweight.Option FirstOption;
                public Logic.NTable.NSubFlyweight.Option SecondOption;

                public SwitchToggle(string name, AFlyweight flyweight)
                    : base(name, flyweight)
                {
                    this.FirstOption =  new Logic.NTable.NSubFlyweight.Option();
                    this.SecondOption = new Logic.NTable.NSubFlyweight.Option();
                }
            }

            /// <summary>
            /// Refers to a Result table row by code; Serialize writes that row's Code along with
            /// the two integers.
            /// </summary>
            public class Attack : Swift.Infra.NFlyweight.SubFlyweight
            {
                public Swift.Infra.NFlyweight.CodeRef<Logic.NTable.NFlyweight.NBattle.NResult.Result.Flyweight> Result;
                public Swift.Infra.NFlyweight.Integer TimeLength;
                public Swift.Infra.NFlyweight.Integer RatePercent;

                public Attack(string name, AFlyweight flyweight)
                    : base(name, flyweight)
                {
                    this.Result = new Swift.Infra.NFlyweight.CodeRef<Logic.NTable.NFlyweight.NBattle.NResult.Result.Flyweight>("Result", this);
                    this.TimeLength = new Swift.Infra.NFlyweight.Integer("TimeLength", this);
                    this.RatePercent = new Swift.Infra.NFlyweight.Integer("RatePercent", this);
                }
            }

            /// <summary>
            /// Two optional references to Result table rows.
            /// </summary>
            public class Result : Swift.Infra.NFlyweight.SubFlyweight
            {
                public Swift.Infra.NFlyweight.CodeRef<Logic.NTable.NFlyweight.NBattle.NResult.Result.Flyweight> RepeatResult;
                public Swift.Infra.NFlyweight.CodeRef<Logic.NTable.NFlyweight.NBattle.NResult.Result.Flyweight> FinishResult;

                public Result(string name, AFlyweight flyweight)
                    : base(name, flyweight)
                {
                    this.RepeatResult = new Swift.Infra.NFlyweight.CodeRef<Logic.NTable.NFlyweight.NBattle.NResult.Result.Flyweight>("RepeatResult", this);
                    this.FinishResult = new Swift.Infra.NFlyweight.CodeRef<Logic.NTable.NFlyweight.NBattle.NResult.Result.Flyweight>("FinishResult", this);

                    // Either reference may be empty, and Serialize encodes each one with its own
                    // inner mark.
                    RepeatResult.SetNullable();
                    FinishResult.SetNullable();
                }
            }

            /// <summary>
            /// Three integers written as-is by Serialize, with no defaults set here.
            /// </summary>
            public class Immortal : Swift.Infra.NFlyweight.SubFlyweight
            {
                public Swift.Infra.NFlyweight.Integer TimeLength;
                public Swift.Infra.NFlyweight.Integer RecoveryHealthPercent;
                public Swift.Infra.NFlyweight.Integer RecoveryManaPercent;

                public Immortal(string name, AFlyweight flyweight)
                    : base(name, flyweight)
                {
                    this.TimeLength = new Swift.Infra.NFlyweight.Integer("TimeLength", this);
                    this.RecoveryHealthPercent = new Swift.Infra.NFlyweight.Integer("RecoveryHealthPercent", this);
                    this.RecoveryManaPercent = new Swift.Infra.NFlyweight.Integer("RecoveryManaPercent", this);
                }
            }

            /// <summary>
            /// Same shape as Attack, serialized under its own mark.
            /// </summary>
            public class CollideAttack : Swift.Infra.NFlyweight.SubFlyweight
            {
                public Swift.Infra.NFlyweight.CodeRef<Logic.NTable.NFlyweight.NBattle.NResult.Result.Flyweight> Result;
                public Swift.Infra.NFlyweight.Integer TimeLength;
                public Swift.Infra.NFlyweight.Integer RatePercent;

                public CollideAttack(string name, AFlyweight flyweight)
                    : base(name, flyweight)
                {
                    this.Result = new Swift.Infra.NFlyweight.CodeRef<Logic.NTable.NFlyweight.NBattle.NResult.Result.Flyweight>("Result", this);
                    this.TimeLength = new Swift.Infra.NFlyweight.Integer("TimeLength", this);
                    this.RatePercent = new Swift.Infra.NFlyweight.Integer("RatePercent", this);
                }
            }

            /// <summary>
            /// List of tag references. Serialize writes the count and then each element's Tag value
            /// as text.
            /// </summary>
            public class Dispel : Swift.Infra.NFlyweight.SubFlyweight
            {
                public Elements<DispelBuff> BuffTags;

                public Dispel(string name, AFlyweight flyweight)
                    : base(name, flyweight)
                {
                    BuffTags = new Elements<Dispel.DispelBuff>("BuffTags", this);
                }

                /// <summary>
                /// One list element; its Tag is bound under the column name Tag.
                /// </summary>
                public class DispelBuff : AElement
                {
                    public Swift.Infra.NFlyweight.CodeRef<Tag.Flyweight> Tag;

                    public DispelBuff()
                    {
                        Tag = new CodeRef<Tag.Flyweight>("Tag", this);
                    }
                }
            }

            /// <summary>
            /// Same shape as Dispel, with its own element class.
            /// </summary>
            public class AttackCounterStop : Swift.Infra.NFlyweight.SubFlyweight
            {
                public Elements<StopBuff> BuffTags;

                public AttackCounterStop(string name, AFlyweight flyweight)
                    : base(name, flyweight)
                {
                    BuffTags = new Elements<AttackCounterStop.StopBuff>("BuffTags", this);
                }

                public class StopBuff : AElement
                {
                    public Swift.Infra.NFlyweight.CodeRef<Tag.Flyweight> Tag;

                    public StopBuff()
                    {
                        Tag = new CodeRef<Tag.Flyweight>("Tag", this);
                    }
                }
            }

            /// <summary>
            /// Same shape as Attack; Serialize writes it last in each Process block.
            /// </summary>
            public class LinkSkillBuff : Swift.Infra.NFlyweight.SubFlyweight
            {
                public Swift.Infra.NFlyweight.CodeRef<Logic.NTable.NFlyweight.NBattle.NResult.Result.Flyweight> Result;
                public Swift.Infra.NFlyweight.Integer TimeLength;
                public Swift.Infra.NFlyweight.Integer RatePercent;

                public LinkSkillBuff(string name, AFlyweight flyweight)
                    : base(name, flyweight)
                {
                    this.Result = new Swift.Infra.NFlyweight.CodeRef<Logic.NTable.NFlyweight.NBattle.NResult.Result.Flyweight>("Result", this);
                    this.TimeLength = new Swift.Infra.NFlyweight.Integer("TimeLength", this);
                    this.RatePercent = new Swift.Infra.NFlyweight.Integer("RatePercent", this);
                }
            }

            /// <summary>
            /// One Process element of a row. Type is free text that both the load hook and
            /// Serialize compare against SwitchToggle.
            /// </summary>
            public class Process : AElement
            {
                public Swift.Infra.NFlyweight.Text Type;
                public Option Option;
                public SwitchToggle SwitchToggle;
                public Attack Attack;
                public Result Result;
                public Immortal Immortal;
                public CollideAttack CollideAttack;
                public Dispel Dispel;
                public AttackCounterStop AttackCounterStop;
                public LinkSkillBuff LinkSkillBuff;

                public Process()
                {
                    this.Type = new Swift.Infra.NFlyweight.Text("Type", this);
                    this.Option = new Option("Option", this);
                    this.SwitchToggle = new SwitchToggle("SwitchToggle", this);
                    this.Attack = new Attack("Attack", this);
                    this.Result = new Result("Result", this);
                    this.Immortal = new Immortal("Immortal", this);
                    this.CollideAttack = new CollideAttack("CollideAttack", this);
                    this.Dispel = new Dispel("Dispel", this);
                    this.AttackCounterStop = new AttackCounterStop("AttackCounterStop", this);
                    this.LinkSkillBuff = new LinkSkillBuff("LinkSkillBuff", this);

                    // Every part is nullable, so a row fills only the parts it uses. Serialize
                    // writes a false mark for each part that is left out.
                    this.Option.SetNullable();
                    this.SwitchToggle.SetNullable();
                    this.Attack.SetNullable();
                    this.Result.SetNullable();
                    this.Immortal.SetNullable();
                    this.CollideAttack.SetNullable();
                    this.Dispel.SetNullable();
                    this.AttackCounterStop.SetNullable();
                    this.LinkSkillBuff.SetNullable();
                }
            }

            /// <summary>
            /// Sheet form of OverWidthEffect. The delay column is DefaultDelayTimeLength, which
            /// defaults to 0, and conditions keep sheet order.
            /// </summary>
            public class OverWidthEffectSub : Swift.Infra.NFlyweight.SubFlyweight
            {
                public Swift.Infra.NFlyweight.Integer DefaultFx;
                public Swift.Infra.NFlyweight.Integer DefaultDelayTimeLength;
                public Swift.Infra.NFlyweight.Elements<ConditionElement> Condition;

                public OverWidthEffectSub(string name, AFlyweight flyweight)
                    : base(name, flyweight)
                {
                    this.DefaultFx = new Swift.Infra.NFlyweight.Integer("DefaultFx", this);
                    this.DefaultDelayTimeLength = new Swift.Infra.NFlyweight.Integer("DefaultDelayTimeLength", this);

                    this.Condition = new Swift.Infra.NFlyweight.Elements<OverWidthEffectSub.ConditionElement>("Condition", this);

                    this.DefaultDelayTimeLength.SetDefault(0);
                }

                /// <summary>
                /// One width condition. Its DelayTimeLength defaults to 0, so a row may leave it
                /// out.
                /// </summary>
                public class ConditionElement : AElement
                {
                    public Integer Width;
                    public Integer Effect;
                    public Integer DelayTimeLength;

                    public ConditionElement()
                    {
                        this.Width = new Integer("Width", this);
                        this.Effect = new Integer("Effect", this);
                        this.DelayTimeLength = new Integer("DelayTimeLength", this);

                        this.DelayTimeLength.SetDefault(0);
                    }
                }
            }

            /// <summary>
            /// AgentScaleUp은, 타겟이 된 유닛의 이펙트 스케일이 변경된다.
            /// </summary>
            public class AgentScaleUpSub : Swift.Infra.NFlyweight.SubFlyweight
            {
                public Swift.Infra.NFlyweight.Integer ScalePercent;

                public AgentScaleUpSub(string name, AFlyweight flyweight)
                    : base(name, flyweight)
                {
                    this.ScalePercent = new Integer("ScalePercent", this);
                }
            }

            /// <summary>
            /// AgentAlpha은, 타겟이 된 유닛의 이펙트의 알파가 변경된다.
            /// </summary>
            public class AgentAlphaSub : Swift.Infra.NFlyweight.SubFlyweight
            {
                public Swift.Infra.NFlyweight.Integer Percent;

                public AgentAlphaSub(string name, AFlyweight flyweight)
                    : base(name, flyweight)
                {
                    this.Percent = new Integer("Percent", this);
                }
            }
        }

        /// <summary>
        /// Singleton facade over the sheet rows, built with the Extend load hooks. It also owns the
        /// runtime binary container and registers the Serializer that fills it.
        /// </summary>
        public class Static : Swift.Infra.NFlyweight.Facade<Flyweight>
        {
            /// <summary>
            /// Holds the Process type names registered by the constructor.
            /// </summary>
            public Swift.Infra.NFlyweight.Register TypeRegister = new Swift.Infra.NFlyweight.Register();

            public Static()
                : base(new Extend())
            {   
                // Registers the Process type names None, Option, Result, Attack and SwitchToggle.
                // Of these, only SwitchToggle is checked, by the load hook and by Serialize.
                TypeRegister.Regist("None");
                TypeRegister.Regist("Option");
                TypeRegister.Regist("Result");
                TypeRegister.Regist("Attack");
                TypeRegister.Regist("SwitchToggle");

                // Stays empty until Serializer.Deserialize inserts the head of each Index under
                // Code and Index.
                this.BinaryContainer = new Swift.Infra.NFlyweight.BinaryContainer<BinaryFlyweight>();
                this.SetSerializer( new Serializer() );
            }

            /// <summary>
            /// Created by the static field initializer when the class is first used, so the
            /// constructor and its registrations run once.
            /// </summary>
            private static Static instance = new Static();
            public static Static Instance
            {
                get
                {
                    return instance;
                }
            }

            /// <summary>
            /// Runtime rows keyed by Code and by Index. Only heads are inserted, so a lookup by
            /// Index returns the first level read for that Index.
            /// </summary>
            public Swift.Infra.NFlyweight.BinaryContainer<BinaryFlyweight> BinaryContainer { get; private set; }
        }
    }
}
