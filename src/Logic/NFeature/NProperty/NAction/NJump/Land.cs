/*
 * Represents landing as a jump state with no data: it is not jumping and not overwriting,
 * IsFutureTick is always false, Init and Serialize are empty, and Create ignores its reader.
 */
using System;
using Swift.Infra.IO;
using Swift.Infra;

namespace Logic.NFeature.NProperty.NAction.NJump
{
    /// <summary>   
    /// 落地
    /// </summary>
    public class Land : IJump
    {
        public Land()
        {
        }

        public override bool IsOverwrite { get { return false; } }

        public override Byte Type { get { return 1; } }

        public override String Name { get { return "Land"; } }

        public void Init()
        {

        }

        public void Init(AReader reader)
        {

        }

        public override bool IsJumping { get { return false; } }

        public override void Serialize(System.Xml.XmlWriter xmlWriter)
        {
        }

        public override bool IsFutureTick(ulong currentTick)
        {
            return false;
        }

        /// <summary>
        /// A reader passed here is not read from, so no bytes are consumed from it.
        /// </summary>
        public static Land Create(AReader reader = null)
        {
            return IWait.create<Land>();
        }

        public override void Destroy()
        {
            destroy<Land>();
        }
    }
}
