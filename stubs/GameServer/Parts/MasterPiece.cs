// Stands in for the game server's masterpiece labels (the QA_MasterPiece code of
// Logic.NProtocol.NState.NRun.NItem): an equipment of a MasterPiece row comes with its Special label;
// a bag's masterpiece ticket (an item row with MasterPieceItem) gives a labelled base equipment a new
// label drawn by its row's rates (the server's own Labels[i] columns: the label, its rate of 100, its
// options) for the row's PeriodDays, and uses up the ticket and the cost item (a labelled equipment or
// a MasterPieceCostItem row).
using System;
using System.Collections.Generic;
using Swift.Infra.Network.Packet;
using Code = Logic.NProtocol.NCode.Game.Item;

namespace GameServer.Parts
{
    public class MasterPiece : IPart
    {
        private static Dictionary<string, short> labelTree = new Dictionary<string, short>();
        // By equipment row its MasterPiece row; the ticket and cost item rows.
        private static Dictionary<ushort, string> equipTree = new Dictionary<ushort, string>();
        private static HashSet<ushort> ticketSet = new HashSet<ushort>();
        private static HashSet<ushort> costSet = new HashSet<ushort>();
        private static Dictionary<string, Dictionary<string, string>> rowTree = new Dictionary<string, Dictionary<string, string>>();
        private static Dictionary<string, short> optionTree = new Dictionary<string, short>();
        private static Random random = new Random();

        public void Register(Server server)
        {
            foreach (Dictionary<string, string> row in Sheet.Read("MasterPieceLabel"))
            {
                labelTree[row["Code"]] = short.Parse(row["Index"]);
            }
            foreach (Dictionary<string, string> row in Sheet.Read("MasterPiece"))
            {
                rowTree[row["Code"]] = row;
            }
            foreach (Dictionary<string, string> row in Sheet.Read("Option"))
            {
                optionTree["Option." + row["Sort"] + "." + row["Code"]] = short.Parse(row["Index"]);
            }
            foreach (Dictionary<string, string> row in Sheet.Read("Item"))
            {
                string value;
                ushort index = ushort.Parse(row["Index"]);
                if (row.TryGetValue("Equip.MasterPiece.Code", out value) && 0 < value.Length)
                    equipTree[index] = value;
                if (row.TryGetValue("MasterPieceItem.Premium", out value) && 0 < value.Length)
                    ticketSet.Add(index);
                if (row.TryGetValue("MasterPieceCostItem", out value) && "true" == value)
                    costSet.Add(index);
            }
            server.Game(Code.QA_UseMasterPiece, QA_MasterPiece);
        }

        /// <summary>
        /// A new equipment of a MasterPiece row takes the Special label (Items.NewItem).
        /// </summary>
        public static void Give(Item item)
        {
            if (equipTree.ContainsKey(item.Index))
                item.Label = labelTree["Special"];
        }

        /// <summary>
        /// The ticket and the cost item leave the bag (SN_Transaction), then the ack with the base
        /// item, its row, its new label, the label's options and period.
        /// </summary>
        private string QA_MasterPiece(Session session, Reader reader)
        {
            ulong ticketNo, baseNo, costNo;
            reader.Read(out ticketNo);
            reader.Read(out baseNo);
            reader.Read(out costNo);
            Character character = session.Character;
            Item ticket = Items.Search(character.Bag, ticketNo);
            Item item = Items.Search(character.Bag, baseNo);
            Item cost = Items.Search(character.Bag, costNo);
            if (null == ticket || false == ticketSet.Contains(ticket.Index))
                return session.Refuse(Code.QA_UseMasterPiece, World.ErrorUnknown, "no masterpiece ticket " + ticketNo);
            if (null == item || 0 == item.Label || false == equipTree.ContainsKey(item.Index))
                return session.Refuse(Code.QA_UseMasterPiece, World.ErrorUnknown, "no labelled base " + baseNo);
            if (null == cost || cost == item || (0 == cost.Label && false == costSet.Contains(cost.Index)))
                return session.Refuse(Code.QA_UseMasterPiece, World.ErrorUnknown, "no cost item " + costNo);
            Dictionary<string, string> row = rowTree[equipTree[item.Index]];
            int pick = random.Next(100);
            int i = 0;
            while (row.ContainsKey("Labels[" + (i + 1) + "].Code") && 0 <= (pick -= int.Parse(row["Labels[" + i + "].Rate"])))
            {
                i++;
            }
            string prefix = "Labels[" + i + "].";
            item.Label = labelTree[row[prefix + "Code"]];
            item.LabelOptions.Clear();
            foreach (KeyValuePair<string, short> option in optionTree)
            {
                string value;
                if (row.TryGetValue(prefix + option.Key, out value) && 0 < value.Length)
                    item.LabelOptions[option.Value] = int.Parse(value);
            }
            item.LabelEnd = DateTime.Now.AddDays(int.Parse(row["PeriodDays"]));
            Items.Transaction transaction = new Items.Transaction(character);
            Items.Take(character, ticket, 1, transaction);
            Items.Take(character, cost, 1, transaction);
            transaction.Send(session);
            Writer writer = Session.Ack(Code.QA_UseMasterPiece);
            writer.Write(item.No);
            writer.Write((int)item.Index);
            item.WriteLabel(writer, true);
            session.Send(writer);
            return string.Format("{0} labels {1} {2} with {3} for {4}", character.Name, item.Index, row[prefix + "Code"], ticket.Index, cost.Index);
        }
    }
}
