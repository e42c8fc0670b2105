/*
 * Tests two popups built from Client.UI rows, the style box's result popup and the
 * unique-equipment disassembly warning. In both, the console gives the items, the bag is opened,
 * and each popup is waited on through the shared Field before its buttons are tapped. The style
 * box test opens two boxes in a row through the retry button, then retries with none left. The
 * disassembly test cancels the warning once, then confirms it, and counts the server's QA lines to
 * show that only the confirmed pass was sent.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace AssemblyCSharp.Tests
{
    public class StyleBoxAndDisassembleWarningTests
    {
        // A style box (a RoyalStyle random box) opens into the style result popup from its Client.UI
        // row (RoyalStyleResultPopup), which names the outfit drawn; its retry opens the second box
        // the same way, a retry with no box left shows "You have no more boxes to open." and its
        // confirm closes it.
        [Fact]
        public void AStyleBoxShowsItsOutfitInTheStyleResultPopupAndRetriesTheNextBox()
        {
            Isolated.Run(typeof(StyleBoxAndDisassembleWarningTests), nameof(StyleBox));
        }

        private static void StyleBox()
        {
            Play.Start(true);
            try
            {
                Play.EnterField("Hero1");
                NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
                var bagItems = Logic.Static.Entity.User.Bag.ItemTree.Values;
                Play.OpenConsole();
                // Two boxes, so the retry can open a second one and a later retry finds none.
                Play.Command("Inventory Item 37600 2");
                Play.Until(() => bagItems.Any(item => 37600 == item.Base.Flyweight.Index), "the style boxes given");
                Play.CloseConsole();
                Play.OpenBag();
                Play.Tap("bag(Clone)/bag/Tab/Consume");
                Play.TapBagItem("Icon_StyleBox");
                Play.Tap("Popup_Base/ButtonSet/BtnUse/Button");
                Play.Until(() => null != field.RandomBoxCheckPopup && null != field.RandomBoxCheckPopup.Control, "the check popup");
                Assert.Equal("Open the style box for one of its outfits?", field.RandomBoxCheckPopup.Control.MainDesc.Label.text);
                Play.Tap("randomboxcheckpopup(Clone)/ConfirmButton");
                Play.Until(() => null != field.RoyalStyleResultPopup && null != field.RoyalStyleResultPopup.Control, "the style result popup");
                // The server line is matched only up to the prefix, because the outfit drawn
                // differs from run to run.
                Assert.True(Play.ServerSaid("QA_UseRandomBox: Hero1 opens 37600: "));
                // Either of the two outfits counts as a valid draw.
                Assert.Contains(field.RoyalStyleResultPopup.itemFlyweight.Index, new ushort[] { 29210, 29211 });
                Assert.EndsWith("Overall", field.RoyalStyleResultPopup.Control.PartsName.Label.text);

                Play.Tap("royalstyleresultpopup(Clone)/RetryButton");
                Play.Until(() => null != field.RandomBoxCheckPopup && null != field.RandomBoxCheckPopup.Control, "the second check popup");
                Play.Tap("randomboxcheckpopup(Clone)/ConfirmButton");
                // The result popup from the first box is still up, so the second server line is
                // waited for first to tell the two draws apart.
                Play.Until(() => 2 == Play.ServerLines.Count(line => line.Contains("QA_UseRandomBox: Hero1 opens 37600")), "the second box opened");
                // The bag losing the last box confirms that both boxes are spent before the retry
                // is tested.
                Play.Until(() => null != field.RoyalStyleResultPopup && null != field.RoyalStyleResultPopup.Control && !bagItems.Any(item => 37600 == item.Base.Flyweight.Index), "the second result");
                Play.Wait(60);
                Play.Tap("royalstyleresultpopup(Clone)/RetryButton");
                // With no box left, the retry only gives the message and opens no check popup.
                Play.Until(() => field.SystemMsg.Control.GetComponentsInChildren<NGameObject.NControl.NSystemMessage.MsgItem>()[0]._text.Label.text == "You have no more boxes to open.", "the no more boxes message");
                Play.Tap("royalstyleresultpopup(Clone)/ConfirmButton");
                Play.Until(() => null == field.RoyalStyleResultPopup, "the style result popup closed");
            }
            finally
            {
                Play.Stop();
            }
        }

        // A unique equipment (the golden sword) picked for disassembly asks once more: the disassemble
        // window's confirm opens the warning popup from its Client.UI row (DisassembleWarningPopup),
        // whose cancel closes it and the confirm, sending nothing, and whose confirm disassembles the
        // picked equipment.
        [Fact]
        public void AUniqueEquipmentsDisassemblyAsksTheWarningPopupFirst()
        {
            Isolated.Run(typeof(StyleBoxAndDisassembleWarningTests), nameof(UniqueDisassembly));
        }

        private static void UniqueDisassembly()
        {
            Play.Start(true);
            try
            {
                Play.EnterField("Hero1");
                NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
                var bagItems = Logic.Static.Entity.User.Bag.ItemTree.Values;
                Play.OpenConsole();
                // Gives one golden sword, item 37601, the unique equipment whose disassembly asks
                // for a warning.
                Play.Command("Inventory Item 37601 1");
                Play.Until(() => bagItems.Any(item => 37601 == item.Base.Flyweight.Index), "the golden sword given");
                Play.CloseConsole();
                Play.OpenBag();
                Play.Tap("bag/DisassembleButton");
                Play.Until(() => null != field.DisassembleNew && null != field.DisassembleNew.Control, "the disassemble window");
                Play.Wait(30);
                // The first shown slot is picked as well, and with the sword it makes the two
                // items the server line counts.
                Play.Tap("item index:0");
                // Only active slots with the golden sword sprite match, so the sword is picked
                // whichever tab row it sits in.
                var slot = field.Bag.Control.bag.ItemList.DraggablePanel.ShownList.Select(row => row.GetComponent<NGameObject.NControl.NTransactionSet.BagSlot>())
                    .First(each => each.gameObject.activeInHierarchy && each.ItemIcon.Sprite.spriteName == "Item_GoldenSword");
                Input.Tap(slot.SlotButton.gameObject);
                Play.Wait(2);
                Play.Tap("disassemblenew(Clone)/DisassembleButton");
                Play.Until(() => null != field.DisassembleNewConfirmPopup && null != field.DisassembleNewConfirmPopup.Control, "the confirm popup");
                Play.Tap("disassemblenewconfirmpopup(Clone)/ConfirmButton");
                Play.Until(() => null != field.DisassembleWarningPopup && null != field.DisassembleWarningPopup.Control, "the warning popup");
                Play.Tap("disassemblewarningpopup(Clone)/CancelButton");
                // Cancelling the warning closes the confirm popup too, and the assert below shows
                // no QA_Disassemble was sent.
                Play.Until(() => null == field.DisassembleWarningPopup && null == field.DisassembleNewConfirmPopup, "the warning and the confirm closed");
                Assert.DoesNotContain(Play.ServerLines, line => line.Contains("QA_Disassemble"));
                Play.Tap("disassemblenew(Clone)/DisassembleButton");
                Play.Until(() => null != field.DisassembleNewConfirmPopup && null != field.DisassembleNewConfirmPopup.Control, "the confirm popup again");
                Play.Tap("disassemblenewconfirmpopup(Clone)/ConfirmButton");
                Play.Until(() => null != field.DisassembleWarningPopup && null != field.DisassembleWarningPopup.Control, "the warning popup again");
                Play.Tap("disassemblewarningpopup(Clone)/ConfirmButton");
                Play.Until(() => null != field.DisassembleItemResult && null != field.DisassembleItemResult.Control, "the result popup");
                // The server line starts with two items for 200; the results after the prefix are
                // not checked.
                Assert.True(Play.ServerSaid("Hero1 disassembles 2 items for 200: 23205 x"));
                Assert.Single(Play.ServerLines, line => line.Contains("QA_Disassemble"));
                // The unique sword has left the bag after the confirmed disassembly.
                Assert.DoesNotContain(bagItems, item => 37601 == item.Base.Flyweight.Index);
            }
            finally
            {
                Play.Stop();
            }
        }
    }
}
