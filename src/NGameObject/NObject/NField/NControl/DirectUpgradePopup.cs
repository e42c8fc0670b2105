/*
 * Holds the state of the direct upgrade popup: the item being used, the target item and the
 * popup-open data. It also gives typed access to the popup's control.
 */
namespace NGameObject.NObject.NField.NControl
{
    using Logic.NFeature;
    using NGameObject.NControl.NItemPopup.NData;
    using NGameObject.NControl;

    public class DirectUpgradePopup : AObjectControl
    {
        public Item useItem = null;
        public Item targetItem = null;

        public OpenPopupData BaseItemOpenPopupData = null;

        public NGameObject.NControl.DirectUpgradePopup Control { get { return GetControl() as NGameObject.NControl.DirectUpgradePopup; } }
    }
}
