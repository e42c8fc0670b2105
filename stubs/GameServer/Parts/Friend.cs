// Stands in for the game server's friends (the friend codes of Logic.NProtocol.NState.NRun.NUser): a
// character asks another that plays on this server to be friends, the one asked accepts or refuses,
// either may delete the other; friends are kept while the server runs, and each lists the other,
// online with its channel while it plays; a character follows a friend (or its party's leader) in its
// channel to where it stands, once a day; the road map's friend tab reads where each friend who plays stands; the
// friends who play are told when a character enters the game, moves to another world or channel, and
// when it leaves.
using System.Collections.Generic;
using Swift.Infra.Network.Packet;
using Code = Logic.NProtocol.NCode.Game.User;

namespace GameServer.Parts
{
    public class Friend : IPart
    {
        /// <summary>
        /// Refusals of a request, shown by the client as the language row of the code.
        /// </summary>
        public const uint ErrorFriendSelf = 0x10037011u;
        public const uint ErrorAlreadyFriend = 0x10037012u;
        public const uint ErrorNoFollowLeft = 0x10037013u;
        /// <summary>
        /// The friend follows a character has a day.
        /// </summary>
        public const int FollowsADay = 1;
        /// <summary>
        /// The follow's type for the party leader follow (NUserListPopup.ConfirmFriendFollow).
        /// </summary>
        public const uint PartyLeaderFollow = 1u;
        /// <summary>
        /// The client's own code for deleting one that is no friend (Friend_NotExist).
        /// </summary>
        public const uint ErrorNotExistFriend = 0x10033080u;

        private Server server;
        // The friends of each character, and the characters that asked each one.
        private readonly Dictionary<Character, List<Character>> friends = new Dictionary<Character, List<Character>>();
        private readonly Dictionary<Character, List<Character>> requests = new Dictionary<Character, List<Character>>();
        // The friend follows each character used, and on which day.
        private readonly Dictionary<Character, KeyValuePair<System.DateTime, int>> follows = new Dictionary<Character, KeyValuePair<System.DateTime, int>>();
        // The character each session plays in the field, and the world its friends last heard of.
        private readonly Dictionary<Session, KeyValuePair<Character, ushort>> present = new Dictionary<Session, KeyValuePair<Character, ushort>>();
        // The characters that left their session for another channel (a ticket), not the game.
        private readonly HashSet<Character> moving = new HashSet<Character>();

        public void Register(Server server)
        {
            this.server = server;
            server.Game(Code.QA_FriendRequest, QA_FriendRequest);
            server.Game(Code.QA_FriendAccept, QA_FriendAccept);
            server.Game(Code.QA_FriendRefuse, QA_FriendRefuse);
            server.Game(Code.CN_FriendMiniView, CN_FriendMiniView);
            server.Game(Code.QA_FriendDelete, QA_FriendDelete);
            server.Game(Code.QA_OpenFriendFollow, QA_OpenFriendFollow);
            server.Game(Code.QA_FriendFollow, QA_FriendFollow);
            server.Game(Code.QA_ReadFriendsLocation, QA_ReadFriendsLocation);
            server.OnAfter(after);
            server.OnJoinField(enter);
            server.OnClose(session =>
            {
                string text = gone(session);
                if (null != text)
                {
                    System.Console.WriteLine(string.Format("{0} {1} {2}", session.Kind, session.Peer, text));
                }
            });
        }

        /// <summary>
        /// A character who enters the field is online to its friends who play, each told as show
        /// writes it (SN_FriendOnline); one back from another channel is told by its world's sync.
        /// </summary>
        private void enter(Session session)
        {
            Character character = session.Character;
            List<Session> told = tell(character);
            if (moving.Contains(character) || 0 == listOf(friends, character).Count)
            {
                return;
            }
            foreach (Session to in told)
            {
                show(to, character);
            }
            System.Console.WriteLine(string.Format("{0} {1} SN_FriendOnline: {2} enters the game, told {3} friend(s)", session.Kind, session.Peer, character.Name, told.Count));
        }

