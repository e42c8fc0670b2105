namespace NGameProcess.NField.NFunction.NAuction
{
    /// <summary>
    /// What the auction rows and popups read from an item: its grade and its starforce count.
    /// </summary>
    public static class Common
    {
        /// <summary>
        /// The grade of equipment; other items have none (null).
        /// </summary>
        public static ClientLogic.Table.NFlyweight.NItem.Grade.Flyweight GetItemGrade(ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight itemFlyweight)
        {
            if (null == itemFlyweight || itemFlyweight.Equip.Null)
                return null;
            return itemFlyweight.Equip.Grade;
        }

        /// <summary>
        /// The upgrade count of equipment that can be upgraded; 0 for anything else.
        /// </summary>
        public static int GetStarforceUpgrade(Logic.NFeature.Item item)
        {
            if (null == item || null == item.Equip || item.Base.Flyweight.Equip.Upgrade.Null)
                return 0;
            return item.Equip.Count;
        }
    }
}
