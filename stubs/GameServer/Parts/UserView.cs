// Stands in for the game server's user views (the mini view code of
// Logic.NProtocol.NState.NRun.NUser): another character's profile, sent as the client's
// SN_CharView and SN_SuitView read it (the search by name is Parts/UserSearch.cs).
using System.Collections.Generic;
using Swift.Infra.Network.Packet;
using Code = Logic.NProtocol.NCode.Game.User;
using EFlag = Logic.NFeature.NProperty.Setup.EFlag.Enum;

namespace GameServer.Parts
{
    public class UserView : IPart
    {
        private Server server;

        public void Register(Server server)
        {
            this.server = server;
            server.Game(Code.QA_UserMiniView, QA_UserMiniView);
        }

        /// <summary>
        /// The ack, then the character's number, handle and the rest as Logic.NFeature.View reads it
        /// (SN_CharView, itself acked), then its worn items as SuitView reads them.
        /// </summary>
        private string QA_UserMiniView(Session session, Reader reader)
        {
            ulong charNo;
            reader.Read(out charNo);
            if (null == session.Character)
            {
                return session.Refuse(Code.QA_UserMiniView, World.ErrorUnknown, "no character in the field");
            }
            Account account = new List<Account>(server.World.AccountTree.Values).Find(each => each.CharacterList.Exists(c => (ulong)c.No == charNo));
            Character character = (null == account) ? null : account.CharacterList.Find(c => (ulong)c.No == charNo);
            if (null == character)
            {
                return session.Refuse(Code.QA_UserMiniView, World.ErrorUnknown, "no character " + charNo);
            }
            session.Send(Session.Ack(Code.QA_UserMiniView));
            session.Send(view(Session.Ack(Code.SN_CharacterView), character));
            session.Send(suit(new Writer(Code.SN_SuitView), character));
            return string.Format("{0} views {1}: {2}", session.Character.Name, character.Name, describe(character));
        }

        private Session playing(Character character)
        {
            return server.Sessions(EKind.Game).Find(other => other.Character == character);
        }

        private string describe(Character character)
        {
            return string.Format("Lv{0}, {1}, {2} worn item(s), guild \"{3}\"", character.Level, null != playing(character) ? "online" : "offline",
                character.Suit.Count, server.Part<Guild>().NameOf(character));
        }

        /// <summary>
        /// The character's number and handle, then Logic.NFeature.View as the ranking writes it,
        /// with the invitations it takes (those its settings do not block, online).
        /// </summary>
        private Writer view(Writer view, Character character)
        {
            bool online = null != playing(character);
            view.Write((ulong)character.No);
            view.Write(character.Handle);
            Ranking.WriteView(view, character, server.Part<Guild>().NameOf(character), online && !blocked(character, EFlag.BlockPartyRequest),
                online && !blocked(character, EFlag.BlockGuildRequest), online && !blocked(character, EFlag.BlockFriendRequest));
            return view;
        }

        private static bool blocked(Character character, EFlag flag)
        {
            bool value;
            return character.Setup.TryGetValue((int)flag, out value) && value;
        }

        private static Writer suit(Writer suit, Character character)
        {
            suit.Write((ulong)character.No);
            suit.Write(character.Suit.Count);
            foreach (Item item in character.Suit)
            {
                suit.Write((int)item.Index);
            }
            suit.Write(0);                         // pets
            suit.Write(0);                         // jewel slots (which the search's suit view does not read)
            return suit;
        }
    }
}
