// Stands in for the game server's nickname change (the rename coupon code of
// Logic.NProtocol.NState.NRun.NItem): a coupon of the item sheet's NicknameChange rows, used from
// the bag, gives the character the new name unless the name breaks the lobby's rules or is taken.
using System;
using System.Collections.Generic;
using Swift.Infra.Network.Packet;
using Code = Logic.NProtocol.NCode.Game.Item;

namespace GameServer.Parts
{
    public class Nickname : IPart
    {
        private Server server;
        private readonly HashSet<ushort> coupons = new HashSet<ushort>();

        public Nickname()
        {
            foreach (Dictionary<string, string> row in Sheet.Read("Item"))
            {
                string value;
                if (row.TryGetValue("NicknameChange.Value", out value) && "true" == value)
                {
                    coupons.Add(ushort.Parse(row["Index"]));
                }
            }
        }

        public void Register(Server server)
        {
            this.server = server;
            server.Game(Code.QA_NicknameChange, QA_NicknameChange);
        }

        /// <summary>
        /// The coupon leaves the bag (SN_Transaction), then the ack with the new name and the time
        /// of the change.
        /// </summary>
        private string QA_NicknameChange(Session session, Reader reader)
        {
            ulong itemNo;
            string name;
            reader.Read(out itemNo);
            reader.Read(out name);
            Character character = session.Character;
            Item coupon = (null == character) ? null : Items.Search(character.Bag, itemNo);
            if (null == coupon || false == coupons.Contains(coupon.Index))
            {
                return session.Refuse(Code.QA_NicknameChange, World.ErrorUnknown, "no rename coupon " + itemNo);
            }
            var lobby = Logic.NConfig.Static.NLogic.Lobby;
            if (string.IsNullOrEmpty(name) || name.Length < lobby.MinCharacterNameLength || name.Length > lobby.MaxCharacterNameLength)
            {
                return session.Refuse(Code.QA_NicknameChange, World.ErrorUnknown, "name \"" + name + "\" breaks the rules");
            }
            if (null != server.World.SearchCharacter(name))
            {
                return session.Refuse(Code.QA_NicknameChange, World.ErrorExistNickName, name + " is taken");
            }
            Items.Transaction transaction = new Items.Transaction(character);
            Items.Take(character, coupon, 1, transaction);
            transaction.Send(session);
            string old = character.Name;
            character.Name = name;
            Writer writer = Session.Ack(Code.QA_NicknameChange);
            writer.Write(name);
            writer.Write(DateTime.Now);
            session.Send(writer);
            return string.Format("{0} is now {1}, coupon {2} used", old, name, coupon.Index);
        }
    }
}