        /// <summary>
        /// A world's sync after a warp or a channel move tells the friends who play
        /// SN_FriendChangeWorld (number, channel, name, job, level, world, logout time, elite tickets
        /// left); back in the lobby the character has left the game.
        /// </summary>
        private string after(Session session, uint code)
        {
            if (Logic.NProtocol.NCode.Game.Join.QA_ReturnLobby == code)
            {
                return gone(session);
            }
            Character character = session.Character;
            if (Logic.NProtocol.NCode.Game.World.CN_Sync != code || null == character)
            {
                return null;
            }
            KeyValuePair<Character, ushort> was;
            bool changed = present.TryGetValue(session, out was) ? was.Key == character && was.Value != character.World : moving.Remove(character);
            present[session] = new KeyValuePair<Character, ushort>(character, character.World);
            if (!changed)
            {
                return null;
            }
            List<Session> told = tell(character);
            if (0 == listOf(friends, character).Count)
            {
                return null;
            }
            foreach (Session to in told)
            {
                Writer writer = new Writer(Code.SN_FriendChangeWorld);
                writer.Write((ulong)character.No);
                writer.Write(session.Channel.ChannelIndex);
                writer.Write(character.Name);
                writer.Write(character.Job);
                writer.Write(character.Level);
                writer.Write((int)character.World);
                writer.Write(session.Account.LastLogoutTime);
                writer.Write(server.Part<Elite>().TicketsLeft(character));
                to.Send(writer);
            }
            return string.Format("SN_FriendChangeWorld: {0} is in world {1} of channel {2}, told {3} friend(s)", character.Name, character.World, session.Channel.ChannelIndex, told.Count);
        }

        /// <summary>
        /// The friends who play are told SN_FriendOffline (the number) when the character leaves the
        /// game; a move to another channel is no leave.
        /// </summary>
        private string gone(Session session)
        {
            KeyValuePair<Character, ushort> was;
            if (!present.TryGetValue(session, out was))
            {
                return null;
            }
            present.Remove(session);
            if (new List<World.Ticket>(server.World.TicketTree.Values).Exists(ticket => ticket.Character == was.Key))
            {
                moving.Add(was.Key);
                return null;
            }
            List<Session> told = tell(was.Key);
            if (0 == listOf(friends, was.Key).Count)
            {
                return null;
            }
            foreach (Session to in told)
            {
                Writer writer = new Writer(Code.SN_FriendOffline);
                writer.Write((ulong)was.Key.No);
                to.Send(writer);
            }
            return string.Format("SN_FriendOffline: {0} leaves the game, told {1} friend(s)", was.Key.Name, told.Count);
        }

        private List<Session> tell(Character character)
        {
            return listOf(friends, character).ConvertAll(friend => playing(friend.No)).FindAll(to => null != to);
        }

        private static List<Character> listOf(Dictionary<Character, List<Character>> tree, Character character)
        {
            List<Character> list;
            if (!tree.TryGetValue(character, out list))
            {
                list = new List<Character>();
                tree.Add(character, list);
            }
            return list;
        }

        /// <summary>
        /// Whether the two are friends (the user search asks).
        /// </summary>
        public bool AreFriends(Character one, Character other)
        {
            return listOf(friends, one).Contains(other);
        }

        private Session playing(long charNo)
        {
            return server.Sessions(EKind.Game).Find(other => null != other.Character && other.Character.No == charNo);
        }

        /// <summary>
        /// The asker reads the answer (the name asked), the one asked SN_FriendRequest: the asker's
        /// number, handle and name. Asking oneself, or a friend, is refused.
        /// </summary>
        private string QA_FriendRequest(Session session, Reader reader)
        {
            ulong charNo;
            reader.Read(out charNo);
            Character asker = session.Character;
            if (null == asker)
            {
                return session.Refuse(Code.QA_FriendRequest, World.ErrorUnknown, "no character in the field");
            }
            if ((ulong)asker.No == charNo)
            {
                return session.Refuse(Code.QA_FriendRequest, ErrorFriendSelf, asker.Name + " asks itself");
            }
            Session asked = playing((long)charNo);
            if (null == asked)
            {
                return session.Refuse(Code.QA_FriendRequest, World.ErrorUnknown, "character " + charNo + " plays nowhere");
            }
            if (listOf(friends, asker).Contains(asked.Character))
            {
                return session.Refuse(Code.QA_FriendRequest, ErrorAlreadyFriend, asked.Character.Name + " is a friend of " + asker.Name);
            }
            List<Character> askers = listOf(requests, asked.Character);
            if (!askers.Contains(asker))
            {
                askers.Add(asker);
            }
            Writer answer = Session.Ack(Code.QA_FriendRequest);
            answer.Write(asked.Character.Name);
            session.Send(answer);
            Writer writer = new Writer(Code.SN_FriendRequest);
            writer.Write((ulong)asker.No);
            writer.Write(asker.Handle);
            writer.Write(asker.Name);
            asked.Send(writer);
            return string.Format("{0} asks {1} to be friends", asker.Name, asked.Character.Name);
        }

