/*
 * Represents climbing as a jump state with no data: it is neither jumping nor overwriting, both
 * Init overloads and Serialize are empty, IsFutureTick is always false, and Create ignores its
 * reader.
 */
using System;
using Swift.Infra.IO;
using Swift.Infra;

namespace Logic.NFeature.NProperty.NAction.NJump
{
    /// <summary>   
    /// 攀爬
    /// </summary>
    public class Climb : IJump
    {
        public Climb()
        {
        }

        public override bool IsOverwrite { get { return false; } }

        public override Byte Type { get { return 5; } }

        public override String Name { get { return "Climb"; } }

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
        public static Climb Create(AReader reader = null)
        {
            return IWait.create<Climb>();
        }

        public override void Destroy()
        {
            destroy<Climb>();
        }
    }
}
