// Stands in for the game server's mail part (Logic.NProtocol.NState.NRun.NMail): a character's mailbox,
// a new character's welcome mails (money, an item of the shipped tables, a message), the list sent when
// it joins the field, and the taking of a mail: its money or item into the bag in one item
// transaction, then the answer and the mail's removal.
using System;
using System.Collections.Generic;
using Swift.Infra.Network.Packet;
using AttachType = Logic.NFeature.NProperty.Mail.AttachType;
using Code = Logic.NProtocol.NCode.Game.Mail;

namespace GameServer.Parts
{
    public class Mail : IPart
    {
        /// <summary>
        /// One mail as Mail.Data holds it: its sort (3 present, 6 GM message), the message code and
        /// its arguments, and what is attached.
        /// </summary>
        public class Letter
        {
            public long No;
            public int Sort;
            public string Memo;
            public DateTime SendTime;
            public DateTime ExpireTime;
            public int AttachType;
            public long AttachKey;
            public int AttachValue;
        }

        /// <summary>
        /// A new character's welcome mails: sort, message code, attach type, key and value.
        /// </summary>
        private static readonly object[][] welcome = new object[][]
        {
            new object[] { 3, "Mail_Welcome_Money", AttachType.BagMoney, 0L, 500 },
            new object[] { 3, "Mail_Welcome_Item", AttachType.Item, 23111L, 10 },
            new object[] { 6, "Mail_Welcome_Message", AttachType.MessageMail, 0L, 0 },
        };

        private Server server;
        private long lastNo = 0;
        /// <summary>
        /// The mailboxes by character number; a character without one is new to the field.
        /// </summary>
        private Dictionary<long, List<Letter>> boxTree = new Dictionary<long, List<Letter>>();

        public void Register(Server server)
        {
            this.server = server;
            server.Game(Code.QA_AcceptMail, CQ_Accept);
            server.OnJoinField(sendList);
        }

        private List<Letter> box(Character character)
        {
            List<Letter> letters;
            if (boxTree.TryGetValue(character.No, out letters))
            {
                return letters;
            }
            letters = new List<Letter>();
            foreach (object[] row in welcome)
            {
                Letter letter = new Letter();
                letter.No = ++lastNo;
                letter.Sort = (int)row[0];
                letter.Memo = (string)row[1] + "\t" + character.Name;
                letter.SendTime = DateTime.Now;
                letter.ExpireTime = letter.SendTime.AddDays(30);
                letter.AttachType = (int)row[2];
                letter.AttachKey = (long)row[3];
                letter.AttachValue = (int)row[4];
                letters.Add(letter);
            }
            boxTree[character.No] = letters;
            return letters;
        }

        /// <summary>
        /// The character's mailbox as SN_MailList reads it: the character box (no account flag), each
        /// mail's number, sort, memo, times, attachment and read time.
        /// </summary>
        private void sendList(Session session)
        {
            Writer writer = new Writer(Code.SN_MailList);
            writer.Write(false);
            foreach (Letter letter in box(session.Character))
            {
                writer.Write(letter.No);
                writer.Write(letter.Sort);
                writer.Write(letter.Memo);
                writer.Write(letter.SendTime);
                writer.Write(letter.ExpireTime);
                writer.Write(letter.AttachType);
                writer.Write(letter.AttachKey);
                writer.Write(letter.AttachValue);
                writer.Write(0L);             // read at
            }
            session.Send(writer);
        }

        /// <summary>
        /// Takes a mail: its money or items into the bag (refused when the bag has no room), a message
        /// is only read; then the answer, and the mail leaves the box.
        /// </summary>
        private string CQ_Accept(Session session, Reader reader)
        {
            long mailNo;
            bool isAccountMail;
            reader.Read(out mailNo);
            reader.Read(out isAccountMail);
            Character character = session.Character;
            if (null == character)
            {
                return session.Refuse(Code.QA_AcceptMail, World.ErrorUnknown, "no character in the field");
            }
            List<Letter> letters = box(character);
            Letter letter = letters.Find(l => l.No == mailNo);
            if (null == letter)
            {
                return session.Refuse(Code.QA_AcceptMail, World.ErrorUnknown, "no mail " + mailNo);
            }
            Items.Transaction transaction = new Items.Transaction(character);
            string taken;
            switch (letter.AttachType)
            {
                case AttachType.BagMoney:
                    character.Money += letter.AttachValue;
                    transaction.SetMoney(character.Money);
                    taken = "money " + character.Money;
                    break;
                case AttachType.Item:
                    ushort index = (ushort)letter.AttachKey;
                    if (false == Items.Fits(character, index, letter.AttachValue))
                    {
                        return session.Refuse(Code.QA_AcceptMail, World.ErrorUnknown, "bag full for mail " + mailNo);
                    }
                    Items.Put(server.World, character, index, letter.AttachValue, transaction);
                    taken = string.Format("item {0} x{1}", index, letter.AttachValue);
                    break;
                default:
                    taken = "message read";
                    break;
            }
            transaction.Send(session);
            letters.Remove(letter);
            Writer writer = Session.Ack(Code.QA_AcceptMail);
            writer.Write(mailNo);
            session.Send(writer);
            return string.Format("{0} took mail {1}: {2}", character.Name, mailNo, taken);
        }
    }
}
