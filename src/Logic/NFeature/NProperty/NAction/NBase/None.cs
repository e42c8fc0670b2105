/*
 * Describes a body action with no movement: it holds a start tick, a start X and one direction, is
 * filled from a stream by Create and Init, written to XML by Serialize and cleared by Destroy.
 * Every movement flag returns false, and Direction and LookDirection both report the same stored
 * direction.
 */
using System;
using Swift.Infra.IO;
using Swift.Infra;

namespace Logic.NFeature.NProperty.NAction.NBase
{
    /// <summary>
    /// No body movement: the agent keeps its X and direction from the start tick.
    /// </summary>
    public class None : IBase
    {
        private ulong fromTick;
        private int fromX;
        private bool direction;

        public override bool IsActive { get { return false; } }
        public override bool IsHorizontal { get { return false; } }
        public override bool IsVertical { get { return false; } }
        public override bool IsOverwrite { get { return false; } }
        public override Byte Type { get { return 8; } }
        public override String Name { get { return "None"; } }
        public override bool Direction { get { return direction; } }
        public override bool LookDirection { get { return direction; } }
        public override ulong FromTick { get { return fromTick; } }
        public override int FromX { get { return fromX; } }

        /// <summary>
        /// True only when the start tick is strictly later than currentTick; with fromTick 100, a
        /// currentTick of 99 gives true and 100 gives false.
        /// </summary>
        public override bool IsFutureTick(ulong currentTick)
        {
            return fromTick > currentTick;
        }

        /// <summary>
        /// Replaces only the start X; the tick and direction stay as read.
        /// </summary>
        public override void ReviseFromX(int fromX)
        {
            this.fromX = fromX;
        }

        public override void ReviseFromTick(ulong fromTick)
        {
            this.fromTick = fromTick;
        }

        /// <summary>
        /// Stream order is tick, X, then direction.
        /// </summary>
        public void Init(AReader reader)
        {
            // The three reads follow the stream layout, so their order must stay in step with how
            // the stream is written.
            var result = reader.Read(out fromTick);
            result = reader.Read(out fromX);
            result = reader.Read(out direction);
            Trace.Assert(true == result);
        }

        public override void Serialize(System.Xml.XmlWriter xmlWriter)
        {
            using (var formatter = new XmlFormatter(xmlWriter, this))
            {
                formatter.Write("FromTick", fromTick);
                formatter.Write("FromX", fromX);
                formatter.Write("Direction", direction);
            }
        }

        /// <summary>
        /// The instance comes from IWait.create rather than a constructor, and Init then fills
        /// every field from the reader before it is returned.
        /// </summary>
        public static None Create(AReader reader)
        {
            var obj = IWait.create<None>();
            obj.Init(reader);
            return obj;
        }

        /// <summary>
        /// Fields go back to zero and false before destroy&lt;None&gt;() runs.
        /// </summary>
        public override void Destroy()
        {
            fromTick = 0;
            fromX = 0;
            direction = false;
            destroy<None>();
        }
    }
}
