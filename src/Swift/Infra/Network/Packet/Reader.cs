using System;
using Swift.Infra.IO;

namespace Swift.Infra.Network.Packet
{
    /// <summary>
    /// A received packet, read from the start of its body on.
    /// </summary>
    public class Reader : AReader
    {
        private byte[] body;
        private int offset;

        public Reader(Message message)
        {
            Code = message.Code;
            body = message.Body;
        }

        public UInt32 Code { get; private set; }

        /// <summary>
        /// Returns 0 and moves nothing when fewer bytes are left than the buffer holds.
        /// </summary>
        public override uint read(byte[] buffer)
        {
            if (null == body || body.Length - offset < buffer.Length)
            {
                return 0;
            }
            Array.Copy(body, offset, buffer, 0, buffer.Length);
            offset += buffer.Length;
            return (uint)buffer.Length;
        }

        /// <summary>
        /// Lets the body go; reading after this reads nothing.
        /// </summary>
        public void Release()
        {
            body = null;
            offset = 0;
        }
    }
}
