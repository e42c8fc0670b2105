// Stands in for the game server's party part (Logic.NProtocol.NState.NRun.NParty) and its list of
// those who may be invited (NWorld.QA_PartyJoinPossibleUserList): a character invites another of
// its channel and world, the invited one accepts and they are a party (its leader the inviter); a
// member leaves or is put out, the leader's leaving hands the party on, and a party of one is
// broken up.
using System.Collections.Generic;
using Swift.Infra.Network.Packet;
using Code = Logic.NProtocol.NCode.Game.Party;
using WorldCode = Logic.NProtocol.NCode.Game.World;

namespace GameServer.Parts
{
    public class Party : IPart
    {
        /// <summary>
        /// Refusals of an invitation, shown by the client as the language row of the code.
        /// </summary>
        public const uint ErrorInviteSelf = 0x10037001u;
        public const uint ErrorAlreadyInParty = 0x10037002u;

        private class Group
        {
            public uint Frame;
            public Session Leader;
            // The leader's auto recruit (the party popup's auto invite).
            public bool Recruit;
            public List<Session> Members = new List<Session>();
            // Each member's character, kept for its leaving after its session has let it go.
            public Dictionary<Session, Character> Characters = new Dictionary<Session, Character>();
        }

        private Server server;
        private uint lastFrame;
        // The parties by member, and the invitations by the one invited.
        private readonly Dictionary<Session, Group> groups = new Dictionary<Session, Group>();
        private readonly Dictionary<Session, Session> invitations = new Dictionary<Session, Session>();
        // The inviters of those who accepted from another channel, until they enter the inviter's.
        private readonly Dictionary<Character, Session> awayAccepts = new Dictionary<Character, Session>();
        // Those in no party who want to be taken into a recruiting one.
        private readonly HashSet<Session> autoJoins = new HashSet<Session>();
        private const int PartyMax = 6;
        // The party list's World type (NWorld.SN_ReadPartyListGroup.EType), the parties of one world.
        private const ushort ListWorld = 1;
        private const ushort ListWorldGroup = 0;

        public void Register(Server server)
        {
            this.server = server;
            server.Game(WorldCode.QA_PartyJoinPossibleUserList, QA_PartyJoinPossibleUserList);
            server.Game(Code.CQ_Invite, CQ_Invite);
            server.Game(Code.CQ_Accept, CQ_Accept);
            server.Game(Code.CN_Refusal, CN_Refusal);
            server.Game(Code.CQ_Leave, CQ_Leave);
            server.Game(Code.CQ_ChangeLeader, CQ_ChangeLeader);
            server.Game(Code.CQ_Kick, CQ_Kick);
            server.Game(Code.QA_Create, QA_Create);
            server.Game(Code.QA_AutomaticRecruit, QA_AutomaticRecruit);
            server.Game(WorldCode.QA_ReadPartyListGroup, QA_ReadPartyListGroup);
            server.Game(Code.QA_AutomaticJoin, QA_AutomaticJoin);
            server.OnClose(session =>
            {
                invitations.Remove(session);
                autoJoins.Remove(session);
                leave(session);
            });
            server.OnJoinField(joinAway);
        }

        private Group groupOf(Session session)
        {
            Group group;
            return groups.TryGetValue(session, out group) ? group : null;
        }

        /// <summary>
        /// The leader of the session's party, null in none (the party leader follow asks).
        /// </summary>
        public Session LeaderOf(Session session)
        {
            Group group = groupOf(session);
            return null == group ? null : group.Leader;
        }

        /// <summary>
        /// Whether the session's character is in a party (the user search asks).
        /// </summary>
        public bool InParty(Session session)
        {
            return null != groupOf(session);
        }

        /// <summary>
        /// The members of the session's party, or null in none (the party chat asks).
        /// </summary>
        public List<Session> Members(Session session)
        {
            Group group = groupOf(session);
            return (null != group) ? group.Members : null;
        }

        /// <summary>
        /// NWorld.SN_PartyJoinPossibleUserList: those around the asker in no party, each its
        /// number, name, job and level (Logic.NFeature.FieldUser).
        /// </summary>
        private string QA_PartyJoinPossibleUserList(Session session, Reader reader)
        {
            if (null == session.Character)
            {
                return "no character in the field";
            }
            List<Session> free = Field.Neighbours(server, session).FindAll(other => null == groupOf(other));
            Writer writer = Session.Ack(WorldCode.SN_PartyJoinPossibleUserList);
            writer.Write((ushort)free.Count);
            foreach (Session other in free)
            {
                writer.Write((ulong)other.Character.No);
                writer.Write(other.Character.Name);
                writer.Write((short)other.Character.Job);
                writer.Write((int)other.Character.Level);
            }
            session.Send(writer);
            return string.Format("{0} sees {1} who may join a party", session.Character.Name, free.Count);
        }

