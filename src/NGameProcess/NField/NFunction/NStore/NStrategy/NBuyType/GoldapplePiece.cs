namespace NGameProcess.NField.NFunction.NStore.NStrategy.NBuyType
{
    /// <summary>
    /// Products of the ProductList table bought with GoldApplePiece.
    /// </summary>
    public class GoldapplePiece : IStrategy
    {
        public string Type { get { return "GoldApplePiece"; } }

        public BuyType GetBuyType()
        {
            return BuyType.Goldapple_Piece;
        }
    }
}
