/*
 * Delivers a whisper to the game-user event. After a successful ack header it reads the sender's
 * character number, character name, nickname and text, and passes all four on unchanged. Unlike
 * SN_ChatWhisper's layout, this one puts a nickname between the name and the text and has no
 * trailing character number.
 */
namespace Logic.NProtocol.NState.NRun.NUser
{
    using Swift.Infra.Network.Packet;

    internal class SN_ChatWhisperNew : IPacket
    {
        public uint Code
        {
            get
            {
                return Logic.NProtocol.NCode.Game.User.SN_ChatWhisperNew;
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
                string nickName;
                string szText;

                read = reader.Read(out charNo);
                read = reader.Read(out charName);
                read = reader.Read(out nickName);
                read = reader.Read(out szText);

                Swift.Infra.Trace.Assert(primitive == read);

                Logic.NEvent.Static.GameUser.ReceiveChatWhisperMessage(charNo, charName, nickName, szText);
            }
        }
    }
}
