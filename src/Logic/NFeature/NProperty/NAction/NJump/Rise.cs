/*
 * Describes a rising jump with these parts: a start tick and offset, speed, height and base
 * height, and an effect index. It also holds a down-jump flag, the fall speed afterwards, an
 * overwrite flag, a stay time and a BaseServantChangeMotion value. Create fills the eleven fields
 * from arguments or an AReader, and Serialize writes all eleven. IsOverwrite follows the
 * per-instance Overwrite flag, and IsJumping is always true. Destroy zeroes every field except
 * BaseServantChangeMotion, which it sets to -1.
 */
using System;
using Swift.Infra.IO;
using Swift.Infra;

namespace Logic.NFeature.NProperty.NAction.NJump
{
    /// <summary>   
    /// 上升跳
    /// </summary>
    public class Rise : IJump
    {
        public ulong FromTick;

        public int FromOffset;

        public int Speed;

        public int Height;

        public int BaseHeight;

        public int EffectIndex;

        public bool DownJump;

        public int AfterFallSpeed;

        public bool Overwrite;

        public int StayTimeLength;
        
        public int BaseServantChangeMotion;

        public Rise()
        {
        }

        public override bool IsOverwrite { get { return Overwrite; } }

        public override Byte Type { get { return 2; } }

        public override String Name { get { return "Rise"; } }

        /// <summary>
        /// The StayTimeLength and BaseServantChangeMotion parameters share their names with fields,
        /// so this. is needed on the left of those two assignments.
        /// </summary>
        public void Init(ulong fromTick, int fromOffset, int speed, int height, int baseHeight, int effectIndex, bool downJump, int afterFallSpeed, bool overwrite, int StayTimeLength, int BaseServantChangeMotion)
        {
            this.FromTick = fromTick;
            this.FromOffset = fromOffset;
            this.Speed = speed;
            this.Height = height;
            this.BaseHeight = baseHeight;
            this.EffectIndex = effectIndex;
            this.DownJump = downJump;
            this.AfterFallSpeed = afterFallSpeed;
            this.Overwrite = overwrite;
            this.StayTimeLength = StayTimeLength;
            this.BaseServantChangeMotion = BaseServantChangeMotion;
        }

        /// <summary>
        /// Reads the first ten values in the parameter order of the argument Init.
        /// </summary>
        public void Init(AReader reader)
        {
            var tag = true;
            var result = reader.Read(out FromTick);
            result = reader.Read(out FromOffset);
            result = reader.Read(out Speed);
            result = reader.Read(out Height);
            result = reader.Read(out BaseHeight);
            result = reader.Read(out EffectIndex);
            result = reader.Read(out DownJump);
            result = reader.Read(out AfterFallSpeed);
            result = reader.Read(out Overwrite);
            result = reader.Read(out StayTimeLength);

            Trace.Assert(tag == result);

            // BaseServantChangeMotion is read after the assertion, so the result of that read is
            // not part of the check.
            BaseServantChangeMotion = -1;
            result = reader.Read(out BaseServantChangeMotion);
        }

        public override bool IsJumping { get { return true; } }

        /// <summary>
        /// The fall speed goes out as AfterFallspeed with a lower-case s, unlike the AfterFallSpeed
        /// name used by Chain, Fall and Fly.
        /// </summary>
        public override void Serialize(System.Xml.XmlWriter xmlWriter)
        {
            using (var formatter = new XmlFormatter(xmlWriter, this))
            {
                formatter.Write("FromTick", FromTick);
                formatter.Write("FromOffset", FromOffset);
                formatter.Write("Speed", Speed);
                formatter.Write("Height", Height);
                formatter.Write("BaseHeight", BaseHeight);
                formatter.Write("EffectIndex", EffectIndex);
                formatter.Write("DownJump", DownJump);
                formatter.Write("AfterFallspeed", AfterFallSpeed);
                formatter.Write("Overwrite", Overwrite);
                formatter.Write("StayTimeLength", StayTimeLength);
                formatter.Write("BaseServantChangeMotion", BaseServantChangeMotion);
            }
        }

        /// <summary>
        /// True only when FromTick is strictly greater than currentTick; an equal tick returns
        /// false.
        /// </summary>
        public override bool IsFutureTick(ulong currentTick)
        {
            if (FromTick > currentTick)
            {
                return true;
            }

            return false;
        }

        public static Rise Create(ulong fromTick, int fromOffset, int speed, int height, int baseHeight, int effectIndex, bool downJump, int afterFallSpeed, bool overwrite, int StayTimeLength, int BaseServantChangeMotion)
        {
            var obj = IWait.create<Rise>();
            obj.Init(fromTick, fromOffset, speed, height, baseHeight, effectIndex, downJump, afterFallSpeed, overwrite, StayTimeLength, BaseServantChangeMotion);
            return obj;
        }

        public static Rise Create(AReader reader)
        {
            var obj = IWait.create<Rise>();
            obj.Init(reader);
            return obj;
        }

        public override void Destroy()
        {
            FromTick = 0;
            FromOffset = 0;
            Speed = 0;
            Height = 0;
            BaseHeight = 0;
            EffectIndex = 0;
            DownJump = false;
            AfterFallSpeed = 0;
            Overwrite = false;
            StayTimeLength = 0;
            // Set to -1 rather than 0, the same value the reader assigns just before reading this
            // field.
            BaseServantChangeMotion = -1;
            destroy<Rise>();
        }
    }
}
