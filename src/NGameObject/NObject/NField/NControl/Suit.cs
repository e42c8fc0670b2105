/*
 * Holds the focus, tab selection, storage mode and display text for a suit control, along with a
 * jewel-group flag, a buff handle and a selection list created once for each instance.
 */
namespace NGameObject.NObject.NField.NControl
{
    using Logic.NFeature;
    using static Logic.NFeature.NProperty.Suit;
    using NGameObject.NControl;

    public class Suit : AObjectControl
    {
        public enum EStorageMode
        {
            Money,
            Withdraw,
            Store,
        }

        new public NGameObject.NControl.Suit Control
        {
            get { return this.GetControl() as NGameObject.NControl.Suit; }
        }

        /// <summary>
        /// Reads through Control, so it throws if the attached control is not the suit type.
        /// </summary>
        public NGameObject.NControl.NTransactionSet.Suit suit
        {
            get { return this.Control.suit; }
        }

        public bool isJewelGroupOn;
        public bool MovePositionToLiberationKey;
        public uint buffHandler;

        private SelectList selectList = new SelectList();

        public SelectList SelectList
        {
            get { return this.selectList; }
        }

        public string SelectedSuitTabCode { get; set; }
        public Slot FocusSuitItem { get; set; }
        public byte FocusSlotOffset { get; set; }
        public Item FocusStorageItem { get; set; }

        public EStorageMode StorageMode { get; set; }

        public Creature Creature { get; set; }
        /// <summary>
        /// The four display strings start empty rather than null; StorageMode starts at Money, the
        /// enum's zero value.
        /// </summary>
        public string LiberationKeyDescTxt = string.Empty;
        public string DurationDayFormatTxt = string.Empty;
        public string DurationHourFormatTxt = string.Empty;
        public string DurationMinuteFormatTxt = string.Empty;
    }
}
