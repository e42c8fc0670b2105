namespace NGameObject.NControl
{
    /// <summary>
    /// Equipment screen; its slots and tabs are in the transaction set.
    /// </summary>
    public class Suit : IControl
    {
        public NTransactionSet.Suit suit;

        public override void SetBackButton()
        {
            // Shown beside the bag, whose close button the back key presses.
        }
    }
}
