/*
 * Describes a knockback: a horizontal move from fromTick and fromX to ToX at ToTick. It reports
 * itself as not active, horizontal and overwriting, with Type 5. Create takes an instance from
 * IWait.create<KnockBack>() and fills it from a binary stream through Init. Serialize writes the
 * same five values to XML in the same order. Destroy clears them before destroy<KnockBack>(). One
 * stored direction serves as both Direction and LookDirection.
 */
using System;
using Swift.Infra.IO;
using Swift.Infra;

namespace Logic.NFeature.NProperty.NAction.NBase
{
    /// <summary>
    /// Pushed back from a start tick and X to ToX, reached at ToTick.
    /// </summary>
    public class KnockBack : IBase
    {
        private ulong fromTick;
        private int fromX;
        public ulong ToTick;
        public int ToX;
        private bool direction;

        public override bool IsActive { get { return false; } }
        public override bool IsHorizontal { get { return true; } }
        public override bool IsVertical { get { return false; } }
        public override bool IsOverwrite { get { return true; } }
        public override Byte Type { get { return 5; } }
        public override String Name { get { return "KnockBack"; } }
        public override bool Direction { get { return direction; } }
        /// <summary>
        /// The same field as Direction, so the body faces the way it is pushed.
        /// </summary>
        public override bool LookDirection { get { return direction; } }
        public override ulong FromTick { get { return fromTick; } }
        public override int FromX { get { return fromX; } }

        public override bool IsFutureTick(ulong currentTick)
        {
            // Only the start tick counts, so the knockback stops being future once fromTick is
            // reached, even while ToTick is still ahead.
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
        /// Stream order is tick, X, to tick, to X, then direction.
        /// </summary>
        public void Init(AReader reader)
        {
            // Each Read overwrites result, so the assert sees only the outcome of the final read,
            // the direction.
            var result = reader.Read(out fromTick);
            result = reader.Read(out fromX);
            result = reader.Read(out ToTick);
            result = reader.Read(out ToX);
            result = reader.Read(out direction);
            Trace.Assert(true == result);
        }

        public override void Serialize(System.Xml.XmlWriter xmlWriter)
        {
            // The using block disposes the formatter once the five values are written.
            using (var formatter = new XmlFormatter(xmlWriter, this))
            {
                formatter.Write("FromTick", fromTick);
                formatter.Write("FromX", fromX);
                formatter.Write("ToTick", ToTick);
                formatter.Write("ToX", ToX);
                formatter.Write("Direction", direction);
            }
        }

        public static KnockBack Create(AReader reader)
        {
            var obj = IWait.create<KnockBack>();
            obj.Init(reader);
            return obj;
        }

        public override void Destroy()
        {
            // All five values are cleared before destroy so the instance carries no old movement.
            fromTick = 0;
            fromX = 0;
            ToTick = 0;
            ToX = 0;
            direction = false;
            destroy<KnockBack>();
        }
    }
}
