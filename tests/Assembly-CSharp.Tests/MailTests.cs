/*
 * Plays the mailbox from the main interface in a full session run through Isolated.Run. The
 * scenario waits for three mails in the user's Mail.DataTree, then opens the mailbox and switches
 * tabs. It accepts each row and polls the bag and the list until each reply is applied. Row looks
 * a row up by mail number. Play.Stop in finally ends the session on any failure.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace AssemblyCSharp.Tests
{
    public class MailTests
    {
        // The main interface's mailbox opens on the account tab, empty: the blank page shows and the
        // receive-all button is disabled. The character tab lists a new character's welcome mails
        // from the server stand-in; taking one puts its money or potions into the bag, a message is
        // read, and each leaves the list until the blank page shows again.
        [Fact]
        public void TheWelcomeMailsAreListedTakenAndRemoved()
        {
            Isolated.Run(typeof(MailTests), nameof(TakeTheWelcomeMails));
        }

        private static void TakeTheWelcomeMails()
        {
            Play.Start(true);
            try
            {
                Play.EnterField("Hero1");
                NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
                // All three mails must have arrived before the box opens, so the character tab's
                // count of 3 can be asserted right after the tap.
                Play.Until(() => 3 == Logic.Static.Entity.User.Mail.DataTree.Count, "the welcome mails");

                Play.Tap("MailMenu/Button");
                Play.Until(() => null != field.MailBox && null != field.MailBox.Control && field.MailBox.Control.gameObject.activeInHierarchy, "the mailbox");
                NGameObject.NControl.MailBox mailBox = field.MailBox.Control;
                Assert.Empty(mailBox.MailList.ListItem);
                Assert.True(mailBox.BlankObject.activeSelf);
                Assert.False(mailBox.BtnReceiveAllEnable.gameObject.activeSelf);

                Play.Tap("mailbox(Clone)/Tab/Character");
                Assert.Equal(3, mailBox.MailList.ListItem.Count);
                Assert.False(mailBox.BlankObject.activeSelf);
                NGameObject.NControl.NMail.MailItem money = Row(mailBox, 1);
                Assert.Equal("Welcome money", money.TextTitle.Label.text);
                Assert.Equal("Welcome Hero1! Here is 500 money for your start.", money.TextMessage.Label.text);
                Assert.Equal("X 500", money.TextAttachValue.Label.text);
                Assert.Equal("Welcome Hero1! A gift of Blue Potion for your first fights.", Row(mailBox, 2).TextMessage.Label.text);

                Input.Tap(money.BtnAccept.gameObject);
                // The row's 500 goes into a bag that must already hold 1000 for the total to reach
                // 1500. The row vanishing shows the list was refreshed from the reply.
                Play.Until(() => 1500 == Logic.Static.Entity.User.Bag.Money && null == Row(mailBox, 1), "the money taken");
                Input.Tap(Row(mailBox, 2).BtnAccept.gameObject);
                var bluePotion = Logic.NTable.NFlyweight.NItem.Item.Static.Instance.BinaryContainer.SearchIndex(23111);
                // The potion stack is looked up through its flyweight in SortTree, and its total
                // must become 15.
                Play.Until(() => 15 == Logic.Static.Entity.User.Bag.SortTree[bluePotion].StackCount && null == Row(mailBox, 2), "the potions taken");
                Input.Tap(Row(mailBox, 3).BtnAccept.gameObject);
                // The third mail carries no attachment, so the check is only that the list is
                // empty and the blank page is back.
                Play.Until(() => 0 == mailBox.MailList.ListItem.Count && mailBox.BlankObject.activeSelf, "the message read and the box empty");
                Assert.Empty(Logic.Static.Entity.User.Mail.DataTree);
                Assert.True(Play.ServerSaid("Hero1 took mail 3: message read"));
            }
            finally
            {
                Play.Stop();
            }
        }

        /// <summary>
        /// Casts every row's Item to MailItem and returns the one with that MailNo. It returns null
        /// once the mail has left the list, which is what the Until lambdas wait for.
        /// </summary>
        private static NGameObject.NControl.NMail.MailItem Row(NGameObject.NControl.MailBox mailBox, long mailNo)
        {
            return mailBox.MailList.ListItem.Select(row => row.Item as NGameObject.NControl.NMail.MailItem).FirstOrDefault(item => item.MailNo == mailNo);
        }
    }
}
