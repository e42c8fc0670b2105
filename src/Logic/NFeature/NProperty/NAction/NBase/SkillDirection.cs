/*
 * Describes a horizontal skill movement that overwrites other movement, holding a start tick and
 * X, ToTick, SkillEndTick and separate body and look directions. Create gets an instance from
 * IWait.create and fills it through Init, Serialize writes it to XML, and Destroy clears it.
 * Unlike None, Direction and LookDirection can differ.
 */
using System;
using Swift.Infra.IO;
using Swift.Infra;

namespace Logic.NFeature.NProperty.NAction.NBase
{
    /// <summary>
    /// Skill movement in a direction from a start tick and X until ToTick; the skill ends at
    /// SkillEndTick.
    /// </summary>
    public class SkillDirection : IBase
    {
        private ulong fromTick;
        private int fromX;
        /// <summary>
        /// ToTick and SkillEndTick are public fields, so code outside the class can change them
        /// after Init; Destroy resets both to zero.
        /// </summary>
        public ulong ToTick;
        public ulong SkillEndTick;
        private bool baseDirection;
        private bool lookDirection;

        public override bool IsActive { get { return false; } }
        public override bool IsHorizontal { get { return true; } }
        public override bool IsVertical { get { return false; } }
        public override bool IsOverwrite { get { return true; } }
        public override Byte Type { get { return 7; } }
        public override String Name { get { return "SkillDirection"; } }
        public override bool Direction { get { return baseDirection; } }
        public override bool LookDirection { get { return lookDirection; } }
        public override ulong FromTick { get { return fromTick; } }
        public override int FromX { get { return fromX; } }

        /// <summary>
        /// Same strict comparison as None: fromTick 50 against currentTick 50 is not a future tick.
        /// </summary>
        public override bool IsFutureTick(ulong currentTick)
        {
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
        /// Stream order is tick, X, to tick, skill end tick, direction, then look direction.
        /// </summary>
        public void Init(AReader reader)
        {
            // Six reads in stream order; moving or dropping one shifts every field read after it.
            var result = reader.Read(out fromTick);
            result = reader.Read(out fromX);
            result = reader.Read(out ToTick);
            result = reader.Read(out SkillEndTick);
            result = reader.Read(out baseDirection);
            result = reader.Read(out lookDirection);
            Trace.Assert(true == result);
        }

        public override void Serialize(System.Xml.XmlWriter xmlWriter)
        {
            using (var formatter = new XmlFormatter(xmlWriter, this))
            {
                formatter.Write("FromTick", fromTick);
                formatter.Write("FromX", fromX);
                formatter.Write("ToTick", ToTick);
                formatter.Write("SkillEndTick", SkillEndTick);
                // The XML element is named BaseDirection, while the property that exposes this
                // value is Direction.
                formatter.Write("BaseDirection", baseDirection);
                formatter.Write("LookDirection", lookDirection);
            }
        }

        /// <summary>
        /// Every field is set from the reader by Init before the instance is returned.
        /// </summary>
        public static SkillDirection Create(AReader reader)
        {
            var obj = IWait.create<SkillDirection>();
            obj.Init(reader);
            return obj;
        }

        /// <summary>
        /// All six fields, the public ones included, are reset before
        /// destroy&lt;SkillDirection&gt;() runs.
        /// </summary>
        public override void Destroy()
        {
            fromTick = 0;
            fromX = 0;
            ToTick = 0;
            SkillEndTick = 0;
            baseDirection = false;
            lookDirection = false;
            destroy<SkillDirection>();
        }
    }
}
