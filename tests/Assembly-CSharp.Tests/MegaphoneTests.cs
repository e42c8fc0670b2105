/*
 * Drives the megaphone windows by tapping the live interface, then checks the client's popups, the
 * chat's entries, the bag's stack and the server's log lines. Each [Fact] passes a private static
 * method to Isolated.Run by name. That method starts play, enters the field as Hero1, gives itself
 * items through the console, and walks the windows in a fixed order, since each tap needs the
 * window the step before opened. The field object is read once after entering, and its popup
 * members are polled for null as windows open and close. Play.Stop sits in finally, so play ends
 * whether the steps pass or throw.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace AssemblyCSharp.Tests
{
    public class MegaphoneTests
    {
        // A normal megaphone of the bag, used from its item popup, opens its input window: sent
        // empty it opens the fail popup and nothing goes out; a typed line and the confirm popup's
        // submit use one megaphone up, and the line comes back into the chat as a megaphone's.
        [Fact]
        public void AMegaphoneShoutsItsLineAndAnEmptyOneIsRefused()
        {
            Isolated.Run(typeof(MegaphoneTests), nameof(Shout));
        }

        private static void Shout()
        {
            Play.Start(true);
            try
            {
                Play.EnterField("Hero1");
                // Read after EnterField. Every later check reads its popup members from this same
                // object.
                NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
                Play.OpenConsole();
                // Gives three megaphones of index 27600. After one is used, two are left (see the
                // last two asserts).
                Play.Command("Inventory Item 27600 3");
                // Console items arrive asynchronously, so the bag is polled until an item with
                // that flyweight index exists. Without this, the bag could open without it.
                Play.Until(() => Logic.Static.Entity.User.Bag.ItemTree.Values.Any(item => 27600 == item.Base.Flyweight.Index), "the megaphones given");
                Play.CloseConsole();

                Play.OpenBag();
                Play.Tap("bag/Tab/Consume");
                Play.Wait(10);
                Play.TapBagItem("Item_Megaphone");
                Play.Tap("Popup_Base/ButtonSet/BtnUse/Button");
                // Each link is tested for null before the next, and && stops at the first false.
                // The lambda can therefore be polled while the window is still being built without
                // throwing.
                Play.Until(() => null != field.MegaphoneNH && null != field.MegaphoneNH.Control && field.MegaphoneNH.Control.NomalTextGroup.activeSelf, "the megaphone's input");

                // Submitted before anything is typed, so the line is empty.
                Play.Tap("megaphonenh(Clone)/SubmitButton");
                Play.Until(() => null != field.MegaphoneFailPopup && null != field.MegaphoneFailPopup.Control && field.MegaphoneFailPopup.Control.Desc1.activeSelf, "the empty line's fail popup");
                Play.Tap("megaphonefailpopup(Clone)/SubmitButton");
                // Asserted with no wait. The popup's submit must clear the field member within the
                // tap.
                Assert.Null(field.MegaphoneFailPopup);

                Play.Tap("InputBoutton");
                Play.Type("hello everyone");
                Play.Tap("megaphonenh(Clone)/SubmitButton");
                Play.Until(() => null != field.MegaphoneSubmitPopup && null != field.MegaphoneSubmitPopup.Control && field.MegaphoneSubmitPopup.Control.NomalDesc.activeSelf, "the confirm popup");
                Play.Tap("megaphonesubmitpopup(Clone)/SubmitButton");
                // Taken once; Play.Until reruns Any over it on each poll.
                var chat = field.Chat.Control.ChatDataTree.DataDictionary.Values;
                Play.Until(() => chat.Any(data => data.Megaphone.Use && data.Msg == "hello everyone" && data.Name == "Hero1"), "the shout in the chat");
                Assert.Null(field.MegaphoneNH);
                // "heard by 1, 2 left": one listener, and three given minus the one used.
                Assert.True(Play.ServerSaid("QA_UseMegaphoneNormal: Hero1 shouts \"hello everyone\" with 27600, heard by 1, 2 left"));
                // Exactly one use reached the server, so the empty submit earlier sent nothing.
                Assert.Equal(1, Play.ServerLines.Count(line => line.Contains("QA_UseMegaphoneNormal")));
                // The stack is found through the item table's SearchIndex for 27600, used as the
                // SortTree key. Its count drops from 3 to 2.
                Assert.Equal(2, Logic.Static.Entity.User.Bag.SortTree[Logic.NTable.NFlyweight.NItem.Item.Static.Instance.BinaryContainer.SearchIndex(27600)].StackCount);
            }
            finally
            {
                Play.Stop();
            }
        }

        // An item megaphone's line sent with no item picked opens the fail popup and nothing goes
        // out; an item picked from the bag's list goes with the line (its name before it), one item
        // megaphone is used up, and the chat shows the line with the item.
        [Fact]
        public void AnItemMegaphoneShowsItsItemAndNoItemIsRefused()
        {
            Isolated.Run(typeof(MegaphoneTests), nameof(ShoutWithItem));
        }

        private static void ShoutWithItem()
        {
            Play.Start(true);
            try
            {
                Play.EnterField("Hero1");
                NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
                Play.OpenConsole();
                // Two item megaphones, so the server's line later reports "1 left".
                Play.Command("Inventory Item 27601 2");
                Play.Until(() => Logic.Static.Entity.User.Bag.ItemTree.Values.Any(item => 27601 == item.Base.Flyweight.Index), "the item megaphones given");
                Play.CloseConsole();

                Play.OpenBag();
                Play.Tap("bag/Tab/Consume");
                Play.Wait(10);
                Play.TapBagItem("Item_ItemMegaphone");
                Play.Tap("Popup_Base/ButtonSet/BtnUse/Button");
                Play.Until(() => null != field.MegaphoneItem && null != field.MegaphoneItem.Control && field.MegaphoneItem.Control.TextGroup.activeSelf, "the item megaphone's input");

                Play.Tap("InputButton");
                Play.Type("look at this");
                Play.Tap("megaphoneitem(Clone)/SubmitButton");
                // Desc4 is the fail popup's text for a line with no item picked. Desc1 covered the
                // empty line above.
                Play.Until(() => null != field.MegaphoneFailPopup && null != field.MegaphoneFailPopup.Control && field.MegaphoneFailPopup.Control.Desc4.activeSelf, "the no-item fail popup");
                Play.Tap("megaphonefailpopup(Clone)/SubmitButton");

                Play.Tap("RegistButton");
                // RegistButton opens the list of the bag's equipment. The wait lasts until its
                // slot dictionary holds at least one entry, so the cell tapped next exists.
                Play.Until(() => null != field.MegaphoneItemRegistPopup && null != field.MegaphoneItemRegistPopup.Control && 0 < field.MegaphoneItemRegistPopup.DicSlot.Count, "the bag's equipment listed");
                Play.Tap("megaphoneitemregistpopup(Clone)/ItemList/DraggablePanel/item index:0");
                // The first cell must be the sword of index 23101. The server line below names it
                // Wooden Sword.
                Assert.Equal(23101, field.MegaphoneItem.SelItem.Flyweight.Index);
                Play.Tap("megaphoneitem(Clone)/SubmitButton");
                Play.Until(() => null != field.MegaphoneSubmitPopup && null != field.MegaphoneSubmitPopup.Control && field.MegaphoneSubmitPopup.Control.ItemDesc.activeSelf, "the confirm popup");
                Play.Tap("megaphonesubmitpopup(Clone)/SubmitButton");
                var chat = field.Chat.Control.ChatDataTree.DataDictionary.Values;
                Play.Until(() => chat.Any(data => data.Megaphone.Use && null != data.ShowItem && 23101 == data.ShowItem.Base.Flyweight.Index), "the shout with its item in the chat");
                // The picked item's name goes in brackets before the typed text, and 27601 goes
                // from 2 to 1.
                Assert.True(Play.ServerSaid("QA_UseMegaphoneItem: Hero1 shouts \"[ Wooden Sword ] look at this\" with 27601 showing 23101, heard by 1, 1 left"));
                // A single use: the no-item submit sent nothing.
                Assert.Equal(1, Play.ServerLines.Count(line => line.Contains("QA_UseMegaphoneItem")));
            }
            finally
            {
                Play.Stop();
            }
        }

        // The item megaphone's list of the bag's equipment, longer than its cells, scrolled down
        // recycles its top cell to the bottom: the cells keep their order, their indexes counting
        // up from the top.
        [Fact]
        public void TheItemListScrolledDownKeepsItsCellsInOrder()
        {
            Isolated.Run(typeof(MegaphoneTests), nameof(ScrollItemList));
        }

        private static void ScrollItemList()
        {
            Play.Start(true);
            try
            {
                Play.EnterField("Hero1");
                NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
                Play.OpenConsole();
                Play.Command("Inventory Item 27601 1");
                Play.Wait(20);
                // Six more swords make the list longer than its visible cells. The wait of 20
                // separates the two console commands.
                Play.Command("Inventory Item 23101 6");
                // Expects at least seven entries of index 23101, more than the six given.
                Play.Until(() => 7 <= Logic.Static.Entity.User.Bag.ItemTree.Values.Count(item => 23101 == item.Base.Flyweight.Index), "the swords given");
                Play.CloseConsole();

                Play.OpenBag();
                Play.Tap("bag/Tab/Consume");
                Play.Wait(10);
                Play.TapBagItem("Item_ItemMegaphone");
                Play.Tap("Popup_Base/ButtonSet/BtnUse/Button");
                Play.Until(() => null != field.MegaphoneItem && null != field.MegaphoneItem.Control, "the item megaphone's input");
                Play.Tap("RegistButton");
                Play.Until(() => null != field.MegaphoneItemRegistPopup && null != field.MegaphoneItemRegistPopup.Control && 0 < field.MegaphoneItemRegistPopup.DicSlot.Count, "the bag's equipment listed");
                UIDraggablePanel2 panel = field.MegaphoneItemRegistPopup.Control.ItemList.DraggablePanel;
                int shown = panel.ShownList.Count();
                // This is a precondition. With no more items than cells, nothing could be recycled
                // and the checks below would prove nothing.
                Assert.True(shown < panel.ItemCount, shown + " cells for " + panel.ItemCount + " items");

                // Moves the panel up by two cell heights, which scrolls the list down by about two
                // rows.
                panel.MoveRelative(new Vector3(0, panel.CellHeight * 2, 0));
                var indexes = panel.ShownList.Select(cell => cell.Index).ToList();
                // A first index above 0 shows the top cell was reused for a lower item.
                Assert.True(0 < indexes[0], "no cell recycled");
                // The indexes must run consecutively from the first. For example, five cells
                // starting at 2 must read 2, 3, 4, 5, 6.
                Assert.Equal(Enumerable.Range(indexes[0], shown), indexes);
            }
            finally
            {
                Play.Stop();
            }
        }
    }
}
