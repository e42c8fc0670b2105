/*
 * Consumes a whisper packet. After a successful ack header it reads the sender's character number,
 * the sender's name, the text and a second character number, in that order. It then asserts on the
 * read result.
 */
namespace Logic.NProtocol.NState.NRun.NUser
{
    using Swift.Infra.Network.Packet;

    internal class SN_ChatWhisper : IPacket
    {
        public uint Code
        {
            get
            {
                return Logic.NProtocol.NCode.Game.User.SN_ChatWhisper;
            }
        }

        public void Execute(Reader reader)
        {
            const bool primitive = true;

            using (Code.Ack headerAck = new Code.Ack(reader))
            {
                if (!headerAck.Success)
                    return;

                bool read;
                ulong charNo;
                string charName;
                string szText;
                ulong myCharNo;

                read = reader.Read(out charNo);
                read = reader.Read(out charName);
                read = reader.Read(out szText);
                // Each Read advances the reader, so the order of these fields must match the
                // packet layout exactly.
                read = reader.Read(out myCharNo);

                Swift.Infra.Trace.Assert(primitive == read);
            }
        }
    }
}