        /// <summary>
        /// Each of the two reads SN_Friend with the other's number (a new friend), then the other as
        /// the friend list shows it.
        /// </summary>
        private string QA_FriendAccept(Session session, Reader reader)
        {
            ulong requesterCharNo;
            reader.Read(out requesterCharNo);
            Character accepter = session.Character;
            Character asker = null == accepter ? null : listOf(requests, accepter).Find(each => (ulong)each.No == requesterCharNo);
            if (null == asker)
            {
                return session.Refuse(Code.QA_FriendAccept, World.ErrorUnknown, "no request from " + requesterCharNo);
            }
            listOf(requests, accepter).Remove(asker);
            listOf(friends, accepter).Add(asker);
            listOf(friends, asker).Add(accepter);
            session.Send(Session.Ack(Code.QA_FriendAccept));
            foreach (Character[] pair in new[] { new[] { accepter, asker }, new[] { asker, accepter } })
            {
                Session to = playing(pair[0].No);
                if (null == to)
                {
                    continue;
                }
                Writer writer = new Writer(Code.SN_Friend);
                writer.Write(true);
                writer.Write((ulong)pair[1].No);
                to.Send(writer);
                show(to, pair[1]);
            }
            return string.Format("{0} and {1} are friends", accepter.Name, asker.Name);
        }

        /// <summary>
        /// The asker reads SN_FriendRefuse with the name of the one who refused.
        /// </summary>
        private string QA_FriendRefuse(Session session, Reader reader)
        {
            ulong requesterCharNo;
            reader.Read(out requesterCharNo);
            Character refuser = session.Character;
            Character asker = null == refuser ? null : listOf(requests, refuser).Find(each => (ulong)each.No == requesterCharNo);
            if (null == asker)
            {
                return session.Refuse(Code.QA_FriendRefuse, World.ErrorUnknown, "no request from " + requesterCharNo);
            }
            listOf(requests, refuser).Remove(asker);
            Session to = playing(asker.No);
            if (null != to)
            {
                Writer writer = new Writer(Code.SN_FriendRefuse);
                writer.Write(refuser.Name);
                to.Send(writer);
            }
            return string.Format("{0} refuses {1}", refuser.Name, asker.Name);
        }

        /// <summary>
        /// The two are friends no more: each that plays reads SN_FriendDelete (the deleter's number,
        /// then the friend's). One that is no friend is refused with the client's code for it.
        /// </summary>
        private string QA_FriendDelete(Session session, Reader reader)
        {
            ulong charNo;
            reader.Read(out charNo);
            Character deleter = session.Character;
            Character friend = null == deleter ? null : listOf(friends, deleter).Find(each => (ulong)each.No == charNo);
            if (null == friend)
            {
                return session.Refuse(Code.QA_FriendDelete, ErrorNotExistFriend, "character " + charNo + " is no friend");
            }
            listOf(friends, deleter).Remove(friend);
            listOf(friends, friend).Remove(deleter);
            session.Send(Session.Ack(Code.QA_FriendDelete));
            foreach (Session to in new[] { session, playing(friend.No) })
            {
                if (null == to)
                {
                    continue;
                }
                Writer writer = new Writer(Code.SN_FriendDelete);
                writer.Write((ulong)deleter.No);
                writer.Write((ulong)friend.No);
                to.Send(writer);
            }
            return string.Format("{0} and {1} are friends no more", deleter.Name, friend.Name);
        }

        /// <summary>
        /// The friend list asks for its friends: each as show writes it.
        /// </summary>
        private string CN_FriendMiniView(Session session, Reader reader)
        {
            if (null == session.Character)
            {
                return "no character in the field";
            }
            List<Character> list = listOf(friends, session.Character);
            foreach (Character friend in list)
            {
                show(session, friend);
            }
            return string.Format("{0} lists {1} friends", session.Character.Name, list.Count);
        }

        /// <summary>
        /// A friend that plays as SN_FriendOnline reads it (its channel's infra index, then its
        /// number, channel, name, job, level, world, its account's logout time and its elite tickets left),
        /// one that does not as SN_FriendMiniView (an Ack, then the same without the infra index).
        /// </summary>
        private void show(Session to, Character friend)
        {
            Session friendSession = playing(friend.No);
            Writer writer;
            if (null != friendSession)
            {
                writer = new Writer(Code.SN_FriendOnline);
                writer.Write(false);
                writer.Write(friendSession.Channel.InfraIndex);
            }
            else
            {
                writer = Session.Ack(Code.SN_FriendMiniView);
            }
            writer.Write((ulong)friend.No);
            writer.Write(null == friendSession ? (ushort)0 : friendSession.Channel.ChannelIndex);
            writer.Write(friend.Name);
            writer.Write(friend.Job);
            writer.Write(friend.Level);
            writer.Write((int)friend.World);
            Account account = new List<Account>(server.World.AccountTree.Values).Find(each => each.CharacterList.Contains(friend));
            writer.Write(null == account ? System.DateTime.MinValue : account.LastLogoutTime);
            writer.Write(server.Part<Elite>().TicketsLeft(friend));
            to.Send(writer);
        }

