namespace NGameProcess.NField.NFunction.NStore.NStrategy.NBuyType
{
    /// <summary>
    /// Products of the ProductList table bought with Mureung.
    /// </summary>
    public class Mureung : IStrategy
    {
        public string Type { get { return "Mureung"; } }

        public BuyType GetBuyType()
        {
            return BuyType.Mureung;
        }
    }
}
