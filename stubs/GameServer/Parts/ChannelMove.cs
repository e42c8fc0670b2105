// Stands in for the game server's channel move (the channel codes of
// Logic.NProtocol.NState.NRun.NUser and NJoin.SN_ChannelAway): the channel list of the player's
// server group, and the move to another of its channels with a ticket that the client's join hands
// back, which takes the character along (Join.cs joins it to the field again).
using Swift.Infra.Network.Packet;
using Code = Logic.NProtocol.NCode.Game.User;
using JoinCode = Logic.NProtocol.NCode.Game.Join;

namespace GameServer.Parts
{
    public class ChannelMove : IPart
    {
        private World world;

        public void Register(Server server)
        {
            world = server.World;
            server.Game(Code.QA_RefreshChannelList, QA_RefreshChannelList);
            server.Game(Code.CN_ChannelAway, CN_ChannelAway);
        }

        /// <summary>
        /// NUser.QA_RefreshChannelList reads the group after the ack, as the login's channel list.
        /// </summary>
        private string QA_RefreshChannelList(Session session, Reader reader)
        {
            if (null == session.Channel)
            {
                return "no channel";
            }
            Writer writer = Session.Ack(Code.QA_RefreshChannelList);
            Login.WriteGroup(writer, session.Channel.Group, session.Version);
            session.Send(writer);
            return string.Format("group {0}, {1} channels, in channel {2}", session.Channel.Group.Index, session.Channel.Group.ChannelList.Count, session.Channel.ChannelIndex);
        }

        /// <summary>
        /// NJoin.SN_ChannelAway: the ticket, the channel it comes from, the game server's address
        /// and the channel it goes to.
        /// </summary>
        private string CN_ChannelAway(Session session, Reader reader)
        {
            ushort infraIndex;
            reader.Read(out infraIndex);
            return Away(session, world.SearchChannel(infraIndex));
        }

        /// <summary>
        /// Sends the character to the channel (also the party's accept of an invitation from there).
        /// </summary>
        internal string Away(Session session, World.Channel channel)
        {
            if (null == session.Character || null == channel || false == channel.Alive || channel.Connection >= channel.MaxConnection)
            {
                return session.Refuse(JoinCode.SN_ChannelAway, World.ErrorUnknown, "no open channel " + (null == channel ? 0 : channel.InfraIndex));
            }
            World.Ticket ticket = world.Issue(session.Account, channel);
            ticket.Character = session.Character;
            Writer writer = Session.Ack(JoinCode.SN_ChannelAway);
            writer.Write(ticket.HandleKey);
            writer.Write(ticket.HandleFrame);
            writer.Write(ticket.Otp);
            writer.Write(session.Channel.InfraIndex);
            writer.Write(world.GameIP);
            writer.Write((ushort)world.GamePort);
            writer.Write(channel.InfraIndex);
            session.Send(writer);
            return string.Format("{0} from channel {1} to channel {2}", session.Character.Name, session.Channel.ChannelIndex, channel.ChannelIndex);
        }
    }
}
