// Stands in for the game server's join part (Logic.NProtocol.NState.NRun.NJoin): the lobby join with
// a ticket of the login server, the character list and its changes, and the way into the field;
// each answer in the order that Away.GameJoining, QA_ReturnLobby.Joining and the NJoin handlers read.
using System;
using System.Collections.Generic;
using Swift.Infra.Network.Packet;
using Code = Logic.NProtocol.NCode.Game.Join;
using Lobby = Logic.NConfig.NLogic.TLobby;

namespace GameServer.Parts
{
    public class Join : IPart
    {
        private Server server;
        private World world;

        private static Lobby lobby
        {
            get { return Logic.NConfig.Static.NLogic.Lobby; }
        }

        public void Register(Server server)
        {
            this.server = server;
            world = server.World;
            server.Game(Code.CN_JoinLobby, CN_JoinLobby);
            server.Game(Code.CN_Activate, CN_Activate);
            server.Game(Code.QA_ReturnLobby, QA_ReturnLobby);
            server.Game(Code.QA_CreateCharacter, QA_CreateCharacter);
            server.Game(Code.QA_DeleteCharacter, QA_DeleteCharacter);
            server.Game(Code.QA_CancelDeleteCharacter, QA_CancelDeleteCharacter);
            server.Game(Code.QA_ChangeCharacterName, QA_ChangeCharacterName);
            server.Game(Code.QA_BuyCharacterSlot, QA_BuyCharacterSlot);
            server.OnClose(leave);
        }

        private void leave(Session session)
        {
            if (null != session.Channel)
            {
                session.Channel.Connection--;
            }
            if (null != session.Account)
            {
                session.Account.LastLogoutTime = DateTime.Now;
            }
        }

        /// <summary>
        /// A character as Logic.NFeature.NProperty.Player.DeserializeView and Suit.DeserializeView
        /// read it. It has no guild, and the stand-in keeps no battle status for it.
        /// </summary>
        public static void WriteView(Writer writer, Character character)
        {
            writer.Write(character.Name);
            writer.Write(character.Job);
            writer.Write(character.Level);
            writer.Write(character.Gender);
            writer.Write(character.CreateTime);
            writer.Write(character.Body);
            writer.Write(character.Ear);
            writer.Write(character.Face);
            writer.Write(character.Hair);
            writer.Write(character.HairColor);
            writer.Write(character.LensColor);
            writer.Write((ushort)0);          // name tag
            writer.Write((ushort)0);          // extra indexes
            writer.Write((ushort)0);
            writer.Write(0);                  // guild mark, position, name
            writer.Write((short)0);
            writer.Write(string.Empty);
            for (int i = 0; i < 6; i++)
            {
                writer.Write(0);              // extra values
            }
            writer.Write(character.LastLoginTime);
            writer.Write(character.World);
            writer.Write(0);                  // simple status: combat, health, mana
            writer.Write(0);
            writer.Write(0);
            writer.Write((ushort)character.Suit.Count);
            foreach (Item item in character.Suit)
            {
                writer.Write(item.Index);
            }
        }

        /// <summary>
        /// The lobby: the account, its slots and characters (Account.DeserializeCharacterList), then
        /// its count limits, time records and limiters, of which the stand-in keeps none.
        /// </summary>
        private void sendLobby(Session session)
        {
            Account account = session.Account;
            Writer writer = Session.Ack(Code.SN_JoinLobby);
            writer.Write(DateTime.Now);
            writer.Write(account.Cash);
            writer.Write(account.LastLoginTime);
            writer.Write(account.LastLogoutTime);
            writer.Write(account.SlotCount);
            writer.Write(account.CharacterList.Count);
            foreach (Character character in account.CharacterList)
            {
                writer.Write(character.Handle);
                WriteView(writer, character);
                writer.Write(character.CreateTime);
                writer.Write(character.No);
                writer.Write(character.Leaving);
                writer.Write(character.LeaveTime);
            }
            writer.Write(0);                  // count limits
            writer.Write((byte)0);            // time records
            writer.Write(0);                  // account limiters
            session.Send(writer);
        }

