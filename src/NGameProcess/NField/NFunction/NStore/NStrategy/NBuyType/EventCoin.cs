namespace NGameProcess.NField.NFunction.NStore.NStrategy.NBuyType
{
    /// <summary>
    /// Products of the ProductList table bought with EventCoin.
    /// </summary>
    public class EventCoin : IStrategy
    {
        public string Type { get { return "EventCoin"; } }

        public BuyType GetBuyType()
        {
            return BuyType.EventCoin;
        }
    }
}
