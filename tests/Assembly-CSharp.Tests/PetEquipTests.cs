/*
 * Checks a pet equipment's path from the bag onto the pet in deck slot 0, and its upgrades from
 * the suit's pet tab, against the server's lines and the deck's state. The pet (25400) is equipped
 * first so that the equipment (29900) has a deck pet to go on. The bag is opened through InvenMenu
 * with fixed waits, and the scenario always ends in Play.Stop.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace AssemblyCSharp.Tests
{
    public class PetEquipTests
    {
        // A pet equipment given into the bag is put on the deck pet of its equip code from its
        // item popup's slot picker and confirm (the server takes it from the bag), and upgraded
        // from the suit's pet tab for its next level's money; a level dearer than the money left
        // shows the game's message and sends nothing.
        [Fact]
        public void APetEquipmentIsInstalledAndUpgradedAndTooLittleMoneyIsRefused()
        {
            Isolated.Run(typeof(PetEquipTests), nameof(InstallUpgrade));
        }

        private static void InstallUpgrade()
        {
            Play.Start(true);
            try
            {
                Play.EnterField("Hero1");
                NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
                var deck = Logic.Static.Entity.User.PetDeck.SlotTree;
                Play.OpenConsole();
                Play.Command("Inventory Item 25400 1");
                Play.Command("Inventory Item 29900 1");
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
                // EquipSelect/Slot1 picks deck slot 0. The confirm popup must then be confirmed
                // before the server takes the equipment out of the bag.
                Play.Tap("EquipSelect/Slot1/EquipButton");
                Play.Until(() => null != GameObject.Find("itempopuppetequipconfirmpopup(Clone)/ConfirmButton"), "the equip confirm");
                Play.Tap("itempopuppetequipconfirmpopup(Clone)/ConfirmButton");
                Play.Until(() => null != deck[0].item.Pet.EquipItemFlyweight, "the pet equipment on");
                Assert.True(Play.ServerSaid("Hero1 puts 29900 on pet 25400 of pet slot 0: level 29901"));
                Assert.DoesNotContain(Logic.Static.Entity.User.Bag.ItemTree.Values, item => 29900 == item.Base.Flyweight.Index);

                Play.Tap("suit(Clone)/suit/Tab/PetTab");
                Play.Tap("UpgradeEquipButton");
                Play.Until(() => null != GameObject.Find("petupgradeequippopup(Clone)/OkButton"), "the upgrade popup");
                // The first upgrade costs 100. The server's line after it reports money 900, so
                // the player held 1000 before the upgrade.
                Assert.Equal("100", field.PetUpgradeEquipPopup.Control.CostValue.Label.text);
                Play.Tap("petupgradeequippopup(Clone)/OkButton");
                Play.Until(() => 29902 == deck[0].item.Pet.EquipItemLevel.Index.Value, "the equipment upgraded");
                Assert.True(Play.ServerSaid("Hero1 upgrades 29900 of pet 25400 to level 29902 for 100, money 900"));

                // The popup stays open at the next level. That level costs more than the 900 left,
                // so this tap only shows the game's message.
                Play.Tap("petupgradeequippopup(Clone)/OkButton");
                Play.Until(() => field.SystemMsg.Control.GetComponentsInChildren<NGameObject.NControl.NSystemMessage.MsgItem>()[0]._text.Label.text == "Not enough money.", "the not-enough-money message");
                // There is still only one upgrade request in the server's lines, so the refused
                // tap sent nothing.
                Assert.Equal(1, Play.ServerLines.Count(line => line.Contains("CQ_UpgradePetEquipItem")));
            }
            finally
            {
                Play.Stop();
            }
        }
    }
}
