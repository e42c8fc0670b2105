/*
 * Checks that the auction's item-grade lookup returns the set grade object for an item whose
 * equipment part is not flagged null, and returns null for one flagged null even though the same
 * grade is set on it.
 */
using Xunit;

namespace AssemblyCSharp.Tests
{
    public class AuctionItemGradeTests
    {
        [Fact]
        public void AuctionRowsShowTheGradeOfEquipmentAndNoneForOtherItems()
        {
            var grade = new ClientLogic.Table.NFlyweight.NItem.Grade.Flyweight();
            var equipment = new ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight();
            equipment.Equip.Null = false;
            equipment.Equip.Grade = grade;
            var potion = new ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight();
            potion.Equip.Null = true;
            potion.Equip.Grade = grade;

            Assert.Same(grade, NGameProcess.NField.NFunction.NAuction.Common.GetItemGrade(equipment));
            Assert.Null(NGameProcess.NField.NFunction.NAuction.Common.GetItemGrade(potion));
        }
    }
}
