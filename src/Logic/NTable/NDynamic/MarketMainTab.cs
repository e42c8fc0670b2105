namespace Logic.NTable.NDynamic
{
    /// <summary>
    /// Main tabs of the cash shop, in tab order; CristalShopTab keeps one open sub tab for each.
    /// </summary>
    public enum MarketMainTab
    {
        CRISTAL,
        CODY,
        DECO,
        PET,
        GAME,
    }
}
