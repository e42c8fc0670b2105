// Stands in for the game server's jewel deck (the jewel requests of Logic.NProtocol.NState.NRun.NItem):
// each character's deck of pages of three slots, a bag jewel (an item row with a jewel color) put
// into an empty slot of an open page.
using System.Collections.Generic;
using Swift.Infra.Network.Packet;
using Code = Logic.NProtocol.NCode.Game.Item;

namespace GameServer.Parts
{
    public class Jewel : IPart
    {
        // The pages a deck has at first and the slots of a page (the client's Jewel settings).
        private static readonly int pageCount = Logic.NConfig.Static.NLogic.Jewel.DefaultPageCount;
        private const int slotCount = 3;

        // By character its deck's jewels by page and slot.
        public static Dictionary<long, Dictionary<int, Item>> DeckTree = new Dictionary<long, Dictionary<int, Item>>();
        // The item rows that are jewels.
        private HashSet<ushort> jewelSet = new HashSet<ushort>();

        public void Register(Server server)
        {
            foreach (Dictionary<string, string> row in Sheet.Read("Item"))
            {
                string color;
                if (row.TryGetValue("Jewel.Color", out color) && 0 < color.Length)
                {
                    jewelSet.Add(ushort.Parse(row["Index"]));
                }
            }
            server.Game(Code.QA_MoveFromBagToJewelDeck, QA_MoveFromBagToJewelDeck);
        }

        /// <summary>
        /// Puts a bag jewel into an empty slot of one of the deck's pages.
        /// </summary>
        private string QA_MoveFromBagToJewelDeck(Session session, Reader reader)
        {
            ulong itemNo;
            byte page, slot;
            reader.Read(out itemNo);
            reader.Read(out page);
            reader.Read(out slot);
            Character character = session.Character;
            Item item = Items.Search(character.Bag, itemNo);
            if (null == item || false == jewelSet.Contains(item.Index))
            {
                return session.Refuse(Code.QA_MoveFromBagToJewelDeck, World.ErrorUnknown, "no jewel " + itemNo + " in the bag");
            }
            if (false == DeckTree.ContainsKey(character.No))
            {
                DeckTree[character.No] = new Dictionary<int, Item>();
            }
            Dictionary<int, Item> deck = DeckTree[character.No];
            int key = page * slotCount + slot;
            if (page >= pageCount || slot >= slotCount || deck.ContainsKey(key))
            {
                return session.Refuse(Code.QA_MoveFromBagToJewelDeck, World.ErrorUnknown, string.Format("no empty slot {0} on page {1}", slot, page));
            }
            character.Bag.Remove(item);
            deck[key] = item;
            Items.Transaction transaction = new Items.Transaction(character);
            transaction.RemoveFromBag(item);
            transaction.InsertIntoJewelDeck(page, slot);
            transaction.Send(session);
            Writer writer = Session.Ack(Code.QA_MoveFromBagToJewelDeck);
            writer.Write(page);
            writer.Write(slot);
            session.Send(writer);
            return string.Format("{0} puts jewel {1} in slot {2} of jewel page {3}", character.Name, item.Index, slot, page);
        }
    }
}
