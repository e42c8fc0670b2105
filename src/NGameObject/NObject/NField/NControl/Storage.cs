/*
 * Holds a storage control's mode, focused item and a selection list created once for each
 * instance. Mode starts at None, the enum's zero value.
 */
namespace NGameObject.NObject.NField.NControl
{
    using Logic.NFeature;
    using NGameObject.NControl;

    public class Storage : AObjectControl
    {
        public enum EStorageMode
        {
            None,
            Withdraw,
            Store,
        }

        new public NGameObject.NControl.Storage Control
        {
            get { return this.GetControl() as NGameObject.NControl.Storage; }
        }

        public EStorageMode Mode { get; set; }

        /// <summary>
        /// Reads through Control, so it throws if the attached control is not the storage type.
        /// </summary>
        public NGameObject.NControl.NTransactionSet.Storage storage
        {
            get { return this.Control.storage; }
        }

        private SelectList selectList = new SelectList();

        public SelectList SelectList
        {
            get { return this.selectList; }
        }

        public Item FocusStorageItem { get; set; }
    }
}
