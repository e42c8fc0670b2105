/*
 * Reads two bool flags, isEnter and isHelpEx, then passes the reader to the party group, which
 * parses the rest of the party list itself. The flags must be read first because ReadPartyList
 * continues from the reader's current position.
 */
namespace Logic.NProtocol.NState.NRun.NUser
{
    using Swift.Infra.Network.Packet;

    internal class SN_ReadPartyUserList : IPacket
    {
        public uint Code
        {
            get
            {
                return Logic.NProtocol.NCode.Game.User.SN_ReadPartyUserList;
            }
        }

        public void Execute(Reader reader)
        {
            const bool primitive = true;
            bool read;
            bool isEnter;
            bool isHelpEx;

            read = reader.Read(out isEnter);
            read = reader.Read(out isHelpEx);

            Swift.Infra.Trace.Assert(primitive == read);

            var entity = Logic.Static.Entity;
            var group = entity.PartyGroup;

            group.ReadPartyList(reader, isEnter, isHelpEx);
        }
    }
}
