/*
 * Handles a guild chat broadcast. It reads the sender's character number, the sender's name and
 * the text, in that order and with no ack header first. It forwards them unchanged to the
 * game-user event, but only while the local user belongs to a guild.
 */
namespace Logic.NProtocol.NState.NRun.NUser
{
    using Swift.Infra.Network.Packet;

    internal class SN_ChatGuild : IPacket
    {
        public uint Code
        {
            get
            {
                return Logic.NProtocol.NCode.Game.User.SN_ChatGuild;
            }
        }

        public void Execute(Reader reader)
        {
            const bool primitive = true;
            ulong charNo;
            string charName;
            string szText;
            bool read;

            read = reader.Read(out charNo);
            read = reader.Read(out charName);
            read = reader.Read(out szText);

            Swift.Infra.Trace.Assert(primitive == read);

            var entity = Logic.Static.Entity.User;
            var guild = entity.Property.Guilder.Guild;

            // While Guild is null the message is dropped, and no event is raised.
            if (null == guild)
                return;

            Logic.NEvent.Static.GameUser.ReceiveChatGuildMessage(charNo, charName, szText);
        }
    }
}
