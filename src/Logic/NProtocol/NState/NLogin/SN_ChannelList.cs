/*
 * Deserializes a single group through the game server entity and hands that group to the login
 * event OnChannelList.
 */
using Swift.Infra.Network.Packet;
using static Logic.NFeature.GameServer;

namespace Logic.NProtocol.NState.NLogin
{
    class SN_ChannelList : IPacket
    {
        public uint Code { get { return Logic.NProtocol.NCode.Login.SN_ChannelList; } }

        public void Execute(Reader reader)
        {
            Group group = Logic.Static.Entity.GameServer.DeserializeGroup(reader);

            NEvent.Static.Login.OnChannelList(group);
        }
    }
}