        /// <summary>
        /// The inviter reads SA_Invite (the name invited), the invited one SN_Invite: the inviter's
        /// number, handle and name, the party's frame, the channel's infra and channel index, and
        /// whether accepting changes channel. Inviting oneself, or one in a party, is refused.
        /// </summary>
        private string CQ_Invite(Session session, Reader reader)
        {
            ulong charNo;
            string charName;
            reader.Read(out charNo);
            reader.Read(out charName);
            Character inviter = session.Character;
            if (null == inviter)
            {
                return session.Refuse(Code.SA_Invite, World.ErrorUnknown, "no character in the field");
            }
            if ((ulong)inviter.No == charNo)
            {
                return session.Refuse(Code.SA_Invite, ErrorInviteSelf, inviter.Name + " invites itself");
            }
            Session invited = server.Sessions(EKind.Game).Find(other => null != other.Character && (ulong)other.Character.No == charNo);
            if (null == invited)
            {
                return session.Refuse(Code.SA_Invite, World.ErrorUnknown, charName + " plays nowhere");
            }
            if (null != groupOf(invited))
            {
                return session.Refuse(Code.SA_Invite, ErrorAlreadyInParty, charName + " is in a party");
            }
            Group group = groupOf(session);
            invitations[invited] = session;
            Writer answer = Session.Ack(Code.SA_Invite);
            answer.Write(invited.Character.Name);
            session.Send(answer);
            Writer writer = new Writer(Code.SN_Invite);
            writer.Write((ulong)inviter.No);
            writer.Write(inviter.Handle);
            writer.Write(inviter.Name);
            writer.Write(null == group ? 0u : group.Frame);
            writer.Write(session.Channel.InfraIndex);
            writer.Write(session.Channel.ChannelIndex);
            writer.Write(invited.Channel != session.Channel);
            invited.Send(writer);
            return string.Format("{0} invites {1}", inviter.Name, invited.Character.Name);
        }

        /// <summary>
        /// A member as Logic.NFeature.Party.Partner reads it.
        /// </summary>
        private static void writePartner(Writer writer, Session member, World world)
        {
            Character character = member.Character;
            writer.Write(true);
            writer.Write((ulong)character.No);
            writer.Write(character.Handle);
            writer.Write(character.Name);
            writer.Write((int)character.Job);
            writer.Write(character.Level);
            writer.Write(character.World);
            writer.Write((int)character.Health);
            writer.Write((int)world.StartHealth);
            writer.Write(character.Mana);
            writer.Write(world.StartMana);
            writer.Write(false);              // resting
            writer.Write(System.DateTime.Now);
        }

        /// <summary>
        /// SN_Info to a member: not to follow the leader, shared experience, then the leader's
        /// handle and the other members.
        /// </summary>
        private void sendInfo(Group group, Session to)
        {
            Writer writer = new Writer(Code.SN_Info);
            writer.Write(false);
            writer.Write(true);
            writer.Write(group.Leader.Character.Handle);
            writer.Write((ushort)(group.Members.Count - 1));
            foreach (Session member in group.Members)
            {
                if (member != to)
                {
                    writePartner(writer, member, server.World);
                }
            }
            to.Send(writer);
        }

        /// <summary>
        /// A party of one made by the party panel's create button (the recruit and shared
        /// experience flags): the creator, its leader, reads SN_Info; one in a party makes none.
        /// </summary>
        private string QA_Create(Session session, Reader reader)
        {
            bool recruit, partyExp;
            reader.Read(out recruit);
            reader.Read(out partyExp);
            if (null == session.Character)
            {
                return "no character in the field";
            }
            if (null != groupOf(session))
            {
                return "refused, " + session.Character.Name + " is in a party";
            }
            Group group = new Group();
            group.Frame = ++lastFrame;
            group.Leader = session;
            group.Members.Add(session);
            group.Characters[session] = session.Character;
            groups[session] = group;
            sendInfo(group, session);
            return string.Format("{0} makes a party of one", session.Character.Name);
        }