        /// <summary>
        /// The join of the game server with the ticket that the login server's away answer gave.
        /// </summary>
        private string CN_JoinLobby(Session session, Reader reader)
        {
            ushort version;
            uint handleKey, handleFrame;
            int otp;
            ushort locationInfraIndex;
            reader.Read(out version);
            reader.Read(out handleKey);
            reader.Read(out handleFrame);
            reader.Read(out otp);
            reader.Read(out locationInfraIndex);
            string deviceInfo = reader.ReadString();
            int branch = reader.ReadInt();

            World.Ticket ticket;
            if (false == world.TicketTree.TryGetValue(handleKey, out ticket) || ticket.HandleFrame != handleFrame || ticket.Otp != otp)
            {
                return session.Refuse(Code.SN_JoinLobby, World.ErrorUnknown, "no such ticket");
            }
            if (ticket.Channel.Connection >= ticket.Channel.MaxConnection)
            {
                return session.Refuse(Code.SN_JoinLobby, World.ErrorUnknown, "channel full");
            }
            world.TicketTree.Remove(handleKey);
            session.Version = version;
            session.Account = ticket.Account;
            session.Channel = ticket.Channel;
            session.Channel.Connection++;
            // The contents that the game server serves (Entity.OnContentsVersion), before the lobby or field.
            Writer contents = new Writer(Logic.NProtocol.NCode.Game.Join.SN_ContentsVersion);
            world.Contents.ForEach(content => contents.Write(content));
            session.Send(contents);
            if (null != ticket.Character)
            {
                // A channel move: the character plays on in the new channel, as if selected again.
                return server.Part<Field>().joinField(session, ticket.Character.No, Code.QA_SelectCharacter);
            }
            sendLobby(session);
            session.Account.LastLoginTime = DateTime.Now;
            return string.Format("{0} in the lobby of group {1} channel {2}, {3} characters of {4} slots", session.Account.ID, session.Channel.Group.Index, session.Channel.ChannelIndex, session.Account.CharacterList.Count, session.Account.SlotCount);
        }

        /// <summary>
        /// The client's keep-alive, ten seconds apart; it has no answer.
        /// </summary>
        private string CN_Activate(Session session, Reader reader)
        {
            return (null == session.Character) ? "in the lobby" : session.Character.Name + " in the field";
        }

        private string QA_ReturnLobby(Session session, Reader reader)
        {
            if (null == session.Account)
            {
                return session.Refuse(Code.SN_JoinLobby, World.ErrorUnknown, "not joined");
            }
            Field.Leave(server, session);
            sendLobby(session);
            return session.Account.ID + " back in the lobby";
        }

        private Character own(Session session, long charNo)
        {
            return (null == session.Account) ? null : session.Account.CharacterList.Find(c => c.No == charNo);
        }

        private string nameRefusal(string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                return "no name";
            }
            if (name.Length < lobby.MinCharacterNameLength || name.Length > lobby.MaxCharacterNameLength)
            {
                return "name length " + name.Length;
            }
            return null;
        }

        private string QA_CreateCharacter(Session session, Reader reader)
        {
            Character character = new Character();
            ushort cloth, top, bottom, shoes;
            reader.Read(out character.Job);
            reader.Read(out character.Gender);
            character.Name = reader.ReadString();
            reader.Read(out character.Body);
            reader.Read(out cloth);
            reader.Read(out character.Face);
            reader.Read(out character.Hair);
            reader.Read(out character.HairColor);
            reader.Read(out top);
            reader.Read(out bottom);
            reader.Read(out shoes);
            reader.Read(out character.LensColor);
            reader.Read(out character.Ear);
            int option = reader.ReadInt();

            if (null == session.Account)
            {
                return session.Refuse(Code.QA_CreateCharacter, World.ErrorUnknown, "not joined");
            }
            if (session.Account.CharacterList.Count >= session.Account.SlotCount)
            {
                return session.Refuse(Code.QA_CreateCharacter, World.ErrorUnknown, "no free slot");
            }
            string why = nameRefusal(character.Name);
            if (null != why)
            {
                return session.Refuse(Code.QA_CreateCharacter, World.ErrorUnknown, why);
            }
            if (null != world.SearchCharacter(character.Name))
            {
                return session.Refuse(Code.QA_CreateCharacter, World.ErrorExistNickName, character.Name + " is taken");
            }
            foreach (ushort index in new ushort[] { suite(cloth), suite(top), suite(bottom), shoes })
            {
                if (0 != index)
                {
                    Item item = new Item();
                    item.No = world.NewItemNo();
                    item.Index = index;
                    item.Kind = Item.EKind.Equip;
                    character.Suit.Add(item);
                }
            }
            character.No = world.NewNo();
            character.Handle = world.NewHandle();
            character.Level = 1;
            character.World = world.StartWorld;
            character.Terrain = world.StartTerrain;
            character.Health = world.StartHealth;
            character.Mana = world.StartMana;
            character.Stamina = world.StartStamina;
            character.CreateTime = DateTime.Now;
            Items.Start(world, character);
            session.Account.CharacterList.Add(character);

            Writer writer = Session.Ack(Code.QA_CreateCharacter);
            writer.Write(character.Handle);
            WriteView(writer, character);
            writer.Write(character.CreateTime);
            writer.Write(character.No);
            session.Send(writer);
            return string.Format("{0} (no {1}, job {2}) in slot {3} of {4}, wearing cloth {5}: {6}", character.Name, character.No, character.Job, session.Account.CharacterList.Count, session.Account.SlotCount, cloth, string.Join(" ", character.Suit.ConvertAll(item => item.Index)));
        }

