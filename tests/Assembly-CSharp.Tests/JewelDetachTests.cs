/*
 * Checks that detaching a jewel is priced in money: the first detach succeeds and leaves 30, and
 * the next is refused for lack of money. Attach and Detach are shared steps that expect the bag
 * open on its Etc tab and the suit on its jewel tab. Both work on slot 0 of jewel page 0. Detach
 * only confirms the popup, so each caller waits for its own outcome, success or refusal.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace AssemblyCSharp.Tests
{
    public class JewelDetachTests
    {
        /// <summary>
        /// Returns only after slot 0's On marker is active, so the client has applied the attach
        /// before any detach is tried.
        /// </summary>
        private static void Attach(NGameObject.NObject.Field field)
        {
            Play.TapBagItem("Item_RedJewel");
            Play.Tap("Popup_Base/ButtonSet/BtnJewelAttach");
            Play.Until(() => null != field.JewelAttach && null != field.JewelAttach.Control, "the jewel attach");
            Play.Tap("JewelInfo/Slot1/btn_Off");
            Play.Until(() => field.Suit.Control.suit.JewelGroup.JewelInfo.Slot[0].On.activeSelf, "the jewel in its slot");
        }

        private static void Detach(NGameObject.NObject.Field field)
        {
            Play.Tap("JewelInfo/Slot1/btn_On");
            Play.Until(() => null != field.JewelDetach && null != field.JewelDetach.Control, "the detach popup");
            // The popup must show the price 50 before it is confirmed; both outcomes in the
            // scenario are worked from this figure.
            Assert.Equal("50", field.JewelDetach.Control.Price.Label.text);
            Play.Tap("jeweldetach(Clone)/Btn_Confirm");
        }

        // A jewel of the deck's slot goes back into the bag for its row's detach money (the detach
        // popup shows it); with less money than that, the server refuses, the popup closes and the
        // jewel stays in its slot.
        [Fact]
        public void ADeckJewelGoesBackToTheBagForItsMoneyAndNotWithoutIt()
        {
            Isolated.Run(typeof(JewelDetachTests), nameof(DetachForMoney));
        }

        private static void DetachForMoney()
        {
            Play.Start(true);
            try
            {
                Play.EnterField("Hero1");
                NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
                Play.OpenConsole();
                // The first jewel goes into the slot and comes back, so the bag count is back at 2
                // when it is checked.
                Play.Command("Inventory Item 27402 2");
                Play.Until(() => Play.ServerSaid("Item : 27402 x2"), "the jewels given");
                // Money is lowered to 80 so that exactly one detach fits: 80 - 50 = 30, and the
                // second detach needs 50 while only 30 is left.
                Play.Command("Inventory Money -920");
                Play.Until(() => 80 == Logic.Static.Entity.User.Bag.Money, "the money lowered");
                Play.CloseOldOption();
                Play.OpenBag();
                Play.Tap("suit(Clone)/suit/Tab/JewelTab");
                Play.Tap("bag(Clone)/bag/Tab/Etc");

                Attach(field);
                Detach(field);
                // The scenario waits for both conditions together, the slot emptied and the popup
                // gone, before checking bag and money.
                Play.Until(() => null == Logic.Static.Entity.User.JewelDeck.GetSlot(0, 0).item && null == field.JewelDetach, "the slot emptied");
                Assert.Equal(2, Logic.Static.Entity.User.Bag.ItemTree.Values.Count(item => 27402 == item.Base.Flyweight.Index));
                Assert.Equal(30, Logic.Static.Entity.User.Bag.Money);
                Assert.True(Play.ServerSaid("Hero1 takes jewel 27402 from slot 0 of jewel page 0 for 50, money 30"));

                Attach(field);
                Detach(field);
                // On a refusal only the popup's closing is awaited; the slot, its marker and the
                // money are then checked unchanged.
                Play.Until(() => null == field.JewelDetach, "the detach popup closed");
                Assert.True(Play.ServerSaid("QA_MoveFromJewelDeckToBag: refused, the detach costs 50, money 30"));
                Assert.Equal(27402, Logic.Static.Entity.User.JewelDeck.GetSlot(0, 0).item.Base.Flyweight.Index);
                Assert.True(field.Suit.Control.suit.JewelGroup.JewelInfo.Slot[0].On.activeSelf);
                Assert.Equal(30, Logic.Static.Entity.User.Bag.Money);
            }
            finally
            {
                Play.Stop();
            }
        }
    }
}
