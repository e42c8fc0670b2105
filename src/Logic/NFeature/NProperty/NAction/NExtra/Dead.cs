/*
 * Marks a death state with the tick it began and three details: automatic revival, a special death
 * and an animation offset. Create either sets only the tick or reads all four values from an
 * AReader. Destroy zeroes all four before calling destroy.
 */
using System;
using Swift.Infra.IO;
using Swift.Infra;

namespace Logic.NFeature.NProperty.NAction.NExtra
{
    /// <summary>   
    /// 死亡
    /// </summary>
    public class Dead : IExtra
    {
        public ulong FromTick;

        public bool autoRevive;

        public bool specialDead;

        public byte specialAnimOffset;

        public Dead()
        {
        }

        public override Byte Type { get { return 2; } }

        public override String Name { get { return "Dead"; } }

        public override void Serialize(System.Xml.XmlWriter xmlWriter)
        {
            using (var formatter = new XmlFormatter(xmlWriter, this))
            {
                formatter.Write("FromTick", FromTick);
                formatter.Write("autoRevive", autoRevive);
                formatter.Write("specialDead", specialDead);
                formatter.Write("specialAnimOffset", specialAnimOffset);
            }
        }

        /// <summary>
        /// Always false, so a death is never treated as scheduled for later, whatever FromTick
        /// holds.
        /// </summary>
        public override bool IsFutureTick(ulong currentTick)
        {
            return false;
        }

        /// <summary>
        /// Sets only FromTick. autoRevive, specialDead and specialAnimOffset keep their current
        /// values, which are false and zero on a new or destroyed instance.
        /// </summary>
        public void Init(ulong tick)
        {
            FromTick = tick;
        }

        /// <summary>
        /// Reads in the order tick, autoRevive, specialDead, offset, the same order Serialize
        /// writes them.
        /// </summary>
        public void Init(AReader reader)
        {
            var tag = true;
            var result = reader.Read(out FromTick);
            result = reader.Read(out autoRevive);
            result = reader.Read(out specialDead);
            result = reader.Read(out specialAnimOffset);
            Trace.Assert(tag == result);
        }

        public static Dead Create(ulong tick)
        {
            var obj = IWait.create<Dead>();
            obj.Init(tick);
            return obj;
        }

        public static Dead Create(AReader reader)
        {
            var obj = IWait.create<Dead>();
            obj.Init(reader);
            return obj;
        }

        public override void Destroy()
        {
            FromTick = 0;
            autoRevive = false;
            specialDead = false;
            specialAnimOffset = 0;
            destroy<Dead>();
        }
    }
}
