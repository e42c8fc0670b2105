namespace Logic.NTable.NFlyweight.NQuickSlot
{
    /// <summary>
    /// Quick slots; EOrder is a slot's key in the user's quick slot item tree.
    /// </summary>
    public class QuickSlot
    {
        public enum EOrder : byte
        {
            Order0,
            Order1,
        }
    }
}
