/*
 * Drives the masterpiece ticket in full play sessions run through Isolated.Run. Each scenario
 * gives tickets and hats by console and uses a ticket from the bag's Etc tab to open the window.
 * It picks the base and the cost from the item select list, confirms in the popup, and reads the
 * result from the window, the hat's label data and the bag. BagItems filters the bag by flyweight
 * index to count what was used up, and Choose makes one pick. Play.Stop in finally ends each
 * session even when a wait times out.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace AssemblyCSharp.Tests
{
    public class MasterPieceTests
    {
        private static Logic.NFeature.Item[] BagItems(ushort index)
        {
            // Returns an empty array when none are left, so Assert.Empty and Assert.Single can
            // count tickets and hats directly.
            return Logic.Static.Entity.User.Bag.ItemTree.Values.Where(item => index == item.Base.Flyweight.Index).ToArray();
        }

        // A masterpiece ticket used from the bag opens the masterpiece window: its use button with
        // no base and cost chosen shows the game's message; with one labelled hat as the base and the
        // other as the cost, the confirm gives the base a new label and uses up the ticket and the
        // cost, and the window shows the result.
        [Fact]
        public void ATicketRelabelsTheBaseForTheCostAndAsksForBothFirst()
        {
            Isolated.Run(typeof(MasterPieceTests), nameof(Relabel));
        }

        private static void Relabel()
        {
            Play.Start(true);
            try
            {
                Play.EnterField("Hero1");
                NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
                Play.OpenConsole();
                Play.Command("Inventory Item 28602 1");
                // Waiting for the count makes sure the reply has added the ticket before the next
                // command goes out.
                Play.Until(() => 1 == BagItems(28602).Length, "the ticket given");
                Play.Command("Inventory Item 28603 2");
                Play.Until(() => 2 == BagItems(28603).Length, "the hats given");
                // Both hats start with the Special label, which the relabelled base must lose.
                Assert.All(BagItems(28603), hat => Assert.Equal("Special", hat.Equip.LabelFlyweight.Code.Value));
                Play.CloseOldOption();
                Play.OpenBag();
                Play.Tap("bag(Clone)/bag/Tab/Etc");
                Play.TapBagItem("Item_MasterPieceTicket");
                Play.Tap("Popup_Base/ButtonSet/BtnUse/Button");
                Play.Until(() => null != field.MasterPiece && null != field.MasterPiece.Control, "the masterpiece window");

                Play.Tap("masterpiece(Clone)/UseButton");
                // The first system message item must show the not-ready text. With nothing chosen,
                // the use button opens no confirm popup, which the next line checks.
                Play.Until(() => field.SystemMsg.Control.GetComponentsInChildren<NGameObject.NControl.NSystemMessage.MsgItem>()[0]._text.Label.text == "Choose the base and the cost item first.", "the not ready message");
                Assert.Null(field.MasterPieceConfirmPopup);

                Play.Tap("masterpiece(Clone)/SelectBaseButton");
                // Both hats are listed as possible bases, so the first row is tapped and either
                // hat may become the base.
                Play.Until(() => null != field.MasterPieceItemSelect && null != field.MasterPieceItemSelect.Control && 2 == field.MasterPieceItemSelect.Control.List.Count, "the base list of both hats");
                Play.Tap("masterpieceitemselect(Clone)/List/ScrollView/Item(Clone)");
                Play.Tap("masterpiece(Clone)/SelectCostButton");
                // The cost list still holds both hats, so the row is chosen by comparing with
                // BaseItem rather than by position.
                Play.Until(() => null != field.MasterPieceItemSelect && null != field.MasterPieceItemSelect.Control && 2 == field.MasterPieceItemSelect.Control.List.Count, "the cost list of both hats");
                var other = field.MasterPieceItemSelect.Control.GetComponentsInChildren<NGameObject.NControl.NMasterPiece.ListItem>()
                    .First(row => row.LogicItem != field.MasterPiece.BaseItem);
                Input.Tap(other.Select.gameObject);
                // The short wait lets the pick reach the window before BaseItem and CostItem are
                // read.
                Play.Wait(2);
                Logic.NFeature.Item hat = field.MasterPiece.BaseItem;
                Assert.NotNull(field.MasterPiece.CostItem);
                Assert.NotEqual(hat, field.MasterPiece.CostItem);
                Play.Tap("masterpiece(Clone)/UseButton");
                Play.Until(() => null != field.MasterPieceConfirmPopup && null != field.MasterPieceConfirmPopup.Control, "the confirm popup");
                Play.Tap("masterpiececonfirmpopup(Clone)/UseButton");
                Play.Until(() => field.MasterPiece.Control.TalkShowResult.activeSelf, "the result shown");
                // After the confirm, the window names the result. The base hat must hold a label
                // other than Special with exactly one option. One of the two hats and the only
                // ticket must be gone. The server line must name the new label code, which is read
                // from the hat itself.
                Assert.Equal("Cash Hat", field.MasterPiece.Control.ItemName.Label.text);
                Assert.NotEqual("Special", hat.Equip.LabelFlyweight.Code.Value);
                Assert.Single(hat.Equip.LabelOptionTree);
                Assert.Single(BagItems(28603));
                Assert.Empty(BagItems(28602));
                Assert.True(Play.ServerSaid("QA_MasterPiece: Hero1 labels 28603 " + hat.Equip.LabelFlyweight.Code.Value + " with 28602 for 28603"));
            }
            finally
            {
                Play.Stop();
            }
        }

        /// <summary>
        /// Taps the base or cost button, waits for a non-empty list, and taps the first row whose
        /// item matches the predicate. First throws if no row matches, which fails the test.
        /// </summary>
        private static void Choose(NGameObject.NObject.Field field, string button, System.Func<Logic.NFeature.Item, bool> which)
        {
            Play.Tap("masterpiece(Clone)/" + button);
            Play.Until(() => null != field.MasterPieceItemSelect && null != field.MasterPieceItemSelect.Control && 0 < field.MasterPieceItemSelect.Control.List.Count, "the item list");
            Input.Tap(field.MasterPieceItemSelect.Control.GetComponentsInChildren<NGameObject.NControl.NMasterPiece.ListItem>().First(row => which(row.LogicItem)).Select.gameObject);
            Play.Wait(2);
        }

        // The more-use button takes the next ticket, and the hat just relabelled, relabelled again,
        // holds the new label's option alone (every label of the Cash row gives Attack).
        [Fact]
        public void ARelabelledBaseRelabelledAgainHoldsTheNewOptionAlone()
        {
            Isolated.Run(typeof(MasterPieceTests), nameof(RelabelAgain));
        }

        private static void RelabelAgain()
        {
            Play.Start(true);
            try
            {
                Play.EnterField("Hero1");
                NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
                Play.OpenConsole();
                Play.Command("Inventory Item 28602 2");
                Play.Until(() => 0 < BagItems(28602).Length, "the tickets given");
                Play.Command("Inventory Item 28603 3");
                Play.Until(() => 3 == BagItems(28603).Length, "the hats given");
                Play.CloseOldOption();
                Play.OpenBag();
                Play.Tap("bag(Clone)/bag/Tab/Etc");
                Play.TapBagItem("Item_MasterPieceTicket");
                Play.Tap("Popup_Base/ButtonSet/BtnUse/Button");
                Play.Until(() => null != field.MasterPiece && null != field.MasterPiece.Control, "the masterpiece window");
                // The first hat is the base on both passes; any other hat may serve as cost.
                Logic.NFeature.Item hat = BagItems(28603)[0];
                for (int use = 0; use < 2; use++)
                {
                    // On the second pass the curtain must first return to None. Then MoreUseButton
                    // takes the next of the two tickets.
                    if (1 == use)
                    {
                        Play.Until(() => NGameObject.NControl.MasterPiece.CurtainState.None == field.MasterPiece.Control.state, "the curtain up");
                        Play.Tap("masterpiece(Clone)/MoreUseButton");
                    }
                    Choose(field, "SelectBaseButton", item => item == hat);
                    Choose(field, "SelectCostButton", item => item != hat);
                    Play.Tap("masterpiece(Clone)/UseButton");
                    Play.Until(() => null != field.MasterPieceConfirmPopup && null != field.MasterPieceConfirmPopup.Control, "the confirm popup");
                    Play.Tap("masterpiececonfirmpopup(Clone)/UseButton");
                    Play.Until(() => field.MasterPiece.Control.TalkShowResult.activeSelf, "the result shown");
                    // After each relabel the hat holds exactly one label option, so the second
                    // label replaces the first one's option instead of adding to it.
                    Assert.Single(hat.Equip.LabelOptionTree);
                }
                // Three hats less the two spent as cost leaves one: the relabelled base.
                Assert.Single(BagItems(28603));
            }
            finally
            {
                Play.Stop();
            }
        }
    }
}
