/*
 * Lets the game server entity deserialize the group list into itself, then signals OnGroupList
 * without arguments.
 */
using Swift.Infra.Network.Packet;

namespace Logic.NProtocol.NState.NLogin
{
    class SN_GroupList : IPacket
    {
        public uint Code { get { return Logic.NProtocol.NCode.Login.SN_GroupList; } }

        public void Execute(Reader reader)
        {
            Logic.Static.Entity.GameServer.Deserialize(reader);

            NEvent.Static.Login.OnGroupList();        
        }
    }
}
