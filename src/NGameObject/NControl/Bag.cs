namespace NGameObject.NControl
{
    /// <summary>
    /// Bag screen; its slots, tabs and buttons are in the transaction set.
    /// </summary>
    public class Bag : IControl
    {
        public NTransactionSet.Bag bag;

        public override void SetBackButton()
        {
            StackBackButton.Push(bag.CloseButton);
        }
    }
}
