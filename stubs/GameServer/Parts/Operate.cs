// Stands in for the game server's operation part (Logic.NProtocol.NState.NRun.NOperate): the field's
// keep-alive ping, echoed with the client's tick so that the client can measure the round trip.
using Swift.Infra.Network.Packet;
using Code = Logic.NProtocol.NCode.Game.Operate;

namespace GameServer.Parts
{
    public class Operate : IPart
    {
        public void Register(Server server)
        {
            server.Game(Code.QA_Ping, QA_Ping);
        }

        private string QA_Ping(Session session, Reader reader)
        {
            ulong clientTick;
            reader.Read(out clientTick);
            Writer writer = Session.Ack(Code.QA_Ping);
            writer.Write(clientTick);
            session.Send(writer);
            return "pong " + clientTick;
        }
    }
}
