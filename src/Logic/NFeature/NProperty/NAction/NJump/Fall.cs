/*
 * Describes a falling jump with these parts: a start tick and offset, speed and height, an
 * optional accompanying move with its own offset, and a stay time. It also holds an effect index,
 * the fall speed afterwards, and flags for overwrite, a second jump and acceleration. Create fills
 * twelve fields from arguments or an AReader in one shared order, and Serialize writes the same
 * twelve. InterpolateDiffY is the exception: nothing here sets or serializes it, and Destroy
 * clears it with the rest. IsOverwrite follows the per-instance Overwrite flag, and IsJumping is
 * always true.
 */
using System;
using Swift.Infra.IO;
using Swift.Infra;

namespace Logic.NFeature.NProperty.NAction.NJump
{
    /// <summary>   
    /// 下降跳
    /// </summary>
    public class Fall : IJump
    {
        public ulong FromTick;

        public int FromOffset;

        public int Speed;

        public int Height;
        public bool WithMove;

        public int WithMoveFromOffset;

        public int EffectIndex;

        public int AfterFallSpeed;

        public uint StayTimeLength;

        public bool Overwrite;
        
        public bool WithSecondJump;

        public bool UseAccel;

        /// <summary>
        /// Not covered by Init, the reader or Serialize; it is zero on a new instance, and Destroy
        /// zeroes it again.
        /// </summary>
        public int InterpolateDiffY;

        public Fall()
        {
        }

        public override bool IsOverwrite { get { return Overwrite; } }

        public override Byte Type { get { return 3; } }

        public override String Name { get { return "Fall"; } }

        /// <summary>
        /// The WithMoveFromOffset parameter has the same name as the field, so that assignment
        /// needs this. on the left. Without it, the parameter would be assigned to itself and the
        /// field left unchanged.
        /// </summary>
        public void Init(ulong fromTick, int fromOffset, int speed, int height, bool withMove, int WithMoveFromOffset, uint stayTimeLength, bool overwrite, bool withSecondJump, int effectIndex, int afterFallSpeed, bool useAccel)
        {
            this.FromTick = fromTick;
            this.FromOffset = fromOffset;
            this.Speed = speed;
            this.Height = height;
            this.WithMove = withMove;
            this.WithMoveFromOffset = WithMoveFromOffset;
            this.StayTimeLength = stayTimeLength;
            this.Overwrite = overwrite;
            this.WithSecondJump = withSecondJump;
            this.EffectIndex = effectIndex;
            this.AfterFallSpeed = afterFallSpeed;
            this.UseAccel = useAccel;
        }

        /// <summary>
        /// Reads in the same order as the parameters of the argument Init; moving or retyping one
        /// read shifts every field after it.
        /// </summary>
        public void Init(AReader reader)
        {
            var tag = true;
            var result = reader.Read(out FromTick);
            result = reader.Read(out FromOffset);
            result = reader.Read(out Speed);
            result = reader.Read(out Height);
            result = reader.Read(out WithMove);
            result = reader.Read(out WithMoveFromOffset);
            result = reader.Read(out StayTimeLength);
            result = reader.Read(out Overwrite);
            result = reader.Read(out WithSecondJump);
            result = reader.Read(out EffectIndex);
            result = reader.Read(out AfterFallSpeed);
            result = reader.Read(out UseAccel);
            Trace.Assert(tag == result);
        }

        public override bool IsJumping { get { return true; } }

        /// <summary>
        /// FromOffset is written under the name FromX, so anything matching this XML by name sees
        /// the offset as FromX.
        /// </summary>
        public override void Serialize(System.Xml.XmlWriter xmlWriter)
        {
            using (var formatter = new XmlFormatter(xmlWriter, this))
            {
                formatter.Write("FromTick", FromTick);
                formatter.Write("FromX", FromOffset);
                formatter.Write("Speed", Speed);
                formatter.Write("Height", Height);
                formatter.Write("WithMove", WithMove);
                formatter.Write("WithMoveFromOffset", WithMoveFromOffset);
                formatter.Write("StayTimeLength", StayTimeLength);
                formatter.Write("Overwrite", Overwrite);
                formatter.Write("WithSecondJump", WithSecondJump);
                formatter.Write("EffectIndex", EffectIndex);
                formatter.Write("AfterFallSpeed", AfterFallSpeed);
                formatter.Write("UseAccel", UseAccel);
            }
        }

        /// <summary>
        /// True only when FromTick is strictly after currentTick; a fall starting at the current
        /// tick counts as already under way.
        /// </summary>
        public override bool IsFutureTick(ulong currentTick)
        {
            if (FromTick > currentTick)
            {
                return true;
            }

            return false;
        }

        public static Fall Create(ulong fromTick, int fromOffset, int speed, int height, bool withMove, int WithMoveFromOffset, uint stayTimeLength, bool overwrite, bool withSecondJump, int effectIndex, int afterFallSpeed, bool useAccel)
        {
            var obj = IWait.create<Fall>();
            obj.Init(fromTick, fromOffset, speed, height, withMove, WithMoveFromOffset, stayTimeLength, overwrite, withSecondJump, effectIndex, afterFallSpeed, useAccel);
            return obj;
        }

        public static Fall Create(AReader reader)
        {
            var obj = IWait.create<Fall>();
            obj.Init(reader);
            return obj;
        }

        /// <summary>
        /// Zeroes the twelve stored fields and InterpolateDiffY before calling destroy.
        /// </summary>
        public override void Destroy()
        {
            FromTick = 0;
            FromOffset = 0;
            Speed = 0;
            Height = 0;
            WithMove = false;
            WithMoveFromOffset = 0;
            StayTimeLength = 0;
            Overwrite = false;
            WithSecondJump = false;
            EffectIndex = 0;
            AfterFallSpeed = 0;
            UseAccel = false;
            InterpolateDiffY = 0;
            destroy<Fall>();
        }
    }
}
