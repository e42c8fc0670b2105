using System.Linq;
using UnityEngine;
using Xunit;

namespace AssemblyCSharp.Tests
{
    public class SubEquipTests
    {
        // The bag's equipment tab keeps each item in its slot: the rings are its fourth and fifth.
        private static void OpenRingSlots(int index)
        {
            Play.Tap("bag/ItemList/DraggablePanel/item index:" + index);
            Play.Until(() => null != GameObject.Find("Popup_Base/ButtonSet/BtnEquip/Button"), "the ring's popup");
            Play.Tap("Popup_Base/ButtonSet/BtnEquip/Button");
            Play.Until(() => null != GameObject.Find("RingContainer/Slot2/BtnSelect"), "the ring slots");
        }

        private static byte[] RingOffsets()
        {
            return Logic.Static.Entity.User.Property.Suit.SlotTree.Values.Where(slot => 23104 == slot.Item.Base.Flyweight.Index).Select(slot => slot.Offset).OrderBy(offset => offset).ToArray();
        }

        // A ring's equip button asks which of the two ring slots it goes into: the first ring is
        // put into the second slot; the slot picker's close button changes nothing, and the second
        // ring, asked again from its popup, goes into the first.
        [Fact]
        public void RingsGoIntoTheRingSlotsPicked()
        {
            Isolated.Run(typeof(SubEquipTests), nameof(PutOnRings));
        }

        private static void PutOnRings()
        {
            Play.Start(true);
            try
            {
                Play.EnterField("Hero1");
                Play.OpenBag();

                OpenRingSlots(3);
                Play.Tap("RingContainer/Slot2/BtnSelect");
                Play.Until(() => RingOffsets().SequenceEqual(new byte[] { 1 }), "a ring in the second slot");
                Assert.True(Play.ServerSaid("Hero1 wears 23104 in Ring slot 1"));

                OpenRingSlots(4);
                Play.Tap("itempopupmultiequipslotpopup(Clone)/BtnClose");
                Play.Until(() => null == GameObject.Find("RingContainer/Slot1/BtnSelect"), "the ring slots closed");
                Assert.Equal(1, Play.ServerLines.Count(line => line.Contains("CQ_MoveFromBagToSuit")));

                Play.Tap("Popup_Base/ButtonSet/BtnEquip/Button");
                Play.Until(() => null != GameObject.Find("RingContainer/Slot1/BtnSelect"), "the ring slots again");
                Play.Tap("RingContainer/Slot1/BtnSelect");
                Play.Until(() => RingOffsets().SequenceEqual(new byte[] { 0, 1 }), "both rings worn");
                Assert.True(Play.ServerSaid("Hero1 wears 23104 in Ring slot 0"));
            }
            finally
            {
                Play.Stop();
            }
        }
    }
}