        /// <summary>
        /// The invited one joins the inviter's party, made now if the inviter has none: it reads
        /// SA_Accept (not the leader) and SN_Info, a new party's leader SN_Info, the other members
        /// SN_Guest with it.
        /// </summary>
        private string CQ_Accept(Session session, Reader reader)
        {
            bool firstAccept;
            ulong requesterCharNo;
            uint partyFrame;
            ushort infraIndex;
            reader.Read(out firstAccept);
            reader.Read(out requesterCharNo);
            reader.Read(out partyFrame);
            reader.Read(out infraIndex);
            Session inviter;
            if (null == session.Character || !invitations.TryGetValue(session, out inviter) || null == inviter.Character || (ulong)inviter.Character.No != requesterCharNo)
            {
                return session.Refuse(Code.SA_Accept, World.ErrorUnknown, "no invitation from " + requesterCharNo);
            }
            if (null != groupOf(session))
            {
                return session.Refuse(Code.SA_Accept, ErrorAlreadyInParty, session.Character.Name + " is in a party");
            }
            invitations.Remove(session);
            if (inviter.Channel != session.Channel)
            {
                // An invitation from another channel: the accepter moves there and joins as it enters.
                awayAccepts[session.Character] = inviter;
                return server.Part<ChannelMove>().Away(session, inviter.Channel) + ", to join " + inviter.Character.Name + "'s party";
            }
            return join(session, inviter);
        }

        /// <summary>
        /// The accepter of an invitation from another channel, come into the field of the inviter's
        /// channel, joins its party.
        /// </summary>
        private void joinAway(Session session)
        {
            Session inviter;
            if (null == session.Character || !awayAccepts.TryGetValue(session.Character, out inviter))
            {
                return;
            }
            awayAccepts.Remove(session.Character);
            string note = (null == inviter.Character || null != groupOf(session)) ? "refused, " + session.Character.Name + " finds no party to join" : join(session, inviter);
            System.Console.WriteLine(string.Format("{0} {1} CQ_Accept: {2}", session.Kind, session.Peer, note));
        }

        private string join(Session session, Session inviter)
        {
            Group group = groupOf(inviter);
            bool made = null == group;
            if (made)
            {
                group = new Group();
                group.Frame = ++lastFrame;
                group.Leader = inviter;
                group.Members.Add(inviter);
                group.Characters[inviter] = inviter.Character;
                groups[inviter] = group;
            }
            group.Members.Add(session);
            group.Characters[session] = session.Character;
            groups[session] = group;
            Writer answer = Session.Ack(Code.SA_Accept);
            answer.Write(false);
            session.Send(answer);
            sendInfo(group, session);
            foreach (Session member in group.Members)
            {
                if (member == session)
                {
                    continue;
                }
                if (made)
                {
                    sendInfo(group, member);
                    continue;
                }
                Writer guest = new Writer(Code.SN_Guest);
                writePartner(guest, session, server.World);
                member.Send(guest);
            }
            return string.Format("{0} joins {1}'s party of {2}", session.Character.Name, group.Leader.Character.Name, group.Members.Count);
        }

        /// <summary>
        /// The inviter reads SN_Refusal with the name of the one who refused.
        /// </summary>
        private string CN_Refusal(Session session, Reader reader)
        {
            ulong requesterCharNo;
            reader.Read(out requesterCharNo);
            Session inviter;
            if (null == session.Character || !invitations.TryGetValue(session, out inviter))
            {
                return "no invitation";
            }
            invitations.Remove(session);
            Writer writer = new Writer(Code.SN_Refusal);
            writer.Write(session.Character.Name);
            inviter.Send(writer);
            return string.Format("{0} refuses {1}", session.Character.Name, null == inviter.Character ? "nobody" : inviter.Character.Name);
        }

        private string CQ_Leave(Session session, Reader reader)
        {
            if (null == groupOf(session))
            {
                return session.Refuse(Code.SA_Leave, World.ErrorUnknown, "in no party");
            }
            session.Send(Session.Ack(Code.SA_Leave));
            return leave(session);
        }

