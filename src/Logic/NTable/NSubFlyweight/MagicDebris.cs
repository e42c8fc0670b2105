/*
 * Defines one skill-data record in two forms and moves it between them through a binary stream.
 * The Flyweight class is the editable form: it holds named fields and their default settings. The
 * BinaryFlyweight class is the runtime form that Deserialize fills in. Serialize reads a Flyweight
 * and writes a null flag followed by the fields in a fixed order, and Deserialize must read them
 * back in that same order. Links to Dummy and Result records are stored as code strings and the
 * Buff link as a numeric index. Each link is looked up in its table's static container only when
 * its property is first read.
 */
using System;
using UnityEngine;
using Swift.Infra.Basis;
using Swift.Infra.NFlyweight;
using Swift.Infra.IO;
using Logic.NTable.NFlyweight.NBattle.NResult;
using Logic.NTable.NFlyweight.NDummy;
namespace Logic.NTable.NSubFlyweight
{
    public class MagicDebris
    {
        #region Flyweight
        /// <summary>
        /// Editable form of the record. Each field is built with its own name and this object as
        /// its owner, then gets a default or is marked nullable in the block below.
        /// </summary>
        public class Flyweight : SubFlyweight
        {
            public Swift.Infra.NFlyweight.Bool Use;
            public Integer TimeLength;
            public Integer CreateMaxCount;
            /// <summary>
            /// Dummy, DummyChange and Result point at records in other tables; only the target's
            /// Code string goes into the binary stream.
            /// </summary>
            public CodeRef<NFlyweight.NDummy.Dummy.Flyweight> Dummy;
            public CodeRef<NFlyweight.NDummy.Dummy.Flyweight> DummyChange;
            public CodeRef<NFlyweight.NBattle.NResult.Result.Flyweight> Result;
            public Integer ResultDistance;
            public Integer ResultMoveSpeed;
            /// <summary>
            /// The buff link is wrapped in its own sub-object, so Serialize and Deserialize handle
            /// it through TBuff with its own null flag.
            /// </summary>
            public TBuff Buff;

            #region Constructor
            public Flyweight(string name, AFlyweight flyweight)
                :base(name, flyweight)
            {
                Use = new Swift.Infra.NFlyweight.Bool("Use", this);
                TimeLength = new Integer("TimeLength", this);
                CreateMaxCount = new Integer("CreateMaxCount", this);
                Dummy = new CodeRef<NFlyweight.NDummy.Dummy.Flyweight>("Dummy", this);
                DummyChange = new CodeRef<NFlyweight.NDummy.Dummy.Flyweight>("DummyChange", this);
                Result = new CodeRef<NFlyweight.NBattle.NResult.Result.Flyweight>("Result", this);
                ResultDistance = new Integer("ResultDistance", this);
                ResultMoveSpeed = new Integer("ResultMoveSpeed", this);
                Buff = new TBuff("Buff", this);

                #region Default
                // Use is the only scalar field that gets no default here. ResultMoveSpeed is the
                // only field with a non-zero default.
                TimeLength.SetDefault(0);
                CreateMaxCount.SetDefault(0);
                // The three references and Buff are marked with SetNullable instead of being given
                // a default value.
                Dummy.SetNullable();
                DummyChange.SetNullable();
                Result.SetNullable();
                ResultDistance.SetDefault(0);
                ResultMoveSpeed.SetDefault(1000);
                Buff.SetNullable();
                #endregion
            }

            /// <summary>
            /// Editable wrapper around a single buff reference. TBuff.Serialize reads its Null flag
            /// and its Flyweight.Flyweight.Index.
            /// </summary>
            public class TBuff : SubFlyweight
            {
                public CodeRef<NFlyweight.NBattle.Buff.Flyweight> Flyweight;

                #region Constructor
                public TBuff(string name, AFlyweight flyweight)
                    : base(name, flyweight)
                {
                    Flyweight = new CodeRef<NFlyweight.NBattle.Buff.Flyweight>("Flyweight", this);
                    Flyweight.SetNullable();
                }
                #endregion
            }
            #endregion
        }
        #endregion

