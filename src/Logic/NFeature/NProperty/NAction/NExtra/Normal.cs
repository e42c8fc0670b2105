/*
 * Represents the plain state, which carries no data: Serialize writes nothing, Init does nothing,
 * IsFutureTick is always false, and Create ignores its reader and returns an object from
 * IWait.create.
 */
using System;
using Swift.Infra.IO;

namespace Logic.NFeature.NProperty.NAction.NExtra
{
    /// <summary>   
    /// 一般
    /// </summary>
    public class Normal : IExtra
    {
        public Normal()
        {
        }

        public override Byte Type { get { return 1; } }

        public override String Name { get { return "Normal"; } }

        public override void Serialize(System.Xml.XmlWriter xmlWriter)
        {

        }

        public override bool IsFutureTick(ulong currentTick)
        {
            return false;
        }

        public void Init()
        {

        }

        /// <summary>
        /// The reader argument is not used, so no bytes are consumed from a stream passed in.
        /// </summary>
        public static Normal Create(AReader reader = null)
        {
            return IWait.create<Normal>();
        }

        public override void Destroy()
        {
            destroy<Normal>();
        }
    }
}
