/*
 * Records a ride transition as a start tick and an index. Create fills it from arguments or from
 * an AReader, the tick alone decides IsFutureTick, and Destroy zeroes both fields before calling
 * destroy.
 */
using System;
using Swift.Infra.IO;
using Swift.Infra;

namespace Logic.NFeature.NProperty.NAction.NExtra
{
    /// <summary>   
    /// 骑乘（上，下）
    /// </summary>
    public class Ride : IExtra
    {
        public ulong FromTick;

        public ushort Index;

        public Ride()
        {
        }

        public override Byte Type { get { return 4; } }

        public override String Name { get { return "Ride"; } }

        public override void Serialize(System.Xml.XmlWriter xmlWriter)
        {
            using (var formatter = new XmlFormatter(xmlWriter, this))
            {
                formatter.Write("FromTick", FromTick);
                formatter.Write("Index", Index);
            }
        }

        /// <summary>
        /// True only when FromTick is strictly greater than currentTick; FromTick 50 against a
        /// currentTick of 50 returns false.
        /// </summary>
        public override bool IsFutureTick(ulong currentTick)
        {
            if (FromTick > currentTick)
            {
                return true;
            }

            return false;
        }

        public void Init(ulong fromTick, ushort index)
        {
            FromTick = fromTick;
            Index = index;
        }

        /// <summary>
        /// Reads the tick first and the index second, the same order Serialize writes them.
        /// </summary>
        public void Init(AReader reader)
        {
            var tag = true;
            var result = reader.Read(out FromTick);
            result = reader.Read(out Index);
            Trace.Assert(tag == result);
        }

        public static Ride Create(ulong fromTick, ushort index)
        {
            var obj = IWait.create<Ride>();
            obj.Init(fromTick, index);
            return obj;
        }

        public static Ride Create(AReader reader)
        {
            var obj = IWait.create<Ride>();
            obj.Init(reader);
            return obj;
        }

        public override void Destroy()
        {
            FromTick = 0;
            Index = 0;
            destroy<Ride>();
        }
    }
}