        #region Binary Flyweight
        /// <summary>
        /// Runtime form of the record, filled only by Deserialize. Its layout mirrors Flyweight,
        /// but each reference is replaced by a stored key and a lazily resolved property.
        /// </summary>
        public class BinaryFlyweight
        {
            /// <summary>
            /// Set from the stream's first value. When it is true, Deserialize returns at once, so
            /// every other field keeps its constructed value.
            /// </summary>
            public bool Null;
            public bool Use;
            public int TimeLength;
            public int CreateMaxCount;

            /// <summary>
            /// Raw code read from the stream. It is writable by the assembly but readable only by
            /// the Dummy getter below.
            /// </summary>
            internal string DummyCode
            {
                private get;
                set;
            }
            private NFlyweight.NDummy.Dummy.BinaryFlyweight dummy;
            public NFlyweight.NDummy.Dummy.BinaryFlyweight Dummy
            {
                get
                {
                    // A lookup result is cached only when it is non-null. An empty or unknown code
                    // therefore repeats the SearchCode call on every read.
                    if (dummy == null)
                    {
                        dummy = NFlyweight.NDummy.Dummy.Static.Instance.BinaryContainer.SearchCode(DummyCode);
                    }
                    return dummy;
                }
            }

            internal string DummyChangeCode
            {
                private get;
                set;
            }
            private NFlyweight.NDummy.Dummy.BinaryFlyweight dummyChange;
            public NFlyweight.NDummy.Dummy.BinaryFlyweight DummyChange
            {
                get
                {
                    // Same lazy lookup as Dummy, keyed by DummyChangeCode.
                    if (dummyChange == null)
                    {
                        dummyChange = NFlyweight.NDummy.Dummy.Static.Instance.BinaryContainer.SearchCode(DummyChangeCode);
                    }
                    return dummyChange;
                }
            }
            internal string ResultCode
            {
                private get;
                set;
            }
            private NFlyweight.NBattle.NResult.Result.BinaryFlyweight result;
            public NFlyweight.NBattle.NResult.Result.BinaryFlyweight Result
            {
                get
                {
                    // Resolves against the Result table's container rather than the Dummy one.
                    if (result == null)
                    {
                        result = NFlyweight.NBattle.NResult.Result.Static.Instance.BinaryContainer.SearchCode(ResultCode);
                    }
                    return result;
                }
            }
            public int ResultDistance;
            public int ResultMoveSpeed;

            /// <summary>
            /// Created up front so that TBuff.Deserialize can fill this instance in place.
            /// </summary>
            public TBuff Buff = new TBuff();

            #region Serialize Field
            /// <summary>
            /// Writes the stream layout: null flag, then Use, TimeLength, CreateMaxCount, the three
            /// codes, ResultDistance, ResultMoveSpeed, and finally the Buff block. Deserialize
            /// depends on this exact order.
            /// </summary>
            public static void Serialize(NSubFlyweight.MagicDebris.Flyweight flyweight, AWriter writer)
            {
                bool isNull = flyweight.Null;
                writer.Write(isNull);
                // A null record produces only the flag, so the reader stops after one value as
                // well.
                if (isNull) return;
                bool Use = flyweight.Use.Value;
                int TimeLength = flyweight.TimeLength.Value;
                int CreateMaxCount = flyweight.CreateMaxCount.Value;
                // An unset reference is written as an empty string, so the reader always finds a
                // string in each reference slot.
                string Dummy = flyweight.Dummy.Flyweight != null ? flyweight.Dummy.Flyweight.Code.Value : string.Empty;
                string DummyChange = flyweight.DummyChange.Flyweight != null ? flyweight.DummyChange.Flyweight.Code.Value : string.Empty;
                string Result = flyweight.Result.Flyweight != null ? flyweight.Result.Flyweight.Code.Value : string.Empty;
                int ResultDistance = flyweight.ResultDistance.Value;
                int ResultMoveSpeed = flyweight.ResultMoveSpeed.Value;

                writer.Write(Use);
                writer.Write(TimeLength);
                writer.Write(CreateMaxCount);
                writer.Write(Dummy);
                writer.Write(DummyChange);
                writer.Write(Result);
                writer.Write(ResultDistance);
                writer.Write(ResultMoveSpeed);
                // The nested buff block comes last, after every scalar and code.
                TBuff.Serialize(flyweight.Buff, writer);
            }
            #endregion

