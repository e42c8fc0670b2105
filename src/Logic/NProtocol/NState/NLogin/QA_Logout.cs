/*
 * Handles the logout packet by asking the current channel to close, with the tag "QA_Logout".
 */
using Swift.Infra.Network.Packet;

namespace Logic.NProtocol.NState.NLogin
{
    class QA_Logout : IPacket
    {
        public uint Code { get { return Logic.NProtocol.NCode.Login.QA_Logout; } }

        public void Execute(Reader reader)
        {
            Logic.Static.Entity.Channel.TryClose("QA_Logout");
        }
    }
}
