// Stands in for the game server's maintenance (Logic.NProtocol.NState.NRun.NOperate's SN_Shutdown and
// NUser's CN_InspectAway): a channel's maintenance reserved by an operator (here the develop console's
// "Event Shutdown <minutes> <exit>"), told to those in its field and to each as it joins it; the
// leave for maintenance moves the character to another channel of its group that is open, as the
// channel move does (Parts/ChannelMove.cs).
using System;
using System.Collections.Generic;
using Swift.Infra.Network.Packet;
using Code = Logic.NProtocol.NCode.Game.Operate;
using UserCode = Logic.NProtocol.NCode.Game.User;
using JoinCode = Logic.NProtocol.NCode.Game.Join;

namespace GameServer.Parts
{
    public class Maintenance : IPart
    {
        private class Reserved
        {
            public DateTime KickTime;
            public bool ExitClient;
        }

        private Server server;
        /// <summary>
        /// The channels under reserved maintenance.
        /// </summary>
        private readonly Dictionary<World.Channel, Reserved> reservedTree = new Dictionary<World.Channel, Reserved>();

        public void Register(Server server)
        {
            this.server = server;
            server.OnJoinField(session =>
            {
                if (null != session.Channel && reservedTree.ContainsKey(session.Channel))
                {
                    send(session, reservedTree[session.Channel]);
                }
            });
            server.Game(UserCode.CN_InspectAway, CN_InspectAway);
        }

        /// <summary>
        /// Reserves the maintenance of that channel in so many minutes and tells those in its field;
        /// returns how many were told.
        /// </summary>
        public int Reserve(World.Channel channel, int minutes, bool exitClient)
        {
            Reserved reserved = new Reserved { KickTime = DateTime.Now.AddMinutes(minutes), ExitClient = exitClient };
            reservedTree[channel] = reserved;
            List<Session> told = server.Sessions(EKind.Game).FindAll(session => session.Channel == channel && null != session.Character && session.Character.InField);
            told.ForEach(session => send(session, reserved));
            return told.Count;
        }

        /// <summary>
        /// SN_Shutdown: the server no longer active, whether the client is made to exit, the kick
        /// time and the notice's language code.
        /// </summary>
        private void send(Session session, Reserved reserved)
        {
            Writer writer = new Writer(Code.SN_Shutdown);
            writer.Write(false);
            writer.Write(reserved.ExitClient);
            writer.Write(reserved.KickTime);
            writer.Write("Notice_Shutdown");
            session.Send(writer);
        }

        /// <summary>
        /// The leave for maintenance: NJoin.SN_ChannelAway to an open channel of the group that is
        /// under no maintenance, with a ticket that takes the character along.
        /// </summary>
        private string CN_InspectAway(Session session, Reader reader)
        {
            World world = server.World;
            if (null == session.Character || null == session.Channel)
            {
                return "no character in the field";
            }
            World.Channel channel = session.Channel.Group.ChannelList.Find(each => each.Alive && false == reservedTree.ContainsKey(each) && each.Connection < each.MaxConnection);
            if (null == channel)
            {
                return session.Refuse(JoinCode.SN_ChannelAway, World.ErrorUnknown, "no open channel for " + session.Character.Name);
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
            return string.Format("{0} leaves channel {1} for maintenance to channel {2}", session.Character.Name, session.Channel.ChannelIndex, channel.ChannelIndex);
        }
    }
}
