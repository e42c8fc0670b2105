/*
 * Login-state packet handler: a uint Code, and an Execute that reads from a packet Reader.
 */
using Swift.Infra.Network.Packet;

namespace Logic.NProtocol.NState.NLogin
{
    internal interface IPacket
    {
        uint Code { get; }
        void Execute(Reader reader);
    }
}
