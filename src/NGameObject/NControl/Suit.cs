namespace NGameObject.NControl
{
    /// <summary>
    /// Equipment screen; its slots and tabs are in the transaction set.
    /// </summary>
    public class Suit : IControl
    {
        public NTransactionSet.Suit suit;
    }
}
