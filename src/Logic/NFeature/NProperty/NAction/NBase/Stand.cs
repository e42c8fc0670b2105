/*
 * Describes a body pose: a start tick and X, a facing flag, a motion index and whether it
 * overwrites. It is active and horizontal, and both Direction and LookDirection return the same
 * MotionDirection flag. Create takes an object through IWait.create and fills it from arguments or
 * an AReader. Destroy returns every field to its default, setting MotionLoop back to true, before
 * calling destroy.
 */
using System;
using Swift.Infra.IO;
using Swift.Infra;

namespace Logic.NFeature.NProperty.NAction.NBase
{
    /// <summary>   
    /// 身體姿態
    /// </summary>
    public class Stand : IBase
    {
        private ulong fromTick;

        private int fromX;

        public bool MotionDirection;

        /// <summary>
        /// Starts true, and Destroy sets it back to true. Neither Init overload nor Serialize
        /// touches it or MotionLoopEndTick, so both keep whatever value they hold when Init runs.
        /// </summary>
        public bool MotionLoop = true;

        public ushort MotionIndex;

        public bool Overwrite;

        public ulong MotionLoopEndTick;

        public Stand()
        {
        }

        public override bool IsActive { get { return true; } }

        public override bool IsHorizontal { get { return true; } }

        public override bool IsVertical { get { return false; } }

        /// <summary>
        /// Unlike SkillDistance, which always overwrites, overwriting here is a per-instance value
        /// taken from Init or from the stream.
        /// </summary>
        public override bool IsOverwrite { get { return Overwrite; } }

        public override Byte Type { get { return 1; } }

        public override String Name { get { return "Stand"; } }

        public override bool Direction { get { return MotionDirection; } }

        public override bool LookDirection { get { return MotionDirection; } }

        public override ulong FromTick { get { return fromTick; } }

        public override int FromX { get { return fromX; } }

        /// <summary>
        /// Returns true only if fromTick is later than currentTick; an equal tick counts as already
        /// started.
        /// </summary>
        public override bool IsFutureTick(ulong currentTick)
        {
            if (fromTick > currentTick)
            {
                return true;
            }

            return false;
        }

        public override void ReviseFromX(int fromX)
        {
            this.fromX = fromX;
        }

        public override void ReviseFromTick(ulong fromTick)
        {
            this.fromTick = fromTick;
        }

        public void Init(ulong fromTick, int fromX, bool direction, ushort motionIndex, bool overwrite)
        {
            this.fromTick = fromTick;
            this.fromX = fromX;
            this.MotionDirection = direction;
            this.MotionIndex = motionIndex;
            this.Overwrite = overwrite;
        }

        /// <summary>
        /// Reads five values in the order tick, X, direction, motion index, overwrite, which is the
        /// parameter order of the argument Init and the order Serialize writes.
        /// </summary>
        public void Init(AReader reader)
        {
            var tag = true;
            var result = reader.Read(out fromTick);
            result = reader.Read(out fromX);
            result = reader.Read(out MotionDirection);
            result = reader.Read(out MotionIndex);
            result = reader.Read(out Overwrite);

            Trace.Assert(tag == result);
        }

        public override void Serialize(System.Xml.XmlWriter xmlWriter)
        {
            using (var formatter = new XmlFormatter(xmlWriter, this))
            {
                formatter.Write("FromTick", fromTick);
                formatter.Write("FromX", fromX);
                formatter.Write("MotionDirection", MotionDirection);
                formatter.Write("MotionIndex", MotionIndex);
                formatter.Write("Overwrite", Overwrite);
            }
        }

        public static Stand Create(ulong fromTick, int fromX, bool direction, ushort motionIndex, bool overwrite)
        {
            var obj = IWait.create<Stand>();
            obj.Init(fromTick, fromX, direction, motionIndex, overwrite);
            return obj;
        }

        public static Stand Create(AReader reader)
        {
            var obj = IWait.create<Stand>();
            obj.Init(reader);
            return obj;
        }

        /// <summary>
        /// Sets MotionLoop to true rather than false so the instance matches its field initializer
        /// again; every other field goes to zero or false.
        /// </summary>
        public override void Destroy()
        {
            fromTick = 0;
            fromX = 0;
            MotionDirection = false;
            MotionIndex = 0;
            Overwrite = false;
            MotionLoop = true;
            MotionLoopEndTick = 0;
            destroy<Stand>();
        }
    }
}
