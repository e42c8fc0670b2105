/*
 * Describes vertical movement: a start tick and position, a speed in DirectionSpeed and a
 * direction flag. It reports itself as active and vertical, never horizontal or overwriting, and
 * its LookDirection is always false. Create takes an object through IWait.create and fills it from
 * arguments or from an AReader. Destroy clears the instance fields before destroy, while the
 * static MaxDistance is shared by all instances and neither path touches it.
 */
using System;
using Swift.Infra.IO;
using Swift.Infra;

namespace Logic.NFeature.NProperty.NAction.NBase
{
    /// <summary>   
    /// 垂直系
    /// </summary>
    public class Vertical : IBase
    {
        /// <summary>
        /// Static and writable, so a change here applies to every Vertical at once; Init, the
        /// reader and Destroy never assign it.
        /// </summary>
        public static int MaxDistance = 600;

        private ulong fromTick;

        private int fromX;

        public int DirectionSpeed;

        public bool direction;

        public Vertical()
        {
        }

        public override bool IsActive { get { return true; } }

        public override bool IsHorizontal { get { return false; } }

        public override bool IsVertical { get { return true; } }

        public override bool IsOverwrite { get { return false; } }

        public override Byte Type { get { return 6; } }

        public override String Name { get { return "Vertical"; } }

        public override bool Direction { get { return direction; } }

        public override bool LookDirection { get { return false; } }

        public override ulong FromTick { get { return fromTick; } }

        public override int FromX { get { return fromX; } }

        /// <summary>
        /// True only when fromTick is strictly greater than currentTick; fromTick 10 gives false
        /// for currentTick 10 and true for 9.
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

        public void Init(ulong fromTick, int fromX, int speed, bool direction)
        {
            this.fromTick = fromTick;
            this.fromX = fromX;
            this.DirectionSpeed = speed;
            this.direction = direction;
        }

        /// <summary>
        /// Reads tick, position, speed and direction in that order, the same order the argument
        /// Init takes them and Serialize writes them.
        /// </summary>
        public void Init(AReader reader)
        {
            var tag = true;
            var result = reader.Read(out fromTick);
            result = reader.Read(out fromX);
            result = reader.Read(out DirectionSpeed);
            result = reader.Read(out direction);

            Trace.Assert(tag == result);
        }

        /// <summary>
        /// The flag is written through the Direction property, which returns the same direction
        /// field.
        /// </summary>
        public override void Serialize(System.Xml.XmlWriter xmlWriter)
        {
            using (var formatter = new XmlFormatter(xmlWriter, this))
            {
                formatter.Write("FromTick", fromTick);
                formatter.Write("FromX", fromX);
                formatter.Write("DirectionSpeed", DirectionSpeed);
                formatter.Write("Direction", Direction);
            }
        }

        public static Vertical Create(ulong fromTick, int fromX, int speed, bool direction)
        {
            var obj = IWait.create<Vertical>();
            obj.Init(fromTick, fromX, speed, direction);
            return obj;
        }

        public static Vertical Create(AReader reader)
        {
            var obj = IWait.create<Vertical>();
            obj.Init(reader);
            return obj;
        }

        public override void Destroy()
        {
            fromTick = 0;
            fromX = 0;
            DirectionSpeed = 0;
            direction = false;
            destroy<Vertical>();
        }
    }
}
