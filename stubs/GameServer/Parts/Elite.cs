// Stands in for the game server's elite dungeon part (Logic.NProtocol.NState.NRun.NElite): the
// lobby's opening (CQ_OpenElite, answered by SA_OpenElite) with the character's elite tickets of the
// day (NUser.SN_UpdateTicket, the ticket of type 1 that the lobby reads); no run is started yet.
using Swift.Infra.Network.Packet;
using Code = Logic.NProtocol.NCode.Game.Elite;
using UserCode = Logic.NProtocol.NCode.Game.User;

namespace GameServer.Parts
{
    public class Elite : IPart
    {
        /// <summary>
        /// The elite tickets (Ticket.Type 1) a character gets each day.
        /// </summary>
        public const int TicketType = 1;
        public const int TicketsADay = 2;

        public void Register(Server server)
        {
            server.Game(Code.CQ_OpenElite, CQ_OpenElite);
        }

        /// <summary>
        /// The lobby opens with the character's tickets of the day.
        /// </summary>
        private string CQ_OpenElite(Session session, Reader reader)
        {
            Character character = session.Character;
            if (null == character || !character.InField)
            {
                return session.Refuse(Code.SA_OpenElite, World.ErrorUnknown, "no character in the field");
            }
            // The stand-in starts no elite run, so no ticket of the day is spent.
            int tickets = TicketsADay;
            Writer ticket = new Writer(UserCode.SN_UpdateTicket);
            ticket.Write(TicketType);
            ticket.Write(tickets);
            session.Send(ticket);
            session.Send(Session.Ack(Code.SA_OpenElite));
            return string.Format("{0} opens the elite dungeons with {1} ticket(s)", character.Name, tickets);
        }
    }
}
