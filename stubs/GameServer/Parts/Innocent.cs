// Stands in for the game server's innocence scrolls (the QA_UseInocent code of
// Logic.NProtocol.NState.NRun.NItem): a bag's scroll of an item row with Inocent columns, used on an
// equipment of the bag or the suit with options of its own row, is used up by one, and the
// equipment's options are reset to its row's, each changed by a percent drawn in the scroll's add
// (or subtract) range.
using System;
using System.Collections.Generic;
using Swift.Infra.Network.Packet;
using Code = Logic.NProtocol.NCode.Game.Item;

namespace GameServer.Parts
{
    public class Innocent : IPart
    {
        // By scroll row its Inocent columns.
        private readonly Dictionary<ushort, Dictionary<string, string>> scrollTree = new Dictionary<ushort, Dictionary<string, string>>();
        private readonly Random random = new Random();

        public void Register(Server server)
        {
            foreach (Dictionary<string, string> row in Sheet.Read("Item"))
            {
                string value;
                if (row.TryGetValue("Inocent.AddUse", out value) && 0 < value.Length)
                {
                    scrollTree[ushort.Parse(row["Index"])] = row;
                }
            }
            server.Game(Code.QA_UseInocent, QA_UseInocent);
        }

        private int Percent(Dictionary<string, string> row, string use)
        {
            return random.Next(int.Parse(row["Inocent." + use + "MinPercent"]), int.Parse(row["Inocent." + use + "MaxPercent"]) + 1);
        }

        /// <summary>
        /// The scroll leaves the bag (SN_Transaction), then the ack with the equipment's new
        /// options, each an int option index and its value.
        /// </summary>
        private string QA_UseInocent(Session session, Reader reader)
        {
            ulong scrollNo, itemNo;
            reader.Read(out scrollNo);
            reader.Read(out itemNo);
            Character character = session.Character;
            Item scroll = Items.Search(character.Bag, scrollNo);
            Item item = Items.Search(character.Suit, itemNo) ?? Items.Search(character.Bag, itemNo);
            if (null == scroll || false == scrollTree.ContainsKey(scroll.Index))
            {
                return session.Refuse(Code.QA_UseInocent, World.ErrorUnknown, "no innocence scroll " + scrollNo);
            }
            if (null == item || Item.EKind.Equip != item.Kind || 0 == Items.RowTree[item.Index].Options.Count)
            {
                return session.Refuse(Code.QA_UseInocent, World.ErrorUnknown, "no equipment " + itemNo + " with options to reset");
            }
            Dictionary<string, string> row = scrollTree[scroll.Index];
            bool add = "true" == row["Inocent.AddUse"];
            bool sub = "true" == row["Inocent.SubUse"];
            item.Options.Clear();
            List<string> changes = new List<string>();
            foreach (KeyValuePair<short, int> option in Items.RowTree[item.Index].Options)
            {
                int percent = sub && (false == add || 0 == random.Next(2)) ? -Percent(row, "Sub") : Percent(row, "Add");
                item.Options[option.Key] = option.Value * (100 + percent) / 100;
                changes.Add(option.Key + " " + option.Value + "->" + item.Options[option.Key]);
            }
            Items.Transaction transaction = new Items.Transaction(character);
            Items.Take(character, scroll, 1, transaction);
            transaction.Send(session);
            Writer writer = Session.Ack(Code.QA_UseInocent);
            writer.Write(item.Options.Count);
            foreach (KeyValuePair<short, int> option in item.Options)
            {
                writer.Write((int)option.Key);
                writer.Write(option.Value);
            }
            session.Send(writer);
            return string.Format("{0} resets {1} with {2}: {3}, {4} left", character.Name, item.Index, scroll.Index, string.Join(", ", changes), Items.Total(character, scroll.Index));
        }
    }
}
