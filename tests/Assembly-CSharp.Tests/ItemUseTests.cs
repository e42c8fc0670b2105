/*
 * Plays a pet-equipment removal through the game's screens and checks both the client state and
 * the server's log. The fact hands the private scenario to Isolated.Run, and Play.Start and
 * Play.Stop bracket the run. Play.Until polls the live pet deck until each server reply has been
 * applied. The order matters: give the pet and its equipment, put the pet into deck slot 0, equip
 * it, then remove the equipment twice, the second time with nothing on.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace AssemblyCSharp.Tests
{
    public class ItemUseTests
    {
        // The equipment on a deck pet is taken off from the suit's pet tab: its accessory button held
        // opens the accessory list, whose clear button asks the server, which drops it; with none
        // on, the list it opens offers no clear button.
        [Fact]
        public void APetEquipmentIsDroppedFromThePetTabAndAnEmptyOneSendsNothing()
        {
            // nameof ties the run to DropPetEquip at compile time, so renaming the method keeps
            // the fact pointing at it.
            Isolated.Run(typeof(ItemUseTests), nameof(DropPetEquip));
        }

        private static void DropPetEquip()
        {
            Play.Start(true);
            try
            {
                Play.EnterField("Hero1");
                NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
                // The slot tree is read once here and polled later; key 0 is the deck slot that
                // Slot1 fills.
                var deck = Logic.Static.Entity.User.PetDeck.SlotTree;
                Play.OpenConsole();
                Play.Command("Inventory Item 25400 1");
                Play.Command("Inventory Item 29900 1");
                // Only 29900 is waited for, because the later command gives it, after the pet
                // 25400.
                Play.Until(() => Logic.Static.Entity.User.Bag.ItemTree.Values.Any(item => 29900 == item.Base.Flyweight.Index), "the pet equipment given");
                Play.CloseConsole();

                Play.Tap("InvenMenu/Button");
                Play.Wait(30);
                Play.Tap("item index:5");
                Play.Wait(30);
                Play.Tap("Popup_Base/ButtonSet/BtnEquip/Button");
                Play.Wait(30);
                Play.Tap("Slot1/Button");
                Play.Until(() => deck.ContainsKey(0), "the pet in the deck");
                Play.Tap("item index:6");
                Play.Wait(30);
                Play.Tap("Popup_Base/ButtonSet/BtnEquip/Button");
                Play.Wait(30);
                Play.Tap("EquipSelect/Slot1/EquipButton");
                Play.Until(() => null != GameObject.Find("itempopuppetequipconfirmpopup(Clone)/ConfirmButton"), "the equip confirm");
                Play.Tap("itempopuppetequipconfirmpopup(Clone)/ConfirmButton");
                Play.Until(() => null != deck[0].item.Pet.EquipItemFlyweight, "the pet equipment on");

                Play.Tap("suit(Clone)/suit/Tab/PetTab");
                Play.Wait(10);
                Assert.NotNull(GameObject.Find("AccButton"));
                Play.Tap("AccButton", 1000);
                Play.Until(() => null != GameObject.Find("InitSlotButton"), "the accessory list");
                Play.Tap("InitSlotButton");
                Play.Until(() => null == deck[0].item.Pet.EquipItemFlyweight, "the pet equipment off");
                Assert.True(Play.ServerSaid("QA_UninstallPetEquipItem: Hero1 drops 29900 of pet 25400 of pet slot 0"));
                // The removal must not leave a shortcut-registration popup open on the field.
                Assert.Null(field.ShortcutsRegistPopup);

                Play.Tap("AccButton", 1000);
                Play.Wait(30);
                Assert.Null(GameObject.Find("InitSlotButton"));
                // Exactly one removal line in the server log shows that the second press, with
                // nothing equipped, sent no request.
                Assert.Equal(1, Play.ServerLines.Count(line => line.Contains("QA_UninstallPetEquipItem")));
            }
            finally
            {
                Play.Stop();
            }
        }
    }
}
