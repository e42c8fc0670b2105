/*
 * Groups the bag, suit and storage parts of a transaction view with a shared selection list, tab
 * codes, focused items and a storage mode. It does not derive from the base control class: the
 * control is fixed at construction and has no setter.
 */
namespace NGameObject.NObject.NField.NControl
{
    using Logic.NFeature;
    using static Logic.NFeature.NProperty.Suit;
    using NGameObject.NControl;

    public class TransactionSet
    {
        public enum EStorageMode
        {
            Money,
            Withdraw,
            Store,
        }

        private NGameObject.NControl.TransactionSet _control;
        public NGameObject.NObject.NField.NControl.NTransactionSet.Bag Bag;
        public NGameObject.NObject.NField.NControl.NTransactionSet.Suit Suit;
        public NGameObject.NObject.NField.NControl.NTransactionSet.Storage Storage;

        /// <summary>
        /// Bag, Suit and Storage are not created here and stay null until assigned from outside.
        /// </summary>
        public TransactionSet(NGameObject.NControl.TransactionSet control)
        {
            this._control = control;
        }

        public NGameObject.NControl.TransactionSet Control
        {
            get { return this._control; }
        }

        private SelectList selectList = new SelectList();

        public SelectList SelectList
        {
            get { return this.selectList; }
        }

        public string SelectedSuitTabCode { get; set; }
        public string SelectedBagTabCode { get; set; }
        public Slot FocusSuitItem { get; set; }
        public Item FocusStorageItem { get; set; }

        /// <summary>
        /// Starts at Money, the enum's zero value.
        /// </summary>
        public EStorageMode StorageMode { get; set; }
    }
}
