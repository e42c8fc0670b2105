// Stands in for the game server's megaphones (the megaphone packets of Logic.NProtocol.NState.NRun.NItem):
// a normal megaphone of the bag (an Item sheet row with a Megaphone.Category) is used up by one, and its
// line goes to every character in the field of the user's channel; an item megaphone's line goes
// with an item of the user's bag; a four line megaphone's lines go with the user's view and worn items;
// a three line megaphone's lines go as the normal one's; a high megaphone's line goes to every channel's
// field of the user's group with the user's channel.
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
            server.Game(Code.QA_UseMegaphoneItem, QA_UseMegaphoneItem);
            server.Game(Code.QA_UseMegaphone, QA_UseMegaphone);
            server.Game(Code.QA_UseMegaphoneHight, QA_UseMegaphoneHight);
            server.Game(Code.QA_UseMegaphoneThreeLine, QA_UseMegaphoneThreeLine);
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
            List<Session> hearers = use(session, item, writer =>
            {
                writer.Write(character.Name);
                writer.Write((ulong)character.No);
                writer.Write((int)item.Index);
                writer.Write(message);
            }, Code.QA_UseMegaphoneNormal, Code.SN_UseMegaphoneNormal);
            return string.Format("{0} shouts \"{1}\" with {2}, heard by {3}, {4} left", character.Name, message, item.Index, hearers.Count, Items.Total(character, item.Index));
        }

        /// <summary>
        /// NItem.SN_UseMegaphoneHight to each character in the field of the user's group (every
        /// channel): the user's name and number, the megaphone's row, the user's channel, the line.
        /// </summary>
        private string QA_UseMegaphoneHight(Session session, Reader reader)
        {
            ulong itemNo;
            string message;
            reader.Read(out itemNo);
            reader.Read(out message);
            Character character = session.Character;
            Item item = (null != character) ? Items.Search(character.Bag, itemNo) : null;
            string category;
            if (null == item || false == categoryTree.TryGetValue(item.Index, out category) || "Hight" != category)
            {
                return session.Refuse(Code.QA_UseMegaphoneHight, World.ErrorUnknown, "no high megaphone " + itemNo + " in the bag");
            }
            List<Session> hearers = use(session, item, writer =>
            {
                writer.Write(character.Name);
                writer.Write((ulong)character.No);
                writer.Write((int)item.Index);
                writer.Write(session.Channel.ChannelIndex);
                writer.Write(message);
            }, Code.QA_UseMegaphoneHight, Code.SN_UseMegaphoneHight, other => other.Channel.Group == session.Channel.Group);
            return string.Format("{0} shouts \"{1}\" from channel {2} with {3}, heard by {4}, {5} left", character.Name, message, session.Channel.ChannelIndex, item.Index, hearers.Count, Items.Total(character, item.Index));
        }

        /// <summary>
        /// NItem.SN_UseMegaphoneThreeLine: as the normal one's, with the user's channel before the
        /// lines (each ended by a new line, the last one's taken off).
        /// </summary>
        private string QA_UseMegaphoneThreeLine(Session session, Reader reader)
        {
            ulong itemNo;
            string message;
            reader.Read(out itemNo);
            reader.Read(out message);
            Character character = session.Character;
            Item item = (null != character) ? Items.Search(character.Bag, itemNo) : null;
            string category;
            if (null == item || false == categoryTree.TryGetValue(item.Index, out category) || "ThreeLine" != category)
            {
                return session.Refuse(Code.QA_UseMegaphoneThreeLine, World.ErrorUnknown, "no three line megaphone " + itemNo + " in the bag");
            }
            string lines = message.TrimEnd('\n');
            List<Session> hearers = use(session, item, writer =>
            {
                writer.Write(character.Name);
                writer.Write((ulong)character.No);
                writer.Write((int)item.Index);
                writer.Write(session.Channel.ChannelIndex);
                writer.Write(lines);
            }, Code.QA_UseMegaphoneThreeLine, Code.SN_UseMegaphoneThreeLine);
            return string.Format("{0} shouts \"{1}\" with {2}, heard by {3}, {4} left", character.Name, lines.Replace("\n", " / "), item.Index, hearers.Count, Items.Total(character, item.Index));
        }

        /// <summary>
        /// NItem.SN_UseMegaphoneItem: as the normal one's, with the item of the bag shown (as
        /// Logic.NFeature.Item reads it) after the line.
        /// </summary>
        private string QA_UseMegaphoneItem(Session session, Reader reader)
        {
            string message;
            ulong itemNo;
            ulong linkItemNo;
            reader.Read(out message);
            reader.Read(out itemNo);
            reader.Read(out linkItemNo);
            Character character = session.Character;
            Item item = (null != character) ? Items.Search(character.Bag, itemNo) : null;
            Item shown = (null != character) ? Items.Search(character.Bag, linkItemNo) : null;
            string category;
            if (null == item || null == shown || false == categoryTree.TryGetValue(item.Index, out category) || "Item" != category)
            {
                return session.Refuse(Code.QA_UseMegaphoneItem, World.ErrorUnknown, "no item megaphone " + itemNo + " or item " + linkItemNo + " in the bag");
            }
            List<Session> hearers = use(session, item, writer =>
            {
                writer.Write(character.Name);
                writer.Write((ulong)character.No);
                writer.Write((int)item.Index);
                writer.Write(message);
                shown.Write(writer, character.No);
            }, Code.QA_UseMegaphoneItem, Code.SN_UseMegaphoneItem);
            return string.Format("{0} shouts \"{1}\" with {2} showing {3}, heard by {4}, {5} left", character.Name, message, item.Index, shown.Index, hearers.Count, Items.Total(character, item.Index));
        }

        /// <summary>
        /// The banner's appear, walk-out and play times (milliseconds) that SN_UseMegaphone carries.
        /// </summary>
        private const ulong BannerAppear = 500;
        private const ulong BannerWalkOut = 500;
        private const ulong BannerPlay = 3000;

        /// <summary>
        /// A four line megaphone (Megaphone.Category Megaphone): its lines (each ended by a new
        /// line) go as NItem.SN_UseMegaphone: the row, the banner's times, the lines, the user's
        /// number and handle, its view (Logic.NFeature.View) and worn items (SuitView).
        /// </summary>
        private string QA_UseMegaphone(Session session, Reader reader)
        {
            ulong itemNo;
            string message;
            reader.Read(out itemNo);
            reader.Read(out message);
            Character character = session.Character;
            Item item = (null != character) ? Items.Search(character.Bag, itemNo) : null;
            string category;
            if (null == item || false == categoryTree.TryGetValue(item.Index, out category) || "Megaphone" != category)
            {
                return session.Refuse(Code.QA_UseMegaphone, World.ErrorUnknown, "no four line megaphone " + itemNo + " in the bag");
            }
            string lines = message.TrimEnd('\n');
            List<Session> hearers = use(session, item, writer =>
            {
                writer.Write((int)item.Index);
                writer.Write(BannerAppear);
                writer.Write(BannerWalkOut);
                writer.Write(BannerPlay);
                writer.Write(lines);
                writer.Write((ulong)character.No);
                writer.Write(character.Handle);
                Ranking.WriteView(writer, character, server.Part<Guild>().NameOf(character), false, false, false);
                writer.Write(character.Suit.Count);
                foreach (Item worn in character.Suit)
                {
                    writer.Write((int)worn.Index);
                }
                writer.Write(0);                   // pets
                writer.Write(0);                   // jewel slots
            }, Code.QA_UseMegaphone, Code.SN_UseMegaphone);
            return string.Format("{0} shouts \"{1}\" with {2}, heard by {3}, {4} left", character.Name, lines.Replace("\n", " / "), item.Index, hearers.Count, Items.Total(character, item.Index));
        }

        /// <summary>
        /// Takes one of the megaphone off the bag (an item transaction), answers, then sends the
        /// shout to each character in the field of the channel (or those it is heard by).
        /// </summary>
        private List<Session> use(Session session, Item item, System.Action<Writer> shout, uint answerCode, uint shoutCode, System.Predicate<Session> heard = null)
        {
            Character character = session.Character;
            Items.Transaction transaction = new Items.Transaction(character);
            Items.Take(character, item, 1, transaction);
            transaction.Send(session);
            session.Send(Session.Ack(answerCode));
            List<Session> hearers = server.Sessions(EKind.Game).FindAll(other => null != other.Character && other.Character.InField && (null != heard ? heard(other) : other.Channel == session.Channel));
            foreach (Session hearer in hearers)
            {
                Writer writer = Session.Ack(shoutCode);
                shout(writer);
                hearer.Send(writer);
            }
            return hearers;
        }
    }
}
