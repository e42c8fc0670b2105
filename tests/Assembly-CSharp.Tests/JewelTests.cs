using System.Linq;
using UnityEngine;
using Xunit;

namespace AssemblyCSharp.Tests
{
    public class JewelTests
    {
        // With the suit's jewel tab open, a bag jewel's popup attaches it: the open slots of the
        // deck's page take it, and the slot tapped holds it; a slot above the player's level is
        // locked and only says so.
        [Fact]
        public void ABagJewelIsAttachedToAnOpenSlotOfTheJewelDeck()
        {
            Isolated.Run(typeof(JewelTests), nameof(Attach));
        }

        private static void Attach()
        {
            Play.Start(true);
            try
            {
                Play.EnterField("Hero1");
                NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
                Play.Tap("OptionMenu/Button");
                Play.Wait(30);
                Play.Tap("BtnOldOption");
                Play.Wait(30);
                Play.Tap("commandInputButton");
                Play.Type("Inventory Item 27402 1");
                Play.Until(() => Logic.Static.Entity.User.Bag.ItemTree.Values.Any(item => 27402 == item.Base.Flyweight.Index), "the jewel given");
                Play.Key(KeyCode.Escape);
                Play.Wait(10);
                Play.Key(KeyCode.Escape);
                Play.Wait(20);
                Play.Tap("InvenMenu/Button");
                Play.Until(() => null != field.Bag && null != field.Bag.Control, "the bag");
                Play.Tap("suit(Clone)/suit/Tab/JewelTab");
                Play.Tap("bag(Clone)/bag/Tab/Etc");
                var slot = field.Bag.Control.bag.ItemList.DraggablePanel.ShownList.Select(row => row.GetComponent<NGameObject.NControl.NTransactionSet.BagSlot>())
                    .First(each => each.ItemIcon.Sprite.spriteName == "Item_RedJewel");
                Input.Tap(slot.SlotButton.gameObject);
                Play.Wait(2);
                Play.Until(() => null != field.ItemPopup && null != field.ItemPopup.Control && field.ItemPopup.Control.gameObject.activeInHierarchy, "the item popup");
                Play.Tap("Popup_Base/ButtonSet/BtnJewelAttach");
                Play.Until(() => null != field.JewelAttach && null != field.JewelAttach.Control, "the jewel attach");
                var jewelInfo = field.Suit.Control.suit.JewelGroup.JewelInfo;
                Assert.Equal(new[] { true, false, false }, jewelInfo.Slot.Select(each => each.EffectStroke.gameObject.activeSelf));

                Play.Tap("JewelInfo/Slot2/btn_Off");
                Play.Until(() => field.SystemMsg.Control.GetComponentsInChildren<NGameObject.NControl.NSystemMessage.MsgItem>()[0]._text.Label.text == "This slot opens at level 30.", "the lock message");
                Play.Tap("JewelInfo/Slot1/btn_Off");
                Play.Until(() => jewelInfo.Slot[0].On.activeSelf, "the jewel in its slot");
                Assert.Equal(27402, Logic.Static.Entity.User.JewelDeck.GetSlot(0, 0).item.Base.Flyweight.Index);
                Assert.DoesNotContain(Logic.Static.Entity.User.Bag.ItemTree.Values, item => 27402 == item.Base.Flyweight.Index);
                Assert.True(Play.ServerSaid("Hero1 puts jewel 27402 in slot 0 of jewel page 0"));
                Assert.Single(Play.ServerLines, line => line.Contains("QA_MoveFromBagToJewelDeck"));
            }
            finally
            {
                Play.Stop();
            }
        }
    }
}
