/*
 * Holds the item, its slot offset and the success flag for an upgrade result, and exposes the
 * typed popup control, or null.
 */
namespace NGameObject.NObject.NField.NControl
{
    using Logic.NFeature;

    public class UpgradeResultPopup : AObjectControl
    {
        new public NGameObject.NControl.UpgradeResultPopup Control
        {
            get { return this.GetControl() as NGameObject.NControl.UpgradeResultPopup; }
        }
        
        public Item item;
        public byte slotOffset;
        public bool isSuccess;
    }
}
