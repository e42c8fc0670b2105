namespace NGameObject.NControl
{
    /// <summary>
    /// Storage screen; its slots and buttons are in the transaction set.
    /// </summary>
    public class Storage : IControl
    {
        public NTransactionSet.Storage storage;

        public override void SetBackButton()
        {
            StackBackButton.Push(storage.CancelButton);
        }
    }
}
