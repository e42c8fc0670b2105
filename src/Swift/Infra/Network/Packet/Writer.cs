using System;
using System.IO;
using Swift.Infra.IO;

namespace Swift.Infra.Network.Packet
{
    /// <summary>
    /// An outgoing packet: the values written after the code make its body, in AWriter's layout.
    /// </summary>
    public class Writer : AWriter
    {
        private MemoryStream body = new MemoryStream();

        public Writer(UInt32 code)
        {
            Code = code;
        }

        public UInt32 Code { get; private set; }

        public Header Header
        {
            get { return new Header(Code, (UInt32)body.Length); }
        }

        public override uint write(byte[] buffer)
        {
            body.Write(buffer, 0, buffer.Length);
            return (uint)buffer.Length;
        }

        /// <summary>
        /// The packet as sent: header, then body.
        /// </summary>
        public byte[] ToArray()
        {
            byte[] packet = new byte[Header.Size + body.Length];
            Header.CopyTo(packet, 0);
            Array.Copy(body.GetBuffer(), 0, packet, Header.Size, body.Length);
            return packet;
        }
    }
}
