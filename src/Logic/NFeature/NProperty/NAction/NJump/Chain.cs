/*
 * Describes a chain jump from a start tick and point to a target tick and point. It also carries
 * the slide distance, slide speed and fall speed to use afterwards. It is a jumping, overwriting
 * state whose IsFutureTick depends only on FromTick. Create gets an object from IWait.create and
 * fills the nine movement fields from arguments or from an AReader in one fixed order, which
 * Serialize also follows. ArriveTo falls outside that set: Init, the reader and Serialize leave it
 * alone, and only Destroy resets it.
 */
using System;
using Swift.Infra.IO;
using Swift.Infra;

namespace Logic.NFeature.NProperty.NAction.NJump
{
    /// <summary>   
    /// 锁链跳
    /// </summary>
    public class Chain : IJump
    {
        public ulong FromTick;

        public int FromX;

        public int FromY;

        public ulong ToTick;

        public int ToX;

        public int ToY;

        public int AfterSlideDistance;

        public int AfterSlideSpeed;

        public int AfterFallSpeed;

        /// <summary>
        /// Set by neither Init overload and not serialized; it is false on a new instance, and
        /// Destroy sets it back to false.
        /// </summary>
        public bool ArriveTo;

        public Chain()
        {
        }

        public override bool IsOverwrite { get { return true; } }

        public override Byte Type { get { return 6; } }

        public override String Name { get { return "Chain"; } }

        public void Init(ulong fromTick, int fromX, int fromY, ulong toTick, int toX, int toY, int afterSlideDistance, int afterSlideSpeed, int afterFallSpeed)
        {
            this.FromTick = fromTick;
            this.FromX = fromX;
            this.FromY = fromY;
            this.ToTick = toTick;
            this.ToX = toX;
            this.ToY = toY;
            this.AfterSlideDistance = afterSlideDistance;
            this.AfterSlideSpeed = afterSlideSpeed;
            this.AfterFallSpeed = afterFallSpeed;
        }

        /// <summary>
        /// Reads nine values in this order: from tick, from X, from Y, to tick, to X, to Y, then
        /// the three after-values. The order must stay in step with whatever writes the stream.
        /// </summary>
        public void Init(AReader reader)
        {
            var tag = true;
            var result = reader.Read(out FromTick);
            result = reader.Read(out FromX);
            result = reader.Read(out FromY);
            result = reader.Read(out ToTick);
            result = reader.Read(out ToX);
            result = reader.Read(out ToY);
            result = reader.Read(out AfterSlideDistance);
            result = reader.Read(out AfterSlideSpeed);
            result = reader.Read(out AfterFallSpeed);
            Trace.Assert(tag == result);
        }

        public override bool IsJumping { get { return true; } }

        public override void Serialize(System.Xml.XmlWriter xmlWriter)
        {
            using (var formatter = new XmlFormatter(xmlWriter, this))
            {
                formatter.Write("FromTick", FromTick);
                formatter.Write("FromX", FromX);
                formatter.Write("FromY", FromY);
                formatter.Write("ToTick", ToTick);
                formatter.Write("ToX", ToX);
                formatter.Write("ToY", ToY);
                formatter.Write("AfterSlideDistance", AfterSlideDistance);
                formatter.Write("AfterSlideSpeed", AfterSlideSpeed);
                formatter.Write("AfterFallSpeed", AfterFallSpeed);
            }
        }

        /// <summary>
        /// With FromTick 200 this gives true for a currentTick of 199 and false from 200 onward.
        /// </summary>
        public override bool IsFutureTick(ulong currentTick)
        {
            if (FromTick > currentTick)
            {
                return true;
            }

            return false;
        }

        public static Chain Create(ulong fromTick, int fromX, int fromY, ulong toTick, int toX, int toY, int afterSlideDistance, int afterSlideSpeed, int afterFallSpeed)
        {
            var obj = IWait.create<Chain>();
            obj.Init(fromTick, fromX, fromY, toTick, toX, toY, afterSlideDistance, afterSlideSpeed, afterFallSpeed);
            return obj;
        }

        public static Chain Create(AReader reader)
        {
            var obj = IWait.create<Chain>();
            obj.Init(reader);
            return obj;
        }

        /// <summary>
        /// Clears ArriveTo along with the nine stored fields, so no arrival flag remains on the
        /// instance after destroy.
        /// </summary>
        public override void Destroy()
        {
            FromTick = 0;
            FromX = 0;
            FromY = 0;
            ToTick = 0;
            ToX = 0;
            ToY = 0;
            AfterSlideDistance = 0;
            AfterSlideSpeed = 0;
            AfterFallSpeed = 0;
            ArriveTo = false;
            destroy<Chain>();
        }
    }
}