        /// <summary>
        /// The member leaves: the others read SN_Leave (its handle, and the new leader's when the
        /// leader left); the last one left reads SN_Final.
        /// </summary>
        private string leave(Session session)
        {
            Group group = groupOf(session);
            if (null == group)
            {
                return null;
            }
            Character character = group.Characters[session];
            group.Members.Remove(session);
            group.Characters.Remove(session);
            groups.Remove(session);
            if (0 == group.Members.Count)
            {
                return string.Format("{0} leaves its party of one", character.Name);
            }
            if (1 == group.Members.Count)
            {
                Session last = group.Members[0];
                groups.Remove(last);
                last.Send(Session.Ack(Code.SN_Final));
                return string.Format("{0} leaves, the party is broken up", character.Name);
            }
            bool leader = group.Leader == session;
            if (leader)
            {
                group.Leader = group.Members[0];
            }
            foreach (Session member in group.Members)
            {
                Writer writer = new Writer(Code.SN_Leave);
                writer.Write(character.Handle);
                if (leader)
                {
                    writer.Write(group.Characters[group.Leader].Handle);
                }
                member.Send(writer);
            }
            return string.Format("{0} leaves, {1} stay", character.Name, group.Members.Count);
        }

        /// <summary>
        /// The leader hands the party to a member: it reads the answer, all SN_ChangeLeader with the
        /// member's handle.
        /// </summary>
        private string CQ_ChangeLeader(Session session, Reader reader)
        {
            ulong charNo;
            reader.Read(out charNo);
            Group group = groupOf(session);
            Session next = (null == group || group.Leader != session) ? null : group.Members.Find(member => (ulong)member.Character.No == charNo);
            if (null == next)
            {
                return session.Refuse(Code.SA_ChangeLeader, World.ErrorUnknown, "not the leader of a party with " + charNo);
            }
            session.Send(Session.Ack(Code.SA_ChangeLeader));
            group.Leader = next;
            group.Recruit = false;
            foreach (Session member in group.Members)
            {
                Writer writer = new Writer(Code.SN_ChangeLeader);
                writer.Write(next.Character.Handle);
                member.Send(writer);
            }
            return string.Format("{0} hands the party to {1}", session.Character.Name, next.Character.Name);
        }

        /// <summary>
        /// The leader puts a member out: it reads the answer, all SN_Kick with the member's handle;
        /// a leader left alone reads SN_Final.
        /// </summary>
        private string CQ_Kick(Session session, Reader reader)
        {
            ulong charNo;
            reader.Read(out charNo);
            Group group = groupOf(session);
            Session member = (null == group || group.Leader != session) ? null : group.Members.Find(each => each != session && (ulong)group.Characters[each].No == charNo);
            if (null == member)
            {
                return session.Refuse(Code.SA_Kick, World.ErrorUnknown, "not the leader of a party with " + charNo);
            }
            session.Send(Session.Ack(Code.SA_Kick));
            Character character = group.Characters[member];
            foreach (Session each in group.Members)
            {
                Writer writer = new Writer(Code.SN_Kick);
                writer.Write(character.Handle);
                each.Send(writer);
            }
            group.Members.Remove(member);
            group.Characters.Remove(member);
            groups.Remove(member);
            if (1 == group.Members.Count)
            {
                groups.Remove(session);
                session.Send(Session.Ack(Code.SN_Final));
            }
            return string.Format("{0} puts {1} out of the party, {2} stay", group.Characters[session].Name, character.Name, group.Members.Count);
        }

        /// <summary>
        /// The leader turns its party's auto recruit on or off: it reads the answer with the new
        /// state; one who leads no party is refused.
        /// </summary>
        private string QA_AutomaticRecruit(Session session, Reader reader)
        {
            bool recruit;
            reader.Read(out recruit);
            Group group = groupOf(session);
            if (null == group || group.Leader != session)
            {
                return session.Refuse(Code.QA_AutomaticRecruit, World.ErrorUnknown, (null == session.Character ? "nobody" : session.Character.Name) + " leads no party");
            }
            group.Recruit = recruit;
            Writer writer = Session.Ack(Code.QA_AutomaticRecruit);
            writer.Write(recruit);
            session.Send(writer);
            return string.Format("{0} turns its party's auto recruit {1}", session.Character.Name, recruit ? "on" : "off");
        }

        /// <summary>
        /// The parties of the world that recruit and have room, for one in no party.
        /// </summary>
        private List<Group> recruiting(Session session, ushort world)
        {
            List<Group> found = new List<Group>();
            foreach (Group group in groups.Values)
            {
                if (null == groupOf(session) && group.Recruit && group.Members.Count < PartyMax && !found.Contains(group) && null != group.Leader.Character && group.Leader.Character.World == world)
                {
                    found.Add(group);
                }
            }
            return found;
        }

