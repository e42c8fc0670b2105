// Stands in for the game server's user search (the nickname search of Logic.NProtocol.NState.NRun.NUser):
// a character of the world found by its name is shown to the asker with its look, guild, worn items
// and the invitations it takes from the asker; a name nobody has is refused.
using Swift.Infra.Network.Packet;
using Code = Logic.NProtocol.NCode.Game.User;

namespace GameServer.Parts
{
    public class UserSearch : IPart
    {
        private Server server;

        public void Register(Server server)
        {
            this.server = server;
            server.Game(Code.QA_NickNameSearch, QA_NickNameSearch);
        }

        /// <summary>
        /// The one found as NUser.SN_NickNameSearchCharView (its number, handle, view) and
        /// SN_NickNameSearchSuitView (its worn items, no pets) read it, then the answer. A party
        /// invitation is taken by one playing in no party, a friend request by one not yet a friend,
        /// a guild invitation by one in no guild from one in a guild; never from oneself.
        /// </summary>
        private string QA_NickNameSearch(Session session, Reader reader)
        {
            string name;
            reader.Read(out name);
            Character asker = session.Character;
            Character found = server.World.SearchCharacter(name);
            if (null == asker || null == found)
            {
                return session.Refuse(Code.QA_NickNameSearch, World.ErrorUnknown, "nobody is named " + name);
            }
            Session playing = server.Sessions(EKind.Game).Find(other => other.Character == found && found.InField);
            bool other = found != asker;
            string guildName = server.Part<Guild>().NameOf(found);
            bool inviteParty = other && null != playing && false == server.Part<Party>().InParty(playing);
            bool inviteGuild = other && string.Empty == guildName && string.Empty != server.Part<Guild>().NameOf(asker);
            bool requestFriend = other && false == server.Part<Friend>().AreFriends(asker, found);

            Writer view = new Writer(Code.SN_NickNameSearchCharView);
            view.Write((ulong)found.No);
            view.Write(null != playing ? found.Handle : 0u);
            Ranking.WriteView(view, found, guildName, inviteParty, inviteGuild, requestFriend);
            session.Send(view);
            Writer suit = new Writer(Code.SN_NickNameSearchSuitView);
            suit.Write((ulong)found.No);
            suit.Write(found.Suit.Count);
            foreach (Item item in found.Suit)
            {
                suit.Write((int)item.Index);
            }
            suit.Write(0);
            session.Send(suit);
            session.Send(Session.Ack(Code.QA_NickNameSearch));
            return string.Format("{0} finds {1} (level {2}, {3}){4}{5}{6}", asker.Name, found.Name, found.Level, null != playing ? "playing" : "away",
                inviteParty ? ", party invitation" : string.Empty, inviteGuild ? ", guild invitation" : string.Empty, requestFriend ? ", friend request" : string.Empty);
        }
    }
}