        private int followsLeft(Character character)
        {
            KeyValuePair<System.DateTime, int> used;
            return follows.TryGetValue(character, out used) && used.Key == System.DateTime.Today ? FollowsADay - used.Value : FollowsADay;
        }

        /// <summary>
        /// The follows left today and the minutes until they are given anew.
        /// </summary>
        private string QA_OpenFriendFollow(Session session, Reader reader)
        {
            Character character = session.Character;
            if (null == character)
            {
                return session.Refuse(Code.QA_OpenFriendFollow, World.ErrorUnknown, "no character in the field");
            }
            Writer writer = Session.Ack(Code.QA_OpenFriendFollow);
            writer.Write(followsLeft(character));
            writer.Write((int)(System.DateTime.Today.AddDays(1) - System.DateTime.Now).TotalMinutes);
            session.Send(writer);
            return string.Format("{0} has {1} friend follow(s) left", character.Name, followsLeft(character));
        }

        /// <summary>
        /// Takes the follower to where its friend stands in the same channel (NWorld.SN_WarpPosition:
        /// its direction, place, terrain and world), then answers that it moved in its channel. A
        /// friend playing nowhere, or in another channel, or no follow left today is refused.
        /// </summary>
        private string QA_FriendFollow(Session session, Reader reader)
        {
            ulong friendNo;
            uint type;
            reader.Read(out friendNo);
            reader.Read(out type);
            Character character = session.Character;
            Session friend = playing((long)friendNo);
            // The party leader follow (type 1) follows the leader of the follower's party, a friend or not.
            bool followable = null != friend && (PartyLeaderFollow == type ? server.Part<Party>().LeaderOf(session) == friend : listOf(friends, character).Contains(friend.Character));
            if (null == character || null == friend || !friend.Character.InField || !followable || friend.Channel != session.Channel)
            {
                return session.Refuse(Code.QA_FriendFollow, World.ErrorUnknown, (PartyLeaderFollow == type ? "no party leader " : "no friend ") + friendNo + " in the channel");
            }
            if (followsLeft(character) <= 0)
            {
                return session.Refuse(Code.QA_FriendFollow, ErrorNoFollowLeft, character.Name + " has no friend follow left today");
            }
            follows[character] = new KeyValuePair<System.DateTime, int>(System.DateTime.Today, FollowsADay - followsLeft(character) + 1);
            Character to = friend.Character;
            character.Terrain = to.Terrain;
            character.PositionX = to.PositionX;
            character.TerrainOffset = to.PositionX;
            character.DirectionX = to.DirectionX;
            character.Moving = false;
            Writer warp = new Writer(Logic.NProtocol.NCode.Game.World.SN_WarpPosition);
            warp.Write(to.DirectionX);
            warp.Write(to.PositionX);
            warp.Write(to.Terrain);
            warp.Write(to.World);
            session.Send(warp);
            Writer writer = Session.Ack(Code.QA_FriendFollow);
            writer.Write(false);
            session.Send(writer);
            return string.Format("{0} follows {1} to {2} on terrain {3} of world {4}, {5} follow(s) left", character.Name, to.Name, to.PositionX, to.Terrain, to.World, followsLeft(character));
        }

        /// <summary>
        /// The road map's friend tab: the bare answer (a simple ack to the client), then
        /// SN_ReadLocation with the friends who play, each as
        /// Logic.NFeature.LocationView reads it (number, name, level, world).
        /// </summary>
        private string QA_ReadFriendsLocation(Session session, Reader reader)
        {
            if (null == session.Character)
            {
                return session.Refuse(Code.QA_ReadFriendsLocation, World.ErrorUnknown, "no character in the field");
            }
            List<Character> found = listOf(friends, session.Character).FindAll(friend => null != playing(friend.No));
            session.Send(Session.Ack(Code.QA_ReadFriendsLocation));
            Writer writer = Session.Ack(Code.SN_ReadLocation);
            writer.Write((ushort)found.Count);
            foreach (Character friend in found)
            {
                writer.Write((ulong)friend.No);
                writer.Write(friend.Name);
                writer.Write((int)friend.Level);
                writer.Write(friend.World);
            }
            session.Send(writer);
            return string.Format("{0} finds {1} friend(s) playing{2}", session.Character.Name, found.Count, string.Concat(found.ConvertAll(friend => ", " + friend.Name + " in world " + friend.World)));
        }
    }
}
