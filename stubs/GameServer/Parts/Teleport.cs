// Stands in for the game server's teleport items (Logic.NProtocol.NState.NRun.NItem's QA_UseTeleport):
// a teleport item of the bag (an Item sheet row with Teleport columns) takes a character standing in a
// field to the first place (Place sheet) of the world asked for, through the same SN_WarpPlace as a
// portal's warp, and is used up by one when its row spends it; another item, a world without a place,
// or a character outside a field, is refused.
using System.Collections.Generic;
using Swift.Infra.Network.Packet;
using Code = Logic.NProtocol.NCode.Game.Item;

namespace GameServer.Parts
{
    public class Teleport : IPart
    {
        // Each teleport item's Teleport.Spend, the first place of each world, each world's code.
        private readonly Dictionary<ushort, bool> spendTree = new Dictionary<ushort, bool>();
        private readonly Dictionary<string, Dictionary<string, string>> placeTree = new Dictionary<string, Dictionary<string, string>>();
        private readonly Dictionary<ushort, string> codeTree = new Dictionary<ushort, string>();

        public void Register(Server server)
        {
            foreach (Dictionary<string, string> row in Sheet.Read("Item"))
            {
                string spend;
                if (row.TryGetValue("Teleport.Spend", out spend) && 0 < spend.Length)
                {
                    spendTree[ushort.Parse(row["Index"])] = bool.Parse(spend);
                }
            }
            foreach (Dictionary<string, string> row in Sheet.Read("World"))
            {
                codeTree[ushort.Parse(row["Index"])] = row["Code"];
            }
            foreach (Dictionary<string, string> row in Sheet.Read("Place"))
            {
                if (!placeTree.ContainsKey(row["World"]))
                {
                    placeTree[row["World"]] = row;
                }
            }
            server.Game(Code.QA_UseTeleport, QA_UseTeleport);
        }

        /// <summary>
        /// Reads the item, world and dummy; takes one item off the bag if its row spends it (an
        /// item transaction), answers, then NWorld.SN_WarpPlace to the world's first place.
        /// </summary>
        private string QA_UseTeleport(Session session, Reader reader)
        {
            ulong itemNo;
            ushort worldIndex;
            ushort dummyIndex;
            reader.Read(out itemNo);
            reader.Read(out worldIndex);
            reader.Read(out dummyIndex);
            Character character = session.Character;
            Item item = (null != character && character.InField) ? Items.Search(character.Bag, itemNo) : null;
            bool spend;
            string code;
            Dictionary<string, string> place = null;
            if (null == item || !spendTree.TryGetValue(item.Index, out spend))
            {
                return session.Refuse(Code.QA_UseTeleport, World.ErrorUnknown, "no teleport item " + itemNo + " in the bag");
            }
            if (!codeTree.TryGetValue(worldIndex, out code) || !placeTree.TryGetValue(code, out place))
            {
                return session.Refuse(Code.QA_UseTeleport, World.ErrorUnknown, string.Format("world {0} has no place", worldIndex));
            }
            if (spend)
            {
                Items.Transaction transaction = new Items.Transaction(character);
                Items.Take(character, item, 1, transaction);
                transaction.Send(session);
            }
            session.Send(Session.Ack(Code.QA_UseTeleport));
            Field.MoveTo(session, place);
            return string.Format("{0} teleports by {1} to place {2} of world {3} (dummy {4}), {5} left", character.Name, item.Index, place["Index"], worldIndex, dummyIndex, Items.Total(character, item.Index));
        }
    }
}
