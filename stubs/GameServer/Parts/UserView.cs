// Stands in for the game server's user views (the mini view code of
// Logic.NProtocol.NState.NRun.NUser): another character's profile, sent as the client's
// SN_CharView and SN_SuitView read it.
using System;
using System.Collections.Generic;
using Swift.Infra.Network.Packet;
using Code = Logic.NProtocol.NCode.Game.User;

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
        /// The ack, then the character's number, handle and the rest as Logic.NFeature.View reads it,
        /// then its worn items as SuitView reads them.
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
            Writer view = Session.Ack(Code.SN_CharacterView);
            view.Write(charNo);
            Session playing = server.Sessions(EKind.Game).Find(other => other.Character == character);
            string guildName = server.Part<Guild>().NameOf(character);
            view.Write(character.Handle);
            view.Write(character.Name);
            view.Write(character.Job);
            view.Write(character.Level);
            view.Write(character.Gender);
            view.Write(account.LastLogoutTime);
            foreach (ushort part in new ushort[] { character.Body, character.Ear, character.Face, character.Hair, character.HairColor, character.LensColor, 0, 0, 0 })
            {
                view.Write(part);                  // its look, three reserved
            }
            view.Write(0);                         // league rank
            view.Write((ushort)0);                 // name tag: the default plate
            view.Write(guildName);
            view.Write(0);                         // guild mark
            for (int i = 0; i < 5; i++)
            {
                view.Write(0);                     // quick slots
            }
            view.Write(null != playing ? DateTime.Now : character.LastLoginTime);   // alive time
            view.Write(character.World);           // last world
            view.Write(0);                         // simple status: combat, health, mana
            view.Write(0);
            view.Write(0);
            view.Write(null != playing ? (int)character.World : 0);
            view.Write(false);                     // invite party, guild, friend request
            view.Write(false);
            view.Write(false);
            session.Send(view);

            Writer suit = new Writer(Code.SN_SuitView);
            suit.Write(charNo);
            suit.Write(character.Suit.Count);
            foreach (Item item in character.Suit)
            {
                suit.Write((int)item.Index);
            }
            suit.Write(0);                         // pets
            suit.Write(0);                         // jewel slots
            session.Send(suit);
            return string.Format("{0} views {1}: Lv{2}, {3}, {4} worn item(s), guild \"{5}\"", session.Character.Name, character.Name,
                character.Level, null != playing ? "online" : "offline", character.Suit.Count, guildName);
        }
    }
}
