// Stands in for the game server's auto play (the control switch of Logic.NProtocol.NState.NRun.NUser):
// a character joins the field under the server's control (NJoin.SN_StartEnableControl); the
// client's switch (CN_EnableControl) turns it on or off, and the character and those around it are
// told (SN_EnableControl). The stand-in moves no character itself.
using System.Collections.Generic;
using Swift.Infra.Network.Packet;
using Code = Logic.NProtocol.NCode.Game.User;

namespace GameServer.Parts
{
    public class AutoPlay : IPart
    {
        private Server server;

        public void Register(Server server)
        {
            this.server = server;
            server.Game(Code.CN_EnableControl, CN_EnableControl);
        }

        private string CN_EnableControl(Session session, Reader reader)
        {
            bool enable;
            bool restore;
            reader.Read(out enable);
            reader.Read(out restore);
            Character character = session.Character;
            if (null == character || !character.InField)
            {
                return "no character in the field";
            }
            List<Session> to = Field.Neighbours(server, session);
            to.Add(session);
            foreach (Session other in to)
            {
                Writer writer = new Writer(Code.SN_EnableControl);
                writer.Write(character.Handle);
                writer.Write(enable);
                writer.Write(restore);
                other.Send(writer);
            }
            return string.Format("{0} {1} auto play, shown to {2}", character.Name, enable ? "starts" : "stops", to.Count - 1);
        }
    }
}
