/*
 * Holds the item being used and the item it targets, and exposes the typed popup control, or null.
 */
namespace NGameObject.NObject.NField.NControl
{
    using Logic.NFeature;

    public class StepUpgradePopup : AObjectControl
    {
        new public NGameObject.NControl.StepUpgradePopup Control
        {
            get { return this.GetControl() as NGameObject.NControl.StepUpgradePopup; }
        }

        public Item useItem;
        public Item targetItem;
    }
}