        /// <summary>
        /// The party popup's auto join asks for the world's parties (NWorld.SN_ReadPartyListGroup's
        /// World type): their count, the asker's auto join, then its own number, handle and name, which
        /// the chat's "a party can be joined" row carries.
        /// </summary>
        private string QA_ReadPartyListGroup(Session session, Reader reader)
        {
            ushort type, index;
            bool autoJoin;
            reader.Read(out type);
            reader.Read(out index);
            reader.Read(out autoJoin);
            Character character = session.Character;
            if (null != character && ListWorldGroup == type)
            {
                return readGroupList(session, index);
            }
            if (null == character || ListWorld != type)
            {
                return session.Refuse(WorldCode.SN_ReadPartyListGroup, World.ErrorUnknown, "no party list of type " + type);
            }
            if (autoJoin)
            {
                autoJoins.Add(session);
            }
            else
            {
                autoJoins.Remove(session);
            }
            int count = recruiting(session, index).Count;
            Writer writer = Session.Ack(WorldCode.SN_ReadPartyListGroup);
            writer.Write(type);
            writer.Write((ushort)count);
            writer.Write(autoJoin);
            writer.Write((ulong)character.No);
            writer.Write(character.Handle);
            writer.Write(character.Name);
            session.Send(writer);
            return string.Format("{0} finds {1} recruiting part{2} in world {3}, auto join {4}", character.Name, count, 1 == count ? "y" : "ies", index, autoJoin ? "on" : "off");
        }

        /// <summary>
        /// Auto join on takes one in no party into a recruiting party of its world: it reads the
        /// answer (auto join, its own recruit) and SN_AutoParty (the leader's handle and the members),
        /// the members SN_Guest with it.
        /// </summary>
        private string QA_AutomaticJoin(Session session, Reader reader)
        {
            bool join;
            reader.Read(out join);
            if (null == session.Character)
            {
                return session.Refuse(Code.QA_AutomaticJoin, World.ErrorUnknown, "no character in the field");
            }
            List<Group> found = join ? recruiting(session, session.Character.World) : new List<Group>();
            if (join && 0 == found.Count)
            {
                autoJoins.Add(session);
            }
            else
            {
                autoJoins.Remove(session);
            }
            Writer answer = Session.Ack(Code.QA_AutomaticJoin);
            answer.Write(join);
            answer.Write(false);
            session.Send(answer);
            if (0 == found.Count)
            {
                return string.Format("{0} turns auto join {1}, no party recruits", session.Character.Name, join ? "on" : "off");
            }
            Group group = found[0];
            foreach (Session member in group.Members)
            {
                Writer guest = new Writer(Code.SN_Guest);
                writePartner(guest, session, server.World);
                member.Send(guest);
            }
            group.Members.Add(session);
            group.Characters[session] = session.Character;
            groups[session] = group;
            Writer writer = new Writer(Code.SN_AutoParty);
            writer.Write(group.Leader.Character.Handle);
            writer.Write((ushort)group.Members.Count);
            foreach (Session member in group.Members)
            {
                writePartner(writer, member, server.World);
            }
            session.Send(writer);
            return string.Format("{0} joins {1}'s recruiting party of {2}", session.Character.Name, group.Leader.Character.Name, group.Members.Count);
        }

        /// <summary>
        /// The road map's party tab (the WorldGroup type): the recruiting parties of the group's worlds
        /// (the WorldGroup sheet's World[i] codes), each its world, leader, level, size and the most.
        /// </summary>
        private string readGroupList(Session session, ushort groupIndex)
        {
            Dictionary<string, string> groupRow = Sheet.Read("WorldGroup").Find(row => row["Index"] == groupIndex.ToString());
            List<Group> found = new List<Group>();
            foreach (Dictionary<string, string> world in Sheet.Read("World"))
            {
                if (null != groupRow && groupRow.ContainsValue(world["Code"]))
                {
                    found.AddRange(recruiting(session, ushort.Parse(world["Index"])));
                }
            }
            Writer writer = Session.Ack(WorldCode.SN_ReadPartyListGroup);
            writer.Write(ListWorldGroup);
            writer.Write((ushort)found.Count);
            foreach (Group group in found)
            {
                Character leader = group.Leader.Character;
                writer.Write(leader.World);
                writer.Write((ulong)leader.No);
                writer.Write(leader.Name);
                writer.Write((int)leader.Level);
                writer.Write(group.Members.Count);
                writer.Write(PartyMax);
                writer.Write(false);
            }
            session.Send(writer);
            return string.Format("{0} finds {1} recruiting part{2} in world group {3}", session.Character.Name, found.Count, 1 == found.Count ? "y" : "ies", groupIndex);
        }
    }
}
