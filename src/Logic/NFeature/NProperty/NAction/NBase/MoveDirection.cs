/*
 * Describes a run in one direction at DirectionSpeed, starting at fromTick and fromX. It reports
 * itself as active, horizontal and non-overwriting, with Type 2. It has two construction paths:
 * Create with explicit values, and Create from a binary stream; both take an instance from
 * IWait.create<MoveDirection>() and then call the matching Init. Unlike the other moves, it keeps
 * the look direction in its own field, so LookDirection may differ from Direction. Serialize
 * writes all five values to XML, and Destroy clears them but leaves the static MaxDistance
 * untouched.
 */
using System;
using Swift.Infra.IO;
using Swift.Infra;

namespace Logic.NFeature.NProperty.NAction.NBase
{
    /// <summary>
    /// Horizontal run in one direction at a given speed, from a start tick and X.
    /// </summary>
    public class MoveDirection : IBase
    {
        /// <summary>
        /// Shared by every instance and not reset by Destroy; a turn made within half of it keeps
        /// the current run.
        /// </summary>
        public static int MaxDistance = 600;

        private ulong fromTick;
        private int fromX;
        /// <summary>
        /// Public and set only through Init or the stream here; it is zero after Destroy.
        /// </summary>
        public int DirectionSpeed;
        private bool direction;
        private bool lookDirection;

        public override bool IsActive { get { return true; } }
        public override bool IsHorizontal { get { return true; } }
        public override bool IsVertical { get { return false; } }
        public override bool IsOverwrite { get { return false; } }
        public override Byte Type { get { return 2; } }
        public override String Name { get { return "MoveDirection"; } }
        public override bool Direction { get { return direction; } }
        /// <summary>
        /// Backed by its own field, so the look direction may differ from Direction.
        /// </summary>
        public override bool LookDirection { get { return lookDirection; } }
        public override ulong FromTick { get { return fromTick; } }
        public override int FromX { get { return fromX; } }

        public override bool IsFutureTick(ulong currentTick)
        {
            // Future only while fromTick is ahead; a run starting at the current tick counts as
            // started.
            return fromTick > currentTick;
        }

        public override void ReviseFromX(int fromX)
        {
            this.fromX = fromX;
        }

        public override void ReviseFromTick(ulong fromTick)
        {
            this.fromTick = fromTick;
        }

        /// <summary>
        /// Used by the value-based Create; sets all five fields in one call.
        /// </summary>
        public void Init(ulong fromTick, int fromX, int speed, bool direction, bool lookDirection)
        {
            this.fromTick = fromTick;
            this.fromX = fromX;
            this.DirectionSpeed = speed;
            this.direction = direction;
            this.lookDirection = lookDirection;
        }

        /// <summary>
        /// Stream order is tick, X, speed, direction, then look direction.
        /// </summary>
        public void Init(AReader reader)
        {
            // Each Read overwrites result, so the assert sees only the outcome of the final read,
            // the look direction.
            var result = reader.Read(out fromTick);
            result = reader.Read(out fromX);
            result = reader.Read(out DirectionSpeed);
            result = reader.Read(out direction);
            result = reader.Read(out lookDirection);
            Trace.Assert(true == result);
        }

        public override void Serialize(System.Xml.XmlWriter xmlWriter)
        {
            using (var formatter = new XmlFormatter(xmlWriter, this))
            {
                formatter.Write("FromTick", fromTick);
                formatter.Write("FromX", fromX);
                formatter.Write("DirectionSpeed", DirectionSpeed);
                formatter.Write("Direction", direction);
                formatter.Write("LookDirection", lookDirection);
            }
        }

        /// <summary>
        /// Builds a run from values already at hand, without reading a stream.
        /// </summary>
        public static MoveDirection Create(ulong fromTick, int fromX, int speed, bool direction, bool lookDirection)
        {
            var obj = IWait.create<MoveDirection>();
            obj.Init(fromTick, fromX, speed, direction, lookDirection);
            return obj;
        }

        /// <summary>
        /// Builds a run from a stream, which must hold the five values in the order Init(AReader)
        /// reads them.
        /// </summary>
        public static MoveDirection Create(AReader reader)
        {
            var obj = IWait.create<MoveDirection>();
            obj.Init(reader);
            return obj;
        }

        public override void Destroy()
        {
            // MaxDistance is static and is not reset here.
            fromTick = 0;
            fromX = 0;
            DirectionSpeed = 0;
            direction = false;
            lookDirection = false;
            destroy<MoveDirection>();
        }
    }
}
