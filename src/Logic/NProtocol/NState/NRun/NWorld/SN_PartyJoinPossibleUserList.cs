/*
 * Loads the list of field users who can join a party. The Ack result is read first, and on failure
 * nothing more is read; otherwise the list size goes to FieldUser.ReadFieldUserList, which reads
 * the entries from the same reader.
 */
using Logic.NFeature;
using Swift.Infra;
using Swift.Infra.Network.Packet;
using static Logic.Static;

namespace Logic.NProtocol.NState.NRun.NWorld
{
    class SN_PartyJoinPossibleUserList : IPacket
    {
        public uint Code { get { return Logic.NProtocol.NCode.Game.World.SN_PartyJoinPossibleUserList; } }

        public void Execute(Reader reader)
        {
            bool next = true;
            using (var lResult = new Code.Ack(reader))
            {
                if (!lResult.Success)
                    return;

                bool verify;
                verify = reader.Read(out ushort listSize); Trace.Assert(next == verify);

                Logic.Static.Entity.FieldUser.ReadFieldUserList(listSize, reader);
            }
        }
    }
}
