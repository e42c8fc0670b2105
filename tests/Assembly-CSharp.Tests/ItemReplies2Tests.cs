using System.Linq;
using UnityEngine;
using Xunit;

namespace AssemblyCSharp.Tests
{
    public class ItemReplies2Tests
    {
        // A bag ticket's use button opens the bag's expansion popup in ticket mode, whose confirm
        // spends one ticket for the bag table's next row (24 slots 32, then 40); at the last row
        // the use button shows the game's message and asks the server nothing.
        [Fact]
        public void BagTicketsExpandTheBagUpToItsLastRow()
        {
            Isolated.Run(typeof(ItemReplies2Tests), nameof(BagTicket));
        }

        private static void BagTicket()
        {
            Play.Start(true);
            try
            {
                Play.EnterField("Hero1");
                NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
                Play.OpenConsole();
                Play.Command("Inventory Item 34300 3");
                Play.CloseConsole();
                Play.OpenBag();
                Play.Tap("bag(Clone)/bag/Tab/Consume");
                foreach (int size in new[] { 32, 40 })
                {
                    Play.TapBagItem("Icon_AddBagSlot_Coupon");
                    Play.Tap("Popup_Base/ButtonSet/BtnUse/Button");
                    Play.Until(() => null != GameObject.Find("bagexpandpopup(Clone)/ConfirmButton"), "the expansion popup");
                    Play.Tap("bagexpandpopup(Clone)/ConfirmButton");
                    Play.Until(() => size == Logic.Static.Entity.User.Bag.Size && null == field.BagExpandPopup, "the bag of " + size + " slots");
                    Assert.True(Play.ServerSaid("Hero1 expands the bag to " + size + " slots with ticket 34300, " + (40 == size ? 1 : 2) + " left"));
                }

                Play.TapBagItem("Icon_AddBagSlot_Coupon");
                Play.Tap("Popup_Base/ButtonSet/BtnUse/Button");
                Play.Until(() => field.SystemMsg.Control.GetComponentsInChildren<NGameObject.NControl.NSystemMessage.MsgItem>().Any(item => item._text.Label.text == "The bag cannot grow any more."), "the limit message");
                Assert.Null(field.BagExpandPopup);
                Assert.Equal(2, Play.ServerLines.Count(line => line.Contains("QA_UseExpandBagTicket")));
            }
            finally
            {
                Play.Stop();
            }
        }

        // A storage ticket's use button reads the storage and opens its expansion in ticket mode,
        // whose confirm spends one ticket for the storage table's next row (20 slots 24); the row
        // after it needs level 10, so there the confirm shows the game's message and sends nothing.
        [Fact]
        public void StorageTicketsExpandTheStorageAtTheRowsLevel()
        {
            Isolated.Run(typeof(ItemReplies2Tests), nameof(StorageTicket));
        }

        private static void StorageTicket()
        {
            Play.Start(true);
            try
            {
                Play.EnterField("Hero1");
                NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
                Play.OpenConsole();
                Play.Command("Inventory Item 34301 2");
                Play.CloseConsole();
                Play.OpenBag();
                Play.Tap("bag(Clone)/bag/Tab/Consume");
                Play.TapBagItem("Icon_AddStorageSlot_Coupon");
                Play.Tap("Popup_Base/ButtonSet/BtnUse/Button");
                Play.Until(() => null != GameObject.Find("StorageExpansion/ConfirmButton"), "the storage expansion");
                Play.Tap("StorageExpansion/ConfirmButton");
                Play.Until(() => 27302 == Logic.Static.Entity.User.Storage.Flyweight.Index.Value, "the storage's next row");
                Assert.True(Play.ServerSaid("Hero1 expands the storage to 24 slots with ticket 34301, 1 left"));

                while (null != field.StoragePopup)
                {
                    Play.Key(KeyCode.Escape);
                    Play.Wait(10);
                }
                Play.OpenBag();
                Play.Tap("bag(Clone)/bag/Tab/Consume");
                Play.TapBagItem("Icon_AddStorageSlot_Coupon");
                Play.Tap("Popup_Base/ButtonSet/BtnUse/Button");
                Play.Until(() => null != GameObject.Find("StorageExpansion/ConfirmButton"), "the storage expansion again");
                Play.Tap("StorageExpansion/ConfirmButton");
                Play.Until(() => field.SystemMsg.Control.GetComponentsInChildren<NGameObject.NControl.NSystemMessage.MsgItem>().Any(item => item._text.Label.text == "Your level is too low."), "the level message");
                Assert.Equal(1, Play.ServerLines.Count(line => line.Contains("QA_UseExpandStorageTicket")));
            }
            finally
            {
                Play.Stop();
            }
        }
    }
}
