// Stands in for the game server's chat (the chat codes of Logic.NProtocol.NState.NRun.NUser): a
// character's channel chat is heard by those in its channel and world, a whisper by the character
// whispered to, wherever it plays on this server; party chat by the speaker's party, guild chat by
// its guild's members who play.
using System.Collections.Generic;
using Swift.Infra.Network.Packet;
using Code = Logic.NProtocol.NCode.Game.User;

namespace GameServer.Parts
{
    public class Chat : IPart
    {
        private Server server;

        public void Register(Server server)
        {
            this.server = server;
            server.Game(Code.QA_ChatAll, QA_ChatAll);
            server.Game(Code.QA_ChatWhisper, QA_ChatWhisper);
            server.Game(Code.QA_ChatParty, QA_ChatParty);
            server.Game(Code.QA_ChatGuild, QA_ChatGuild);
        }

        /// <summary>
        /// The speaker and those around it read it through NUser.SN_ChatAll: the speaker's
        /// number, its handle (the agent they see), the message.
        /// </summary>
        private string QA_ChatAll(Session session, Reader reader)
        {
            string message;
            reader.Read(out message);
            Character speaker = session.Character;
            if (null == speaker || false == speaker.InField)
            {
                return "no character in the field";
            }
            var hearers = Field.Neighbours(server, session);
            hearers.Add(session);
            foreach (Session hearer in hearers)
            {
                Writer writer = Session.Ack(Code.SN_ChatAll);
                writer.Write((ulong)speaker.No);
                writer.Write(speaker.Handle);
                writer.Write(message);
                hearer.Send(writer);
            }
            return string.Format("{0} says \"{1}\", heard by {2}", speaker.Name, message, hearers.Count);
        }

        /// <summary>
        /// NUser.SN_ChatWhisperNew to the character whispered to and back to the whisperer: the
        /// whisperer's number and name, the message, and the name it went to. A character that
        /// plays nowhere is refused with the failure the client shows for an unknown error.
        /// </summary>
        private string QA_ChatWhisper(Session session, Reader reader)
        {
            ulong recvCharNo;
            string message;
            reader.Read(out recvCharNo);
            reader.Read(out message);
            Character sender = session.Character;
            if (null == sender)
            {
                return "no character in the field";
            }
            Session receiver = server.Sessions(EKind.Game).Find(other => null != other.Character && (ulong)other.Character.No == recvCharNo);
            if (null == receiver)
            {
                return session.Refuse(Code.SN_ChatWhisperNew, World.ErrorUnknown, "character " + recvCharNo + " plays nowhere");
            }
            foreach (Session hearer in new[] { receiver, session })
            {
                Writer writer = Session.Ack(Code.SN_ChatWhisperNew);
                writer.Write((ulong)sender.No);
                writer.Write(sender.Name);
                writer.Write(message);
                writer.Write(receiver.Character.Name);
                hearer.Send(writer);
            }
            return string.Format("{0} whispers \"{1}\" to {2}", sender.Name, message, receiver.Character.Name);
        }

        /// <summary>
        /// The bare answer (the client takes NUser.QA_ChatParty as a simple ack), then
        /// NUser.SN_ChatParty to the members, the speaker too: the speaker's number, handle, the
        /// message. One in no party is refused.
        /// </summary>
        private string QA_ChatParty(Session session, Reader reader)
        {
            string message;
            reader.Read(out message);
            Character speaker = session.Character;
            List<Session> members = (null != speaker) ? server.Part<Party>().Members(session) : null;
            if (null == members)
            {
                return session.Refuse(Code.QA_ChatParty, World.ErrorUnknown, "in no party");
            }
            session.Send(Session.Ack(Code.QA_ChatParty));
            foreach (Session member in members)
            {
                Writer writer = Session.Ack(Code.SN_ChatParty);
                writer.Write((ulong)speaker.No);
                writer.Write(speaker.Handle);
                writer.Write(message);
                member.Send(writer);
            }
            return string.Format("{0} says \"{1}\" to its party, heard by {2}", speaker.Name, message, members.Count);
        }

        /// <summary>
        /// The bare answer (the client takes NUser.QA_ChatGuild as a simple ack), then
        /// NUser.SN_ChatGuild to the guild's members who play, the speaker too: the speaker's number
        /// and name, the message. One in no guild is refused.
        /// </summary>
        private string QA_ChatGuild(Session session, Reader reader)
        {
            string message;
            reader.Read(out message);
            Character speaker = session.Character;
            List<Session> members = (null != speaker) ? server.Part<Guild>().Playing(speaker) : null;
            if (null == members)
            {
                return session.Refuse(Code.QA_ChatGuild, World.ErrorUnknown, "in no guild");
            }
            session.Send(Session.Ack(Code.QA_ChatGuild));
            foreach (Session member in members)
            {
                Writer writer = new Writer(Code.SN_ChatGuild);
                writer.Write((ulong)speaker.No);
                writer.Write(speaker.Name);
                writer.Write(message);
                member.Send(writer);
            }
            return string.Format("{0} says \"{1}\" to its guild, heard by {2}", speaker.Name, message, members.Count);
        }
    }
}
