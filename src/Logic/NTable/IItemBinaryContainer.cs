namespace Logic.NTable
{
    /// <summary>
    /// Lookup of the runtime item rows, as Item.Static.Instance.BinaryContainer offers it.
    /// </summary>
    public interface IItemBinaryContainer
    {
        NFlyweight.NItem.Item.BinaryFlyweight SearchCode(string code);
    }
}
