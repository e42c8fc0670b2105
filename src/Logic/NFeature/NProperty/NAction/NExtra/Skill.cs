/*
 * Holds one skill use: start and end ticks, a marker handle, an index and an order byte. It also
 * has two runtime properties, AttackKey and NotEffect, which are neither read from the stream nor
 * serialized. Both Init paths set AttackKey to -1 after filling the stored fields, and Destroy
 * sets it to 0 and NotEffect to false. Create gets an object from IWait.create and calls the
 * matching Init.
 */
using System;
using Swift.Infra.IO;
using Swift.Infra;

namespace Logic.NFeature.NProperty.NAction.NExtra
{
    /// <summary>   
    /// 技能
    /// </summary>
    public class Skill : IExtra
    {
        public ulong FromTick;

        public ulong EndTick;

        public uint MarkerHandle;

        public ushort Index;

        public byte Order;

        public Skill()
        {
        }

        public override Byte Type { get { return 3; } }

        public override String Name { get { return "Skill"; } }
        /// <summary>
        /// Is -1 after either Init and 0 after Destroy; any other value comes from outside this
        /// class.
        /// </summary>
        public int AttackKey { get; set; }
        public bool NotEffect { get; set; }

        /// <summary>
        /// The XML names carry a Skill prefix (SkillEndTick, SkillMarkerHandle, SkillIndex,
        /// SkillOrder) that the field names lack; AttackKey and NotEffect are not written.
        /// </summary>
        public override void Serialize(System.Xml.XmlWriter xmlWriter)
        {
            using (var formatter = new XmlFormatter(xmlWriter, this))
            {
                formatter.Write("FromTick", FromTick);
                formatter.Write("SkillEndTick", EndTick);
                formatter.Write("SkillMarkerHandle", MarkerHandle);
                formatter.Write("SkillIndex", Index);
                formatter.Write("SkillOrder", Order);
            }
        }

        public override bool IsFutureTick(ulong currentTick)
        {
            if (FromTick > currentTick)
            {
                return true;
            }

            return false;
        }

        public void Init(ulong fromTick, ulong endTick, uint markerHandle, ushort index, byte order)
        {
            FromTick = fromTick;
            EndTick = endTick;
            MarkerHandle = markerHandle;
            Index = index;
            Order = order;

            AttackKey = -1;
        }

        /// <summary>
        /// Reads the five stored fields in the parameter order of the argument Init, then sets
        /// AttackKey to -1 just as that overload does.
        /// </summary>
        public void Init(AReader reader)
        {
            var tag = true;
            var result = reader.Read(out FromTick);
            result = reader.Read(out EndTick);
            result = reader.Read(out MarkerHandle);
            result = reader.Read(out Index);
            result = reader.Read(out Order);

            Trace.Assert(tag == result);

            AttackKey = -1;
        }

        public static Skill Create(ulong fromTick, ulong endTick, uint markerHandle, ushort index, byte order)
        {
            var obj = IWait.create<Skill>();
            obj.Init(fromTick, endTick, markerHandle, index, order);
            return obj;
        }

        public static Skill Create(AReader reader)
        {
            var obj = IWait.create<Skill>();
            obj.Init(reader);
            return obj;
        }

        public override void Destroy()
        {
            FromTick = 0;
            EndTick = 0;
            MarkerHandle = 0;
            Index = 0;
            Order = 0;
            AttackKey = 0;
            NotEffect = false;
            destroy<Skill>();
        }
    }
}
