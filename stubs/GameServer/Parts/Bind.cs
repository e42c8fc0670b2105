// Stands in for the game server's unbinding (the karma scissors code of
// Logic.NProtocol.NState.NRun.NItem): a bag's scissors of the item sheet's KarmaScissors rows, used on
// a bound item of the bag or the suit with unbinds left, is used up by one, and the item is unbound
// with its row's SubtractionCount taken off its unbinds.
using System.Collections.Generic;
using Swift.Infra.Network.Packet;
using Code = Logic.NProtocol.NCode.Game.Item;

namespace GameServer.Parts
{
    public class Bind : IPart
    {
        // By scissors row the unbinds it takes off.
        private readonly Dictionary<ushort, int> scissorsTree = new Dictionary<ushort, int>();

        public void Register(Server server)
        {
            foreach (Dictionary<string, string> row in Sheet.Read("Item"))
            {
                string value;
                if (row.TryGetValue("KarmaScissors.SubtractionCount", out value) && 0 < value.Length)
                {
                    scissorsTree[ushort.Parse(row["Index"])] = int.Parse(value);
                }
            }
            server.Game(Code.QA_UseKarmaScissors, QA_UseKarmaScissors);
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
    }
}
