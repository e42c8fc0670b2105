using System.Linq;
using UnityEngine;
using Xunit;

namespace AssemblyCSharp.Tests
{
    public class PetDeckBagTests
    {
        // A deck pet's slot held on the main interface opens the pet list, whose clear button takes
        // the pet back into the bag (the server's item transaction); with the bag full the server
        // refuses and the pet stays in its slot.
        [Fact]
        public void ADeckPetGoesBackIntoTheBagAndAFullBagKeepsIt()
        {
            Isolated.Run(typeof(PetDeckBagTests), nameof(BackIntoTheBag));
        }

        private static void Equip(string row, string slot)
        {
            Play.Tap(row);
            Play.Wait(30);
            Play.Tap("Popup_Base/ButtonSet/BtnEquip/Button");
            Play.Until(() => null != GameObject.Find(slot), "the pet slot picker");
            Play.Tap(slot);
        }

        private static void Clear(string petSlot)
        {
            Play.Tap(petSlot, 1000);
            Play.Until(() => null != GameObject.Find("InitSlotButton"), "the pet list");
            Play.Tap("InitSlotButton");
        }

        private static void BackIntoTheBag()
        {
            Play.Start(true);
            try
            {
                Play.EnterField("Hero1");
                var deck = Logic.Static.Entity.User.PetDeck.SlotTree;
                var bag = Logic.Static.Entity.User.Bag.ItemTree;
                Play.OpenConsole();
                Play.Command("Inventory Item 25400 1");
                Play.Command("Inventory Item 29902 1");
                Play.Until(() => bag.Values.Any(item => 29902 == item.Base.Flyweight.Index), "the pets given");
                Play.CloseConsole();

                Play.OpenBag();
                Equip("item index:5", "Slot1/Button");
                Play.Until(() => deck.ContainsKey(0), "the puppy in the deck");
                Equip("item index:6", "Slot2/Button");
                Play.Until(() => deck.ContainsKey(1), "the kitten in the deck");
                Play.Key(KeyCode.Escape);
                Play.Wait(20);
                Play.OpenConsole();
                Play.Command("Inventory Item 23101 14");
                Play.Until(() => 23 == bag.Count, "the bag but one slot full");
                Play.CloseConsole();

                Clear("PetSlot1/ActiveButton");
                Play.Until(() => false == deck.ContainsKey(0) && bag.Values.Any(item => 25400 == item.Base.Flyweight.Index), "the puppy back in the bag");
                Assert.True(Play.ServerSaid("Hero1 takes pet 25400 of pet slot 0 back into the bag, 24 of 24 bag slots"));

                Clear("PetSlot2/ActiveButton");
                Play.Until(() => Play.ServerSaid("CQ_MoveFromPetDeckToBag: refused, bag full for pet 29902 of pet slot 1"), "the full bag refused");
                Play.Wait(30);
                Assert.True(deck.ContainsKey(1));
                Assert.Equal(24, bag.Count);
            }
            finally
            {
                Play.Stop();
            }
        }
    }
}
