/*
 * Checks IsRegistable against a list of accepted quick slot places. An item whose place is in the
 * list registers and gets an empty code. The same item moved to a place outside the list is
 * refused and gets a non-empty code.
 */
using System.Collections.Generic;
using Xunit;
using ItemTable = Logic.NTable.NFlyweight.NItem.Item;

namespace AssemblyCSharp.Tests
{
    public class QuickSlotRegistTests
    {
        // The item quick slot regist popup asks this before it sends the registration.
        [Fact]
        public void QuickSlotTakesOnlyItemsOfThePlacesItAccepts()
        {
            var potion = new ItemTable.BinaryFlyweight { QuickSlotPlace = ItemTable.EQuickSlotPlace.HpPotion };
            var conditions = new List<ItemTable.EQuickSlotPlace> { ItemTable.EQuickSlotPlace.HpPotion, ItemTable.EQuickSlotPlace.MpPotion };
            string code;

            Assert.True(NGameProcess.NField.NFunction.QuickSlot.Item.IsRegistable(conditions, potion, out code));
            Assert.Equal(string.Empty, code);

            // The same flyweight is reused, so only its place changes. Vehicle is not in
            // conditions, which turns the result false.
            potion.QuickSlotPlace = ItemTable.EQuickSlotPlace.Vehicle;
            Assert.False(NGameProcess.NField.NFunction.QuickSlot.Item.IsRegistable(conditions, potion, out code));
            Assert.NotEqual(string.Empty, code);
        }
    }
}
