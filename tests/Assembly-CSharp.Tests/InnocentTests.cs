/*
 * Plays one innocence scroll from the bag against two targets through the client. Console commands
 * give the scrolls and the vehicle, the bag's use button opens the scroll's popup, and rows tapped
 * in its list become the target that the confirm sends. Every step waits on the field's popup
 * objects or on a logged server line before asserting, so each check reads state only after the
 * reply it depends on. BagItem and TapRow both read the one running client, between Play.Start and
 * the Play.Stop in the finally.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace AssemblyCSharp.Tests
{
    public class InnocentTests
    {
        /// <summary>
        /// Finds a bag item by its row index. It stays null until the item arrives, which the waits
        /// test for, and with two stacks of one row it takes whichever the tree yields first.
        /// </summary>
        private static Logic.NFeature.Item BagItem(ushort index)
        {
            return Logic.Static.Entity.User.Bag.ItemTree.Values.FirstOrDefault(item => index == item.Base.Flyweight.Index);
        }

        // An innocence scroll used from the bag lists the equipment; the vehicle, with no options of
        // its own, is refused and the list comes back; the iron sword chosen and confirmed has its
        // attack (the confirm shows its 25) reset to its row's raised by the scroll's 10 to 30 percent, for one of the scrolls.
        [Fact]
        public void AScrollResetsTheChosenEquipmentsOptionsAndRefusesOneWithout()
        {
            Isolated.Run(typeof(InnocentTests), nameof(Reset));
        }

        // The list's rows share one name; the row of that item is tapped as the player's "Item(Clone)#N".
        private static void TapRow(NGameObject.NControl.InocentItemPopup popup, string name)
        {
            // Only rows active in the hierarchy count, so hidden pooled rows are passed over;
            // First throws if no shown row carries the name, which fails the test right there.
            Input.Tap(popup.InocentItemSelectItem.List.GetComponentsInChildren<NGameObject.NControl.NDirectUpgradePopup.DirectUpgradeListItem>()
                .First(row => row.gameObject.activeInHierarchy && name == row.TextName.Label.text).gameObject);
            // The short wait lets the popup take the tap before the caller reads its target.
            Play.Wait(2);
        }

        private static void Reset()
        {
            Play.Start(true);
            try
            {
                Play.EnterField("Hero1");
                NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
                Play.OpenConsole();
                Play.Command("Inventory Item 29500 2");
                Play.Until(() => null != BagItem(29500), "the scrolls given");
                Play.Command("Inventory Item 27700 1");
                Play.Until(() => null != BagItem(27700), "the vehicle given");
                Play.CloseOldOption();
                Play.OpenBag();
                Play.Tap("bag(Clone)/bag/Tab/Etc");
                Play.Tap("item index:1");
                Play.Until(() => null != field.ItemPopup && null != field.ItemPopup.Control && field.ItemPopup.Control.gameObject.activeInHierarchy, "the item popup");
                Play.Tap("Popup_Base/ButtonSet/BtnUse/Button");
                Play.Until(() => null != field.InocentItemPopup && null != field.InocentItemPopup.Control, "the innocent popup");
                NGameObject.NControl.InocentItemPopup popup = field.InocentItemPopup.Control;
                // The popup must hold the bag's scroll as the item being used before any target is
                // picked.
                Assert.Equal(29500, field.InocentItemPopup.useItem.Base.Flyweight.Index);

                TapRow(popup, "Pony");
                Assert.Equal(27700, field.InocentItemPopup.targetItem.Base.Flyweight.Index);
                Play.Tap("inocentitempopup(Clone)/InocentItemConfirm/BtnConfirm");
                // The refusal is checked on the server's own line, and the list showing again
                // proves the client went back to choosing rather than on to a result.
                Play.Until(() => Play.ServerSaid("QA_UseInocent: refused, no equipment"), "the vehicle refused");
                Play.Until(() => popup.InocentItemSelectItem.gameObject.activeSelf, "the list back");
                // Still two scrolls: a refused target costs none.
                Assert.Equal(2, Logic.NFeature.Item.GetStackCount(BagItem(29500)));

                // Fetched before the tap so that Assert.Same proves the popup targets this very
                // bag instance.
                Logic.NFeature.Item sword = BagItem(23102);
                TapRow(popup, "Iron Sword");
                Assert.Same(sword, field.InocentItemPopup.targetItem);
                Assert.Equal("Attack 25", popup.InocentItemConfirm.Option1.Label.text);
                Play.Tap("inocentitempopup(Clone)/InocentItemConfirm/BtnConfirm");
                Play.Until(() => popup.InocentItemResult.gameObject.activeSelf, "the result");
                // With 25 as the base, 10 percent gives 27.5 and 30 percent gives 32.5, so
                // whole-number results fall between 27 and 32.
                Assert.InRange(sword.Equip.DynamicOptionTree[27400], 27, 32);
                Assert.Equal(1, Logic.NFeature.Item.GetStackCount(BagItem(29500)));
                // The expected line embeds the value just read from the client, so the server's
                // result must equal the client's; its "1 left" matches the stack count checked
                // above.
                Assert.True(Play.ServerSaid("QA_UseInocent: Hero1 resets 23102 with 29500: 27400 25->" + sword.Equip.DynamicOptionTree[27400] + ", 1 left"));
            }
            finally
            {
                Play.Stop();
            }
        }
    }
}
