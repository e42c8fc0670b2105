namespace NGameProcess.NField.NFunction.NStore.NStrategy.NBuyType
{
    /// <summary>
    /// Products of the ProductList table bought with Metho.
    /// </summary>
    public class Metho : IStrategy
    {
        public string Type { get { return "Metho"; } }

        public BuyType GetBuyType()
        {
            return BuyType.Metho;
        }
    }
}
