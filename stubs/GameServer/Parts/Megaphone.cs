// Stands in for the game server's megaphones (the megaphone packets of Logic.NProtocol.NState.NRun.NItem):
// a normal megaphone of the bag (an Item sheet row with a Megaphone.Category) is used up by one, and its
// line goes to every character in the field of the user's channel.
using System.Collections.Generic;
using Swift.Infra.Network.Packet;
using Code = Logic.NProtocol.NCode.Game.Item;

namespace GameServer.Parts
{
    public class Megaphone : IPart
    {
        private Server server;
        /// <summary>
        /// The Item sheet's megaphones: each row's Megaphone.Category.
        /// </summary>
        private Dictionary<ushort, string> categoryTree = new Dictionary<ushort, string>();

        public void Register(Server server)
        {
            this.server = server;
            foreach (Dictionary<string, string> row in Sheet.Read("Item"))
            {
                string category;
                if (row.TryGetValue("Megaphone.Category", out category) && 0 < category.Length)
                {
                    categoryTree[ushort.Parse(row["Index"])] = category;
                }
            }
            server.Game(Code.QA_UseMegaphoneNormal, QA_UseMegaphoneNormal);
        }

        /// <summary>
        /// Takes one of the megaphone off the bag (an item transaction), answers, then NItem.SN_UseMegaphoneNomal
        /// to each character in the field of the channel: the user's name and number, the
        /// megaphone's row, the line.
        /// </summary>
        private string QA_UseMegaphoneNormal(Session session, Reader reader)
        {
            ulong itemNo;
            string message;
            reader.Read(out itemNo);
            reader.Read(out message);
            Character character = session.Character;
            Item item = (null != character) ? Items.Search(character.Bag, itemNo) : null;
            string category;
            if (null == item || false == categoryTree.TryGetValue(item.Index, out category) || "Normal" != category)
            {
                return session.Refuse(Code.QA_UseMegaphoneNormal, World.ErrorUnknown, "no normal megaphone " + itemNo + " in the bag");
            }
            Items.Transaction transaction = new Items.Transaction(character);
            Items.Take(character, item, 1, transaction);
            transaction.Send(session);
            session.Send(Session.Ack(Code.QA_UseMegaphoneNormal));
            List<Session> hearers = server.Sessions(EKind.Game).FindAll(other => null != other.Character && other.Character.InField && other.Channel == session.Channel);
            foreach (Session hearer in hearers)
            {
                Writer writer = Session.Ack(Code.SN_UseMegaphoneNormal);
                writer.Write(character.Name);
                writer.Write((ulong)character.No);
                writer.Write((int)item.Index);
                writer.Write(message);
                hearer.Send(writer);
            }
            return string.Format("{0} shouts \"{1}\" with {2}, heard by {3}, {4} left", character.Name, message, item.Index, hearers.Count, Items.Total(character, item.Index));
        }
    }
}
