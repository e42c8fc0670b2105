/*
 * Covers three jewel-deck actions started from the suit's jewel tab, each as an xUnit fact that
 * hands a private scenario to Isolated.Run. Attach puts a bag jewel into slot 0 of page 0 and
 * checks that a locked slot only shows a message. It then goes back through the lobby into the
 * field to see that the slot kept the jewel. Combine and Transform both pick the three red-jewel
 * rows from the bag's shown list and check that two picked jewels do nothing. They then confirm
 * with three and compare the server's log line, the money and the bag's items. Play.Start and
 * Play.Stop bracket each run in try/finally.
 */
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
            // nameof keeps each fact tied to its scenario method at compile time.
            Isolated.Run(typeof(JewelTests), nameof(Attach));
        }

        private static void Attach()
        {
            Play.Start(true);
            try
            {
                Play.EnterField("Hero1");
                NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
                Play.OpenConsole();
                Play.Command("Inventory Item 27402 1");
                Play.Until(() => Logic.Static.Entity.User.Bag.ItemTree.Values.Any(item => 27402 == item.Base.Flyweight.Index), "the jewel given");
                Play.CloseOldOption();
                Play.OpenBag();
                Play.Tap("suit(Clone)/suit/Tab/JewelTab");
                Play.Tap("bag(Clone)/bag/Tab/Etc");
                Play.TapBagItem("Item_RedJewel");
                Play.Tap("Popup_Base/ButtonSet/BtnJewelAttach");
                Play.Until(() => null != field.JewelAttach && null != field.JewelAttach.Control, "the jewel attach");
                var jewelInfo = field.Suit.Control.suit.JewelGroup.JewelInfo;
                // The effect strokes mark which slots can take the jewel: only the first of the
                // three.
                Assert.Equal(new[] { true, false, false }, jewelInfo.Slot.Select(each => each.EffectStroke.gameObject.activeSelf));

                Play.Tap("JewelInfo/Slot2/btn_Off");
                // Reads the first system message, which must be the level-30 lock text for Slot2.
                Play.Until(() => field.SystemMsg.Control.GetComponentsInChildren<NGameObject.NControl.NSystemMessage.MsgItem>()[0]._text.Label.text == "This slot opens at level 30.", "the lock message");
                Play.Tap("JewelInfo/Slot1/btn_Off");
                // Waiting on slot 0's On marker means the client shows the attach before the deck
                // and bag are checked.
                Play.Until(() => jewelInfo.Slot[0].On.activeSelf, "the jewel in its slot");
                Assert.Equal(27402, Logic.Static.Entity.User.JewelDeck.GetSlot(0, 0).item.Base.Flyweight.Index);
                // The only jewel given has left the bag for the slot.
                Assert.DoesNotContain(Logic.Static.Entity.User.Bag.ItemTree.Values, item => 27402 == item.Base.Flyweight.Index);
                Assert.True(Play.ServerSaid("Hero1 puts jewel 27402 in slot 0 of jewel page 0"));
                // A single bag-to-deck request in the log shows that the locked Slot2 tap sent
                // none.
                Assert.Single(Play.ServerLines, line => line.Contains("QA_MoveFromBagToJewelDeck"));

                // Back in the lobby and into the field again, the deck's slot still holds the jewel.
                Play.Key(KeyCode.Escape);
                Play.Key(KeyCode.Escape);
                // The two Escape presses must end on the exit popup, whose select button leads
                // back to the lobby.
                Play.Until(() => null != field.ExitPopup && null != field.ExitPopup.Control, "the exit popup");
                Play.Tap("exitpopup(Clone)/SelectButton");
                Play.Until(() => null != GameObject.Find("StartGameButton"), "the lobby's start button");
                Play.Tap("StartGameButton");
                // Both the new field and the user's Sync flag are awaited before any tap, so the
                // deck read below is the one loaded after re-entry.
                Play.Until(() => null != NGameObject.NObject.Static.Instance.Field && Logic.Static.Entity.User.Sync, "the field again");
                // The earlier reference belongs to the field that was left for the lobby, so it is
                // read again.
                field = NGameObject.NObject.Static.Instance.Field;
                Play.Tap("InvenMenu/Button");
                Play.Until(() => null != field.Bag && null != field.Bag.Control, "the bag again");
                Play.Tap("suit(Clone)/suit/Tab/JewelTab");
                // Nothing is attached again here, so the slot's marker must come back from the
                // saved deck alone.
                Play.Until(() => field.Suit.Control.suit.JewelGroup.JewelInfo.Slot[0].On.activeSelf, "the jewel in its slot again");
                Assert.Equal(27402, Logic.Static.Entity.User.JewelDeck.GetSlot(0, 0).item.Base.Flyweight.Index);
            }
            finally
            {
                Play.Stop();
            }
        }

        // The jewel deck's combine opens the combine window with the bag's jewels: with two in its
        // slots the combine button does nothing; three red jewels show the result and its rate,
        // and the combine costs the row's money and turns them into the result jewel.
        [Fact]
        public void ThreeJewelsAreCombinedIntoTheResultJewel()
        {
            Isolated.Run(typeof(JewelTests), nameof(Combine));
        }

        private static void Combine()
        {
            Play.Start(true);
            try
            {
                Play.EnterField("Hero1");
                NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
                Play.OpenConsole();
                Play.Command("Inventory Item 27402 3");
                // All three jewels must be in the bag before it opens, since the picks below come
                // from its rows.
                Play.Until(() => 3 == Logic.Static.Entity.User.Bag.ItemTree.Values.Count(item => 27402 == item.Base.Flyweight.Index), "the jewels given");
                Play.CloseConsole();
                Play.OpenBag();
                Play.Tap("suit(Clone)/suit/Tab/JewelTab");
                Play.Tap("suit(Clone)/suit/JewelGroup/Jewel_Combine");
                // Both the combine window and the bag's control must exist, because the row search
                // below reads the bag's list.
                Play.Until(() => null != field.JewelCombine && null != field.JewelCombine.Control && null != field.Bag && null != field.Bag.Control, "the combine window");
                Play.Wait(10);
                // Only rows active in the hierarchy with the red-jewel sprite count, so the three
                // slots are the jewels given, not hidden or other rows.
                var slots = field.Bag.Control.bag.ItemList.DraggablePanel.ShownList.Select(row => row.GetComponent<NGameObject.NControl.NTransactionSet.BagSlot>())
                    .Where(each => each.gameObject.activeInHierarchy && each.ItemIcon.Sprite.spriteName == "Item_RedJewel").ToList();
                Assert.Equal(3, slots.Count);
                var control = field.JewelCombine.Control;
                Input.Tap(slots[0].SlotButton.gameObject);
                Play.Wait(2);
                Input.Tap(slots[1].SlotButton.gameObject);
                Play.Wait(2);
                Play.Tap("JewelCombineButton");
                // This is checked at once after the tap: with two jewels the button opens no
                // confirm popup.
                Assert.Null(field.JewelCombineConfirmPopup);
                Input.Tap(slots[2].SlotButton.gameObject);
                Play.Wait(2);
                // With the third jewel in, the window shows the result and its rate before any
                // request is sent.
                Assert.Equal("100%", control.JewelCombineResultRateLabel.Label.text);
                Assert.Equal("Bright Red Jewel", control.JewelCombineResultItemLabel.Label.text);
                Play.Tap("JewelCombineButton");
                Play.Until(() => null != field.JewelCombineConfirmPopup && null != field.JewelCombineConfirmPopup.Control, "the combine's confirm");
                Play.Tap("JewelCombineConfirmButton");
                Play.Until(() => null != field.JewelCombineResultPopup && null != field.JewelCombineResultPopup.Control, "the combine's result");
                var result = field.JewelCombineResultPopup.Control;
                Assert.Equal("Bright Red Jewel", result.JewelCombineResultItemLabel.Label.text);
                // The fail message stays hidden, in line with the 100% rate.
                Assert.False(result.ResultFailMessageLabel.activeSelf);
                // Money worked through: the bag held 1000 before the combine, and 1000 - 100 =
                // 900, the figure the next wait expects.
                Assert.True(Play.ServerSaid("Hero1 combines three 27402 for 100: it becomes 27403, money 900"));
                Play.Until(() => 900 == Logic.Static.Entity.User.Bag.Money, "the combine's money");
                // One result jewel and no 27402 left show that all three jewels were used.
                Assert.Single(Logic.Static.Entity.User.Bag.ItemTree.Values, item => 27403 == item.Base.Flyweight.Index);
                Assert.DoesNotContain(Logic.Static.Entity.User.Bag.ItemTree.Values, item => 27402 == item.Base.Flyweight.Index);
                // A single combine request shows that the first press, with two jewels, reached no
                // server.
                Assert.Single(Play.ServerLines, line => line.Contains("QA_UseJewelCombine"));
            }
            finally
            {
                Play.Stop();
            }
        }

        // The jewel deck's transform takes three jewels of one grade: with two in its slots its
        // button does nothing; with three it costs the grade's money and gives a jewel of the
        // grade's transform sets.
        [Fact]
        public void ThreeJewelsOfAGradeAreTransformed()
        {
            Isolated.Run(typeof(JewelTests), nameof(Transform));
        }

        private static void Transform()
        {
            Play.Start(true);
            try
            {
                Play.EnterField("Hero1");
                NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
                Play.OpenConsole();
                Play.Command("Inventory Item 27402 3");
                Play.Until(() => 3 == Logic.Static.Entity.User.Bag.ItemTree.Values.Count(item => 27402 == item.Base.Flyweight.Index), "the jewels given");
                Play.CloseConsole();
                Play.OpenBag();
                Play.Tap("suit(Clone)/suit/Tab/JewelTab");
                Play.Tap("suit(Clone)/suit/JewelGroup/Jewel_Trans");
                Play.Until(() => null != field.JewelTransform && null != field.JewelTransform.Control && null != field.Bag && null != field.Bag.Control, "the transform window");
                Play.Wait(10);
                // This uses the same row filter as Combine: active rows with the red-jewel sprite.
                var slots = field.Bag.Control.bag.ItemList.DraggablePanel.ShownList.Select(row => row.GetComponent<NGameObject.NControl.NTransactionSet.BagSlot>())
                    .Where(each => each.gameObject.activeInHierarchy && each.ItemIcon.Sprite.spriteName == "Item_RedJewel").ToList();
                Assert.Equal(3, slots.Count);
                Input.Tap(slots[0].SlotButton.gameObject);
                Play.Wait(2);
                Input.Tap(slots[1].SlotButton.gameObject);
                Play.Wait(2);
                Play.Tap("JewelTransformButton");
                // As in Combine, two jewels open no confirm popup.
                Assert.Null(field.JewelTransformConfirmPopup);
                Input.Tap(slots[2].SlotButton.gameObject);
                Play.Wait(2);
                // Once three jewels are in, the Metho label shows the grade's cost, 200.
                Assert.Equal("200", field.JewelTransform.Control.Metho.Label.text);
                Play.Tap("JewelTransformButton");
                Play.Until(() => null != field.JewelTransformConfirmPopup && null != field.JewelTransformConfirmPopup.Control, "the transform's confirm");
                Play.Tap("JewelTransformConfirmButton");
                Play.Until(() => null != field.JewelTransformResultPopup && null != field.JewelTransformResultPopup.Control, "the transform's result");
                // The money follows 1000 - 200 = 800, which the next wait expects; 27406 is the
                // jewel the server gave.
                Assert.True(Play.ServerSaid("Hero1 transforms three grade C jewels for 200 into 27406, money 800"));
                Play.Until(() => 800 == Logic.Static.Entity.User.Bag.Money, "the transform's money");
                Assert.Single(Logic.Static.Entity.User.Bag.ItemTree.Values, item => 27406 == item.Base.Flyweight.Index);
                Assert.DoesNotContain(Logic.Static.Entity.User.Bag.ItemTree.Values, item => 27402 == item.Base.Flyweight.Index);
                // A single transform request shows that the press with two jewels sent none.
                Assert.Single(Play.ServerLines, line => line.Contains("QA_UseJewelTransform"));
            }
            finally
            {
                Play.Stop();
            }
        }
    }
}
