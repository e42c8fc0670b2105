// Stands in for the game server's unbinding (the karma scissors code of
// Logic.NProtocol.NState.NRun.NItem): a bag's scissors of the item sheet's KarmaScissors rows, used on
// a bound item of the bag or the suit with unbinds left, is used up by one, and the item is unbound
// with its row's SubtractionCount taken off its unbinds; a rebirth flame of the RebirthFlame rows, used on
// such an item with at most one unbind left, gives it the row's Count more unbinds.
using System.Collections.Generic;
using Swift.Infra.Network.Packet;
using Code = Logic.NProtocol.NCode.Game.Item;

namespace GameServer.Parts
{
    public class Bind : IPart
    {
        // By scissors row the unbinds it takes off.
        private readonly Dictionary<ushort, int> scissorsTree = new Dictionary<ushort, int>();
        // By rebirth flame row the unbinds it gives.
        private readonly Dictionary<ushort, int> flameTree = new Dictionary<ushort, int>();

        public void Register(Server server)
        {
            foreach (Dictionary<string, string> row in Sheet.Read("Item"))
            {
                string value;
                if (row.TryGetValue("KarmaScissors.SubtractionCount", out value) && 0 < value.Length)
                {
                    scissorsTree[ushort.Parse(row["Index"])] = int.Parse(value);
                }
                if (row.TryGetValue("RebirthFlame.Count", out value) && 0 < value.Length)
                {
                    flameTree[ushort.Parse(row["Index"])] = int.Parse(value);
                }
            }
            server.Game(Code.QA_UseKarmaScissors, QA_UseKarmaScissors);
            server.Game(Code.QA_UseRebirthFlame, QA_UseRebirthFlame);
        }

        /// <summary>
        /// The scissors leave the bag (SN_Transaction), then the ack with the scissors' row and the
        /// item's number, bind, owner and unbinds left.
        /// </summary>
        private string QA_UseKarmaScissors(Session session, Reader reader)
        {
            ulong scissorsNo, itemNo;
            reader.Read(out scissorsNo);
            reader.Read(out itemNo);
            Character character = session.Character;
            Item scissors = Items.Search(character.Bag, scissorsNo);
            Item item = Items.Search(character.Bag, itemNo) ?? Items.Search(character.Suit, itemNo);
            if (null == scissors || false == scissorsTree.ContainsKey(scissors.Index))
            {
                return session.Refuse(Code.QA_UseKarmaScissors, World.ErrorUnknown, "no karma scissors " + scissorsNo);
            }
            if (null == item || 1 != item.Bind || item.KarmaScissors < scissorsTree[scissors.Index])
            {
                return session.Refuse(Code.QA_UseKarmaScissors, World.ErrorUnknown, "no bound item " + itemNo + " with unbinds left");
            }
            item.Bind = 0;
            item.KarmaScissors -= scissorsTree[scissors.Index];
            Items.Transaction transaction = new Items.Transaction(character);
            Items.Take(character, scissors, 1, transaction);
            transaction.Send(session);
            Writer writer = Session.Ack(Code.QA_UseKarmaScissors);
            writer.Write((int)scissors.Index);
            writer.Write((long)item.No);
            writer.Write(item.Bind);
            writer.Write(character.No);
            writer.Write(item.KarmaScissors);
            session.Send(writer);
            return string.Format("{0} unbinds {1} with {2}, {3} unbind(s) left", character.Name, item.Index, scissors.Index, item.KarmaScissors);
        }
    

        /// <summary>
        /// The flame leaves the bag (SN_Transaction), then the ack with the flame's row, the item's
        /// number and its unbinds now: a bound-kind item (KarmaScissorsCount row) of the bag or the
        /// suit with at most one unbind left gets the flame's Count more.
        /// </summary>
        private string QA_UseRebirthFlame(Session session, Reader reader)
        {
            ulong flameNo, itemNo;
            reader.Read(out flameNo);
            reader.Read(out itemNo);
            Character character = session.Character;
            Item flame = Items.Search(character.Bag, flameNo);
            Item item = Items.Search(character.Bag, itemNo) ?? Items.Search(character.Suit, itemNo);
            if (null == flame || false == flameTree.ContainsKey(flame.Index))
            {
                return session.Refuse(Code.QA_UseRebirthFlame, World.ErrorUnknown, "no rebirth flame " + flameNo);
            }
            if (null == item || 0 == Items.RowTree[item.Index].KarmaScissorsMax || 1 < item.KarmaScissors)
            {
                return session.Refuse(Code.QA_UseRebirthFlame, World.ErrorUnknown, "no item " + itemNo + " of unbinds with at most one left");
            }
            item.KarmaScissors += flameTree[flame.Index];
            Items.Transaction transaction = new Items.Transaction(character);
            Items.Take(character, flame, 1, transaction);
            transaction.Send(session);
            Writer writer = Session.Ack(Code.QA_UseRebirthFlame);
            writer.Write((int)flame.Index);
            writer.Write((long)item.No);
            writer.Write(item.KarmaScissors);
            session.Send(writer);
            return string.Format("{0} rekindles {1} with {2}, {3} unbind(s) left", character.Name, item.Index, flame.Index, item.KarmaScissors);
        }
    }
}