        /// <summary>
        /// The item of the Cloth sheet's row of that index (the create request's cloth, top or
        /// bottom), or none.
        /// </summary>
        private static ushort suite(ushort cloth)
        {
            Dictionary<string, string> row = Sheet.Read("Cloth").Find(each => each["Index"] == cloth.ToString());
            foreach (Items.Row item in Items.RowTree.Values)
            {
                if (null != row && item.Code == row["Suite[0].Item"])
                {
                    return item.Index;
                }
            }
            return 0;
        }

        /// <summary>
        /// A character under the direct-delete level goes at once; another waits out the grace
        /// period (Logic.NConfig's lobby rules).
        /// </summary>
        private string QA_DeleteCharacter(Session session, Reader reader)
        {
            long charNo = reader.ReadLong();
            Character character = own(session, charNo);
            if (null == character)
            {
                return session.Refuse(Code.QA_DeleteCharacter, World.ErrorUnknown, "no character " + charNo);
            }
            bool leave = character.Level < lobby.CharacterDirectDeleteLevel;
            if (leave)
            {
                session.Account.CharacterList.Remove(character);
            }
            else
            {
                character.Leaving = true;
                character.LeaveTime = DateTime.Now.AddDays(lobby.CharacterDeleteGracePeriodDay);
            }
            Writer writer = Session.Ack(Code.QA_DeleteCharacter);
            writer.Write(charNo);
            writer.Write(leave);
            session.Send(writer);
            return character.Name + (leave ? " deleted" : " deleted at " + character.LeaveTime);
        }

        private string QA_CancelDeleteCharacter(Session session, Reader reader)
        {
            long charNo = reader.ReadLong();
            Character character = own(session, charNo);
            if (null == character || false == character.Leaving)
            {
                return session.Refuse(Code.QA_CancelDeleteCharacter, World.ErrorUnknown, "no character " + charNo + " waiting to be deleted");
            }
            character.Leaving = false;
            character.LeaveTime = DateTime.MinValue;
            Writer writer = Session.Ack(Code.QA_CancelDeleteCharacter);
            writer.Write(charNo);
            session.Send(writer);
            return character.Name + " kept";
        }

        private string QA_ChangeCharacterName(Session session, Reader reader)
        {
            long charNo = reader.ReadLong();
            string name = reader.ReadString();
            Character character = own(session, charNo);
            if (null == character)
            {
                return session.Refuse(Code.QA_ChangeCharacterName, World.ErrorUnknown, "no character " + charNo);
            }
            string why = nameRefusal(name);
            if (null != why)
            {
                return session.Refuse(Code.QA_ChangeCharacterName, World.ErrorUnknown, why);
            }
            if (null != world.SearchCharacter(name))
            {
                return session.Refuse(Code.QA_ChangeCharacterName, World.ErrorExistNickName, name + " is taken");
            }
            string old = character.Name;
            character.Name = name;
            Writer writer = Session.Ack(Code.QA_ChangeCharacterName);
            writer.Write(charNo);
            writer.Write(name);
            session.Send(writer);
            return old + " is now " + name;
        }

        /// <summary>
        /// One more slot for the slot cost in cash, up to the maximum; the new count and cash follow
        /// the ack (NUser.SN_ChangeCharSlot, NJoin.SN_AdjustCash).
        /// </summary>
        private string QA_BuyCharacterSlot(Session session, Reader reader)
        {
            Account account = session.Account;
            if (null == account)
            {
                return session.Refuse(Code.QA_BuyCharacterSlot, World.ErrorUnknown, "not joined");
            }
            if (account.SlotCount >= lobby.MaxCharacterSlotCount)
            {
                return session.Refuse(Code.QA_BuyCharacterSlot, World.ErrorUnknown, "already " + account.SlotCount + " slots");
            }
            int cost = Logic.NConfig.Static.NService.Cost.Slot;
            if (account.Cash < cost)
            {
                return session.Refuse(Code.QA_BuyCharacterSlot, World.ErrorUnknown, "cash " + account.Cash + " under " + cost);
            }
            account.Cash -= cost;
            account.SlotCount++;
            session.Send(Session.Ack(Code.QA_BuyCharacterSlot));
            Writer slot = new Writer(Logic.NProtocol.NCode.Game.User.SN_ChangeCharSlot);
            slot.Write(account.SlotCount);
            session.Send(slot);
            Writer cash = new Writer(Code.SN_AdjustCash);
            cash.Write(account.Cash);
            session.Send(cash);
            server.Part<User>().ChangeCrystal(session);
            return string.Format("{0} slots, cash {1}", account.SlotCount, account.Cash);
        }
    }
}
