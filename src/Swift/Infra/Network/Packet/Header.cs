using System;

namespace Swift.Infra.Network.Packet
{
    /// <summary>
    /// Leads every packet on the wire: the body length, then the code, both UInt32 little-endian.
    /// </summary>
    public class Header
    {
        public const int Size = 8;

        public Header(UInt32 code, UInt32 length)
        {
            Code = code;
            Length = length;
        }

        public UInt32 Code { get; private set; }
        public UInt32 Length { get; private set; }

        public void CopyTo(byte[] buffer, int offset)
        {
            BitConverter.GetBytes(Length).CopyTo(buffer, offset);
            BitConverter.GetBytes(Code).CopyTo(buffer, offset + 4);
        }

        public static Header Parse(byte[] buffer, int offset)
        {
            return new Header(BitConverter.ToUInt32(buffer, offset + 4), BitConverter.ToUInt32(buffer, offset));
        }
    }
}
