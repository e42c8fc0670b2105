/*
 * Exercises two consumables used from the bag: panacea 39930 from the Consume tab, and rebirth
 * flame 39931 used on bound helmet 28601 from the Etc tab. BagItem returns the first bag item
 * whose flyweight index matches, or null when there is none. The waits rely on it both to see an
 * item arrive and to read its stack count or KarmaScissorsCount. Each scenario gives its items by
 * console command, calls Play.CloseOldOption, and then checks the screens, the item state and the
 * server's logged line.
 */
using System.Linq;
using Xunit;

namespace AssemblyCSharp.Tests
{
    public class PanaceaAndRebirthFlameTests
    {
        private static Logic.NFeature.Item BagItem(ushort index)
        {
            // FirstOrDefault yields null when no item matches, and each wait that reads through
            // the result runs only after an earlier wait saw the item arrive.
            return Logic.Static.Entity.User.Bag.ItemTree.Values.FirstOrDefault(item => index == item.Base.Flyweight.Index);
        }

        // A panacea's use button drinks one at the server stand-in, which clears the player's
        // debuffs (the stand-in's world casts none) and acks.
        [Fact]
        public void PanaceaIsDrunkFromItsUseButton()
        {
            Isolated.Run(typeof(PanaceaAndRebirthFlameTests), nameof(Panacea));
        }

        private static void Panacea()
        {
            Play.Start(true);
            try
            {
                Play.EnterField("Hero1");
                Play.OpenConsole();
                Play.Command("Inventory Item 39930 3");
                Play.Until(() => null != BagItem(39930), "the panaceas given");
                Play.CloseOldOption();
                Play.OpenBag();
                Play.Tap("bag(Clone)/bag/Tab/Consume");
                Play.TapBagItem("Icon_GrowthPotion");
                Play.Tap("Popup_Base/ButtonSet/BtnUse/Button");
                // Three panaceas were given, so a stack of 2 means exactly one was used, and that
                // the tapped icon was the panacea.
                Play.Until(() => 2 == Logic.NFeature.Item.GetStackCount(BagItem(39930)), "one panacea drunk");
                // The line reports 0 debuffs cleared and 2 panaceas left, matching the stack read
                // above.
                Assert.True(Play.ServerSaid("QA_UseClearDebuff: Hero1 drinks panacea 39930: 0 debuff(s) cleared, 2 left"));
            }
            finally
            {
                Play.Stop();
            }
        }

        // A rebirth flame used on the bound helmet (one unbind left) gives it one more, which the
        // done popup tells; with two left the helmet is no longer listed, so the next flame's
        // confirm only asks for a choice.
        [Fact]
        public void RebirthFlameGivesAnUnbindAndAsksForAChoiceWithNoneListed()
        {
            Isolated.Run(typeof(PanaceaAndRebirthFlameTests), nameof(RebirthFlame));
        }

        private static void RebirthFlame()
        {
            Play.Start(true);
            try
            {
                Play.EnterField("Hero1");
                NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
                Play.OpenConsole();
                Play.Command("Inventory Item 39931 2");
                Play.Until(() => null != BagItem(39931), "the flames given");
                Play.Command("Inventory Item 28601 1");
                Play.Until(() => null != BagItem(28601), "the bound helmet given");
                Play.CloseOldOption();
                Play.OpenBag();
                Play.Tap("bag(Clone)/bag/Tab/Etc");
                Play.TapBagItem("Item_KarmaScissors");
                Play.Tap("Popup_Base/ButtonSet/BtnUse/Button");
                // The use opens both the select list and the bind popup, and both Controls must
                // exist before a list row or the confirm is tapped.
                Play.Until(() => null != field.BindItemSelectPopup && null != field.BindItemSelectPopup.Control && null != field.BindItemPopup.Control, "the bind popups");
                // Tapping the list's row picks the helmet, the bound item given above, before
                // confirming.
                Play.Tap("binditemselectpopup(Clone)/SelectItemList/ScrollView/Item(Clone)");
                Play.Tap("binditempopup(Clone)/Confirm");
                Play.Until(() => null != field.BindItemSendPopup && null != field.BindItemSendPopup.Control, "the send popup");
                // The send popup offers 1 more unbind, the amount one flame gives.
                Assert.Equal("Give this item 1 more unbind(s) with the rebirth flame?", field.BindItemSendPopup.Control.Desc1.Label.text);
                Play.Tap("binditemsendpopup(Clone)/Confirm");
                // The helmet started with one unbind left, so one flame brings KarmaScissorsCount
                // to 2.
                Play.Until(() => 2 == BagItem(28601).Base.KarmaScissorsCount, "the helmet's unbinds");
                Assert.True(Play.ServerSaid("QA_UseRebirthFlame: Hero1 rekindles 28601 with 39931, 2 unbind(s) left"));
                Play.Until(() => null != field.BindItemComplatePopup && null != field.BindItemComplatePopup.Control, "the done popup");
                Assert.Equal("The item now has 2 unbind(s) left.", field.BindItemComplatePopup.Control.Desc.Label.text);
                Play.Tap("binditemcomplatepopup(Clone)/Confirm");
                // Both bind popups must be gone before the second use, so the next use opens fresh
                // popups.
                Play.Until(() => null == field.BindItemPopup && null == field.BindItemSelectPopup, "the bind popups closed");

                // The second flame: with two unbinds the helmet is no longer listed, so the
                // confirm is tapped with no row selected.
                Play.TapBagItem("Item_KarmaScissors");
                Play.Tap("Popup_Base/ButtonSet/BtnUse/Button");
                Play.Until(() => null != field.BindItemSelectPopup && null != field.BindItemSelectPopup.Control && null != field.BindItemPopup.Control, "the bind popups again");
                Play.Tap("binditempopup(Clone)/Confirm");
                // Only the newest message at index 0 is compared.
                Play.Until(() => field.SystemMsg.Control.GetComponentsInChildren<NGameObject.NControl.NSystemMessage.MsgItem>()[0]._text.Label.text == "Choose the item to unbind first.", "the choice message");
                // No send popup, and one flame left of the two given, show the second confirm sent
                // nothing and used nothing.
                Assert.Null(field.BindItemSendPopup);
                Assert.Equal(1, Logic.NFeature.Item.GetStackCount(BagItem(39931)));
            }
            finally
            {
                Play.Stop();
            }
        }
    }
}