            #region Deserialize Field
            /// <summary>
            /// Reads back in Serialize's order into a BinaryFlyweight. Each value goes into a local
            /// first and is assigned only after all reads are done.
            /// </summary>
            public static void Deserialize(NSubFlyweight.MagicDebris.BinaryFlyweight flyweight, AReader reader)
            {
                bool isNull;
                reader.Read(out isNull);
                flyweight.Null = isNull;
                if (flyweight.Null) return;
                bool Use;
                reader.Read(out Use);
                int TimeLength;
                reader.Read(out TimeLength);
                int CreateMaxCount;
                reader.Read(out CreateMaxCount);
                string Dummy;
                reader.Read(out Dummy);
                string DummyChange;
                reader.Read(out DummyChange);
                string Result;
                reader.Read(out Result);
                int ResultDistance;
                reader.Read(out ResultDistance);
                int ResultMoveSpeed;
                reader.Read(out ResultMoveSpeed);

                flyweight.Use = Use;
                flyweight.TimeLength = TimeLength;
                flyweight.CreateMaxCount = CreateMaxCount;
                // Only the codes are stored here. Resolving them into records waits until the
                // matching property is first read.
                flyweight.DummyCode = Dummy;
                flyweight.DummyChangeCode = DummyChange;
                flyweight.ResultCode = Result;
                flyweight.ResultDistance = ResultDistance;
                flyweight.ResultMoveSpeed = ResultMoveSpeed;
                TBuff.Deserialize(flyweight.Buff, reader);
            }
            #endregion

            /// <summary>
            /// Runtime form of the buff link. It keeps a two-byte index instead of a code string.
            /// </summary>
            public class TBuff
            {
                public bool Null;
                ushort buffIndex;
                private NFlyweight.NBattle.Buff.BinaryFlyweight flyweight;
                public NFlyweight.NBattle.Buff.BinaryFlyweight Flyweight
                {
                    get
                    {
                        if (flyweight == null)
                        {
                            // Resolves by position through SearchIndex rather than by code. As
                            // with the other links, a null result is not cached.
                            flyweight = NFlyweight.NBattle.Buff.Static.Instance.BinaryContainer.SearchIndex(buffIndex);
                        }
                        return flyweight;
                    }
                }

                #region Serialize Field
                /// <summary>
                /// Writes the Null flag, then the referenced buff's Index narrowed to ushort. A
                /// missing buff is written as 0.
                /// </summary>
                public static void Serialize(NSubFlyweight.MagicDebris.Flyweight.TBuff flyweight, AWriter writer)
                {
                    bool isNull = flyweight.Null;
                    writer.Write(isNull);
                    if (isNull) return;
                    ushort Index = flyweight.Flyweight.Flyweight == null ? (ushort)0 : (ushort)flyweight.Flyweight.Flyweight.Index.Value;
                    writer.Write(Index);

                }
                #endregion

                #region Deserialize Field
                /// <summary>
                /// Mirror of TBuff.Serialize: reads the flag and, when it is false, reads the index
                /// into buffIndex for later lookup.
                /// </summary>
                public static void Deserialize(NSubFlyweight.MagicDebris.BinaryFlyweight.TBuff flyweight, AReader reader)
                {
                    bool isNull;
                    reader.Read(out isNull);
                    flyweight.Null = isNull;
                    if (flyweight.Null) return;
                    ushort Index;
                    reader.Read(out Index);
                    flyweight.buffIndex = Index;

                }
                #endregion
            }
        }
        #endregion
    }
}
