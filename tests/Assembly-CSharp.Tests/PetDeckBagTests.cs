/*
 * Drives the game client through Play to check two pet-deck flows against the server: a deck pet
 * sent back to the bag from the pet list, and refused when the bag is full; and a rental pet whose
 * period ends under a moved clock and is then extended with an item. Each [Fact] hands its private
 * scenario method by name to Isolated.Run. Each scenario starts with Play.Start and always ends in
 * Play.Stop. The deck and bag trees are read inside Play.Until conditions, so each wait lasts
 * until the server's reply has changed them. The second fact sets up libfaketime's environment and
 * this process's clock file before the run and removes both after it.
 */
using System;
using System.IO;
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

        /// <summary>
        /// Taps a bag row, its equip button and, once the picker shows the given slot, that slot.
        /// It returns without waiting for the server, so each caller follows it with its own wait
        /// on the deck.
        /// </summary>
        private static void Equip(string row, string slot)
        {
            Play.Tap(row);
            Play.Wait(30);
            Play.Tap("Popup_Base/ButtonSet/BtnEquip/Button");
            Play.Until(() => null != GameObject.Find(slot), "the pet slot picker");
            Play.Tap(slot);
        }

        /// <summary>
        /// Holds the slot for 1000 rather than tapping it, because holding is what opens the pet
        /// list. It then taps the clear button and leaves the server's answer for the caller to
        /// wait on.
        /// </summary>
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
                // Both trees are taken once here and read by later waits. Slot keys count from 0,
                // so Slot1 is key 0 and Slot2 is key 1.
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
                // With 23 items, one of the 24 slots is free. The puppy fills it, which is why the
                // server's line below reads 24 of 24, and the kitten then has no room.
                Play.Until(() => 23 == bag.Count, "the bag but one slot full");
                Play.CloseConsole();

                Clear("PetSlot1/ActiveButton");
                Play.Until(() => false == deck.ContainsKey(0) && bag.Values.Any(item => 25400 == item.Base.Flyweight.Index), "the puppy back in the bag");
                Assert.True(Play.ServerSaid("Hero1 takes pet 25400 of pet slot 0 back into the bag, 24 of 24 bag slots"));

                Clear("PetSlot2/ActiveButton");
                // A refusal changes neither tree, so the wait is on the server's line. The fixed
                // wait then gives any late change time to show before slot 1 and the count of 24
                // are checked.
                Play.Until(() => Play.ServerSaid("CQ_MoveFromPetDeckToBag: refused, bag full for pet 29902 of pet slot 1"), "the full bag refused");
                Play.Wait(30);
                Assert.True(deck.ContainsKey(1));
                Assert.Equal(24, bag.Count);
            }
            finally
            {
                // Runs in finally so that a failed step still stops the game.
                Play.Stop();
            }
        }

        // The file is this process's own: a test run of another work tree on the machine moves its
        // own server's clock, and neither rewrites nor deletes this one under this run's server.
        private static readonly string clock = Path.Combine(Path.GetTempPath(), "PetDeckBagTests." + Environment.ProcessId + ".clock");

        // A rental pet's day runs out in the deck (the server's and the client's clocks moved two
        // days on by the machine's libfaketime) and it goes back into the bag with its ended
        // period; the pet period extension item lists it, and its row and the confirm give it the
        // item's ItemPeriod term for one item. Used while no bag pet's period has ended, the item's
        // list is blank.
        [Fact]
        public void AnEndedRentalPetIsExtendedByThePetPeriodExtensionItem()
        {
            // Looks for faketime/libfaketime.so.1 under each directory directly inside /usr/lib
            // and takes the first that exists. When none exists, the assert below fails the test
            // rather than skipping it.
            string lib = Directory.GetDirectories("/usr/lib").Select(dir => Path.Combine(dir, "faketime", "libfaketime.so.1")).FirstOrDefault(File.Exists);
            Assert.True(null != lib, "libfaketime (the faketime package) is not installed");
            // The clock file starts with no offset. Writing +2d later moves the faked clocks two
            // days on.
            File.WriteAllText(clock, "+0\n");
            // These are set on this process before the run so that processes started during it
            // inherit them. LD_PRELOAD loads libfaketime. FAKETIME_NO_CACHE makes it reread the
            // file rather than cache it, so the later rewrite takes effect at once.
            // FAKETIME_DONT_FAKE_MONOTONIC leaves monotonic clocks real.
            Environment.SetEnvironmentVariable("LD_PRELOAD", lib);
            Environment.SetEnvironmentVariable("FAKETIME_TIMESTAMP_FILE", clock);
            Environment.SetEnvironmentVariable("FAKETIME_NO_CACHE", "1");
            Environment.SetEnvironmentVariable("FAKETIME_DONT_FAKE_MONOTONIC", "1");
            try
            {
                Isolated.Run(typeof(PetDeckBagTests), nameof(Extension));
            }
            finally
            {
                // Cleared in finally so that later runs in this process start without the preload;
                // the clock file is then deleted.
                Environment.SetEnvironmentVariable("LD_PRELOAD", null);
                Environment.SetEnvironmentVariable("FAKETIME_TIMESTAMP_FILE", null);
                Environment.SetEnvironmentVariable("FAKETIME_NO_CACHE", null);
                Environment.SetEnvironmentVariable("FAKETIME_DONT_FAKE_MONOTONIC", null);
                File.Delete(clock);
            }
        }

        /// <summary>
        /// Opens the extension item from the bag's consume tab and returns once its pet list popup
        /// has a control. The ?. keeps the wait going while the popup is still null.
        /// </summary>
        private static void UseExtension()
        {
            Play.OpenBag();
            Play.Tap("bag(Clone)/bag/Tab/Consume");
            Play.TapBagItem("Icon_GoldNamePlate");
            Play.Tap("Popup_Base/ButtonSet/BtnUse/Button");
            Play.Until(() => null != NGameObject.NObject.Static.Instance.Field.PetPeriodExtensionPopup?.Control, "the extension's pet list");
        }

        private static void Extension()
        {
            Play.Start(true);
            try
            {
                Play.EnterField("Hero1");
                NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
                var deck = Logic.Static.Entity.User.PetDeck.SlotTree;
                var bag = Logic.Static.Entity.User.Bag.ItemTree;
                Play.OpenConsole();
                Play.Command("Inventory Item 31700 1");
                Play.Command("Inventory Item 39990 2");
                Play.Until(() => bag.Values.Any(item => 39990 == item.Base.Flyweight.Index), "the pet and the items given");
                Play.CloseConsole();
                Play.OpenBag();
                Equip("item index:5", "Slot1/Button");
                Play.Until(() => deck.ContainsKey(0) && null != deck[0].item.Period, "the rental pet in the deck");
                Play.Key(KeyCode.Escape);
                Play.Wait(20);
                Clear("PetSlot1/ActiveButton");
                Play.Until(() => false == deck.ContainsKey(0) && bag.Values.Any(item => 31700 == item.Base.Flyweight.Index), "the rental pet back in the bag");

                UseExtension();
                Play.Wait(10);
                // Before the clock moves, no bag pet's period has ended, so the list is empty and
                // shows its blank object.
                Assert.True(field.PetPeriodExtensionPopup.Control.BlankObject.activeSelf);
                Assert.Equal(0, field.PetPeriodExtensionPopup.Control.PetPeriodExtensionList.Count);
                Play.Tap("petperiodextensionpopup(Clone)/CloseButton");
                Play.Until(() => null == field.PetPeriodExtensionPopup, "the list closed");
                Play.Key(KeyCode.Escape);
                Play.Wait(20);

                // Leaving to the lobby and starting the game again makes the client join the field
                // anew under the moved clock. The pet's period is read as ended only after that.
                File.WriteAllText(clock, "+2d\n");
                Play.Key(KeyCode.Escape);
                Play.Until(() => null != field.ExitPopup && null != field.ExitPopup.Control, "the exit popup");
                Play.Tap("SelectButton");
                Play.Until(() => null != NGameObject.NObject.Static.Instance.Lobby && null == NGameObject.NObject.Static.Instance.Field, "the lobby");
                Play.Until(() => null != GameObject.Find("StartGameButton"), "the start button");
                Play.Tap("StartGameButton");
                Play.Until(() => null != NGameObject.NObject.Static.Instance.Field && Logic.Static.Entity.User.Sync, "the field again");
                // field and bag are read again after the rejoin rather than through the references
                // taken before it.
                field = NGameObject.NObject.Static.Instance.Field;
                bag = Logic.Static.Entity.User.Bag.ItemTree;
                Logic.NFeature.Item pet = bag.Values.First(item => 31700 == item.Base.Flyweight.Index);
                Assert.True(pet.Period.IsExpire);

                UseExtension();
                Play.Until(() => 1 == field.PetPeriodExtensionPopup.Control.PetPeriodExtensionList.Count, "the ended pet listed");
                Play.Tap("PetPeriodExtensionList/ScrollView/Item(Clone)");
                Play.Until(() => null != field.PetPeriodExtensionUseCheckPopup?.Control, "the confirm");
                Play.Tap("petperiodextensionusecheckpopup(Clone)/BtnConfirm");
                // Waits both for the period to be no longer ended and for the popup to be gone, so
                // the asserts below follow the server's reply.
                Play.Until(() => false == pet.Period.IsExpire && null == field.PetPeriodExtensionPopup, "the period extended");
                Assert.True(Play.ServerSaid("Hero1 extends pet 31700 by PetPeriodWeek (7 days) with 39990: until"));
                Assert.True(Play.ServerSaid(", 1 left"));
                // Two of item 39990 were given and one was used. The stack counts summed over
                // every bag entry of that index must therefore come to 1.
                Assert.Equal(1, bag.Values.Where(item => 39990 == item.Base.Flyweight.Index).Sum(item => Logic.NFeature.Item.GetStackCount(item)));
            }
            finally
            {
                Play.Stop();
            }
        }
    }
}
