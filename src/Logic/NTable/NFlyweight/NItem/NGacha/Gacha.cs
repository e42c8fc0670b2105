namespace Logic.NTable.NFlyweight.NItem.NGacha
{
    /// <summary>
    /// Gacha draws; GachaType is the tab a draw came from, as the server numbers it in the gacha
    /// answer.
    /// </summary>
    public class Gacha
    {
        public class StaticNFlyweight
        {
            public enum GachaType
            {
                EQUIPMENT_TAP,
                ARMOR_TAP,
                ACC_TAP,
            }
        }
    }
}
