/*
 * Holds one buff entry decoded from a binary reader and can write it back out as XML. Deserialize
 * reads a fixed sequence of fields into locals. It then resolves the table index to a buff
 * flyweight and only after that copies everything onto the properties. Serialize writes the same
 * values as named XML elements, emitting the flyweight's index instead of the flyweight itself.
 * StackFlyweight relies on both Flyweight and StackCount having been set by Deserialize first.
 */
using BinaryFlyweight = Logic.NTable.NFlyweight.NBattle.Buff.BinaryFlyweight;
using Swift.Infra;
using Swift.Infra.IO;
using System;
using System.Xml;

namespace Logic.NFeature.NResult
{
    public class Buff
    {
        /// <summary>
        /// Filled from a raw int in Deserialize with no range check: 0 to 3 map to None through
        /// DoubleLuckySpecial, and any other number is kept as an unnamed enum value.
        /// </summary>
        public enum ELuckyDice
        {
            None,
            LuckyDice,
            DoubleLucky,
            DoubleLuckySpecial
        }

        public object Pair { get; set; }
        public uint Handle { get; private set; }
        public BinaryFlyweight Flyweight { get; private set; }
        public ulong StartTick { get; private set; }
        public ulong EndTick { get; private set; }
        public bool Unlimited { get; private set; }
        public int StackCount { get; private set; }
        public bool isAttackCounterBuff { get; private set; }
        public int AttackCounter { get; set; }
        public ELuckyDice LuckyDice { get; set; }
        public string OwnerName { get; set; }

        #region 스택 효과 플라이웨이트 반환
        public BinaryFlyweight StackFlyweight
        {
            get
            {
                // TryGetValue leaves results null when StackTree has no entry for the current
                // StackCount, so a buff at stack 3 with no key 3 yields null.
                BinaryFlyweight results = null; Flyweight.StackTree.TryGetValue(StackCount, out results);
                return results;
            }
        }
        #endregion 스택 효과 플라이웨이트 반환

        /// <summary>
        /// Reads must stay in this exact order to match the incoming layout: handle, table index,
        /// start tick, end tick, unlimited flag, stack count, attack-counter flag, attack counter,
        /// lucky dice, then the optional owner name.
        /// </summary>
        public void Deserialize(AReader reader)
        {
            #region 핸들
            uint Handle;
            { Trace.Assert(reader.Read(out Handle)); }
            #endregion 핸들
            #region 인덱스
            ushort Index;
            { Trace.Assert(reader.Read(out Index)); }
            #endregion 인덱스
            #region 시작 틱
            ulong StartTick;
            { Trace.Assert(reader.Read(out StartTick)); }
            #endregion 시작 틱
            #region 종료 틱
            ulong EndTick;
            { Trace.Assert(reader.Read(out EndTick)); }
            #endregion 종료 틱
            #region 무제한 여부
            bool Unlimited;
            { Trace.Assert(reader.Read(out Unlimited)); }
            #endregion 무제한 여부
            #region 스택 카운트
            int StackCount;
            { Trace.Assert(reader.Read(out StackCount)); }
            #endregion 스택 카운트
            #region 공격 카운터 버프 여부 (최대 횟수가 정해진 버프 여부)
            bool isAttackCounterBuff;
            { Trace.Assert(reader.Read(out isAttackCounterBuff)); }
            #endregion 공격 카운터 버프 여부 (최대 횟수가 정해진 버프 여부)
            #region 공격 카운터 값
            int AttackCounter;
            { Trace.Assert(reader.Read(out AttackCounter)); }
            #endregion 공격 카운터 값
            #region 럭키 다이스 여부
            int LuckyDice;
            { Trace.Assert(reader.Read(out LuckyDice)); }
            #endregion 럭키 다이스 여부
            // The owner name follows a presence flag. If that flag cannot be read or is false, no
            // string is read and OwnerName stays empty rather than null.
            string OwnerName = string.Empty;
            bool szOwnerName = false;
            #region 이름 보유 여부
            { if (reader.Read(out szOwnerName) && szOwnerName) Trace.Assert(reader.Read(out OwnerName)); }
            #endregion 이름 보유 여부
            #region 복사
            this.Handle = Handle;
            // The ushort index is only a key into the static buff table; a missing entry trips the
            // assertion, and StackFlyweight and Serialize both dereference Flyweight later.
            this.Flyweight = Logic.NTable.NFlyweight.NBattle.Buff.Static.Instance.BinaryContainer.SearchIndex(Index); Trace.Assert(!(null == this.Flyweight));
            this.StartTick = StartTick;
            this.EndTick = EndTick;
            this.Unlimited = Unlimited;
            this.StackCount = StackCount;
            this.isAttackCounterBuff = isAttackCounterBuff;
            this.AttackCounter = AttackCounter;
            this.LuckyDice = (Logic.NFeature.NResult.Buff.ELuckyDice)LuckyDice;
            this.OwnerName = OwnerName;
            #endregion 복사
        }



        public void Serialize(XmlWriter xmlWriter)
        {
            using (XmlFormatter formatter = new XmlFormatter(xmlWriter, this, null))
            {
                formatter.Write("Handle", Handle);
                formatter.Write("Index", Flyweight.Index);
                formatter.Write("StartTick", StartTick);
                formatter.Write("EndTick", EndTick);
                formatter.Write("Unlimited", Unlimited);
                formatter.Write("StackCount", StackCount);
                formatter.Write("IsAttackCounterBuff", isAttackCounterBuff);
                formatter.Write("AttackCounter", AttackCounter);
                formatter.Write("LuckyDice", (int)LuckyDice);
                // Null and empty names are both written as bHasOwnerName false with no OwnerName
                // element, mirroring the presence flag read in Deserialize.
                if (string.IsNullOrEmpty(OwnerName))
                {
                    formatter.Write("bHasOwnerName", false);
                }
                else
                {
                    formatter.Write("bHasOwnerName", true);
                    formatter.Write("OwnerName", OwnerName);
                }
            }
        }
    }
}
