/*
 * Fills the pet deck through each bag item's equip popup and its slot picker, then checks that a
 * pet of a kind the deck already holds is refused. Three items are granted: two of kind 25400 and
 * one of 29902. The run waits until both 25400 copies are in the bag, so the bag's rows are
 * settled before any row is tapped by index.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace AssemblyCSharp.Tests
{
    public class PetSlotTests
    {
        // A second pet of another kind goes into the deck's second slot from its item popup's slot
        // picker (the server puts it there beside the first); a pet of a kind the deck already
        // holds shows the game's message and sends nothing.
        [Fact]
        public void ASecondPetTakesTheSecondSlotAndAPetOfAKindHeldIsRefused()
        {
            Isolated.Run(typeof(PetSlotTests), nameof(SecondSlot));
        }

        /// <summary>
        /// Callers do their own waiting after this returns, because the outcome differs: either a
        /// filled slot or a refusal message.
        /// </summary>
        private static void Equip(string row, string slot)
        {
            Play.Tap(row);
            Play.Wait(30);
            Play.Tap("Popup_Base/ButtonSet/BtnEquip/Button");
            Play.Until(() => null != GameObject.Find(slot), "the pet slot picker");
            Play.Tap(slot);
        }

        private static void SecondSlot()
        {
            Play.Start(true);
            try
            {
                Play.EnterField("Hero1");
                NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
                var deck = Logic.Static.Entity.User.PetDeck.SlotTree;
                Play.OpenConsole();
                Play.Command("Inventory Item 25400 1");
                Play.Command("Inventory Item 29902 1");
                Play.Command("Inventory Item 25400 1");
                Play.Until(() => 2 == Logic.Static.Entity.User.Bag.ItemTree.Values.Count(item => 25400 == item.Base.Flyweight.Index), "the pets given");
                Play.CloseConsole();

                Play.OpenBag();
                Equip("item index:5", "Slot1/Button");
                Play.Until(() => deck.ContainsKey(0), "the first pet in the deck");
                // Row 7 is the 29902 pet, as the index check on slot 1 confirms; the server places
                // it in slot 1 beside the first pet.
                Equip("item index:7", "Slot2/Button");
                Play.Until(() => deck.ContainsKey(1), "the second pet in the deck");
                Assert.True(Play.ServerSaid("Hero1 puts pet 29902 in pet slot 1"));
                Assert.Equal(29902, deck[1].item.Base.Flyweight.Index);

                // Row 6 is the second 25400 copy, the same kind as slot 0's pet, so the client
                // refuses it.
                Equip("item index:6", "Slot3/Button");
                Play.Until(() => field.SystemMsg.Control.GetComponentsInChildren<NGameObject.NControl.NSystemMessage.MsgItem>()[0]._text.Label.text == "A pet of that kind is already in the deck.", "the duplicate kind message");
                // Two move requests, one for each accepted pet, show that the refused third sent
                // nothing.
                Assert.Equal(2, Play.ServerLines.Count(line => line.Contains("CQ_MoveFromBagToPetDeck")));
                Assert.False(deck.ContainsKey(2));
            }
            finally
            {
                Play.Stop();
            }
        }
    }
}
