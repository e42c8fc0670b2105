namespace NGameProcess.NField.NFunction.NStore.NStrategy.NBuyType
{
    /// <summary>
    /// Products of the ProductList table bought with Cash.
    /// </summary>
    public class Cash : IStrategy
    {
        public string Type { get { return "Cash"; } }

        public BuyType GetBuyType()
        {
            return BuyType.Cash;
        }
    }
}
