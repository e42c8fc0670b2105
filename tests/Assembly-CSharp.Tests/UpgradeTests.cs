/*
 * Two UI-driven tests check the bag's star force upgrade and its disassembly, each run through
 * Isolated.Run by the name of a private method. Both bodies call Play.Start, enter the field as
 * Hero1 and open the bag. They then tap UI paths and use Play.Until to wait for popups, asserting
 * on labels, server lines and the user's bag. Play.Stop sits in finally so it runs even when an
 * assertion throws.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace AssemblyCSharp.Tests
{
    public class UpgradeTests
    {
        /// <summary>
        /// Taps the bag item with the given icon, then the item popup's upgrade button. Callers
        /// read field.ItemPopupUpgradePopup.Control right after this returns, so the wait must
        /// cover both the popup and its control.
        /// </summary>
        private static void OpenUpgrade(string icon)
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            Play.TapBagItem(icon);
            Play.Tap("Popup_Base/ButtonSet/BtnUpgrade/Button");
            Play.Until(() => null != field.ItemPopupUpgradePopup && null != field.ItemPopupUpgradePopup.Control, "the upgrade popup");
        }

        // A bag equipment's popup opens the star force upgrade: its upgrade, after the star catch,
        // costs the next star's money and the server's roll by the table's chance (certain for
        // the first star) raises the stars, which the tab shows; an equipment whose next star
        // costs more than the money left shows the shortage and sends nothing.
        [Fact]
        public void AStarForceUpgradeRaisesTheStarsForMoneyAndAShortageIsShown()
        {
            Isolated.Run(typeof(UpgradeTests), nameof(StarForce));
        }

        private static void StarForce()
        {
            Play.Start(true);
            try
            {
                Play.EnterField("Hero1");
                NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
                Play.OpenBag();

                OpenUpgrade("Item_WoodenSword");
                // Captured only after OpenUpgrade's wait. It is reassigned later because the iron
                // sword opens a new popup.
                var popup = field.ItemPopupUpgradePopup.Control;
                Play.Tap("UpgradeTab/UpgradeEnableButton");
                Play.Tap("UpgradeAskPopup/ConfirmButton");
                Play.Until(() => popup.UpgradeMiniGamePopup.StopEnableButton.gameObject.activeInHierarchy, "the star catch");
                Play.Tap("UpgradeMiniGamePopup/StopEnableButton");
                Play.Until(() => "Success" == popup.UpgradeResultPopup.Title.Label.text, "the upgrade's result");
                // The server's line and the money assertion after it must agree on the 900 left
                // after the first star.
                Assert.True(Play.ServerSaid("it rises to 1 stars, money 900"));
                Assert.Equal(900, Logic.Static.Entity.User.Bag.Money);
                Play.Tap("UpgradeResultPopup/OkButton");
                // The first three star icons are compared in order, so the sprite at each position
                // matters.
                Assert.Equal(new[] { "tooltip_star_icon01", "tooltip_star_icon03", "tooltip_star_icon02" },
                    popup.UpgradeTab.StarIconArray.Take(3).Select(star => star.Sprite.spriteName));
                // The next star's cost is shown as 200.
                Assert.Equal("200", popup.UpgradeTab.NeedMethoValueText.Label.text);

                Play.Tap("itempopupupgradepopup(Clone)/CloseButton");
                OpenUpgrade("Item_IronSword");
                popup = field.ItemPopupUpgradePopup.Control;
                Play.Tap("UpgradeTab/UpgradeEnableButton");
                // With 900 left, the shortfall of 1,100 means the iron sword's next star costs
                // 2,000. The notice opens instead of the ask popup.
                Assert.True(popup.UpgradeNoticePopup.gameObject.activeSelf);
                Assert.Equal("1,100 more money is needed.", popup.UpgradeNoticePopup.Desc.Label.text);
                Assert.False(popup.UpgradeAskPopup.gameObject.activeSelf);
                // The wait gives a stray request time to show up. A single CQ_UpgradeItem line
                // then proves the shortage sent nothing.
                Play.Wait(30);
                Assert.Single(Play.ServerLines, line => line.Contains("CQ_UpgradeItem"));
            }
            finally
            {
                Play.Stop();
            }
        }
    

        // The bag's disassemble button opens the disassemble window beside the bag: its button
        // with nothing picked shows the game's message and sends nothing; two picked bag
        // equipment are disassembled for their rows' money into the shards of the table, which
        // the result popup lists and the bag holds.
        [Fact]
        public void PickedEquipmentIsDisassembledIntoShardsAndAnEmptyPickIsRefused()
        {
            Isolated.Run(typeof(UpgradeTests), nameof(Disassemble));
        }

        private static void Disassemble()
        {
            Play.Start(true);
            try
            {
                Play.EnterField("Hero1");
                NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
                Play.OpenBag();
                Play.Tap("bag/DisassembleButton");
                // Bag items are tapped later, so the test waits for both the disassemble window
                // and the bag beside it.
                Play.Until(() => null != field.DisassembleNew && null != field.DisassembleNew.Control && null != field.Bag && null != field.Bag.Control, "the disassemble window");
                Play.Wait(30);

                Play.Tap("disassemblenew(Clone)/DisassembleButton");
                // Only the first message item is read, so the pick message must be the first one
                // shown.
                Play.Until(() => field.SystemMsg.Control.GetComponentsInChildren<NGameObject.NControl.NSystemMessage.MsgItem>()[0]._text.Label.text == "Pick the equipment to disassemble first.", "the pick message");

                Play.Tap("item index:0");
                Play.Tap("item index:2");
                // The items at indexes 0 and 2 together cost 200.
                Assert.Equal(200, field.DisassembleNew.Control.TotalMetho);
                Play.Tap("disassemblenew(Clone)/DisassembleButton");
                Play.Until(() => null != field.DisassembleNewConfirmPopup && null != field.DisassembleNewConfirmPopup.Control, "the confirm popup");
                Play.Tap("disassemblenewconfirmpopup(Clone)/ConfirmButton");
                Play.Until(() => null != field.DisassembleItemResult && null != field.DisassembleItemResult.Control, "the result popup");
                Assert.True(Play.ServerSaid("Hero1 disassembles 2 items for 200: 23205 x"));
                // Single fails unless the result lists exactly one row.
                var row = (NGameObject.NControl.NDisassemble.ResultListItem)field.DisassembleItemResult.Control.List.ListItem.Single().Item;
                Assert.Equal("Equipment Shard", row.ItemName.Label.text);
                var shards = Logic.Static.Entity.User.Bag.ItemTree.Values.Single(item => item.Base.Flyweight.Code == "EquipShard");
                // The row's count label must match the shard stack in the bag.
                Assert.Equal(row.Count.Label.text, Logic.NFeature.Item.GetStackCount(shards).ToString());
                // The 800 left is the balance after paying the 200 total.
                Assert.Equal(800, Logic.Static.Entity.User.Bag.Money);
                Assert.Equal(8, Logic.Static.Entity.User.Bag.ItemTree.Count);
                // A single QA_Disassemble line shows that the refused empty pick sent nothing.
                Assert.Single(Play.ServerLines, line => line.Contains("QA_Disassemble"));
            }
            finally
            {
                Play.Stop();
            }
        }
    }
}
