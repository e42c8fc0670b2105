/*
 * Holds a skill-driven horizontal displacement: a start tick and start X, a target tick and
 * distance, the tick the skill ends, and two direction flags. The two Create methods get an object
 * through IWait.create and fill it either from arguments or from an AReader. Destroy zeroes every
 * field before passing the object to destroy. FromTick and FromX are read-only from outside and
 * change only through the Revise methods, while the other fields are public. The object reports
 * itself as horizontal, overwriting and not active, and Serialize writes the seven fields to XML
 * in the same order the reader reads them.
 */
using System;
using Swift.Infra.IO;
using Swift.Infra;

namespace Logic.NFeature.NProperty.NAction.NBase
{
    /// <summary>   
    /// Skill距离系
    /// </summary>
    public class SkillDistance : IBase
    {
        /// <summary>
        /// Start tick, exposed through the read-only FromTick property; only Init, ReviseFromTick
        /// and Destroy assign it.
        /// </summary>
        private ulong fromTick;

        private int fromX;

        public ulong ToTick;

        public int ToDistance;

        public ulong SkillEndTick;

        public bool baseDirection;

        public bool lookDirection;

        public SkillDistance()
        {
        }

        public override bool IsActive { get { return false; } }

        public override bool IsHorizontal { get { return true; } }

        public override bool IsVertical { get { return false; } }

        public override bool IsOverwrite { get { return true; } }

        public override Byte Type { get { return 4; } }

        public override String Name { get { return "SkillDistance"; } }

        /// <summary>
        /// Direction and LookDirection come from two separate fields, so the movement direction and
        /// the facing can differ for this state.
        /// </summary>
        public override bool Direction { get { return baseDirection; } }

        public override bool LookDirection { get { return lookDirection; } }

        public override ulong FromTick { get { return fromTick; } }

        public override int FromX { get { return fromX; } }

        /// <summary>
        /// True only when the start tick is strictly after currentTick: with fromTick 100, a
        /// currentTick of 99 gives true and 100 gives false.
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

        public void Init(ulong fromTick, int fromX, ulong toTick, int toDistance, ulong endTick, bool direction, bool lookDirection)
        {
            this.fromTick = fromTick;
            this.fromX = fromX;
            this.ToTick = toTick;
            this.ToDistance = toDistance;
            this.SkillEndTick = endTick;
            this.baseDirection = direction;
            this.lookDirection = lookDirection;
        }

        /// <summary>
        /// Reads in a fixed order: start tick, start X, target tick, distance, end tick, then the
        /// two direction flags. This order must match whatever wrote the stream; reordering a read
        /// or changing a field type shifts every value after it.
        /// </summary>
        public void Init(AReader reader)
        {
            var tag = true;
            var result = reader.Read(out fromTick);
            result = reader.Read(out fromX);
            result = reader.Read(out ToTick);
            result = reader.Read(out ToDistance);
            result = reader.Read(out SkillEndTick);
            result = reader.Read(out baseDirection);
            result = reader.Read(out lookDirection);

            Trace.Assert(tag == result);
        }

        public override void Serialize(System.Xml.XmlWriter xmlWriter)
        {
            using (var formatter = new XmlFormatter(xmlWriter, this))
            {
                formatter.Write("FromTick", fromTick);
                formatter.Write("FromX", fromX);
                formatter.Write("ToTick", ToTick);
                formatter.Write("ToDistance", ToDistance);
                formatter.Write("SkillEndTick", SkillEndTick);
                formatter.Write("BaseDirection", baseDirection);
                formatter.Write("LookDirection", lookDirection);
            }
        }

        public static SkillDistance Create(ulong fromTick, int fromX, ulong toTick, int toDistance, ulong endTick, bool direction, bool lookDirection)
        {
            var obj = IWait.create<SkillDistance>();
            obj.Init(fromTick, fromX, toTick, toDistance, endTick, direction, lookDirection);
            return obj;
        }

        public static SkillDistance Create(AReader reader)
        {
            var obj = IWait.create<SkillDistance>();
            obj.Init(reader);
            return obj;
        }

        /// <summary>
        /// Zeroes every field, the public ones included, before handing the object to destroy, so
        /// no value from this skill stays on the instance.
        /// </summary>
        public override void Destroy()
        {
            fromTick = 0;
            fromX = 0;
            ToTick = 0;
            ToDistance = 0;
            SkillEndTick = 0;
            baseDirection = false;
            lookDirection = false;
            destroy<SkillDistance>();
        }
    }
}
